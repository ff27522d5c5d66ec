/*
 * Draws a freehand stroke for the pen, marker and blacker tools: a smooth Bezier path that starts
 * at X1/Y1 and runs through the points callers add to ShapePoints. The tool kind sets width and
 * opacity once, in the constructor. Each read of DefiningGeometry rebuilds a frozen StreamGeometry
 * from the current points and keeps it in ShapeGeometry. Hover handlers show a glow in the inverse
 * of the stroke colour while no tool is selected and the line is not the selected shape.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using Point = System.Windows.Point;

namespace Schirmfoto.Tools
{
    class FreehandLine : Shape, IShape
    {
        /// <summary>
        /// A stronger, further-offset glow than the ellipse and rectangle use (depth 4, opacity
        /// 0.8); the colour is replaced on every mouse enter.
        /// </summary>
        private DropShadowEffect _glowEffect = new DropShadowEffect()
        {
            Color = new Color() {A = 255, R = 255, G = 255, B = 0},
            Direction = 0,
            ShadowDepth = 4,
            Opacity = 0.8
        };

        /// <summary>
        /// A plain list, not a dependency property, so adding points does not by itself cause a
        /// redraw. The geometry picks the points up the next time DefiningGeometry is read.
        /// </summary>
        public List<Point> ShapePoints = new List<Point>();

        public enum StrokeType
        {
            Blacker, Pen, Marker
        }

        /// <summary>
        /// Blacker and Marker make the stroke seven times the pen width, so a pen of thickness 2
        /// gives 14. Marker also lowers the whole shape to 0.3 opacity, while Blacker and Pen stay
        /// fully opaque.
        /// </summary>
        public FreehandLine(StrokeType type, Pen pen, Point point)
        {
            switch (type)
            {
                #region Blacker/Marker Tools

                case StrokeType.Blacker:
                    {
                        base.Opacity = 1;
                        StrokeThickness = pen.Thickness * 7;
                        break;
                    }
                case StrokeType.Pen:
                    {
                        base.Opacity = 1;
                        StrokeThickness = pen.Thickness;
                        break;
                    }
                case StrokeType.Marker:
                    {
                        StrokeThickness = pen.Thickness * 7;
                        base.Opacity = 0.3;
                        break;
                    }

                #endregion
            }
            // Brush and dash pattern come from the pen for every type; the brush must be a
            // SolidColorBrush for the hover handler's cast.
            Stroke = pen.Brush;
            StrokeDashArray = pen.DashStyle.Dashes;
            
            X1 = point.X;
            Y1 = point.Y;
            MouseEnter += FreehandLine_MouseEnter;
            MouseLeave += FreehandLine_MouseLeave;
        }

        private void FreehandLine_MouseEnter(object sender, MouseEventArgs e)
        {
            var brush = (SolidColorBrush)this.Stroke;
            // The stroke's alpha is kept and RGB inverted, so a black stroke (0, 0, 0) glows white
            // (255, 255, 255).
            var glowColor = Color.FromArgb(brush.Color.A, (byte)(255 - brush.Color.R), (byte)(255 - brush.Color.G), (byte)(255 - brush.Color.B));
            _glowEffect.Color = glowColor;
            
            // Effect only changes while Utils.C.IsToolSelected is false and this line is not
            // Utils.C.SelectedShape. Hovering during drawing, or over the selected shape, leaves
            // it as it is.
            if ((!Utils.C.IsToolSelected) && (!this.Equals(Utils.C.SelectedShape)))
                this.Effect = _glowEffect;
        }

        private void FreehandLine_MouseLeave(object sender, MouseEventArgs e)
        {
            // Mirrors the enter guard, so an Effect set on the selected line is not cleared here.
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
        public double X2
        {
            get { return (double)GetValue(X2Property); }
            set { SetValue(X2Property, value); }
        }

        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double Y2
        {
            get { return (double)GetValue(Y2Property); }
            set { SetValue(Y2Property, value); }
        }

        public List<Point> Points
        {
            get { return (List<Point>)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        #region XamlDesignerSerializationManager() barfs on List<Point>

        [System.ComponentModel.TypeConverter(typeof(List<>))]
        public List<Point> GeometryPoints
        {
            get { return (List<Point>)GetValue(GeometryPointsProperty); }
            set { SetValue(GeometryPointsProperty, value); }
        }

        #endregion

        /// <summary>
        /// Holds the geometry last built by DefiningGeometry.
        /// </summary>
        public Geometry ShapeGeometry
        {
            get { return (Geometry)GetValue(ShapeGeometryProperty); }
            set { SetValue(ShapeGeometryProperty, value); }
        }
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Changing these coordinates invalidates measure and render, which leads WPF to read
        /// DefiningGeometry again.
        /// </summary>
        public static readonly DependencyProperty X1Property =
            DependencyProperty.Register("X1", typeof(double), typeof(FreehandLine),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty Y1Property =
            DependencyProperty.Register("Y1", typeof(double), typeof(FreehandLine),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty X2Property =
            DependencyProperty.Register("X2", typeof(double), typeof(FreehandLine),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty Y2Property =
            DependencyProperty.Register("Y2", typeof(double), typeof(FreehandLine),
                                         new FrameworkPropertyMetadata((double)0,
                                                     FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                             FrameworkPropertyMetadataOptions.AffectsRender));


        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(List<Point>), typeof(FreehandLine),
                new FrameworkPropertyMetadata(new List<Point>()));


        public static readonly DependencyProperty GeometryPointsProperty =
            DependencyProperty.Register("GeometryPoints", typeof(List<Point>), typeof(FreehandLine),
                new FrameworkPropertyMetadata(new List<Point>()));

        public static readonly DependencyProperty ShapeGeometryProperty =
            DependencyProperty.Register("ShapeGeometry", typeof(Geometry), typeof(FreehandLine));

        #endregion

        /// <summary>
        /// Built fresh on each read, then frozen and stored in ShapeGeometry before being returned.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                var geometry = new StreamGeometry();
                geometry.FillRule = FillRule.EvenOdd;

                // Disposing the context closes it and commits the path into the geometry; this has
                // to happen before Freeze.
                using (StreamGeometryContext context = geometry.Open())
                    InternalDrawPolylineGeometry(context);

                geometry.Freeze();
                ShapeGeometry = geometry;

                return ShapeGeometry;
            }
        }

        void InternalDrawPolylineGeometry(StreamGeometryContext context)
        {
            var point = new Point(X1, Y1);
            // The figure is marked filled but left open, so it only shows an area if a Fill is
            // set.
            context.BeginFigure(point, true /* is filled */, false /* is closed */);

            // PolyBezierTo reads the list in groups of three: two control points, then an end
            // point. With no added points only the start point exists and nothing is stroked.
            if (ShapePoints.Count > 0)
                context.PolyBezierTo(ShapePoints, true /* is stroked */, true /* is smooth join */);
        }
    }
}
