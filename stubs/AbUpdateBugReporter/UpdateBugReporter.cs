// Stand-in for the maker's crash reporter (AbUpdateBugReporter): written from its callers only.
// Instead of sending a report, it writes it to bugreport.txt beside the settings and to standard error.
using System;
using System.IO;
using AbCommons.Enums;
using AbFlexTrans;
using AbSettingsKeeper;

namespace AbUpdateBugReporter
{
    public static class UpdateBugReporter
    {
        private static string appName;
        private static float version;
        private static LicenseTypeEnum licenceType;
        private static string reportFile;

        public static void InitBugReportManager(string appName, float version, LicenseTypeEnum licenceType, LanguageInfo language, SettingsKeeper settings)
        {
            UpdateBugReporter.appName = appName;
            UpdateBugReporter.version = version;
            UpdateBugReporter.licenceType = licenceType;
            reportFile = Path.Combine(Path.GetDirectoryName(settings.FilePath), "bugreport.txt");
        }

        public static void ReportBug(Exception exception)
        {
            string report = string.Format("{0:o} {1} {2} ({3})\n{4}\n", DateTime.Now, appName, version, licenceType, exception);
            Console.Error.Write(report);
            if (reportFile == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(reportFile));
            File.AppendAllText(reportFile, report);
        }
    }
}
