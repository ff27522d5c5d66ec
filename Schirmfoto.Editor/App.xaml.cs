using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using AbFlexTrans;
using AbSettings;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using schirmfoto;

namespace Schirmfoto
{
    /// <summary>
    /// The editor's start: settings, language, the screenshot to edit, then the main window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>The screenshot that the editor opens.</summary>
        public static string FileName { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            G.S = Schirmfoto.Properties.Settings.Default;

            Constants.sk = new SettingsKeeper(ManagerType.FileManager, Constants.APPNAME);
            Constants.aft = new AbFlexTrans.AbFlexTrans();
            Constants.li = Constants.aft.GetLanguage(Constants.sk)
                           ?? Constants.aft.GetBestLanguageAutoGuess()
                           ?? Constants.aft.GetStandardLanguage();

            FileName = e.Args.Length > 0 ? e.Args[0] : CaptureScreenToFile();
            Utils.C.AttachPath = FileName;

            MainWindow = new MainForm();
            MainWindow.Show();
        }

        /// <summary>A capture of the primary screen, saved as a temporary PNG.</summary>
        private static string CaptureScreenToFile()
        {
            Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            string path = Path.ChangeExtension(Path.GetTempFileName(), "png");
            using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(bounds.Location, System.Drawing.Point.Empty, bounds.Size);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// Runs the main window's update check; unless onlyWhenDue, the time of the last check is
        /// forgotten first, so it checks now.
        /// </summary>
        public static void CheckForUpdates(bool onlyWhenDue)
        {
            if (!onlyWhenDue)
                Constants.sk.RemoveEntry("lastUpdateCheck");
            MainForm.Handle.WorkThreadFunction();
        }
    }
}
