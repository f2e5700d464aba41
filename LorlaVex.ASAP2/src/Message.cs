/*
 * Holds one log entry (a category, its text and the time it was created) behind IMessage.
 * XmlMessageWriter serializes these with XmlSerializer, so every property has a public setter and
 * there is a protected parameterless constructor.
 */
using System;

namespace LorlaVex.ASAP2
{
    public class Message : IMessage
    {
        private MessageCategory category;
        public MessageCategory Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }

        /// <summary>
        /// Set to local time when the instance is constructed. The setter lets deserialization
        /// overwrite it.
        /// </summary>
        DateTime timeStamp = DateTime.Now;
        public DateTime TimeStamp
        {
            get
            {
                return timeStamp;
            }
            set
            {
                timeStamp = value;
            }
        }

        string text = string.Empty;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        // used for serialization
        protected Message()
        {
        }

        public Message(MessageCategory cat, string msg)
        {
            category = cat;
            text = msg;
        }
    }
}
