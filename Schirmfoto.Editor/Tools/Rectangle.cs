/*
 * Draws a rectangle annotation with its top-left corner at X1/Y1 and a size of RectWidth by
 * RectHeight; it starts empty at the point where it was begun. These four dependency properties
 * invalidate measure and render, so changing them makes WPF read DefiningGeometry again, building
 * a new frozen RectangleGeometry. Hover handlers show a glow in the inverse of the stroke colour
 * while no tool is selected and the rectangle is not the selected shape.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Point = System.Windows.Point;

namespace Schirmfoto.Tools
{
    class Rectangle : System.Windows.Shapes.Shape, IShape
    {
        /// <summary>
        /// One effect per rectangle; its yellow is only the starting value, replaced on each mouse
        /// enter.
        /// </summary>
        private DropShadowEffect _glowEffect = new DropShadowEffect()
        {
            Color = new Color() { A = 255, R = 255, G = 255, B = 0 },
            Direction = 320,
            ShadowDepth = 1,
            Opacity = 0.5
        };

        /// <summary>
        /// Stroke, thickness and dash pattern come from the pen, and the brush must be a
        /// SolidColorBrush for the hover cast.
        /// </summary>
        public Rectangle(Pen pen, Point point)
        {
            Stroke = pen.Brush;
            StrokeThickness = pen.Thickness;
            StrokeDashArray = pen.DashStyle.Dashes;
            
            X1 = point.X;
            Y1 = point.Y;
            RectWidth = 0;
            RectHeight = 0;
            MouseEnter += Rectangle_MouseEnter;
            MouseLeave += Rectangle_MouseLeave;
        }

        private void Rectangle_MouseEnter(object sender, MouseEventArgs e)
        {

            var brush = (SolidColorBrush)Stroke;
            // The stroke's alpha is kept and RGB inverted: a blue stroke (0, 0, 255) glows yellow
            // (255, 255, 0).
            var glowColor = Color.FromArgb(brush.Color.A, (byte)(255 - brush.Color.R), (byte)(255 - brush.Color.G), (byte)(255 - brush.Color.B));
            _glowEffect.Color = glowColor;

            // Effect only changes while Utils.C.IsToolSelected is false and this rectangle is not
            // Utils.C.SelectedShape.
            if ((!Utils.C.IsToolSelected) && (!this.Equals(Utils.C.SelectedShape)))
                this.Effect = _glowEffect;
        }

        private void Rectangle_MouseLeave(object sender, MouseEventArgs e)
        {
            // Same guard as on enter, so the selected rectangle keeps its Effect when the mouse
            // leaves.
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

        /// <summary>
        /// Must be zero or more, because InternalDrawRectGeometry passes it to new Size, which
        /// rejects negative values.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double RectWidth
        {
            get { return (double)GetValue(RectWidthProperty); }
            set { SetValue(RectWidthProperty, value); }
        }

        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double RectHeight
        {
            get { return (double)GetValue(RectHeightProperty); }
            set { SetValue(RectHeightProperty, value); }
        }

        #endregion

        #region Dependency Properties
        /// <summary>
        /// AffectsMeasure and AffectsRender make a change of position or size lead to a rebuilt
        /// geometry on the next layout or render.
        /// </summary>
        public static readonly DependencyProperty X1Property =
            DependencyProperty.Register("X1", typeof(double), typeof(Rectangle),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty Y1Property =
            DependencyProperty.Register("Y1", typeof(double), typeof(Rectangle),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty RectWidthProperty =
            DependencyProperty.Register("RectWidth", typeof(double), typeof(Rectangle),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty RectHeightProperty =
            DependencyProperty.Register("RectHeight", typeof(double), typeof(Rectangle),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));
        #endregion

        protected override Geometry DefiningGeometry
        {
            get
            {
                var geometry = new RectangleGeometry();
                InternalDrawRectGeometry(geometry);
                geometry.Freeze();

                return geometry;
            }
        }

        /// <summary>
        /// A rect at (10, 20) with RectWidth 30 and RectHeight 5 spans x 10 to 40 and y 20 to 25.
        /// Size throws on a negative width or height, so a drag up or left has to move X1/Y1 rather
        /// than pass a negative size.
        /// </summary>
        void InternalDrawRectGeometry(RectangleGeometry context)
        {
            var point = new Point(X1, Y1);
            context.Rect = new Rect(point, new Size(RectWidth, RectHeight));
        }
    }
}
