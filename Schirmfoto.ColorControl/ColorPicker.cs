using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Schirmfoto.ColorControl
{
    /// <summary>
    /// A set of colour swatches. A click on one, or code, sets SelectedColor; every change raises
    /// SelectedColorChanged.
    /// </summary>
    public class ColorPicker : UserControl
    {
        private static readonly Color[] Swatches =
        {
            Colors.Black, Colors.DimGray, Colors.Gray, Colors.White,
            Colors.Red, Colors.OrangeRed, Colors.Orange, Colors.Yellow,
            Colors.LimeGreen, Colors.Green, Colors.DeepSkyBlue, Colors.Blue,
            Colors.Navy, Colors.Purple, Colors.Magenta, Colors.SaddleBrown
        };

        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ColorPicker));

        public ColorPicker()
        {
            var grid = new UniformGrid { Columns = 4 };
            foreach (Color color in Swatches)
            {
                var swatch = new Button
                {
                    Width = 22,
                    Height = 22,
                    Margin = new Thickness(1),
                    Background = new SolidColorBrush(color),
                    ToolTip = color.ToString()
                };
                Color picked = color;
                swatch.Click += (sender, e) => SelectedColor = picked;
                grid.Children.Add(swatch);
            }
            Content = new Border { Background = Brushes.White, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Padding = new Thickness(2), Child = grid };
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color>((Color)e.OldValue, (Color)e.NewValue, SelectedColorChangedEvent));
        }
    }
}
