/*
 * A WPF dialog that gathers watermark text, a colour and a font size, and reports through Command
 * whether the user chose to add them. The OK handler parses the font-size box and closes the
 * dialog only when it finds a number. A colour picker is shown or hidden by the colour button and
 * swatch, and hidden when either input gets focus. At load, an element named PART_Title is hooked
 * up so the borderless window can be dragged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Schirmfoto
{
    /// <summary>
    /// Interaction logic for WatermarkDialog.xaml
    /// </summary>
    public partial class WatermarkDialog : Window
    {
        public enum WatermarkDialogCommand
        {
            Cancel,
            Add
        }

        /// <summary>
        /// Left at its default of Cancel, the first enum member, unless a font size parses and
        /// btnClose_Click sets Add.
        /// </summary>
        private WatermarkDialogCommand _command;
        private FrameworkElement _title = null;
        /// <summary>
        /// Stays 0 until btnClose_Click parses a value.
        /// </summary>
        private int _selectedFontSize;

        public WatermarkDialogCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public System.Windows.Media.Color SelectedColor
        {
            get { return cPicker.SelectedColor; }
            set { cPicker.SelectedColor = value; }
        }

        public int SelectedFontSize
        {
            get { return _selectedFontSize; }
            set { _selectedFontSize = value; }
        }

        public string SelectedText
        {
            get { return txtWatermarkText.Text; }
            set { txtWatermarkText.Text = value; }
        }

        public WatermarkDialog()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            int x = 0;
            // Accepts a plain number, or a number followed by a two-character suffix. For example,
            // "12pt" fails the first parse, so it falls back to "12", giving 12.
            string selectedFoncSizeText = cmbFontSize.Text.Trim();
            if (Int32.TryParse(selectedFoncSizeText, out x))
            {
                _selectedFontSize = x;
            }
            else if (selectedFoncSizeText.Length > 2 && Int32.TryParse( selectedFoncSizeText.Substring(0, selectedFoncSizeText.Length -2), out x))
            {
                _selectedFontSize = x;
            }
            else
            {
                // If the text cannot be parsed, the dialog stays open and Command is unchanged.
                return;
            }
            _command = WatermarkDialogCommand.Add;
            Close();
        }

        //注意Thumb的DragDelta事件是从控件自身触发的，所以e.OriginalSource不一定是Thumb
        static void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            // The sender must be a MainForm, or this cast throws.
            MainForm win = (MainForm)sender;
            Thumb hitThumb = e.OriginalSource as Thumb;
            if (hitThumb == null || win.WindowState != WindowState.Normal) return;
            // This is how far the window may shrink before it reaches its minimum size. For
            // example, ActualHeight 300 and MinHeight 200 give 100.
            double minHeight = Math.Max(0, win.ActualHeight - win.MinHeight);
            double minWidth = Math.Max(0, win.ActualWidth - win.MinWidth);
            double deltaV = e.VerticalChange;
            double deltaH = e.HorizontalChange;
            if (hitThumb.Name.Equals("PART_SizeSE"))
            {
                // Limits shrinking to that distance. With the numbers above, a VerticalChange of
                // -150 becomes -100, so Height becomes 200.
                deltaV = Math.Max(deltaV, -minHeight);
                deltaH = Math.Max(deltaH, -minWidth);
                win.Width = Math.Max(win.ActualWidth + deltaH, win.MinWidth);
                win.Height = Math.Max(win.ActualHeight + deltaV, win.MinHeight);
            }
        }

        private void title_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // FindName returns null when no element has this name, and then the window cannot be
            // dragged.
            _title = (FrameworkElement)this.FindName("PART_Title");
            if (_title != null)
            {
                _title.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(title_MouseLeftButtonDown);
            }
        }

        private void btnColor_Click(object sender, RoutedEventArgs e)
        {
            cPicker.Visibility = cPicker.Visibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
        }

        private void txtWatermarkText_GotFocus(object sender, RoutedEventArgs e)
        {
            this.cPicker.Visibility = Visibility.Hidden;
        }

        private void cmbFontSize_GotFocus(object sender, RoutedEventArgs e)
        {
            this.cPicker.Visibility = Visibility.Hidden;
        }

        private void colorRect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cPicker.Visibility = cPicker.Visibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
        }

    }
}
