using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Schirmfoto.Tools
{
    /// <summary>A text box laid on the screenshot by the text tool.</summary>
    public class TextField : UserControl
    {
        public TextField()
        {
            TextFieldBox = new TextBox { Background = Brushes.Transparent, MinWidth = 40, AcceptsReturn = true };
            Content = TextFieldBox;
        }

        public TextBox TextFieldBox { get; }
    }

    /// <summary>A numbered mark laid on the screenshot by the enumeration tool.</summary>
    public class EnumElement : UserControl
    {
        private readonly TextBlock numberText = new TextBlock { Foreground = Brushes.White, FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        private int number;

        public EnumElement()
        {
            Content = new Border { Width = 28, Height = 28, CornerRadius = new CornerRadius(14), Background = Brushes.Red, Child = numberText };
        }

        public int Number
        {
            get { return number; }
            set
            {
                number = value;
                numberText.Text = value.ToString();
            }
        }
    }

    /// <summary>Keeps the numbered marks counting 1, 2, 3, ... in the order they were laid.</summary>
    public class EnumerationManager
    {
        public List<EnumElement> Items { get; } = new List<EnumElement>();

        /// <summary>Takes the mark out of the count; the marks after it move up by one.</summary>
        public void RemoveItem(EnumElement item)
        {
            Items.Remove(item);
            for (int i = 0; i < Items.Count; i++)
                Items[i].Number = i + 1;
        }
    }

    /// <summary>A picture laid as a watermark in the watermark window's preview.</summary>
    public class ImageWatermark : UserControl
    {
        public ImageWatermark()
        {
            ImageWatermarkImage = new Image { Stretch = Stretch.Fill };
            Content = ImageWatermarkImage;
        }

        public Image ImageWatermarkImage { get; }
    }
}
