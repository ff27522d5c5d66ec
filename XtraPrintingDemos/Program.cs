/*
 * Starts the application: shows the splash screen, registers skins, loads settings and picks a UI
 * language, then sets up bug reporting. The settings keeper, translator and language are stored in
 * schirmfoto.Constants for the rest of the program. An update check may run before the main form
 * opens. Unhandled UI-thread exceptions, and any exception escaping Application.Run, go to the bug
 * reporter.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.UserSkins;
using DevExpress.Skins;
using schirmfoto.common;

using AbSettingsKeeper;
using AbFlexTrans;
using AbUpdater;
using AbUpdater.GUI;
using AbUpdateBugReporter;

namespace XtraPrintingDemos
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Splash.ShowSplashScreen();

             OfficeSkins.Register();
            SkinManager.EnableFormSkins();

            SettingsKeeper sk = new SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.ApplicationName, "schirmfoto");
                AbFlexTrans.AbFlexTrans aft = new AbFlexTrans.AbFlexTrans();
                LanguageInfo li = aft.GetLanguage(sk);
            // The language falls back in order: the stored choice, then an automatic guess, then
            // the standard language.
            if (li == null)
            {
                li = aft.GetBestLanguageAutoGuess();
                if (li == null) li = aft.GetStandardLanguage();
            }

            UpdateBugReporter.InitBugReportManager("schirmfoto", schirmfoto.Constants.APP_VERSION, AbCommons.Enums.LicenseTypeEnum.Free, li, sk);
            
            // Registered before Application.Run so exceptions raised in the message loop are
            // reported instead of showing the default dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(HandleThreadException);

            // These must be set before updateCheck, which reads Constants.sk and Constants.li
            // rather than only its parameters.
            schirmfoto.Constants.sk = sk;
            schirmfoto.Constants.aft = aft;
            schirmfoto.Constants.li = li;

            try
            {
               
         
                Application.EnableVisualStyles();
                updateCheck(sk,li);

                Application.Run(new MainForm());
            }
            catch (Exception er)
            {
                UpdateBugReporter.ReportBug(er);
            }
        }


        static void updateCheck(SettingsKeeper sk, LanguageInfo language)
        {
            // Any exception during the check is swallowed, so a failed check never stops startup.
            try
            {
                // With no stored value, the default lies far enough back that the first run always
                // checks; a value that does not read (written under other regional settings) too.
                var lastUpdateCheckString = schirmfoto.Constants.sk.GetValue("lastUpdateCheck", DateTime.Parse("2009-01-01").ToString(CultureInfo.InvariantCulture));
                DateTime lastUpdateCheck;
                // A check runs when the stored value is unreadable or more than 14 days old; 15
                // days triggers one, exactly 14 does not.
                bool doLastUpdateCheck = !DateTime.TryParse(lastUpdateCheckString, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastUpdateCheck) || (DateTime.Now - lastUpdateCheck).TotalDays > 14;
                if (doLastUpdateCheck)
                {
                    // The timestamp is written before downloading, so a failed download still
                    // delays the next attempt by 14 days.
                    schirmfoto.Constants.sk.SetEntry("lastUpdateCheck", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                    var updateCheck = new ManualUpdateCheck("schirmfoto", schirmfoto.Constants.APP_VERSION, schirmfoto.Constants.GetLicenseType(), language, sk);
                    updateCheck.DownloadUpdateInfo();
                    // The user is asked only when there is a major update or a settings update.
                    if (updateCheck.HasMajorUpdate() || updateCheck.HasSettingsUpdate())
                    {
                        // The splash is closed so the question box is not left behind it.
                        Splash.CloseForm();
                        var wantToSee = MessageBox.Show(text: schirmfoto.Constants.li.GetEntry("schirmfoto.updatecheck"), caption: "Schirmfoto", buttons: MessageBoxButtons.YesNo, icon: MessageBoxIcon.Asterisk);
                        if (wantToSee == DialogResult.Yes)
                        {
                            GuiBasedUpdateCheck guibasedCheck = new GuiBasedUpdateCheck(updateCheck, language);
                            guibasedCheck.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        static void HandleThreadException(object sender, ThreadExceptionEventArgs e)
        {
            UpdateBugReporter.ReportBug(e.Exception);
        }

    }
}
