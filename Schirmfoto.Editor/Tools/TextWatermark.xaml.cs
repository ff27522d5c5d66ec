/*
 * User control that takes keyboard focus when loaded and handles the Delete command on
 * TextWatermarkBox itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Schirmfoto.Tools
{
    public partial class TextWatermark : UserControl
    {
        public TextWatermark()
        {
            InitializeComponent();
            this.Focusable = true;
            // Focus is requested on Loaded, once the control is part of the visual tree.
            this.Loaded += (s, e) => Keyboard.Focus(this);

            // Disable standard Delete
            TextWatermarkBox.CommandBindings.Add(new CommandBinding(ApplicationCommands.Delete, AvoidDelete));
        }

        private void AvoidDelete(object sender, ExecutedRoutedEventArgs e) { e.Handled = true; }
    }
}
