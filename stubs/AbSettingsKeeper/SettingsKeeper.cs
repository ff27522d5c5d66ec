// Stand-in for the maker's settings store (AbSettingsKeeper): written from its callers only.
// Keeps the entries of one application as key=value lines in a file under the user's application data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AbSettingsKeeper.Managers;

namespace AbSettingsKeeper.Managers
{
    public enum ManagerType
    {
        FileManager,
        ApplicationName
    }
}

namespace AbSettingsKeeper
{
    public class SettingsEntry
    {
        public SettingsEntry(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public DateTime? DateValue
        {
            get
            {
                DateTime date;
                return DateTime.TryParse(Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date) ? date : (DateTime?)null;
            }
        }
    }

    /// <summary>
    /// Every call reads the file anew, so keepers of the same application, in this process or
    /// another, see each other's entries.
    /// </summary>
    public class SettingsKeeper
    {
        public SettingsKeeper(ManagerType type, string appName)
        {
            FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appName, "settings.txt");
        }

        /// <summary>The file that holds the entries; the crash reporter writes beside it.</summary>
        public string FilePath { get; }

        public SettingsEntry GetEntry(string key)
        {
            string value;
            return Load().TryGetValue(key, out value) ? new SettingsEntry(value) : null;
        }

        public string GetValue(string key, string defaultValue)
        {
            string value;
            return Load().TryGetValue(key, out value) ? value : defaultValue;
        }

        public void SetEntry(string key, DateTime value)
        {
            Store(key, value.ToString("o", CultureInfo.InvariantCulture));
        }

        public void SetEntry(string key, string value)
        {
            Store(key, value);
        }

        public void SetEntry(string key, bool value)
        {
            Store(key, value.ToString());
        }

        public void RemoveEntry(string key)
        {
            Dictionary<string, string> entries = Load();
            if (entries.Remove(key))
                Save(entries);
        }

        private void Store(string key, string value)
        {
            Dictionary<string, string> entries = Load();
            entries[key] = value;
            Save(entries);
        }

        private Dictionary<string, string> Load()
        {
            return File.Exists(FilePath)
                ? Stubs.KeyValueLines.Parse(File.ReadAllLines(FilePath), false)
                : new Dictionary<string, string>();
        }

        private void Save(Dictionary<string, string> entries)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, entries.Select(e => e.Key + "=" + e.Value));
        }
    }
}
