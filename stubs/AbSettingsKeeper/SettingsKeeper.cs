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

    public class SettingsKeeper
    {
        private readonly Dictionary<string, string> entries = new Dictionary<string, string>();

        public SettingsKeeper(ManagerType type, string appName)
        {
            FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appName, "settings.txt");
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                    entries[line.Substring(0, split)] = line.Substring(split + 1);
            }
        }

        /// <summary>The file that holds the entries; the crash reporter writes beside it.</summary>
        public string FilePath { get; }

        public SettingsEntry GetEntry(string key)
        {
            string value;
            return entries.TryGetValue(key, out value) ? new SettingsEntry(value) : null;
        }

        public string GetValue(string key, string defaultValue)
        {
            string value;
            return entries.TryGetValue(key, out value) ? value : defaultValue;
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
            if (entries.Remove(key))
                Save();
        }

        private void Store(string key, string value)
        {
            entries[key] = value;
            Save();
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, entries.Select(e => e.Key + "=" + e.Value));
        }
    }
}
