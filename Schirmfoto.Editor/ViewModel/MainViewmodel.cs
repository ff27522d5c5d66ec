using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Schirmfoto.ColorControl;
using Schirmfoto.Tools;
using Schirmfoto.Utils;
using Point = System.Windows.Point;

namespace Schirmfoto.ViewModel
{
    /// <summary>
    /// The editor's state behind its canvas and watermark previews; the commands are in
    /// MainViewmodel.Canvas.cs.
    /// </summary>
    public partial class MainViewmodel
    {
        private ICommand _cropSelectedAreaCommand;
        private ICommand _removeSelectedShapeCommand;
        private ICommand _addImageWatermarkCommand;
        private ICommand _addTextWatermarkCommand;
        private ICommand _removeSelectedImageWatermarkCommand;
        private ICommand _removeSelectedTextWatermarkCommand;
        private ICommand _changeToSelectOrAddImageModeCommand;
        private ICommand _changeToSelectOrAddModeCommand;
        private ICommand _dropImageWatermarkCommand;
        private ICommand _dropTextWatermarkCommand;

        private int _processId;
        private bool _dragInProgress;
        private Point _mouseStart;
        private Point _mouseEnd;
        private Point _currentShapePosition;
        private bool _shapeSelected;
        private FrameworkElement _selectedShape;
        private readonly List<FrameworkElement> _addedImageWatermarks = new List<FrameworkElement>();
        private readonly List<FrameworkElement> _addedTextWatermarks = new List<FrameworkElement>();
        private bool _watermarkSelected;
        private FrameworkElement _selectedWatermark;
        private Point _watermarkDragStart;
        private FrameworkElement _capturedWatermark;

        /// <summary>The colour picker of the watermark window, handed over when that window opens.</summary>
        public ColorPicker _wmDialogColorPicker;

        /// <summary>The text box of the watermark window, handed over when that window opens.</summary>
        public TextBox TextWatermakInputBox { get; set; }

        public Canvas DrawingCanvas { get; set; }

        /// <summary>The frame that the crop tool drags over the canvas.</summary>
        public System.Windows.Shapes.Rectangle CroppingRect { get; set; }

        public ToolType SelectedTool { get; set; }

        public Image ScreenshotImage { get; set; }

        public BitmapImage ScreenshotImageSource { get; set; }

        /// <summary>The drawing colour, as the text watermarks are drawn with it.</summary>
        public static System.Drawing.Color DrawingColorStatic { get; set; } = System.Drawing.Color.Black;

        public Cursor PreviewImageCursor { get; set; } = Cursors.Cross;

        /// <summary>Whether the watermark previews are in select mode, where a watermark is dragged rather than added.</summary>
        public bool SelectImageIsChecked { get; set; }

        public EnumerationManager EnumerationManager { get; } = new EnumerationManager();

        /// <summary>Takes the canvas back to its own size and place.</summary>
        private void ResetScaleAndTranslateTransform()
        {
            if (DrawingCanvas == null)
                return;
            DrawingCanvas.LayoutTransform = Transform.Identity;
            DrawingCanvas.RenderTransform = Transform.Identity;
        }

        private void HideAllAddedForms()
        {
            foreach (FrameworkElement addedForm in C.AddedForms)
                addedForm.Visibility = Visibility.Hidden;
        }

        /// <summary>Removes the dotted frame around the selected shape.</summary>
        private void HideSelectionRect()
        {
            if (_selectedShape != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(_selectedShape);
                Adorner[] adorners = layer == null ? null : layer.GetAdorners(_selectedShape);
                if (adorners != null)
                    foreach (Adorner adorner in adorners)
                        if (adorner is DottedLineAdorner)
                            layer.Remove(adorner);
            }
            _shapeSelected = false;
            C.SelectedShape = null;
        }

        private System.Drawing.Image ConvertBitmapSourceToImage(BitmapSource source)
        {
            return BitmapFromBitmapSource(source);
        }

        /// <summary>The window that holds the element, or null.</summary>
        public static Window GetParentWindow(DependencyObject element)
        {
            return element == null ? null : Window.GetWindow(element);
        }

        /// <summary>Ending a drag is the same for text and picture watermarks.</summary>
        public void DropTextWatermark(object o)
        {
            DropImageWatermark(o);
        }

        private bool CanExecuteDropTextWatermark(object o)
        {
            return SelectImageIsChecked;
        }
    }
}
