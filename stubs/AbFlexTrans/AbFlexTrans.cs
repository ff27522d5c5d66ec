// Stand-in for the maker's translation library (AbFlexTrans): written from its callers only.
// Reads the .lang files (key=value lines) in the lang folder beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using AbSettingsKeeper;

namespace AbFlexTrans
{
    public class AbFlexTrans
    {
        /// <summary>The settings key that holds the chosen language's name.</summary>
        public const string LANGUAGE_KEY = "language";
        public const string STANDARD_LANGUAGE = "de";

        public static string LangDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang"); }
        }

        public LanguageInfo GetLanguage(SettingsKeeper settings)
        {
            return Load(settings.GetValue(LANGUAGE_KEY, null));
        }

        public LanguageInfo GetBestLanguageAutoGuess()
        {
            return Load(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
        }

        public LanguageInfo GetStandardLanguage()
        {
            return Load(STANDARD_LANGUAGE);
        }

        private static LanguageInfo Load(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            string file = Path.Combine(LangDirectory, name + ".lang");
            if (!File.Exists(file))
                return null;
            return new LanguageInfo(name, Stubs.KeyValueLines.Parse(File.ReadAllLines(file), true));
        }
    }

    public class LanguageInfo
    {
        private readonly Dictionary<string, string> entries;

        public LanguageInfo(string languageName, Dictionary<string, string> entries)
        {
            LanguageName = languageName;
            this.entries = entries;
        }

        public string LanguageName { get; }

        /// <summary>
        /// The translation of key, with each \\n as a line break; a key that the file lacks is
        /// given back as it is.
        /// </summary>
        public string GetEntry(string key)
        {
            string value;
            return entries.TryGetValue(key, out value) ? value.Replace("\\n", "\n") : key;
        }
    }
}
