/*
 * Helpers shared by the tests. They find the example inputs by walking up from the test binaries,
 * make a fresh temp folder, and launch the built program through the dotnet host, capturing its
 * exit code and both output streams. They also run code under a chosen culture and write an
 * identity XSLT template. MessageList stands in as the IMessageCollector, so tests can read back
 * the logged texts by category.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

using LorlaVex.ASAP2;

namespace LorlaVex.ASAP2.Tests
{
    /// <summary>
    /// The example inputs, a scratch folder, and the built program run as a user runs it.
    /// </summary>
    static class TestFiles
    {
        public static string Example(string name)
        {
            string dir = AppContext.BaseDirectory;

            // Climbs one parent directory at a time from the test output directory until it
            // reaches one that holds an examples folder, so the lookup works from any nested build
            // output path.
            while (!Directory.Exists(Path.Combine(dir, "examples")))
            {
                dir = Path.GetDirectoryName(dir);
            }

            return Path.Combine(dir, "examples", name);
        }

        public static string NewFolder()
        {
            // The N format gives 32 hex digits without hyphens, so each call gets its own folder;
            // nothing here deletes it afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "lorlavex tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static (int ExitCode, string Out, string Error) Run(params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "LorlaVex.ASAP2.dll"));

            foreach (string arg in args)
            {
                start.ArgumentList.Add(arg);
            }

            using (Process process = Process.Start(start))
            {
                // Standard error is drained asynchronously while standard output is read
                // synchronously, so neither redirected pipe can fill up and stall the child;
                // WaitForExit comes only after both reads.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output, error.Result);
            }
        }

        /// <summary>
        /// Runs the action with the current culture set to the named one.
        /// </summary>
        public static void InCulture(string name, Action action)
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);

            try
            {
                action();
            }
            finally
            {
                // Restoring in finally keeps a failing assertion inside the action from leaving
                // the changed culture on the thread for later tests.
                CultureInfo.CurrentCulture = before;
            }
        }

        /// <summary>
        /// A template that copies the model's XML as it is.
        /// </summary>
        public static string CopyTemplate(string dir)
        {
            string path = Path.Combine(dir, "copy.xslt");
            File.WriteAllText(path, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
                "<xsl:template match=\"/\"><xsl:copy-of select=\".\"/></xsl:template></xsl:stylesheet>");
            return path;
        }
    }

    class MessageList : IMessageCollector
    {
        public List<Message> Messages = new List<Message>();

        public void Add(IMessage msg)
        {
            // The cast throws InvalidCastException for any IMessage that is not a Message.
            Messages.Add((Message)msg);
        }

        public List<string> Texts(MessageCategory category)
        {
            // Keeps the order in which messages arrived, which the tests compare against ordered
            // lists of expected texts.
            return Messages.FindAll(m => m.Category == category).ConvertAll(m => m.Text);
        }
    }
}
