// Stand-in for the maker's shared application helpers (AbSettings.G): the members that the program
// calls, written from its callers only.
using System;
using System.IO;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;

namespace AbSettings
{
    public static class G
    {
        private static SettingsKeeper sk;

        /// <summary>The program's own Properties.Settings, handed over by the WPF program at its start.</summary>
        public static dynamic S { get; set; }

        /// <summary>The settings keeper of "schirmfoto".</summary>
        public static SettingsKeeper Sk
        {
            get { return sk ?? (sk = new SettingsKeeper(ManagerType.FileManager, "schirmfoto")); }
        }

        /// <summary>The folder that SchirmfotoSettings' Logs_Click opens.</summary>
        public static string LogDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Abelssoft", "schirmfoto"); }
        }

        /// <summary>Appends a dated line to schirmfoto.log in LogDirectory.</summary>
        public static void log(string message)
        {
            Directory.CreateDirectory(LogDirectory);
            File.AppendAllText(Path.Combine(LogDirectory, "schirmfoto.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }

        /// <summary>The running program's folder.</summary>
        public static string GetAppDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>The local language folder, ending with a separator.</summary>
        public static string GetLocalAppDataLangPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "schirmfoto", "lang") + Path.DirectorySeparatorChar;
        }
    }
}
