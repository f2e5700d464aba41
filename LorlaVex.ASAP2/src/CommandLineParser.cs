using System;
using System.Collections.Generic;
using System.Text;

namespace LorlaVex.ASAP2
{
    /// <summary>
    /// Handles one switch; value is the token that follows the switch, or null when there is none.
    /// </summary>
    public delegate void SimpleSwitchHandler(string @switch, string value);

    /// <summary>
    /// Parses a whole command line, as Environment.CommandLine gives it, and calls the handler of
    /// each switch in command-line order. The first token is the program's own path.
    /// </summary>
    public class CommandLineParser
    {
        string commandLine;
        Dictionary<string, SimpleSwitchHandler> switches = new Dictionary<string, SimpleSwitchHandler>();

        public CommandLineParser(string commandLine)
        {
            this.commandLine = commandLine;
        }

        /// <summary>
        /// Switch names are compared without case when set.
        /// </summary>
        public bool CaseInsensitive { get; set; }

        public void AddSwitch(string name, SimpleSwitchHandler handler)
        {
            switches.Add(name, handler);
        }

        public void Parse()
        {
            List<string> tokens = Tokenize(commandLine);

            for (int index = 1; index < tokens.Count; index++)
            {
                string name = SwitchName(tokens[index]);

                if (name == null)
                {
                    continue;
                }

                // The next token is the value, unless it is itself a switch.
                string value = null;

                if (index + 1 < tokens.Count && SwitchName(tokens[index + 1]) == null)
                {
                    value = tokens[++index];
                }

                switches[name](name, value);
            }
        }

        /// <summary>
        /// Returns the added switch that the token names, or null.
        /// </summary>
        string SwitchName(string token)
        {
            if (token.StartsWith("-"))
            {
                foreach (string name in switches.Keys)
                {
                    if (string.Compare(token.Substring(1), name, CaseInsensitive) == 0)
                    {
                        return name;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Splits at white space; double quotes keep a value with spaces together, and \" is a quote
        /// inside a value.
        /// </summary>
        static List<string> Tokenize(string commandLine)
        {
            List<string> tokens = new List<string>();
            StringBuilder token = new StringBuilder();
            bool inToken = false, quoted = false;

            for (int index = 0; index < commandLine.Length; index++)
            {
                char c = commandLine[index];

                if (c == '\\' && index + 1 < commandLine.Length && commandLine[index + 1] == '"')
                {
                    token.Append('"');
                    index++;
                    inToken = true;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                    inToken = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (inToken)
                    {
                        tokens.Add(token.ToString());
                        token.Clear();
                        inToken = false;
                    }
                }
                else
                {
                    token.Append(c);
                    inToken = true;
                }
            }

            if (inToken)
            {
                tokens.Add(token.ToString());
            }

            return tokens;
        }
    }
}
