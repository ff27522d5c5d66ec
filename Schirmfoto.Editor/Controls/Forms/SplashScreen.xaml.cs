using System;
using System.Windows;

namespace Schirmfoto.Controls.Forms
{
    using System.Threading;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    using Schirmfoto.Utils;

    public partial class SplashScreen
    {
        /// <summary>
        /// Set where the splash is created and cleared by CloseForm. While it is non-null,
        /// ShowPreloader opens no second splash.
        /// </summary>
        public static SplashScreen SplashInstance { get; private set; }

        public SplashScreen()
        {
            this.InitializeComponent();
            this.AdjustLogo();
        }

        /// <summary>
        /// Picks the German or English logo for this window only. Any failure falls back to the
        /// German logo.
        /// </summary>
        private void AdjustLogo()
        {
            try {
                if (C.L.IsGerman()) {
                    this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                } else {
                    this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto_en.png", UriKind.Relative));
                }
            } catch (Exception) {
                this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
            }
        }
        
        #region Windowhandling
        public static Thread mThread;

        private static void ShowForm()
        {
            SplashInstance = new SplashScreen();
            // Show does not block, so loading can continue while the splash is visible.
            SplashInstance.Show();
        }

        /// <summary>
        /// Does nothing when no splash is open. The splash is closed on its own thread. Clearing
        /// the instance lets ShowPreloader show a new one.
        /// </summary>
        public static void CloseForm()
        {
            if (SplashInstance == null) return;
            SplashInstance.Dispatcher.Invoke(new Action(SplashInstance.Close));
            SplashInstance = null;
        }

        public static void ShowPreloader()
        {
            if (SplashInstance != null) return;
            mThread = new Thread(() => {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));
                ShowForm();
                // Nothing is handled before Dispatcher.Run, so the splash cannot close before this.
                SplashInstance.Closed += delegate {
                    Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                };
                Dispatcher.Run();
            });
            // The splash gets its own STA thread, so it renders while the calling thread loads.
            mThread.SetApartmentState(ApartmentState.STA);
            mThread.IsBackground = true;
            mThread.Start();
        }
        #endregion
    }
}
