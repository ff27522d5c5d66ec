// Shared by the stand-ins in this folder: reads the key=value lines of their files.
using System.Collections.Generic;

namespace Stubs
{
    internal static class KeyValueLines
    {
        /// <summary>
        /// The entries of the lines that hold an '=' after a key; the first '=' splits. With trim,
        /// spaces and line ends around key and value are dropped.
        /// </summary>
        public static Dictionary<string, string> Parse(IEnumerable<string> lines, bool trim)
        {
            var entries = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                int split = line.IndexOf('=');
                if (split <= 0)
                    continue;
                string key = line.Substring(0, split), value = line.Substring(split + 1);
                if (trim)
                    entries[key.Trim()] = value.Trim();
                else
                    entries[key] = value;
            }
            return entries;
        }
    }
}
