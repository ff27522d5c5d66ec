/*
 * Edits the screenshot in the main view model: it ends drawing drags, crops the canvas to a
 * selection, removes shapes, and flattens image and text watermarks from a preview canvas into the
 * screenshot pixels. The crop and both watermark paths build a GDI+ Bitmap and pass it to
 * RenderImageOnSchirmfoto, which swaps the screenshot source and resizes the canvas to match. Each
 * of them also pushes an OperatingProcess onto C.OperatingProcessesStack, holding a cached PNG
 * path and the added forms that were visible, and increments _processId. WPF BitmapSource and GDI+
 * Bitmap are converted through an in-memory PNG or a GDI handle. Commands are created on first
 * access and cached in fields. The watermark commands share the selection fields
 * _watermarkSelected and _selectedWatermark, and the lists _addedImageWatermarks and
 * _addedTextWatermarks are emptied only after a successful flatten.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using AbSettings;
using Schirmfoto.Tools;
using Schirmfoto.Utils;
using ViewModelBase = AbSettings.ViewModelBase;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;
using Rectangle = System.Drawing.Rectangle;
using System.Windows.Controls;
using Point = System.Windows.Point;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media;

namespace Schirmfoto.ViewModel
{
    public partial class MainViewmodel : ViewModelBase
    {
        #region CANVAS STUFF

        /// <summary>
        /// Ends a drag on the drawing canvas. The parameter must be a MouseEventArgs with a
        /// non-null Source: the cast and GetType run before the try block, so a wrong type or a
        /// null source throws to the caller instead of reaching G.log.
        /// </summary>
        public void FinishDraw(Object o)
        {
            MouseEventArgs mouseEventArgs = (MouseEventArgs) o;
            object source = mouseEventArgs.Source;
            Type type = source.GetType();
            try
            {
                // This is an exact type comparison, so a subclass of TextField does not get
                // keyboard focus here.
                if (type == typeof(TextField))
                {
                    TextField tf = (TextField) source;
                    // Focusing is queued on the dispatcher rather than done directly, so it runs
                    // after the current mouse handler returns instead of while the input event is
                    // still being processed.
                    Dispatcher.CurrentDispatcher.BeginInvoke((ThreadStart) delegate {
                        Keyboard.Focus(tf.TextFieldBox);
                        tf.TextFieldBox.Focus();
                    });
                }
            
                // The end point is taken relative to DrawingCanvas and becomes the current shape
                // position; the start point goes back to (0,0) ready for the next drag.
                _dragInProgress = false;
                _mouseEnd = new Point(mouseEventArgs.GetPosition(DrawingCanvas).X,
                    mouseEventArgs.GetPosition(DrawingCanvas).Y);
                _currentShapePosition = _mouseEnd;
                _mouseStart = new Point(0.0, 0.0);
            }
            catch (Exception ex)
            {
                G.log("Error when finishing drawing tool! " + ex);
            }
        }

        #region -- COMMANDS --
        /// <summary>
        /// Created on first access and kept in _cropSelectedAreaCommand, so every binding gets the
        /// same instance.
        /// </summary>
        public ICommand CropSelectedAreaCommand
        {
            get
            {
                if (_cropSelectedAreaCommand == null)
                {
                    _cropSelectedAreaCommand = new RelayCommand(param => this.CropSelectedArea(param),
                        param => this.CanExecuteCropSelectedArea(param));
                }

                return _cropSelectedAreaCommand;
            }
        }
        /// <summary>
        /// The parameter must be a MouseButtonEventArgs, or the cast throws. A crop runs only on a
        /// right-button event while a tool is selected and no drag is in progress; ChangedButton is
        /// read only when the first two checks pass.
        /// </summary>
        private bool CanExecuteCropSelectedArea(object o)
        {
            MouseButtonEventArgs mouseButtonEventArgs = (MouseButtonEventArgs) o;
            return C.IsToolSelected && !_dragInProgress && mouseButtonEventArgs.ChangedButton == MouseButton.Right;
        }

        /// <summary>
        /// Replaces the screenshot with the area under CroppingRect. The canvas is first reset and
        /// the tool deselected, and the rectangle is collapsed before anything is rendered, since a
        /// collapsed WPF element is not drawn and so does not end up inside the crop.
        /// </summary>
        public void CropSelectedArea(object o)
        {
            object source = ((MouseEventArgs) o).Source;
            List<FrameworkElement> stateOfWindow = new List<FrameworkElement>();
            
            ResetScaleAndTranslateTransform();
            SelectedTool = ToolType.None;
            CroppingRect.Visibility = Visibility.Collapsed;
            CroppingRect.PointToScreen(new Point(0.0, 0.0));
            double croppingRectLeftPos = Canvas.GetLeft(CroppingRect);
            double croppingRectTopPos = Canvas.GetTop(CroppingRect);
            try
            {
                // The cache is written before the crop, so the undo entry points at the uncropped
                // image.
                string cached = this.CacheCurrentScreenshot();
                // Records which added forms are visible now, since HideAllAddedForms hides them
                // after the crop and the undo entry has to restore them.
                foreach (FrameworkElement addedForm in C.AddedForms)
                {
                    if (addedForm.IsVisible)
                        stateOfWindow.Add(addedForm);
                }
                // The canvas and all added forms are flattened into one bitmap, so shapes drawn on
                // the canvas become part of the cropped pixels.
                BitmapSource bitmapSourceFromCanvasElements = GetBitmapSourceFromCanvasElements();
                using (Bitmap bitmap = BitmapFromBitmapSource(bitmapSourceFromCanvasElements))
                using (Bitmap croppedBitmap = bitmap.Clone(new Rectangle((int) croppingRectLeftPos + 2, (int) croppingRectTopPos + 2, (int) CroppingRect.Width, (int) CroppingRect.Height),
                    bitmap.PixelFormat))
                {
                    // The undo entry is pushed once the crop is cut out, so a failed crop leaves
                    // no entry on the stack.
                    OperatingProcess operatingProcess =
                        new OperatingProcess(_processId, ProcessType.CropImage, null, cached, null, stateOfWindow);
                    C.OperatingProcessesStack.Push(operatingProcess);
                    _processId++;
                    // The cropped bitmap becomes the new screenshot, and the canvas is resized to
                    // its size.
                    this.RenderImageOnSchirmfoto(croppedBitmap);
                }
                HideAllAddedForms();
            }
            catch (Exception ex)
            {
                G.log("Error when cropping area! " + ex);
            }
        }

        /// <summary>
        /// Saves the first child of C.DrawingCanvas as an image file in C.ProgramDefaultDirectory,
        /// creating the directory if needed, and returns the path. Only that one child is rendered,
        /// not the other children or the added forms.
        /// </summary>
        private string CacheCurrentScreenshot(string format = null)
        {
            Random random = new Random();
            
            // The format argument only changes the file extension; the Save call below is not
            // given an encoder.
            string imgFormat = ".png";
            if (!string.IsNullOrEmpty(format))
                imgFormat = format;

            if (!Directory.Exists(C.ProgramDefaultDirectory))
                Directory.CreateDirectory(C.ProgramDefaultDirectory);
            
            // Canvas width and height are truncated to whole pixels, and at 96 DPI one
            // device-independent unit is one pixel.
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int) C.DrawingCanvas.Width,
                (int) C.DrawingCanvas.Height, 96.0, 96.0, PixelFormats.Pbgra32);
            bitmap.Render(C.DrawingCanvas.Children[0]);
            Bitmap drawingBitmap = BitmapFromBitmapSource(bitmap);
            // The name combines the current millisecond (0–999) with a random number from 0 to
            // 99999, for example cached_417_52031.png.
            string path = Path.Combine(C.ProgramDefaultDirectory, "cached_" + DateTime.Now.Millisecond + "_" + random.Next(0, 100000) + imgFormat);
            drawingBitmap.Save(path);
            drawingBitmap.Dispose();
            return path;
        }

        /// <summary>
        /// Renders the whole DrawingCanvas and then each form in C.AddedForms on top, in list
        /// order, into a single bitmap the size of the canvas.
        /// </summary>
        private BitmapSource GetBitmapSourceFromCanvasElements()
        {
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int) this.DrawingCanvas.Width,
                (int) DrawingCanvas.Height, 96.0, 96.0, PixelFormats.Pbgra32);
            renderTargetBitmap.Render(DrawingCanvas);
            foreach (FrameworkElement addedForm in C.AddedForms)
                renderTargetBitmap.Render(addedForm);
            return renderTargetBitmap;
        }

        /// <summary>
        /// Frees a GDI object handle; used to release the handle created by GetHbitmap.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Converts a GDI+ Bitmap to a WPF BitmapSource by way of a GDI bitmap handle.
        /// Int32Rect.Empty takes the whole bitmap.
        /// </summary>
        private BitmapSource BitmapSourceFromBitmap(Bitmap bitmap)
        {
            // GetHbitmap creates a GDI handle; it is deleted once WPF has copied the pixels.
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }

        /// <summary>
        /// Converts a WPF BitmapSource to a GDI+ Bitmap by encoding it as PNG into memory and
        /// decoding it again, so any BitmapSource that can be encoded as PNG is accepted. The
        /// caller owns the returned Bitmap and must dispose it.
        /// </summary>
        private Bitmap BitmapFromBitmapSource(BitmapSource bitmapsource)
        {
            Bitmap bitmap;
            using (MemoryStream ms = new MemoryStream())
            {
                PngBitmapEncoder bitmapEncoder = new PngBitmapEncoder();
                bitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapsource));
                bitmapEncoder.Save(ms);
                // GDI+ needs the source stream for the whole life of a Bitmap read from it, so a
                // copy that no longer needs the stream is returned.
                using (Bitmap decoded = new Bitmap(ms))
                    bitmap = new Bitmap(decoded);
            }

            return bitmap;
        }

        /// <summary>
        /// Created on first access and cached, like the other commands in this file.
        /// </summary>
        public ICommand RemoveSelectedShapeCommand
        {
            get
            {
                if (_removeSelectedShapeCommand == null)
                {
                    _removeSelectedShapeCommand = new RelayCommand(param => this.RemoveShape(param),
                        param => this.CanExecuteRemoveShape(param));
                }

                return _removeSelectedShapeCommand;
            }
        }

        /// <summary>
        /// Enabled only while a shape is marked selected and the reference to it is set.
        /// </summary>
        private bool CanExecuteRemoveShape(object o)
        {
            return _shapeSelected && _selectedShape != null;
        }

        /// <summary>
        /// Removes the selected shape by hiding it rather than taking it off the canvas, so the
        /// element stays in the tree and can be shown again. The entry holding the shape goes onto
        /// C.UndoneProcessesStack.
        /// </summary>
        public void RemoveShape(Object o)
        {
            try
            {
                OperatingProcess operatingProcess =
                    new OperatingProcess(_processId, ProcessType.RemoveForm, _selectedShape, null, null, null);
                C.UndoneProcessesStack.Push(operatingProcess);
                _processId++;
                
                _selectedShape.Visibility = Visibility.Hidden;
                HideSelectionRect();

                // This is an exact type check; only an EnumElement is also taken out of
                // EnumerationManager.
                if (_selectedShape.GetType() == typeof(EnumElement))
                    EnumerationManager.RemoveItem((EnumElement) _selectedShape);
            }
            catch (Exception ex)
            {
                G.log("Error when removing shape from canvas! " + ex);
            }
        }
        #endregion

        #region -- IMAGE WATERMARK STUFF --

        public ICommand AddImageWatermarkCommand
        {
            get
            {
                if (_addImageWatermarkCommand == null)
                {
                    _addImageWatermarkCommand = new RelayCommand(param => this.AddImageWatermark(param),
                        param => this.CanExecuteAddImageWatermark(param));
                }

                return _addImageWatermarkCommand;
            }
        }
        /// <summary>
        /// Applying is enabled only while at least one image watermark is waiting in the list.
        /// </summary>
        private bool CanExecuteAddImageWatermark(object o)
        {
            return _addedImageWatermarks.Count > 0;
        }

        /// <summary>
        /// Flattens the pending image watermarks into the screenshot, caches the result, and
        /// records an undo entry with the forms that are visible. It then closes the window that
        /// holds the preview canvas and deselects the tool. If the insert throws, the catch block
        /// skips every later step, so no cache, no entry and no close happen.
        /// </summary>
        public void AddImageWatermark(object o)
        {
            Canvas watermarkPreviewCanvas = o as Canvas;
            List<FrameworkElement> stateOfWindow = new List<FrameworkElement>();
            try
            {
                // The displayed size of the screenshot, truncated to whole pixels, sets the size
                // of the composed bitmap.
                int ssWidth = (int)C.ScreenshotImage.ActualWidth;
                int ssHeight = (int)C.ScreenshotImage.ActualHeight;
                
                InsertImageWatermarkOnScreenshot(watermarkPreviewCanvas, ssWidth, ssHeight);

                string cachedImagePath = CacheCurrentScreenshot();
                foreach (FrameworkElement addedForm in C.AddedForms)
                {
                    if (addedForm.IsVisible)
                        stateOfWindow.Add(addedForm);
                }
                OperatingProcess operatingProcess =
                    new OperatingProcess(_processId, ProcessType.InsertWatermark, null, cachedImagePath, null, stateOfWindow);
                C.OperatingProcessesStack.Push(operatingProcess);
                _processId++;
                Window window = MainViewmodel.GetParentWindow(watermarkPreviewCanvas);
                if (window != null)
                    window.Close();
                SelectedTool = ToolType.None;
                
            }
            catch (Exception ex)
            {
                G.log("Could not add properly image wm to canvas! " + ex);
            }
        }
        
        /// <summary>
        /// Composes the screenshot and every ImageWatermark in _addedImageWatermarks into a new
        /// bitmap and makes it the screenshot. Format24bppRgb has no alpha channel, so the result
        /// is opaque.
        /// </summary>
        private void InsertImageWatermarkOnScreenshot(Canvas previewCanvas, int ssWidth, int ssHeight)
        {
            try
            {
                using (Bitmap imageBitmap = new Bitmap(ssWidth, ssHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                using (Graphics graphics = Graphics.FromImage(imageBitmap))
                {
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // Copies the top-left ssWidth×ssHeight pixels of the current screenshot at 1:1
                    // scale; it does not rescale.
                    using (Image screenshot = ConvertBitmapSourceToImage(C.ScreenshotImage.Source as BitmapSource))
                        graphics.DrawImage(screenshot, new Rectangle(0, 0, ssWidth, ssHeight), 0, 0, ssWidth, ssHeight, GraphicsUnit.Pixel);
                    foreach (FrameworkElement frameworkElement in _addedImageWatermarks)
                    {
                        // Entries that are not ImageWatermark, or whose image source is not a
                        // BitmapImage, are skipped.
                        if (frameworkElement is ImageWatermark imageWatermark)
                        {
                            double newOpacity = imageWatermark.ImageWatermarkImage.Opacity;
                            // The watermark's position on the preview canvas is used directly as
                            // pixel coordinates in the screenshot.
                            double posX = Canvas.GetLeft(imageWatermark);
                            double posY = Canvas.GetTop(imageWatermark);
                            BitmapImage bitmapImage = imageWatermark.ImageWatermarkImage.Source as BitmapImage;
                            if (bitmapImage != null)
                            {
                                // The picture is reloaded from its file rather than taken from the
                                // WPF image, so the GDI+ draw uses the full source file.
                                var path = bitmapImage.UriSource.LocalPath;
                                using (Image image = Image.FromFile(path))
                                {
                                    // A new ColorMatrix is the identity; Matrix33 scales alpha.
                                    // For example, opacity 0.4 draws each watermark pixel at 40%
                                    // of its own alpha.
                                    var colorMatrix = new System.Drawing.Imaging.ColorMatrix();
                                    colorMatrix.Matrix33 = (float)newOpacity;
                                    var imgAttribute = new System.Drawing.Imaging.ImageAttributes();
                                    imgAttribute.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default,
                                        System.Drawing.Imaging.ColorAdjustType.Bitmap);
                                    // The whole source image is scaled into the watermark's
                                    // displayed width and height at its preview position.
                                    graphics.DrawImage(image, new Rectangle((int)posX, (int)posY, (int)imageWatermark.ImageWatermarkImage.Width,
                                        (int)imageWatermark.ImageWatermarkImage.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imgAttribute);
                                }
                            }
                        }
                    }
                    RenderImageOnSchirmfoto(imageBitmap);
                    // The list is cleared only after the new image is set; if anything above
                    // throws, the watermarks stay pending.
                    _addedImageWatermarks.Clear();
                }
            }
            catch (ArgumentNullException ex)
            {
                G.log("Could not draw image! " + ex);
                throw;
            }
            catch (Exception ex)
            {
                // Rethrown, so the caller neither caches nor pushes an undo entry nor closes the
                // preview for a watermark that was not applied.
                G.log("Could not draw image! " + ex);
                throw;
            }
        }

        /// <summary>
        /// Maps a watermark size from the preview canvas to the screenshot by keeping the same
        /// percentage of width and height. For example, 50x30 on a 500x300 preview is 10%x10%,
        /// which on a 1920x1080 screenshot gives 192x108. The result is truncated to whole pixels;
        /// 20x20 is returned if the calculation throws.
        /// </summary>
        private Size ConvertImageWatermarkSizeToAbsoluteSize(double imgWmWidth, double imgWmHeight,
            double previewCanvasW, double previewCanvasH, double ssWidth, double ssHeight)
        {
            Size size = new Size(20, 20);
            try
            {
                double relWmWidth = imgWmWidth * 100 / previewCanvasW;
                double relWmHeight = imgWmHeight * 100 / previewCanvasH;
                double width = ssWidth * relWmWidth / 100;
                double height = ssHeight * relWmHeight / 100;
                size.Width = (int) width;
                size.Height = (int) height;
            }
            catch (Exception ex)
            {
                G.log("Error when converting size of wm! " + ex);
            }

            return size;
        }

        #endregion


        #region -- TEXT WATERMARK STUFF --

        public ICommand AddTextWatermarkCommand
        {
            get
            {
                if (_addTextWatermarkCommand == null)
                {
                    _addTextWatermarkCommand = new RelayCommand(param => this.AddTextWatermark(param),
                        param => this.CanExecuteAddTextWatermark(param));
                }

                return _addTextWatermarkCommand;
            }
        }
        /// <summary>
        /// Applying is enabled only while at least one text watermark is waiting.
        /// </summary>
        private bool CanExecuteAddTextWatermark(object o)
        {
            return _addedTextWatermarks.Count > 0;
        }

        /// <summary>
        /// Same sequence as AddImageWatermark, for text watermarks: flatten, cache, record the undo
        /// entry and visible forms, close the preview window, deselect the tool.
        /// </summary>
        public void AddTextWatermark(object o)
        {
            Canvas watermarkPreviewCanvas = o as Canvas;
            List<FrameworkElement> stateOfWindow = new List<FrameworkElement>();
            try
            {
                int ssWidth = (int)C.ScreenshotImage.ActualWidth;
                int ssHeight = (int)C.ScreenshotImage.ActualHeight;
                
                InsertTextWatermarkOnScreenshot(watermarkPreviewCanvas, ssWidth, ssHeight);

                string cachedImagePath = CacheCurrentScreenshot();
                foreach (FrameworkElement addedForm in C.AddedForms)
                {
                    if (addedForm.IsVisible)
                        stateOfWindow.Add(addedForm);
                }
                OperatingProcess operatingProcess =
                    new OperatingProcess(_processId, ProcessType.InsertWatermark, null, cachedImagePath, null, stateOfWindow);
                C.OperatingProcessesStack.Push(operatingProcess);
                _processId++;
                Window window = MainViewmodel.GetParentWindow(watermarkPreviewCanvas);
                if (window != null)
                    window.Close();
                SelectedTool = ToolType.None;
            }
            catch (Exception ex)
            {
                G.log("Error when adding txt wm to canvas! " + ex);
            }
        }

        /// <summary>
        /// Composes the screenshot and every TextWatermark in _addedTextWatermarks into a new
        /// opaque bitmap. Each text is drawn with its colour, opacity, rotation and a
        /// size-dependent offset, and the result then becomes the screenshot.
        /// </summary>
        private void InsertTextWatermarkOnScreenshot(Canvas previewCanvas, int ssWidth, int ssHeight)
        {
            
            try
            {
                int paddingRight = 0;
                int paddingTop = 0;
                using (Bitmap imageBitmap = new Bitmap(ssWidth, ssHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                using (Graphics graphics = Graphics.FromImage(imageBitmap))
                {
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    using (Image screenshot = ConvertBitmapSourceToImage(C.ScreenshotImage.Source as BitmapSource))
                        graphics.DrawImage(screenshot, new Rectangle(0, 0, ssWidth, ssHeight), 0, 0, ssWidth, ssHeight, GraphicsUnit.Pixel);
                
                
                    foreach (FrameworkElement frameworkElement in _addedTextWatermarks)
                    {
                        if (frameworkElement is TextWatermark textWatermark)
                        {
                            // DrawingColorStatic is the fallback colour and is used only when the
                            // foreground gives an empty string.
                            SolidBrush brush = new SolidBrush(DrawingColorStatic);
                            var content = textWatermark.TextWatermarkBox.Content.ToString();
                            // This measured size sets the vertical offset of the rotation pivot
                            // below.
                            Size size =  System.Windows.Forms.TextRenderer.MeasureText(content, new Font(textWatermark.TextWatermarkBox.FontFamily.ToString(), (float)textWatermark.TextWatermarkBox.FontSize));
                            var fontStyle = new Font(textWatermark.TextWatermarkBox.FontFamily.ToString(), (float)textWatermark.TextWatermarkBox.FontSize);
                            // Opacity runs from 0 to 1 and becomes a 0–255 alpha; for example, 0.5
                            // gives 127.5, and the int cast below makes it 127.
                            double contentOpacity = textWatermark.TextWatermarkBox.Opacity * 255;
                            var contentColor = textWatermark.TextWatermarkBox.Foreground.ToString();
                            if (!string.IsNullOrEmpty(contentColor))
                            {
                                var convColor = System.Drawing.ColorTranslator.FromHtml(contentColor);
                                // FromArgb with a base colour keeps its RGB and replaces the alpha
                                // with the watermark's opacity.
                                brush = new SolidBrush(System.Drawing.Color.FromArgb((int)contentOpacity, convColor));
                            }
                            double posX = Canvas.GetLeft(textWatermark);
                            double posY = Canvas.GetTop(textWatermark);
                            ConvertPreviewPositionToAbsolute(ssWidth, ssHeight,
                                previewCanvas.Width, previewCanvas.Height, posX, posY, previewCanvas);
                            var rotation = textWatermark.TextWatermarkBox.RenderTransform as RotateTransform;
                            // Rotates about the point at the text's left edge, one measured text
                            // height below its top. The transform is moved there, rotated, and
                            // moved back. Only a RotateTransform counts; any other render
                            // transform draws unrotated with zero padding.
                            if (rotation != null)
                            {
                                graphics.TranslateTransform((float) posX, (float) posY + size.Height);
                                graphics.RotateTransform((float) rotation.Angle);
                                graphics.TranslateTransform(-(float) posX, -(float) posY - size.Height);
                            }

                            // With exactly 0 degrees, the draw position is moved left by a step
                            // that depends on font size and up by 3. For example, size 25 gives 5,
                            // size 95 gives 22, and 150 or more gives 35.
                            if (rotation != null && rotation.Angle == 0)
                            {
                                if (textWatermark.TextWatermarkBox.FontSize < 10)
                                    paddingRight = 0;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 10 &&
                                         textWatermark.TextWatermarkBox.FontSize < 20)
                                    paddingRight = 2;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 20 &&
                                         textWatermark.TextWatermarkBox.FontSize < 30)
                                    paddingRight = 5;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 30 &&
                                         textWatermark.TextWatermarkBox.FontSize < 40)
                                    paddingRight = 5;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 40 &&
                                         textWatermark.TextWatermarkBox.FontSize < 50)
                                    paddingRight = 10;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 50 &&
                                         textWatermark.TextWatermarkBox.FontSize < 60)
                                    paddingRight = 11;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 60 &&
                                         textWatermark.TextWatermarkBox.FontSize < 70)
                                    paddingRight = 15;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 70 &&
                                         textWatermark.TextWatermarkBox.FontSize < 80)
                                    paddingRight = 18;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 80 &&
                                         textWatermark.TextWatermarkBox.FontSize < 90)
                                    paddingRight = 21;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 90 &&
                                         textWatermark.TextWatermarkBox.FontSize < 150)
                                    paddingRight = 22;
                                else if (textWatermark.TextWatermarkBox.FontSize >= 150)
                                    paddingRight = 35;
                                paddingTop = 3;
                            }
                            else if (rotation != null && rotation.Angle == 315)
                            {
                                // At exactly 315 degrees both offsets are minus the font size,
                                // which moves the text right and down by that amount; for example,
                                // size 40 draws at (posX+40, posY+40). Any other angle keeps zero
                                // offsets.
                                paddingTop = -(int) textWatermark.TextWatermarkBox.FontSize;
                                paddingRight = -(int) textWatermark.TextWatermarkBox.FontSize;
                            }
                            // Chooses the largest whole size from 180 down to 5 that fits inside
                            // the text box's actual size, falling back to 5. The drawn size can
                            // therefore differ from the box's FontSize, while the padding above is
                            // based on FontSize.
                            fontStyle = GetAdjustedFont(graphics, content, fontStyle,
                                (int) textWatermark.TextWatermarkBox.ActualWidth,
                                (int) textWatermark.TextWatermarkBox.ActualHeight, 180, 5, true);
                            // The text is laid out inside a rectangle the size of the box at the
                            // shifted position, so GDI+ wraps and clips it to that area.
                            graphics.DrawString(content, fontStyle, brush, new RectangleF(new PointF((float) posX - paddingRight, (float) posY - paddingTop), new SizeF((float) textWatermark.TextWatermarkBox.ActualWidth, (float) textWatermark.TextWatermarkBox.ActualHeight)));
                            // Offsets and transform are reset after each watermark, so one
                            // watermark's rotation or shift never carries over to the next.
                            paddingRight = 0;
                            paddingTop = 0;
                            graphics.ResetTransform();
                        }
                    }
                    RenderImageOnSchirmfoto(imageBitmap);
                    // Cleared only after the new image is set; a failure leaves the text
                    // watermarks pending.
                    _addedTextWatermarks.Clear();
                }
            }
            catch (ArgumentNullException ex)
            {
                G.log("Error inserting text wm on canvas! " + ex);
                throw;
            }
            catch (Exception ex)
            {
                // Rethrown, so the caller neither caches nor pushes an undo entry nor closes the
                // preview for a watermark that was not applied.
                G.log("Error inserting text wm on canvas! " + ex);
                throw;
            }
            
        }
        
        /// <summary>
        /// Counts down from maxFontSize to minFontSize and returns a new font of the original name
        /// and style at the first size whose measured text is strictly smaller than the container
        /// in both directions. Measurements are rounded with Convert.ToInt32 before the comparison.
        /// Fonts that do not fit are disposed. If nothing fits, the result is a new font at
        /// minFontSize when smallestOnFail is set, otherwise originalFont itself. For example, in a
        /// 200x40 box, if size 30 measures 210 wide, sizes 29, 28 and so on are tried next.
        /// </summary>
        public Font GetAdjustedFont(Graphics graphicRef, string graphicString, Font originalFont, int containerWidth, int containerHeight, int maxFontSize, int minFontSize, bool smallestOnFail = false)
        {
            for (int adjustedSize = maxFontSize; adjustedSize >= minFontSize; adjustedSize--)
            {
                Font newFont = new Font(originalFont.Name, adjustedSize, originalFont.Style);
                SizeF adjustedSizeNew = graphicRef.MeasureString(graphicString, newFont);
                if (containerWidth > Convert.ToInt32(adjustedSizeNew.Width) && containerHeight > Convert.ToInt32(adjustedSizeNew.Height))
                {
                    return newFont;
                }
                newFont.Dispose();
            }
            if (smallestOnFail)
            {
                return new Font(originalFont.Name, minFontSize, originalFont.Style);
            }
            return originalFont;
        }
        
        /// <summary>
        /// Makes the bitmap the new screenshot: it encodes the bitmap as PNG into memory, loads it
        /// as a BitmapImage, sets it on both the view-model property and C.ScreenshotImage, and
        /// resizes the image and the canvas to its size. Errors are passed to G.log and not
        /// rethrown, so callers carry on as if it succeeded.
        /// </summary>
        private void RenderImageOnSchirmfoto(Bitmap bitmap)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                bitmap.Save(memoryStream, ImageFormat.Png);
                // The stream has to be rewound after writing; otherwise the BitmapImage would
                // start reading at its end.
                memoryStream.Position = 0L;
            
                var newScreenshotSourceImage = new BitmapImage();

                newScreenshotSourceImage.BeginInit();
                // The stream is not disposed here because the BitmapImage keeps it as its
                // StreamSource.
                newScreenshotSourceImage.StreamSource = memoryStream;
                newScreenshotSourceImage.EndInit();
                ScreenshotImageSource = newScreenshotSourceImage;
                C.ScreenshotImage.Source = newScreenshotSourceImage;
                InvokePropertyChanged(nameof(ScreenshotImageSource));
                ScreenshotImage.Width = ScreenshotImageSource.Width;
                ScreenshotImage.Height = ScreenshotImageSource.Height;
                // The canvas follows the new image size, so later canvas renders and crops use the
                // new dimensions.
                DrawingCanvas.Width = ScreenshotImageSource.Width;
                DrawingCanvas.Height = ScreenshotImageSource.Height;
            }
            catch (Exception ex)
            {
                G.log("Cannot render image on schirmfoto! " + ex);
            }
        }

        /// <summary>
        /// Maps a point on the preview canvas to the screenshot by keeping its percentage position.
        /// For example, x 100 on a 400-wide preview is 25%, which on a 1600-wide screenshot is 400.
        /// The previewCanvas argument is not read.
        /// </summary>
        private System.Drawing.PointF ConvertPreviewPositionToAbsolute(int ssWidth, int ssHeight,
            double previewerW, double previewerH, double xPosInPreview, double yPosInPreview,Canvas previewCanvas)
        {
            System.Drawing.PointF pointF = new System.Drawing.PointF();
            try
            {
                double relXPos = xPosInPreview * 100 / previewerW;
                double relYPos = yPosInPreview * 100 / previewerH;
                pointF.X = (float)(ssWidth * relXPos) / 100;
                pointF.Y = (float) (ssHeight * relYPos) / 100;
            }
            catch (Exception ex)
            {
                G.log("Error converting positions! " + ex);
            }

            return pointF;
        }

        #endregion

        public ICommand RemoveSelectedImageWatermarkCommand
        {
            get
            {
                if (_removeSelectedImageWatermarkCommand == null)
                {
                    _removeSelectedImageWatermarkCommand = new RelayCommand(param => this.RemoveImageWatermark(param),
                        param => this.CanExecuteRemoveImageWatermark(param));
                }

                return _removeSelectedImageWatermarkCommand;
            }
        }
        /// <summary>
        /// Enabled only while a watermark is selected and the reference to it is set.
        /// </summary>
        private bool CanExecuteRemoveImageWatermark(object o)
        {
            return _watermarkSelected && _selectedWatermark != null;
        }

        /// <summary>
        /// Removes the selected watermark from the pending image list and, if a Canvas is passed,
        /// from that preview canvas, then clears the selection. Both removals simply do nothing
        /// when the element is not present.
        /// </summary>
        public void RemoveImageWatermark(object o)
        {
            Canvas previewCanvas = o as Canvas;
            try
            {
                _addedImageWatermarks.Remove(_selectedWatermark);
                if (previewCanvas != null)
                    previewCanvas.Children.Remove(_selectedWatermark);
                _watermarkSelected = false;
                _selectedWatermark = null;
            
            }
            catch (Exception ex)
            {
                G.log("Cannot remove selected wm from canvas! " + ex);
            }
        }
        public ICommand RemoveSelectedTextWatermarkCommand
        {
            get
            {
                if (_removeSelectedTextWatermarkCommand == null)
                {
                    _removeSelectedTextWatermarkCommand = new RelayCommand(param => this.RemoveTextWatermark(param),
                        param => this.CanExecuteRemoveTextWatermark(param));
                }

                return _removeSelectedTextWatermarkCommand;
            }
        }
        /// <summary>
        /// Uses the same selection fields as the image-watermark removal; only one watermark can be
        /// selected at a time.
        /// </summary>
        private bool CanExecuteRemoveTextWatermark(object o)
        {
            return _watermarkSelected && _selectedWatermark != null;
        }

        /// <summary>
        /// Same as RemoveImageWatermark, but for the pending text watermark list.
        /// </summary>
        public void RemoveTextWatermark(object o)
        {
            Canvas watermarkPreviewCanvas = o as Canvas;
            try
            {
                _addedTextWatermarks.Remove(_selectedWatermark);
                if (watermarkPreviewCanvas != null)
                    watermarkPreviewCanvas.Children.Remove(_selectedWatermark);
                _watermarkSelected = false;
                _selectedWatermark = null;
            
            }
            catch (Exception ex)
            {
                G.log("Cannot remove selected wm from canvas! " + ex);
            }
        }

        public ICommand ChangeToSelectOrAddImageModeCommand
        {
            get
            {
                if (_changeToSelectOrAddImageModeCommand == null)
                {
                    _changeToSelectOrAddImageModeCommand = new RelayCommand(param => this.ChangeToSelectOrAddImageMode(param),
                        param => this.CanExecuteChangeToSelectOrAddImageMode(param));
                }

                return _changeToSelectOrAddImageModeCommand;
            }
        }
        private bool CanExecuteChangeToSelectOrAddImageMode(object o)
        {
            return true;
        }

        /// <summary>
        /// Sets the preview cursor from the radio button that raised the event: an arrow for
        /// SelectRadioButton2, a cross for AddRadioButton2 or any other name. A source that is not
        /// a RadioButton leaves the cursor unchanged. The parameter must be a RoutedEventArgs; the
        /// cast runs before the try block.
        /// </summary>
        public void ChangeToSelectOrAddImageMode(object o)
        {
            object source = ((RoutedEventArgs) o).Source;
            try
            {
                if (source is RadioButton radioButton)
                {
                    switch (radioButton.Name)
                    {
                        case "AddRadioButton2":
                            PreviewImageCursor = System.Windows.Input.Cursors.Cross;
                            InvokePropertyChanged(nameof(PreviewImageCursor));
                            break;
                        case "SelectRadioButton2":
                            PreviewImageCursor = System.Windows.Input.Cursors.Arrow;
                            InvokePropertyChanged(nameof(PreviewImageCursor));
                            break;
                        default:
                            PreviewImageCursor = System.Windows.Input.Cursors.Cross;
                            InvokePropertyChanged(nameof(PreviewImageCursor));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                G.log("Error when changing cursor on preview canvas! " + ex);
            }
            
        }
        public ICommand ChangeToSelectOrAddModeCommand
        {
            get
            {
                if (_changeToSelectOrAddModeCommand == null)
                {
                    _changeToSelectOrAddModeCommand = new RelayCommand(param => this.ChangeToSelectOrAddMode(param),
                        param => this.CanExecuteChangeToSelectOrAddMode(param));
                }

                return _changeToSelectOrAddModeCommand;
            }
        }
        private bool CanExecuteChangeToSelectOrAddMode(object o)
        {
            return true;
        }

        /// <summary>
        /// Same cursor switch as ChangeToSelectOrAddImageMode, but matching the button names
        /// without the trailing 2.
        /// </summary>
        public void ChangeToSelectOrAddMode(object o)
        {
            object source = ((RoutedEventArgs) o).Source;
            try
            {
                if (source is RadioButton radioButton)
                {
                    switch (radioButton.Name)
                    {
                        case "AddRadioButton":
                            PreviewImageCursor = System.Windows.Input.Cursors.Cross;
                            InvokePropertyChanged(nameof(PreviewImageCursor));
                            break;
                        case "SelectRadioButton":
                            PreviewImageCursor = System.Windows.Input.Cursors.Arrow;
                            InvokePropertyChanged(nameof(PreviewImageCursor));
                            break;
                        default:
                            PreviewImageCursor = System.Windows.Input.Cursors.Cross;
                            InvokePropertyChanged(nameof(PreviewImageCursor));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                G.log("Error when changing cursor on preview canvas! " + ex);
            }
            
        }
        #endregion

        #region -- WATERMARK CONTROLS --

        public ICommand DropImageWatermarkCommand
        {
            get
            {
                if (_dropImageWatermarkCommand == null)
                {
                    _dropImageWatermarkCommand = new RelayCommand(param => this.DropImageWatermark(param),
                        param => this.CanExecuteDropImageWatermark(param));
                }

                return _dropImageWatermarkCommand;
            }
        }
        /// <summary>
        /// Enabled only while SelectImageIsChecked is true.
        /// </summary>
        private bool CanExecuteDropImageWatermark(object o)
        {
            return SelectImageIsChecked;
        }

        /// <summary>
        /// Ends a watermark drag. It stores the release point relative to the source's visual
        /// parent, read as a Canvas, as _watermarkDragStart, and always clears _capturedWatermark,
        /// even when the source is null.
        /// </summary>
        public void DropImageWatermark(object o)
        {
            MouseEventArgs mouseEventArgs = (MouseEventArgs) o;
            object source = mouseEventArgs.Source;
            if (source != null)
            {
                DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(source as DependencyObject);
                Canvas previewCanvas = parent as Canvas;
                _watermarkDragStart = mouseEventArgs.GetPosition(previewCanvas);
            }
            _capturedWatermark = null;
        }
        
        /// <summary>
        /// Binds DropTextWatermark and CanExecuteDropTextWatermark, created on first access and
        /// cached like the other commands.
        /// </summary>
        public ICommand DropTextWatermarkCommand
        {
            get
            {
                if (_dropTextWatermarkCommand == null)
                {
                    _dropTextWatermarkCommand = new RelayCommand(param => this.DropTextWatermark(param),
                        param => this.CanExecuteDropTextWatermark(param));
                }

                return _dropTextWatermarkCommand;
            }
        }
        #endregion
    }
}
