using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Schirmfoto.ToolsLib
{
    /// <summary>
    /// The picture as the background, with the drawings of the tools on it. Every drawing, crop,
    /// watermark and removal can be undone and redone.
    /// </summary>
    public class DrawingCanvas : Canvas
    {
        public static readonly DependencyProperty ToolProperty = DependencyProperty.Register(
            "Tool", typeof(ToolType), typeof(DrawingCanvas), new FrameworkPropertyMetadata(ToolType.Select, OnToolChanged));

        public static readonly RoutedEvent SelectedToolChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedToolChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ToolType>), typeof(DrawingCanvas));

        private readonly UndoManager undoManager = new UndoManager();
        private UIElement selected;
        private Effect selectedEffect;
        private Shape drawing;
        private Rectangle cropFrame;
        private Point start;
        private double actualScale = 1;

        public DrawingCanvas()
        {
            Focusable = true;
            ClipToBounds = true;
        }

        public ToolType Tool
        {
            get { return (ToolType)GetValue(ToolProperty); }
            set { SetValue(ToolProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<ToolType> SelectedToolChanged
        {
            add { AddHandler(SelectedToolChangedEvent, value); }
            remove { RemoveHandler(SelectedToolChangedEvent, value); }
        }

        /// <summary>The colour of the drawings that follow.</summary>
        public Color DrawingColor { get; set; } = Colors.Black;

        /// <summary>The zoom: 1 shows the picture at its own size.</summary>
        public double ActualScale
        {
            get { return actualScale; }
            set
            {
                actualScale = value;
                LayoutTransform = new ScaleTransform(value, value);
            }
        }

        public bool CanUndo
        {
            get { return undoManager.CanUndo; }
        }

        public bool CanRedo
        {
            get { return undoManager.CanRedo; }
        }

        public UndoManager GetDrawingUndoManager()
        {
            return undoManager;
        }

        public void Undo()
        {
            UnselectAll();
            undoManager.Undo();
        }

        public void Redo()
        {
            UnselectAll();
            undoManager.Redo();
        }

        /// <summary>Shows the picture in the file as the canvas's background.</summary>
        public void SetBackground(string fileName)
        {
            var picture = new BitmapImage();
            picture.BeginInit();
            picture.CacheOption = BitmapCacheOption.OnLoad;
            picture.UriSource = new Uri(System.IO.Path.GetFullPath(fileName));
            picture.EndInit();
            Background = new ImageBrush(picture);
        }

        public void UnselectAll()
        {
            if (selected == null)
                return;
            selected.Effect = selectedEffect;
            selected = null;
        }

        private void Select(UIElement element)
        {
            UnselectAll();
            selected = element;
            selectedEffect = element.Effect;
            element.Effect = new DropShadowEffect { Color = Colors.DodgerBlue, ShadowDepth = 0, BlurRadius = 10 };
        }

        /// <summary>Delete removes the selected drawing.</summary>
        public void DrawingCanvas_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Delete || selected == null)
                return;
            UIElement element = selected;
            int index = Children.IndexOf(element);
            UnselectAll();
            Children.Remove(element);
            undoManager.Add(() => Children.Insert(index, element), () => Children.Remove(element));
            e.Handled = true;
        }

        /// <summary>Lays a see-through text, turned by angle degrees, across the middle of the picture.</summary>
        public void AddWatermark(Color color, int fontSize, double angle, string text)
        {
            var watermark = new TextBlock
            {
                Text = text,
                FontSize = fontSize,
                Foreground = new SolidColorBrush(color) { Opacity = 0.5 },
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = new RotateTransform(angle)
            };
            watermark.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            SetLeft(watermark, (PictureSize.Width - watermark.DesiredSize.Width) / 2);
            SetTop(watermark, (PictureSize.Height - watermark.DesiredSize.Height) / 2);
            Children.Add(watermark);
            RecordAdded(watermark);
        }

        /// <summary>The picture with its drawings, at the picture's size.</summary>
        public BitmapSource GetImageSource()
        {
            UnselectAll();
            Size size = PictureSize;
            var picture = (BitmapSource)((ImageBrush)Background).ImageSource;
            double density = picture.PixelWidth / picture.Width;
            var visual = new DrawingVisual();
            using (DrawingContext dc = visual.RenderOpen())
            {
                var brush = new VisualBrush(this) { Viewbox = new Rect(size), ViewboxUnits = BrushMappingMode.Absolute, Stretch = Stretch.Fill };
                dc.DrawRectangle(brush, null, new Rect(size));
            }
            var bitmap = new RenderTargetBitmap((int)Math.Round(size.Width * density), (int)Math.Round(size.Height * density),
                96 * density, 96 * density, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return bitmap;
        }

        /// <summary>The same as GetImageSource, as a System.Drawing image.</summary>
        public System.Drawing.Image ExportToImage()
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(GetImageSource()));
            using (var stream = new System.IO.MemoryStream())
            {
                encoder.Save(stream);
                stream.Position = 0;
                using (var image = System.Drawing.Image.FromStream(stream))
                    return new System.Drawing.Bitmap(image);
            }
        }

        private Size PictureSize
        {
            get
            {
                ImageSource picture = ((ImageBrush)Background).ImageSource;
                return new Size(double.IsNaN(Width) ? picture.Width : Width, double.IsNaN(Height) ? picture.Height : Height);
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Focus();
            start = e.GetPosition(this);
            var brush = new SolidColorBrush(DrawingColor);
            switch (Tool)
            {
                case ToolType.Select:
                    UIElement hit = Children.OfType<UIElement>().FirstOrDefault(c => c == e.OriginalSource || (e.OriginalSource is DependencyObject && c.IsAncestorOf((DependencyObject)e.OriginalSource)));
                    if (hit != null)
                        Select(hit);
                    else
                        UnselectAll();
                    return;
                case ToolType.Crop:
                    cropFrame = new Rectangle { Stroke = Brushes.Black, StrokeThickness = 1, StrokeDashArray = new DoubleCollection { 4, 2 } };
                    Place(cropFrame, start, start);
                    Children.Add(cropFrame);
                    break;
                case ToolType.Text:
                    var box = new TextBox { Foreground = brush, Background = Brushes.Transparent, BorderThickness = new Thickness(1), FontSize = 16, MinWidth = 40, AcceptsReturn = true };
                    SetLeft(box, start.X);
                    SetTop(box, start.Y);
                    Children.Add(box);
                    RecordAdded(box);
                    Dispatcher.BeginInvoke((Action)(() => box.Focus()));
                    return;
                case ToolType.Arrow:
                    drawing = new Path { Stroke = brush, Fill = brush, StrokeThickness = 3, StrokeLineJoin = PenLineJoin.Round };
                    break;
                case ToolType.Pencil:
                case ToolType.Marker:
                case ToolType.Pen:
                    if (Tool == ToolType.Marker)
                        brush.Opacity = 0.5;
                    var line = new Polyline
                    {
                        Stroke = brush,
                        StrokeThickness = Tool == ToolType.Pencil ? 2 : Tool == ToolType.Marker ? 16 : 6,
                        StrokeLineJoin = PenLineJoin.Round,
                        StrokeStartLineCap = PenLineCap.Round,
                        StrokeEndLineCap = PenLineCap.Round
                    };
                    line.Points.Add(start);
                    drawing = line;
                    break;
                case ToolType.Rectangle:
                    drawing = new Rectangle { Stroke = brush, StrokeThickness = 3 };
                    break;
                case ToolType.Circle:
                    drawing = new Ellipse { Stroke = brush, StrokeThickness = 3 };
                    break;
                default:
                    return;
            }
            if (drawing != null)
            {
                // Lines and arrows hold the canvas's own coordinates, so they sit at its origin.
                SetLeft(drawing, 0);
                SetTop(drawing, 0);
                Children.Add(drawing);
            }
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsMouseCaptured)
                return;
            Point at = e.GetPosition(this);
            if (cropFrame != null)
                Place(cropFrame, start, at);
            else if (drawing is Polyline)
                ((Polyline)drawing).Points.Add(at);
            else if (drawing is Path)
                ((Path)drawing).Data = ArrowGeometry(start, at);
            else if (drawing != null)
                Place(drawing, start, at);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!IsMouseCaptured)
                return;
            ReleaseMouseCapture();
            if (cropFrame != null)
            {
                Children.Remove(cropFrame);
                Crop(new Rect(start, e.GetPosition(this)));
                cropFrame = null;
            }
            else if (drawing != null)
            {
                RecordAdded(drawing);
                drawing = null;
            }
        }

        private static void Place(FrameworkElement shape, Point from, Point to)
        {
            SetLeft(shape, Math.Min(from.X, to.X));
            SetTop(shape, Math.Min(from.Y, to.Y));
            shape.Width = Math.Abs(to.X - from.X);
            shape.Height = Math.Abs(to.Y - from.Y);
        }

        /// <summary>A line from one point to the other with a filled head at the second.</summary>
        private static Geometry ArrowGeometry(Point from, Point to)
        {
            Vector direction = to - from;
            if (direction.Length < 1)
                return new LineGeometry(from, to);
            direction.Normalize();
            Vector across = new Vector(-direction.Y, direction.X);
            const double head = 14;
            Point baseOfHead = to - direction * head;
            var arrow = new GeometryGroup();
            arrow.Children.Add(new LineGeometry(from, baseOfHead));
            arrow.Children.Add(new PathGeometry(new[]
            {
                new PathFigure(to, new PathSegment[] { new PolyLineSegment(new[] { baseOfHead + across * head / 2, baseOfHead - across * head / 2 }, true) }, true)
            }));
            return arrow;
        }

        /// <summary>Cuts the picture to the rectangle; the drawings keep their place on it.</summary>
        private void Crop(Rect area)
        {
            var picture = (BitmapSource)((ImageBrush)Background).ImageSource;
            area.Intersect(new Rect(PictureSize));
            if (area.IsEmpty || area.Width < 2 || area.Height < 2)
                return;
            double density = picture.PixelWidth / picture.Width;
            var pixels = new Int32Rect((int)(area.X * density), (int)(area.Y * density), (int)(area.Width * density), (int)(area.Height * density));
            Brush oldBackground = Background;
            double oldWidth = Width, oldHeight = Height;
            Brush newBackground = new ImageBrush(new CroppedBitmap(picture, pixels));
            Action crop = () =>
            {
                Background = newBackground;
                Width = area.Width;
                Height = area.Height;
                Shift(-area.X, -area.Y);
            };
            crop();
            undoManager.Add(() =>
            {
                Background = oldBackground;
                Width = oldWidth;
                Height = oldHeight;
                Shift(area.X, area.Y);
            }, crop);
        }

        private void Shift(double x, double y)
        {
            foreach (UIElement child in Children)
            {
                SetLeft(child, GetLeft(child) + x);
                SetTop(child, GetTop(child) + y);
            }
        }

        private void RecordAdded(UIElement element)
        {
            undoManager.Add(() => Children.Remove(element), () => Children.Add(element));
        }

        private static void OnToolChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var canvas = (DrawingCanvas)d;
            canvas.UnselectAll();
            canvas.RaiseEvent(new RoutedPropertyChangedEventArgs<ToolType>((ToolType)e.OldValue, (ToolType)e.NewValue, SelectedToolChangedEvent));
        }
    }
}
