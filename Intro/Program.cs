/*
 * Starts the Windows Forms app: it loads stored settings, picks a UI language, starts crash
 * reporting and sends unhandled exceptions to the bug reporter. It then stores the settings,
 * translator and language in static fields on Constants and runs the main form. After that form
 * closes, a registration dialog may appear unless the license is the portable pro type.
 */
using System;
using System.Windows.Forms;
using schirmfoto;
using AbLiteRegistration;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using AbFlexTrans; 

namespace Intro
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SettingsKeeper settingsKeeper = new SettingsKeeper(ManagerType.FileManager, "schirmfoto");

            AbFlexTrans.AbFlexTrans aft = new AbFlexTrans.AbFlexTrans();

            // The first non-null result wins: the language saved in settings, then an automatic
            // guess, then the standard language.
            LanguageInfo li = (aft.GetLanguage(settingsKeeper)
                               ?? aft.GetBestLanguageAutoGuess()
                               ?? aft.GetStandardLanguage());

            // initialize crash reporter
            AbUpdateBugReporter.UpdateBugReporter.InitBugReportManager("schirmfoto", Constants.APP_VERSION, Constants.GetLicenseType(),
                li, settingsKeeper);

            // Exceptions on the UI thread go to HandleThreadException and all others to
            // UnhandledException, and both report them as bugs.
            Application.ThreadException +=
                new System.Threading.ThreadExceptionEventHandler(HandleThreadException);
            AppDomain.CurrentDomain.UnhandledException += UnhandledException;

            // These are set before Form1 is built, so the form and the registration dialog can
            // read them.
            Constants.sk = settingsKeeper;
            Constants.aft = aft;
            Constants.li = li;

            try
            {
                Application.Run(new Form1());

                // This runs only once Application.Run returns, when the main form has closed.
                if (Constants.GetLicenseType() != AbCommons.Enums.LicenseTypeEnum.AbProPortable)
                {
                    LiteRegistrationDefaultGUI.ShowRegistrationDialogIfNecessary(Constants.li, Constants.sk, Constants.Affiliate);
                }
                
            }
            catch (Exception ex)
            {
                AbUpdateBugReporter.UpdateBugReporter.ReportBug(ex);
            }


        }

       
        private static void HandleThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            AbUpdateBugReporter.UpdateBugReporter.ReportBug(e.Exception);
        }

        private static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            AbUpdateBugReporter.UpdateBugReporter.ReportBug(ex);
        }

        
    }
}
