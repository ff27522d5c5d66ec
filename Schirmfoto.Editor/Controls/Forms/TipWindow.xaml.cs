/*
 * Runs a language-aware tip dialog that is owned by the main window, has a draggable header, and
 * offers two choices: open a purchase link, or just close. The constructor stores the window in
 * the static Instance, and the drag, close and button handlers all act through that property
 * rather than through this. Depending on C.L.IsGerman(), the constructor picks the tip image and
 * logo, and it also swaps the logo on the main window. The two hand cursors are loaded from files
 * under the application startup path, and the header handlers switch between them and the arrow
 * cursor.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AbSettings;
using Schirmfoto.Utils;

namespace Schirmfoto.Controls.Forms
{
    /// <summary>
    /// Interaction logic for TipWindow.xaml
    /// </summary>
    public partial class TipWindow
    {
        #region MembersAndConstructors

        /// <summary>
        /// Reassigned by every constructor call, so it points at the most recently created tip
        /// window.
        /// </summary>
        public static TipWindow Instance { get; private set; }

        public TipWindow()
        {
            InitializeComponent();
            Instance = this;
            // WPF keeps an owned window above its owner and minimizes and closes it along with the
            // owner; MainForm.Handle must already exist here.
            this.Owner = MainForm.Handle;
            this.Header.MouseLeftButtonDown += OnMoveWindow;
            this.Header.MouseLeave += Header_MouseLeave;
            // Besides this window's logo, AdjustLogo also replaces the main window's SFLogo, so
            // opening the tip changes the main form's logo too.
            this.AdjustLogo();
            this.AdjustTipImage();

            ((UserControl)Resources["CursorOpenHand"]).Cursor = new System.Windows.Input.Cursor(System.Windows.Forms.Application.StartupPath + @"\Images\Cursors\openhand.cur");
            ((UserControl)Resources["CursorGrabHand"]).Cursor = new System.Windows.Input.Cursor(System.Windows.Forms.Application.StartupPath + @"\Images\Cursors\grabhand.cur");
        }

        #endregion


        #region Methods
        /// <summary>
        /// Adjusts the tip image.
        /// </summary>
        private void AdjustTipImage()
        {
            // If the language check throws, the catch below falls back to the English image.
            try
            {
                if (C.L.IsGerman())
                {
                    this.TipImage.Source = new BitmapImage(new Uri("/Images/Icons/tipwindowimage_de.png", UriKind.Relative));
                }
                else
                {
                    this.TipImage.Source = new BitmapImage(new Uri("/Images/Icons/tipwindowimage_en.png", UriKind.Relative));
                }
            }
            catch (Exception)
            {
                this.TipImage.Source = new BitmapImage(new Uri("/Images/Icons/tipwindowimage_en.png", UriKind.Relative));
            }
        }

        private void Header_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void AdjustLogo()
        {
            try
            {
                if (C.L.IsGerman())
                {
                    this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                    MainForm.Handle.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                }
                else
                {
                    this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto_en.png", UriKind.Relative));
                    MainForm.Handle.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto_en.png", UriKind.Relative));
                }
            }
            catch (Exception)
            {
                // The fallback uses the same logo as the German branch, not the English one used
                // in the non-German branch.
                this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                MainForm.Handle.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
            }
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove is only called while the window is in normal state, active, and the
                // left button is still down; otherwise the header just shows the open-hand cursor.
                if (Instance == null) return;
                if (Instance.WindowState == WindowState.Normal 
                    && Instance.IsActive
                    && e.LeftButton == MouseButtonState.Pressed)
                {
                    // The grab cursor is set before DragMove, which does not return until the
                    // mouse button is released.
                    this.Cursor = ((UserControl)Resources["CursorGrabHand"]).Cursor;
                    Instance.DragMove();
                    // Marking the event handled stops it from bubbling further once the drag has
                    // run.
                    e.Handled = true;
                }
                else
                {
                    this.Cursor = ((UserControl)Resources["CursorOpenHand"]).Cursor;
                }
            }
            catch (Exception exception)
            {
                AbSettings.G.log(exception + " DragMove failed!");
                // The failure is logged, then rethrown with the original exception's text appended
                // to the message rather than attached as an inner exception.
                throw new InvalidOperationException("DragMoveFail" + exception);
            }
        }

        private void OnCloseWindow(object sender, EventArgs e)
        {
            try
            {
                if (Instance != null)
                {
                    Instance.Close();
                }
            }
            catch (Exception exception)
            {
                AbSettings.G.log("Error when closing this window on clicking on the close button! " + exception);
            }
        }

        private void DonateUs_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (C.L.IsGerman())
                {
                    // Process.Start receives the link string, which is picked by the same language
                    // check as the images.
                    Process.Start(G.S.BuyLink_de);
                }
                else
                {
                    Process.Start(G.S.BuyLink_en);
                }

                // The window closes only after Process.Start returns; if starting the link throws,
                // the catch logs the error and the window stays open.
                if (Instance != null)
                {
                    Instance.Close();
                }
            }
            catch (Exception exception)
            {
                G.log("Error when invoking buy link! " + exception);
            }
        }

        private void DoNotDonate_OnClick(object sender, RoutedEventArgs e)
        {
            if (Instance != null)
            {
                Instance.Close();
            }
        }
        #endregion
    }
}
