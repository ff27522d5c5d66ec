/*
 * Attached ImageProperty and ButtonTextProperty share one change callback, OnChanged, which
 * rebuilds a content control's whole content from both current values whenever either one changes,
 * so the two can be set in any order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Schirmfoto.ToolsLib
{
    /// <summary>
    /// Attached properties that give a button an image and a text; the button shows both, the
    /// image first.
    /// </summary>
    public static class EyeCandy
    {
        public static readonly DependencyProperty ImageProperty = DependencyProperty.RegisterAttached(
            "Image", typeof(ImageSource), typeof(EyeCandy), new PropertyMetadata(null, OnChanged));

        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.RegisterAttached(
            "ButtonText", typeof(string), typeof(EyeCandy), new PropertyMetadata(null, OnChanged));

        public static ImageSource GetImage(DependencyObject d)
        {
            return (ImageSource)d.GetValue(ImageProperty);
        }

        public static void SetImage(DependencyObject d, ImageSource value)
        {
            d.SetValue(ImageProperty, value);
        }

        public static string GetButtonText(DependencyObject d)
        {
            return (string)d.GetValue(ButtonTextProperty);
        }

        public static void SetButtonText(DependencyObject d, string value)
        {
            d.SetValue(ButtonTextProperty, value);
        }

        /// <summary>
        /// Only content controls are handled, and on any other element the values are kept but
        /// nothing is shown. Each call replaces Content with a new panel, so earlier content is
        /// lost, and setting both properties builds the panel twice.
        /// </summary>
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = d as ContentControl;
            if (button == null)
                return;
            var content = new StackPanel { Orientation = Orientation.Horizontal };
            ImageSource image = GetImage(d);
            if (image != null)
                content.Children.Add(new Image { Source = image, Width = 16, Height = 16 });
            string text = GetButtonText(d);
            // A null text is left out, but an empty string still adds an empty TextBlock, and with
            // both values null the button gets an empty panel.
            if (text != null)
                content.Children.Add(new TextBlock { Text = text, Margin = new Thickness(2, 0, 2, 0), VerticalAlignment = VerticalAlignment.Center });
            button.Content = content;
        }
    }
}
