/*
 * Runs the watermark settings dialog, which is owned by the main window and shares the tip
 * window's draggable header and language-dependent logo. The constructor passes the dialog's
 * custom color button and text input to the MainViewmodel found in DataContext, then sizes two
 * position preview images to the current screenshot. The size text boxes work as a cycle: a box is
 * emptied when it gains focus, accepts at most three digits while typing, and is turned into a
 * percentage when it loses focus. Clicking a grid outside the boxes moves focus to that grid,
 * which is what causes a box to lose focus and be normalized.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AbSettings;
using Schirmfoto.Utils;
using Schirmfoto.ViewModel;

namespace Schirmfoto.Controls.Forms
{
    /// <summary>
    /// Interaction logic for WatermarkWindow.xaml
    /// </summary>
    public partial class WatermarkWindow
    {
        #region MemberAndConstructors
        
        public static WatermarkWindow Handle { get; set; }

        public WatermarkWindow()
        {
            // Handle is set before InitializeComponent, so it already refers to this window while
            // the XAML is loading.
            Handle = this;
            this.InitializeComponent();
            this.Owner = MainForm.Handle;
            this.Header.MouseLeftButtonDown += OnMoveWindow;
            this.Header.MouseLeave += Header_MouseLeave;
            this.AdjustLogo();
            ((UserControl)Resources["CursorOpenHand"]).Cursor = new System.Windows.Input.Cursor(System.Windows.Forms.Application.StartupPath + @"\Images\Cursors\openhand.cur");
            ((UserControl)Resources["CursorGrabHand"]).Cursor = new System.Windows.Input.Cursor(System.Windows.Forms.Application.StartupPath + @"\Images\Cursors\grabhand.cur");

            // If DataContext is null or not a MainViewmodel, the controls are not registered with
            // a view model and the dialog still opens.
            var vm = DataContext as MainViewmodel;
            if (vm != null)
            {
                vm._wmDialogColorPicker = this.CustomColorButton;
                vm.TextWatermakInputBox = this.InputTextbox;
            }

            // C.ScreenshotImage.Source must be non-null here, or the constructor throws. Both
            // previews take the source's width and height unchanged.
            this.PositionPreviewImage.Width = C.ScreenshotImage.Source.Width;
            this.PositionPreviewImage.Height = C.ScreenshotImage.Source.Height;
            this.PositionPreviewImage2.Width = C.ScreenshotImage.Source.Width;
            this.PositionPreviewImage2.Height = C.ScreenshotImage.Source.Height;
        }

        #endregion


        #region Methods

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
                this.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
                MainForm.Handle.SFLogo.Source = new BitmapImage(new Uri("/Images/Icons/logo_schirmfoto.png", UriKind.Relative));
            }
        }

        private void OnMoveWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same drag rules as the tip window, applied through the static Handle.
                if (Handle.WindowState == WindowState.Normal
                    && Handle.IsActive
                    && e.LeftButton == MouseButtonState.Pressed)
                {
                    this.Cursor = ((UserControl)Resources["CursorGrabHand"]).Cursor;
                    Handle.DragMove();
                    e.Handled = true;
                }
                else
                {
                    this.Cursor = ((UserControl)Resources["CursorOpenHand"]).Cursor;
                }
            }
            catch (Exception)
            {
                // The caught exception is dropped; the new exception carries only a fixed message.
                throw new InvalidOperationException("DragMoveFail");
            }
        }

        /// <summary>
        /// Resets the input textbox to empty to ensure there is no placeholder.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void SizeBoxFocused_OnGotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var currentTextBox = sender as TextBox;
                if (currentTextBox != null)
                {
                    // The box is cleared every time it gains focus, so an existing value such as
                    // "30%" is gone and must be typed again.
                    currentTextBox.Clear();
                }
            }
            catch (Exception exception)
            {
                G.log("Error on clearing text content! " + exception);
            }
        }

        /// <summary>
        /// Ensures there will be a valid default content when the textbox Losts focus and the content is not valid.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void SizeBoxLostFocus_OnLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var currentTextBox = sender as TextBox;
                if (currentTextBox != null)
                {
                    double result;
                    // When parsing fails, TryParse leaves result at 0. So empty text, or text that
                    // still ends in "%", is treated as 0 and becomes "15%".
                    double.TryParse(currentTextBox.Text, out result);
                    // Values are capped at 50. For example, "70" becomes "50%", "0" becomes "15%",
                    // and "20" becomes "20%".
                    if (result > 50)
                    {
                        currentTextBox.Text = "50%";
                    }
                    else if (result == 0)
                    {
                        currentTextBox.Text = "15%";
                    }
                    else
                    {
                        // The "%" is appended wherever the caret is, so "20" gives "20%".
                        currentTextBox.Text += "%";
                    }
                }
            }
            catch (Exception exception)
            {
                G.log("Error when setting default values on text box! " + exception);
            }
        }

        /// <summary>
        /// Validates the input textbox content on preview text input.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void SizeValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            var currentTextBox = sender as TextBox;
            // The pattern matches any character other than an ASCII digit, so typed text that
            // contains even one such character is rejected.
            var regex = new Regex("[^0-9]");
            if (currentTextBox != null)
            {
                // Setting Handled rejects the input: any character that is not a digit, and once
                // the box holds three characters anything, so "12" takes one more digit and "123"
                // takes none.
                e.Handled = regex.IsMatch(e.Text) || currentTextBox.Text.Length >= 3;
            }
        }

        /// <summary>
        /// In WPF, Focus() succeeds only if the grid is focusable. When it does, focus leaves the
        /// size box, whose LostFocus handler then sets the percentage.
        /// </summary>
        private void OnGetFocusOutside_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            if (grid != null)
            {
                grid.Focus();
            }
        }
        #endregion
    }
}
