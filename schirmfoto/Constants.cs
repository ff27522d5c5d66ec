/*
 * Holds application-wide static values: name and version, paths to the main and zoom executables,
 * menu captions, an exceptions list, and shared translation and settings objects. The translation
 * and settings objects start null and must be assigned before any code reads them. GetLicenseType
 * decides the licence only from whether a schirmfoto.lic file sits next to the running executable,
 * and IsPlus compares against that result.
 */
using System;
using System.Windows.Forms;
using System.IO;
using AbFlexTrans;
using AbSettingsKeeper;

namespace schirmfoto
{
    public class Constants
    {
        public const string APPNAME = "schirmfoto";
        public const float APP_VERSION = 2.0f;
        public const string JOBNAME = "Schirmfoto";
                
        public static string paramLaunch = "%1";
        /// <summary>
        /// Both paths are built once, at type initialization, and assume the companion executables
        /// sit in the same folder as the running one.
        /// </summary>
        public static string appPathLaunch = Path.GetDirectoryName(Application.ExecutablePath) + "\\schirmfoto.main.exe";
        public static string zoomPathLaunch = Path.GetDirectoryName(Application.ExecutablePath) + "\\schirmfoto.zoom.exe";

        public static string menutext1 = "Take Screenshot of Full Desktop Area";
        public static string menutext2 = "Take Screenshot of Active Window";
        public static string menutext3 = "Show Icon in Application Title Bars";
        public static string menutext4 = "Load this application on Windows startup";
        public static string menutext5 = "About / Help / Info";
        public static string menutext6 = "Exit";
        public static string menutext7 = "Show Zoom";
        public static string menutext8 = "Take screenshot by selecting an own area";

        public static string APP_VERSION_DISPLAY = "2011 - 2.0";

        /// <summary>
        /// These start null; BuyNowForm dereferences li and sk, so they must be set first.
        /// </summary>
        public static AbFlexTrans.AbFlexTrans aft = null;
        public static AbFlexTrans.LanguageInfo li = null;
        public static AbSettingsKeeper.SettingsKeeper sk = null;

        public static string exceptions = "Doit.im;schirmfoto;Exportoptionen;Drucken;Media;VLC;CPU;Skype";
        /// <summary>
        /// Static initializers run in textual order, so exceptions is already set when this split
        /// runs once; it yields eight entries.
        /// </summary>
        public static string[] exceptionsSplit = Constants.exceptions.Split(';');

        public static string Affiliate = APPNAME;

        public static AbCommons.Enums.LicenseTypeEnum GetLicenseType()
        {
            string path = Path.GetDirectoryName(Application.ExecutablePath);

            // The check runs on every call with no caching, and the file's contents are never
            // read: only its presence selects PlusOpenSource_400.
            if (!File.Exists(path + "\\schirmfoto.lic"))
                return AbCommons.Enums.LicenseTypeEnum.Licensed_100;

            return AbCommons.Enums.LicenseTypeEnum.PlusOpenSource_400;
        }

        /// <summary>
        /// Whether the licence is the Plus one.
        /// </summary>
        public static bool IsPlus()
        {
            return GetLicenseType() == AbCommons.Enums.LicenseTypeEnum.PlusOpenSource_400;
        }
    }
}
