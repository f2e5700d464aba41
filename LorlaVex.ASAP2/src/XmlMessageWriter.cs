using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace LorlaVex.ASAP2
{
    /// <summary>
    /// Collects messages in memory and serializes itself as an "Application_Log" XML document to
    /// the given path.
    /// </summary>
    [XmlRoot("Application_Log")]
    public class XmlMessageWriter : IMessageCollector
    {
        List<IMessage> messages;
        string logPath;

        public XmlMessageWriter(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            logPath = path;

            // .NET runs no finalizers when the process exits, so the file is written then.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Write();
        }

        // for serialization purposes
        protected XmlMessageWriter()
        {
        }

        /// <summary>
        /// The file is written when the process exits, by the handler that the constructor adds.
        /// </summary>
        ~XmlMessageWriter()
        {
            Write();
        }

        public int Errors
        {
            get
            {
                // how many messages are errors?
                int errors = 0;

                if (messages != null)
                {
                    foreach (IMessage msg in messages)
                    {
                        if (msg.Category == MessageCategory.Error)
                        {
                            errors++;
                        }
                    }
                }

                return errors;
            }
            // The empty setter exists only so XmlSerializer will include the computed count;
            // values read back are discarded.
            set
            { 
                // used for serialization purposes 
            }
        }

        public int Warnings
        {
            get
            {
                int warnings = 0;

                if (messages != null)
                {
                    foreach (IMessage msg in messages)
                    {
                        if (msg.Category == MessageCategory.Warning)
                        {
                            warnings++;
                        }
                    }
                }

                return warnings;
            }
            set
            {
                // used for serialization purposes 
            }
        }

        /// <summary>
        /// Typed as object[] with Message as the item type so IMessage entries can be serialized;
        /// entries of another IMessage type would fail serialization.
        /// </summary>
        [XmlArray, XmlArrayItem(Type = typeof(Message))]
        public object[] Messages
        {
            get
            {
                if (messages == null)
                {
                    return new Message[0];
                }

                return messages.ToArray();
            }
            set
            {
                // used for serialization purposes 
            }
        }

        public void Add(IMessage msg)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            if (messages == null)
            {
                messages = new List<IMessage>();
            }

            messages.Add(msg);
        }

        /// <summary>
        /// An empty collection still creates the internal list.
        /// </summary>
        public void AddRange(ICollection<IMessage> messages)
        {
            if (messages == null)
            {
                throw new ArgumentNullException("messages");
            }

            if (this.messages == null)
            {
                this.messages = new List<IMessage>();
            }

            if (messages.Count > 0)
            {
                this.messages.AddRange(messages);
            }
        }

        void Write()
        {
            if (!string.IsNullOrEmpty(logPath))
            {
                try
                {
                    using (TextWriter writer = new StreamWriter(logPath))
                    {
                        // GetType() is used so a derived writer serializes its own members too.
                        XmlSerializer serializer = new XmlSerializer(this.GetType());
                        serializer.Serialize(writer, this);
                    }
                }
                catch (Exception ex)
                {
                    // This runs as the process exits, so a log that cannot be written fails the run
                    // here instead of ending it with an unhandled exception.
                    Console.Error.WriteLine("Failed to write log file: " + ex.Message);
                    Environment.ExitCode = 1;
                }
            }
        }
    }
}
