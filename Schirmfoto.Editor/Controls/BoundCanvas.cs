/*
 * Canvas that arranges each child at its Left/Top position but clamps that position inside the
 * arranged area, so a child cannot be placed past its edges.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Schirmfoto.Controls
{
    public class BoundCanvas : Canvas
    {
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            foreach (var child in Children.OfType<UIElement>())
            {
                Size childSize = child.DesiredSize;

                double x = GetLeft(child);
                double y = GetTop(child);

                if (double.IsNaN(x) || x < 0)
                    x = 0;

                // The right and bottom clamps run after the zero clamps. In a canvas 100 wide, a
                // 30-wide child at Left 90 moves to 70, and a child wider than the canvas gets a
                // negative x.
                if (x > (arrangeSize.Width - childSize.Width))
                    x = arrangeSize.Width - childSize.Width;

                if (double.IsNaN(y) || y < 0)
                    y = 0;

                if (y > (arrangeSize.Height - childSize.Height))
                    y = arrangeSize.Height - childSize.Height;

                // Positions are cut to whole pixels, so 12.7 becomes 12.
                child.Arrange(new Rect(new Point((int)x, (int)y), childSize));
            }

            return arrangeSize;
        }
    }
}
