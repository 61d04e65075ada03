using System;
using System.Collections.Generic;

namespace CmdLineCommon
{
    /// <summary>
    /// The program's command line: /name:value arguments and bare /flag arguments.
    /// An argument that does not start with '/' continues the value of the one before it (a value with spaces).
    /// </summary>
    public class Params
    {
        private Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private List<string> m_flags = new List<string>();

        public Params(string[] args)
        {
            string lastName = null;
            foreach (string argument in args)
            {
                if (argument.StartsWith("/"))
                {
                    int colon = argument.IndexOf(':');
                    if (colon < 0)
                    {
                        m_flags.Add(argument.Substring(1).ToLowerInvariant());
                        lastName = null;
                    }
                    else
                    {
                        lastName = argument.Substring(1, colon - 1);
                        m_values[lastName] = argument.Substring(colon + 1).Trim('"');
                    }
                }
                else if (lastName != null)
                {
                    m_values[lastName] = m_values[lastName] + " " + argument.Trim('"');
                }
            }
        }

        public bool HasParameter(string name)
        {
            return m_values.ContainsKey(name);
        }

        public string FetchParamValue(string name)
        {
            string value;
            if (m_values.TryGetValue(name, out value))
                return value;
            return string.Empty;
        }

        public bool HasSimpleParam(string name)
        {
            return m_flags.Contains(name.ToLowerInvariant());
        }
    }
}
