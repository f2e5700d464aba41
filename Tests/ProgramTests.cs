/*
 * Runs the program as a separate process through TestFiles.Run and checks its exit code, console
 * streams and XML log. A missing model or output path prints usage, exits with 1 and writes no
 * output. A failed load still writes a log holding one error. A log that cannot be written fails
 * the run even though the output file exists.
 */
using System.IO;
using System.Linq;
using System.Xml;

using Xunit;

namespace LorlaVex.ASAP2.Tests
{
    public class ProgramTests
    {
        [Theory]
        [InlineData("-o OUT", "Please provide a valid MotoTuneDLL path.")]
        [InlineData("-m NONE -o OUT", "does not exist")]
        [InlineData("-m VARDEC", "Please provide the path to save the ASAP2 file.")]
        public void MissingModelOrOutputPrintsUsageAndFails(string args, string reason)
        {
            string dir = TestFiles.NewFolder();
            string output = Path.Combine(dir, "out.a2l");
            // The placeholder words OUT, NONE and VARDEC are swapped for paths in a fresh folder,
            // so each case needs no fixed path.
            string[] words = args.Split(' ').Select(w => w == "OUT" ? output : w == "NONE" ? Path.Combine(dir, "none.xml")
                : w == "VARDEC" ? TestFiles.Example("vardec.xml") : w).ToArray();

            var run = TestFiles.Run(words);

            Assert.Equal(1, run.ExitCode);
            Assert.Contains("usage:", run.Out);
            Assert.Contains(reason, run.Error);
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void RunWritesTheTemplateOutputAndTheLog()
        {
            string dir = TestFiles.NewFolder();
            string output = Path.Combine(dir, "engine demo.xml");

            // The switches -M and -T are upper case, so switch names must match without case; the
            // output name holds a space and must stay one argument.
            var run = TestFiles.Run("-M", TestFiles.Example("vardec.xml"), "-o", output, "-T", TestFiles.CopyTemplate(dir), "-u", "virtualcalspace");

            Assert.Equal(0, run.ExitCode);
            XmlDocument model = new XmlDocument();
            model.Load(output);
            Assert.Equal("EngineDemo", model.SelectSingleNode("/A2l/Project/Modules/Module/Name").InnerText);
            // the -u value is case-sensitive, so no address update ran
            Assert.Null(model.SelectSingleNode("//MemorySegments"));

            XmlDocument log = new XmlDocument();
            log.Load(output + ".log");
            Assert.Equal("0", log.SelectSingleNode("/Application_Log/Errors").InnerText);
            Assert.Equal("2", log.SelectSingleNode("/Application_Log/Warnings").InnerText);
            // Without -l the log is written to the output path plus ".log", and it holds the
            // detail message that A2lWriter logs before the transform.
            Assert.NotNull(log.SelectSingleNode("//Message[Text='Transforming the ASAP2 model into " + output + "']"));
            Assert.NotNull(log.SelectSingleNode("//Message[Text='Generated 10 Measurements']"));
        }

        [Fact]
        public void FailedRunStillWritesTheLog()
        {
            string dir = TestFiles.NewFolder();
            string vardec = Path.Combine(dir, "broken.xml");
            File.WriteAllText(vardec, "<VarDecs><VarDec>");

            // The vardec file is cut off inside an open element, so the load fails.
            var run = TestFiles.Run("-m", vardec, "-o", Path.Combine(dir, "out.a2l"), "-l", Path.Combine(dir, "run.log"), "-t", TestFiles.CopyTemplate(dir));

            Assert.Equal(1, run.ExitCode);
            // When -l gives the log path, the error stream names that path.
            Assert.Contains("See log file:" + Path.Combine(dir, "run.log"), run.Error);
            XmlDocument log = new XmlDocument();
            log.Load(Path.Combine(dir, "run.log"));
            Assert.Equal("1", log.SelectSingleNode("/Application_Log/Errors").InnerText);
            Assert.StartsWith("Failed to load MotoTuneDLL xml format", log.SelectSingleNode("//Message[Category='Error']/Text").InnerText);
        }

        [Fact]
        public void LogThatCannotBeWrittenFailsTheRun()
        {
            string dir = TestFiles.NewFolder();

            // The log folder does not exist, so writing the log fails after the a2l file has
            // already been written, and the exit code is still 1.
            var run = TestFiles.Run("-m", TestFiles.Example("vardec.xml"), "-o", Path.Combine(dir, "out.a2l"), "-l", Path.Combine(dir, "missing", "run.log"));

            Assert.Equal(1, run.ExitCode);
            Assert.StartsWith("Failed to write log file:", run.Error);
            Assert.True(File.Exists(Path.Combine(dir, "out.a2l")));
        }
    }
}
