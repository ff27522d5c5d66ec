/*
 * An adorner that draws a blue, dash-dot rounded rectangle the size of the adorned element, as a
 * dotted frame over it.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;

namespace Schirmfoto.Utils
{
    class DottedLineAdorner : Adorner
    {
        public UIElement AdornedElement { get; set; }

        public DottedLineAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            AdornedElement = adornedElement;
        }


        protected override void OnRender(DrawingContext drawingContext)
        {
            // The frame follows the element's DesiredSize from its last measure pass, not its
            // arranged size.
            Size adornedElementSize = (AdornedElement as FrameworkElement).DesiredSize;

            Pen renderPen = new Pen(Brushes.Blue, 2);
            renderPen.DashStyle = DashStyles.DashDot;

            // The rectangle starts at the adorner's origin with a corner radius of 10 on both
            // axes. The 2-unit pen is centred on the edge, so 1 unit falls outside the rectangle.
            drawingContext.DrawRoundedRectangle(null, renderPen, new Rect(0, 0, adornedElementSize.Width, adornedElementSize.Height), 10, 10);
        }

    }
}
