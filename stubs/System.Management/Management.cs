// Stand-in for WMI (System.Management): Mono's own throws NotImplementedException. It answers the
// query for Win32_OperatingSystem's Caption from the running system; other queries find nothing.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            var found = new List<ManagementObject>();
            if (query.IndexOf("Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase) >= 0)
                found.Add(new ManagementObject(new Dictionary<string, object> { { "Caption", OperatingSystemCaption() } }));
            return new ManagementObjectCollection(found);
        }

        public void Dispose()
        {
        }

        /// <summary>The system's own name: PRETTY_NAME of /etc/os-release where there is one.</summary>
        private static string OperatingSystemCaption()
        {
            const string osRelease = "/etc/os-release";
            string pretty = File.Exists(osRelease)
                ? File.ReadAllLines(osRelease).FirstOrDefault(l => l.StartsWith("PRETTY_NAME="))
                : null;
            return pretty != null ? pretty.Substring("PRETTY_NAME=".Length).Trim('"') : Environment.OSVersion.VersionString;
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }
}
