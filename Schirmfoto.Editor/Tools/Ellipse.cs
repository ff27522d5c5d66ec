/*
 * Draws an ellipse annotation centred on X1/Y1 and sized by XRadius and YRadius; it starts as a
 * point with zero radii where it was begun. These values are dependency properties that invalidate
 * measure and render, so changing them makes WPF read DefiningGeometry again. That builds a fresh
 * frozen EllipseGeometry and records its bounds in BoundsRect. Hover handlers add or remove a glow
 * in the inverse of the stroke colour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using Point = System.Windows.Point;

namespace Schirmfoto.Tools
{
    class Ellipse : Shape, IShape
    {
        /// <summary>
        /// One effect per ellipse; the yellow here is only the starting value, since every mouse
        /// enter overwrites the colour.
        /// </summary>
        private DropShadowEffect _glowEffect = new DropShadowEffect()
        {
            Color = new Color() { A = 255, R = 255, G = 255, B = 0 },
            Direction = 320,
            ShadowDepth = 1,
            Opacity = 0.5
        };

        public System.Windows.Shapes.Rectangle Selector = new System.Windows.Shapes.Rectangle();

        /// <summary>
        /// Brush, thickness and dash pattern come from the pen; the brush must be a SolidColorBrush
        /// for the hover handler's cast to succeed.
        /// </summary>
        public Ellipse(Pen pen, Point point)
        {
            Stroke = pen.Brush;
            StrokeThickness = pen.Thickness;
            StrokeDashArray = pen.DashStyle.Dashes;

            X1 = point.X;
            Y1 = point.Y;
            XRadius = 0;
            YRadius = 0;
            MouseEnter += Ellipse_MouseEnter;
            MouseLeave += Ellipse_MouseLeave;
        }

        private void Ellipse_MouseEnter(object sender, MouseEventArgs e)
        {
            // The glow keeps the stroke's alpha and inverts each RGB channel: a red stroke (255,
            // 0, 0) glows cyan (0, 255, 255).
            var brush = (SolidColorBrush) Stroke;
            var glowColor = Color.FromArgb(brush.Color.A, (byte)(255 - brush.Color.R), (byte)(255 - brush.Color.G), (byte)(255 - brush.Color.B));
            _glowEffect.Color = glowColor;

            // The colour is always refreshed, but Effect is only set while Utils.C.IsToolSelected
            // is false and this ellipse is not Utils.C.SelectedShape.
            if ((!Utils.C.IsToolSelected) && (!this.Equals(Utils.C.SelectedShape)))
                this.Effect = _glowEffect;
        }

        private void Ellipse_MouseLeave(object sender, MouseEventArgs e)
        {
            // Same guard as on enter, so the selected ellipse, or one left while a tool is active,
            // keeps whatever Effect it has.
            if ((!Utils.C.IsToolSelected) && (!this.Equals(Utils.C.SelectedShape)))
                this.Effect = null;
        }

        #region Properties

        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double X1
        {
            get { return (double)GetValue(X1Property); }
            set { SetValue(X1Property, value); }
        }

        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double Y1
        {
            get { return (double)GetValue(Y1Property); }
            set { SetValue(Y1Property, value); }
        }

        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double XRadius
        {
            get { return (double)GetValue(XRadiusProperty); }
            set { SetValue(XRadiusProperty, value); }
        }

        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double YRadius
        {
            get { return (double)GetValue(YRadiusProperty); }
            set { SetValue(YRadiusProperty, value); }
        }

        /// <summary>
        /// Written by InternalDrawEllipseGeometry each time the geometry is built, so it matches
        /// the centre and radii last drawn.
        /// </summary>
        public Rect BoundsRect
        {
            get { return (Rect)GetValue(BoundsRectProperty); }
            set { SetValue(BoundsRectProperty, value); }
        }

        public System.Windows.Shapes.Rectangle SelectorRectangle
        {
            get { return (System.Windows.Shapes.Rectangle)GetValue(SelectorRectangleProperty); }
            set { SetValue(SelectorRectangleProperty, value); }
        }

        public Visibility SelectorVisible
        {
            get { return (Visibility)GetValue(SelectorVisibleProperty); }
            set { SetValue(SelectorVisibleProperty, value); }
        }
        #endregion

        #region Dependency Properties
        /// <summary>
        /// AffectsMeasure and AffectsRender make a change of centre or radius invalidate layout and
        /// rendering, which is what gets DefiningGeometry read again.
        /// </summary>
        public static readonly DependencyProperty X1Property =
            DependencyProperty.Register("X1", typeof(double), typeof(Ellipse),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty Y1Property =
            DependencyProperty.Register("Y1", typeof(double), typeof(Ellipse),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty XRadiusProperty =
            DependencyProperty.Register("XRadius", typeof(double), typeof(Ellipse),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty YRadiusProperty =
            DependencyProperty.Register("YRadius", typeof(double), typeof(Ellipse),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Registered without layout flags, so setting BoundsRect during the geometry build does
        /// not itself start another measure or render.
        /// </summary>
        public static readonly DependencyProperty BoundsRectProperty =
            DependencyProperty.Register("BoundsRect", typeof(Rect), typeof(Ellipse));

        public static readonly DependencyProperty SelectorRectangleProperty =
            DependencyProperty.Register("SelectorRectangle", typeof(System.Windows.Shapes.Rectangle), typeof(Ellipse));

        public static readonly DependencyProperty SelectorVisibleProperty =
            DependencyProperty.Register("SelectorVisible", typeof(Visibility), typeof(Ellipse),
                                         new FrameworkPropertyMetadata(Visibility.Collapsed));
        #endregion

        /// <summary>
        /// A new geometry is built on every read rather than cached; freezing it makes it
        /// immutable.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                var geometry = new EllipseGeometry();
                InternalDrawEllipseGeometry(geometry);
                geometry.Freeze();

                return geometry;
            }
        }

        void InternalDrawEllipseGeometry(EllipseGeometry geometry)
        {
            var point = new Point(X1, Y1);
            geometry.Center = point;
            geometry.RadiusX = XRadius;
            geometry.RadiusY = YRadius;

            // An ellipse centred at (50, 40) with radii 20 and 10 has bounds starting at (30, 30),
            // sized 40 by 20.
            BoundsRect = geometry.Bounds;
        }
    }
}
