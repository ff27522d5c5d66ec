/*
 * Runs the email window. The constructor records the window in the static Handle, makes the main
 * form its owner, wires header dragging and cursors, and picks the logo by UI language. It also
 * hands OverlayGrid to the view model so the view model can reach that grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Schirmfoto.Controls.Forms
{
    using System;

    public partial class SendEmailWindow
    {
        public static SendEmailWindow Handle;

        public SendEmailWindow()
        {
            Handle = this;
            this.InitializeComponent();
            this.Owner = MainForm.Handle;
            this.Header.MouseLeftButtonDown += this.OnMoveWindow;
            Header.MouseLeave += Header_MouseLeave;
            this.AdjustLogo();
            ((UserControl)this.Resources["CursorOpenHand"]).Cursor = new Cursor(System.Windows.Forms.Application.StartupPath + "\\Images\\Cursors\\openhand.cur");
            ((UserControl)this.Resources["CursorGrabHand"]).Cursor = new Cursor(System.Windows.Forms.Application.StartupPath + "\\Images\\Cursors\\grabhand.cur");
            // DataContext is read right after InitializeComponent, so it must come from the XAML.
            // If it is missing or of another type, the view model never gets the overlay grid.
            var mailDC = this.DataContext as Schirmfoto.ViewModel.SendEmailViewmodel;
            if (mailDC != null) mailDC.OverlayGrid = OverlayGrid;
        }

        private void Header_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void AdjustLogo()
        {
            try {
                // This also sets the main form's logo; on any failure both logos fall back to the
                // German one.
                if (Schirmfoto.Utils.C.L.IsGerman()) {
                    this.SFLogo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                    MainForm.Handle.SFLogo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                } else {
                    this.SFLogo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Images/Icons/logo_schirmfoto_en.png", UriKind.Relative));
                    MainForm.Handle.SFLogo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Images/Icons/logo_schirmfoto_en.png", UriKind.Relative));
                }
            }
            catch (Exception) {
                this.SFLogo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                MainForm.Handle.SFLogo.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
            }
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try {
                // Dragging acts on Handle, the most recently constructed email window. It happens
                // only when that window is in normal state and active and the left button is down;
                // otherwise only the open-hand cursor is shown.
                if ((Handle.WindowState != WindowState.Normal) || !Handle.IsActive || !(e.LeftButton == MouseButtonState.Pressed)) {
                    this.Cursor = ((UserControl)this.Resources["CursorOpenHand"]).Cursor;
                } else {
                    this.Cursor = ((UserControl)this.Resources["CursorGrabHand"]).Cursor;
                    Handle.DragMove();
                    e.Handled = true;
                }
            } catch (Exception) {
                // The original exception is replaced and not logged.
                throw new InvalidOperationException("DragMoveFail");
            }
        }
    }
}
