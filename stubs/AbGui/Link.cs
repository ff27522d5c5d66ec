// Stand-in for the maker's WPF link control (AbGui.Link): an underlined text with a hand cursor.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AbGui
{
    public class Link : TextBlock
    {
        public Link()
        {
            Cursor = Cursors.Hand;
            Foreground = Brushes.RoyalBlue;
            TextDecorations = System.Windows.TextDecorations.Underline;
        }
    }
}
