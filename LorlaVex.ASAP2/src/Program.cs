/*
 * This is the command-line entry point. Switch handlers fill Options and Main checks them. Main
 * then runs the pipeline: load the MotoTuneDll XML, transform it into an A2l object model,
 * optionally rewrite addresses, and write the ASAP2 file through an XSLT. Each step logs progress
 * to one shared collector. When a step fails it logs the error and rethrows it wrapped in
 * InvalidOperationException, so Main's single catch prints a short message and sets exit code 1
 * while the details stay in the log.
 */
using System;
using System.IO;
using System.Reflection;

using LorlaVex.ASAP2.DataModel;
using LorlaVex.TDB.DataModel;

namespace LorlaVex.ASAP2
{
    class Program
    {
        static void Main(string[] args)
        {
            // Handlers only store values into Options or print help. Nothing is validated until
            // Parse has returned.
            CommandLineParser parser = new CommandLineParser(Environment.CommandLine);

            parser.CaseInsensitive = true;
            parser.AddSwitch("m", new SimpleSwitchHandler(MotoTuneDllSwitch));
            parser.AddSwitch("u", new SimpleSwitchHandler(AddressUpdateSwitch));
            parser.AddSwitch("o", new SimpleSwitchHandler(OutputPathSwitch));
            parser.AddSwitch("l", new SimpleSwitchHandler(LogSwitch));
            parser.AddSwitch("t", new SimpleSwitchHandler(TransformSwitch));
            parser.AddSwitch("asap1b", new SimpleSwitchHandler(Asap1bSwitch));
            parser.AddSwitch("help", new SimpleSwitchHandler(ShowUsageSwitch));

            parser.Parse();

            // MotoTuneDllSwitch leaves the path unset when the file is missing, so a nonexistent
            // -m file also ends up here.
            if (string.IsNullOrEmpty(Options.MotoTuneDllPath))
            {
                ShowUsage();
                Console.Error.WriteLine("\nPlease provide a valid MotoTuneDLL path.\n");
                Environment.ExitCode = 1;                
                return;
            }

            if (string.IsNullOrEmpty(Options.OutputPath))
            {
                ShowUsage();
                Console.Error.WriteLine("\nPlease provide the path to save the ASAP2 file.\n");
                Environment.ExitCode = 1;
                return;
            }

            // XslTransformPath has a default, so this fails when that default .xslt beside the
            // executable is missing, or when -t names an empty or missing path.
            if (string.IsNullOrEmpty(Options.XslTransformPath) || !File.Exists(Options.XslTransformPath))
            {
                ShowUsage();
                Console.Error.WriteLine("\nXSLT transform path was provided incorrectly, or does not exist\n");
                Environment.ExitCode = 1;
                return;
            }

            // The log is written when the process exits, after a success or a failure, not at
            // each Add.
            XmlMessageWriter log = new XmlMessageWriter(Options.LogfilePath);

            try
            {
                // The order is required: the updater needs both the loaded VarDecs and the
                // generated a2l, and it must run before Write so the rewritten addresses reach the
                // output file.
                MotoTuneDll motoTuneDll = LoadMotoTuneDll(Options.MotoTuneDllPath, log);

                A2l a2l = GenerateA2l(motoTuneDll, log);
                
                IAddressUpdate updater = CreateAddressUpdater(motoTuneDll, a2l, log);

                // A null updater means AddressUpdateType.None, so the address step is skipped.
                if (updater != null)
                {
                    AddressUpdate(updater, log);
                }

                string transformPath = Options.XslTransformPath ?? Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, ".xslt");

                Write(a2l, transformPath, Options.OutputPath, log);

                // Counts are taken from the first module only, and are logged only after the file
                // was written.
                if (a2l.Project.Modules[0].Measurements != null && log != null)
                {
                    log.Add(new Message(MessageCategory.Detail,
                        String.Format("Generated {0} Measurements", a2l.Project.Modules[0].Measurements.Length)));
                }
                if (a2l.Project.Modules[0].Characteristics != null && log != null)
                {
                    log.Add(new Message(MessageCategory.Detail,
                        String.Format("Generated {0} Characteristics", a2l.Project.Modules[0].Characteristics.Length)));
                }
            }
            catch (Exception ex)
            {
                // For failures from the helpers, ex is their InvalidOperationException, so only
                // its short message is printed. The inner exception text was already written to
                // the log collector.
                Console.Error.WriteLine(ex.Message + Environment.NewLine + "See log file:" + Options.LogfilePath);
                Environment.ExitCode = 1;
                return;
            }
        }

        static void AddressUpdateSwitch(string @switch, string value)
        {
            try
            {
                // This Enum.Parse overload is case-sensitive, so "virtualcalspace" fails. Any
                // failure, including a missing value, silently leaves AddressUpdate at None.
                Options.AddressUpdate = (AddressUpdateType) Enum.Parse(typeof(AddressUpdateType), value);
            }
            catch (Exception)
            {
                // do nothing - keep the default address update.
            }
        }

        static void ShowUsageSwitch(string @switch, string value)
        {
            // Only prints help. Main still runs its checks afterwards, so -help on its own prints
            // the usage a second time, followed by the missing-path error.
            ShowUsage();
        }

        static void LogSwitch(string @switch, string value)
        {
            Options.LogfilePath = value;
        }

        static void MotoTuneDllSwitch(string @switch, string value)        
        {
            if (!File.Exists(value))
	        {
                Console.Error.WriteLine("{0} does not exist", value);
                return;
            }

            Options.MotoTuneDllPath = value;
        }

        static void OutputPathSwitch(string @switch, string value)
        {
            // Whichever order -l and -o come in, the -l value wins. If -l comes first, the check
            // below is skipped; if it comes after, LogSwitch overwrites this default.
            Options.OutputPath = value;

            if (string.IsNullOrEmpty(Options.LogfilePath))
            {
                // For example, out.a2l gives out.a2l.log.
                Options.LogfilePath = Options.OutputPath + ".log";
            }
        }

        static void TransformSwitch(string @switch, string value)
        {
            Options.XslTransformPath = value;
        }

        static void Asap1bSwitch(string @switch, string value)
        {
            // Whether this file exists is checked only in Write, where a missing file becomes a
            // warning.
            Options.Asap1bCcp = value;
        }

        #region Address Update        

        /// <summary>
        /// A null messageWriter only turns off logging. A null updater or a failing update still
        /// throws.
        /// </summary>
        static void AddressUpdate(IAddressUpdate updater, IMessageCollector messageWriter)
        {
            if (updater == null)
            {
                throw new ArgumentNullException("updater");
            }

            if (messageWriter != null)
            {
                messageWriter.Add(new Message(MessageCategory.Detail, "Updating ASAP2 addresses"));
            }

            try
            {
                updater.Update();
            }
            catch (Exception ex)
            {
                if (messageWriter != null)
                {
                    messageWriter.Add(new Message(MessageCategory.Error, "Failed to update ASAP2 addresses: " + ex.Message));
                }

                // The wrapper keeps the original as its inner exception, while Main prints only
                // this fixed message.
                throw new InvalidOperationException("Failed to update ASAP2 addresses", ex);
            }
        }

        static IAddressUpdate CreateAddressUpdater(MotoTuneDll motoTuneDll, LorlaVex.ASAP2.DataModel.A2l a2l, IMessageCollector messageWriter)
        {            
            if (motoTuneDll == null)
            {
                throw new ArgumentNullException("motoTuneDll");
            }

            if (a2l == null)
            {
                throw new ArgumentNullException("a2l");
            }

            IAddressUpdate updater = null;

            // Any value other than VirtualCalSpace leaves updater null.
            if (Options.AddressUpdate == AddressUpdateType.VirtualCalSpace)
            {
                if (messageWriter != null) messageWriter.Add(new Message(MessageCategory.Detail, string.Format("Creating Address Updater: {0}", Options.AddressUpdate.ToString())));
                // The VarDecs come from the loaded MotoTuneDll, not from the A2l. Update writes
                // addresses directly into this a2l instance, which Main later passes to Write.
                updater = new VirtualCalSpaceUpdate() { A2l = a2l, MessageManager = messageWriter, VarDecs = motoTuneDll.VarDecs };
            }

            return updater;
        }

        #endregion

        #region Generate A2l data

        static A2l GenerateA2l(MotoTuneDll source, IMessageCollector messageWriter)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (messageWriter != null)
            {
                messageWriter.Add(new Message(MessageCategory.Detail, "Generating ASAP2 objects"));
            }

            A2l a2l = null;

            try
            {
                MotoTuneDLLTransform transform = new MotoTuneDLLTransform();
                // The collector is passed on so the transform can add its own messages to the same
                // log.
                a2l = transform.Transform(source, messageWriter);
            }
            catch (Exception ex)
            {
                if (messageWriter != null)
                {
                    messageWriter.Add(new Message(MessageCategory.Error, "Failed to convert MotoTuneDLL to ASAP2: " + ex.Message));
                }

                throw new InvalidOperationException("Failed to convert MotoTuneDLL to ASAP2", ex);
            }

            return a2l;
        }

        #endregion

        #region Load MotoTuneDll

        static MotoTuneDll LoadMotoTuneDll(string path, IMessageCollector messageWriter)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            if (messageWriter != null)
            {
                messageWriter.Add(new Message(MessageCategory.Detail, "Loading MotoTuneDll xml format: " + path));
            }

            MotoTuneDll motoTuneDll = null;

            try
            {
                motoTuneDll = MotoTuneDll.Load(path);
            }
            catch (Exception ex)
            {
                if (messageWriter != null)
                {
                    string msg = "Failed to load MotoTuneDLL xml format: " + ex.Message;

                    // Walks the whole inner-exception chain. An outer message A with inner B gives
                    // "Failed to load MotoTuneDLL xml format: A :: B".
                    for (Exception e = ex.InnerException; e != null; e = e.InnerException)
                    {
                        msg += " :: " + e.Message;
                    }

                    messageWriter.Add(new Message(MessageCategory.Error, msg));
                }

                throw new InvalidOperationException("Failed to load MotoTuneDLL", ex);
            }

            return motoTuneDll;
        }

        #endregion

        #region Usage

        static void ShowUsage()
        {
            Console.Write(Options.Help);
        }

        #endregion
        
        #region Write Mapping

        static void Write(A2l a2l, string xslTransformPath, string outputPath, IMessageCollector messageWriter)
        {
            if (a2l == null)
            {
                throw new ArgumentNullException("a2l");
            }

            if (string.IsNullOrEmpty(xslTransformPath))
            {
                throw new ArgumentNullException("xslTransformPath");
            }

            if (string.IsNullOrEmpty(outputPath))
            {
                throw new ArgumentNullException("outputPath");
            }

            if (messageWriter != null)
            {
                messageWriter.Add(new Message(MessageCategory.Detail, "Saving ASAP2 file: " + outputPath));
            }

            // A missing ASAP1B_CCP file only produces a warning, so the ASAP2 file is still
            // written without it.
            if ((!string.IsNullOrEmpty(Options.Asap1bCcp)) && (!File.Exists(Options.Asap1bCcp)))
            {
                if (messageWriter != null)
                {
                    messageWriter.Add(new Message(MessageCategory.Warning, "ASAP1B_CCP file does not exist: " + Options.Asap1bCcp));
                }

                // Clearing the global option gives the writer the same empty value as when -asap1b
                // was never passed.
                Options.Asap1bCcp = string.Empty;
            }

            try
            {
                A2lWriter writer = new A2lWriter(outputPath);
                // Passing the collector lets the writer log its own messages as well.
                writer.Write(a2l, xslTransformPath, Options.Asap1bCcp, messageWriter);
            }
            catch (Exception ex)
            {
                if (messageWriter != null)
                {
                    messageWriter.Add(new Message(MessageCategory.Error, "Failed to save ASAP2 file: " + ex.Message));
                }

                throw new InvalidOperationException("Failed to save ASAP2 file", ex);
            }
        }

        #endregion
    }
}
