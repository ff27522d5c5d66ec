/*
 * Runs the settings window. The constructor wires header dragging and cursors, picks the logo by
 * UI language for both this window and the main form, binds the static_C resource as data context
 * and shows year and version. Links in the window start an update check, open the log folder or
 * launch the translation editor. The static Instance tracks the open window: ShowSettingsWindow
 * opens it modally through ShowForm, and CloseForm closes it and clears Instance so it can be
 * opened again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using AbSettings;

namespace Schirmfoto.Controls.Forms
{
    using System.Threading;
    using System.Windows.Threading;

    using GalaSoft.MvvmLight.Messaging;

    using Schirmfoto.Utils;
    using Schirmfoto.ViewModel;

    public partial class SchirmfotoSettings
    {
        public static SchirmfotoSettings Instance { get; private set; }

        public SchirmfotoSettings()
        {
            this.InitializeComponent();
            Owner = MainForm.Handle;
            Header.MouseLeftButtonDown += this.OnMoveWindow;
            Header.MouseLeave += Header_MouseLeave;
            // The two lines after AdjustLogo load the open and grab hand cursors from the
            // Images\Cursors folder under the startup path. They are stored on UserControl
            // resources, and OnMoveWindow reads them back from there.
            this.AdjustLogo();
            ((UserControl)this.Resources["CursorOpenHand"]).Cursor = new Cursor(System.Windows.Forms.Application.StartupPath + "\\Images\\Cursors\\openhand.cur");
            ((UserControl)this.Resources["CursorGrabHand"]).Cursor = new Cursor(System.Windows.Forms.Application.StartupPath + "\\Images\\Cursors\\grabhand.cur");
            // FindResource throws if static_C cannot be found, so construction fails without it.
            this.DataContext = this.FindResource("static_C");
            this.VersionNr.Text = String.Format("{0} ({1})", AbSettings.G.S.Year, AbSettings.G.S.AppVersion);
        }

        private void Header_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void AdjustLogo()
        {
            try {
                // The same logo also goes to the main form's SFLogo, so opening settings updates
                // the main window's logo too; any failure falls back to the German logo.
                if (C.L.IsGerman()) {
                    this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                    MainForm.Handle.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                } else {
                    this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto_en.png", UriKind.Relative));
                    MainForm.Handle.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto_en.png", UriKind.Relative));
                }
            } catch (Exception) {
                this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                MainForm.Handle.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
            }
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try {
                // When Instance is null nothing happens; Instance is set by ShowForm.
                if (Instance != null) {
                    if (Instance.WindowState == WindowState.Normal && Instance.IsActive && e.LeftButton == MouseButtonState.Pressed) {
                        this.Cursor = ((UserControl)this.Resources["CursorGrabHand"]).Cursor;
                        Instance.DragMove();
                        e.Handled = true;
                    } else {
                        this.Cursor = ((UserControl)this.Resources["CursorOpenHand"]).Cursor;
                    }
                }
            } catch (Exception ex) {
                // The failure is logged and rethrown as InvalidOperationException with the
                // original text appended.
                AbSettings.G.log(ex + " DragMove failed!");
                throw new InvalidOperationException("DragMoveFail" + ex);
            }
        }

        private void Click_Language_Missing(object sender, MouseButtonEventArgs e)
        {
            try {
                this.Cursor = Cursors.Wait;
                string abTranslationeditorPath = Path.Combine(AbSettings.G.GetAppDirectory(), "AbFlexTransEditor.exe");
                // The file name is appended directly, so this relies on the returned language path
                // ending with a separator. Without default.lang, the editor gets only the argument
                // default.
                if (!File.Exists(AbSettings.G.GetLocalAppDataLangPath() + "default.lang")) 
                    Process.Start(abTranslationeditorPath, "default");
                else 
                    Process.Start(abTranslationeditorPath, "filepath=\"" + AbSettings.G.GetLocalAppDataLangPath() + "default.lang\" appName=\"" + AbSettings.G.S.AppName + "\" showinstructions=true");
            } catch (Exception ex) {
                AbSettings.G.log("Abflextranseditor does not start! " + ex);
            }
            // This line is outside the try, so the arrow cursor comes back even when the launch
            // fails.
            this.Cursor = Cursors.Arrow;
        }

        private void Update_Click(object sender, MouseButtonEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            App.CheckForUpdates(false);
            this.Cursor = Cursors.Arrow;
        }

        private void Logs_Click(object sender, MouseButtonEventArgs e)
        {
            // Builds a fixed folder path under the roaming application-data folder and creates it
            // if missing, so the shell is given an existing folder to open.
            var logsPath = string.Format(@"{0}\Abelssoft\{1}\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "schirmfoto");
            if (!Directory.Exists(logsPath)) Directory.CreateDirectory(logsPath);
            Process.Start(logsPath);
        }

        #region Windowhandling
        public static Thread mThread;
        
        private static void ShowForm()
        {
            Instance = new SchirmfotoSettings();
            // Instance is set before ShowDialog, which blocks until the window closes, so
            // OnMoveWindow and OnCloseWindow can use it while the window is open.
            Instance.ShowDialog();
        }

        public static void CloseForm()
        {
            if (Instance == null) return;
            Instance.Close();
            // Clearing Instance lets ShowSettingsWindow open a new window.
            Instance = null;
        }

        public static void ShowSettingsWindow()
        {
            // Only one settings window can be open at a time: a call while Instance is set returns
            // at once.
            if (Instance != null) return;
            mThread = new Thread(() => {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));
                Instance = new SchirmfotoSettings();
                Instance.Closed += delegate {
                    Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                };
                Instance.Show();
                Dispatcher.Run();
            });
            ShowForm();
        }

        private void OnCloseWindow(object sender, EventArgs e)
        {
            try {
                // CloseForm closes the window in Instance; when Instance is null the click does
                // nothing.
                if (Instance != null) CloseForm();
            } catch (Exception ex) {
                AbSettings.G.log("Error when closing this window on clicking outside! " + ex);
            }
        }
        #endregion
    }
}
