/*
 * Main editor window for a captured screenshot. The drawing canvas is loaded from App.FileName,
 * and the user picks tools, colour and zoom. The result leaves by printing, saving as PNG, JPEG or
 * PDF, copying to the clipboard, or a separate uploader program. Tool buttons share one click
 * handler that sets drawingCanvas.Tool, and UpdateToolsState then rebuilds every toggle from that
 * value; the marker swaps the colour to yellow and keeps the old one in the backup fields. The
 * colour picker and zoom slider act as popups that most actions close first. The window draws its
 * own chrome: a title bar to drag, a maximize toggle that remembers the old bounds, and a corner
 * resize thumb.
 */
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Input;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Threading;
using System.IO;
using System.Text;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using System;
using schirmfoto.common;
using AbUpdater;
using schirmfoto;
using System.Drawing.Imaging;
using Schirmfoto.ToolsLib;
using Schirmfoto.ColorControl;

namespace Schirmfoto
{
    public partial class MainForm : Window
    {
        /// <summary>
        /// Element named PART_Title, found in Window_Loaded; it stays null when no such element
        /// exists, and then the window cannot be dragged by its title.
        /// </summary>
        private FrameworkElement _title;
        private string _fileName;
        /// <summary>
        /// Bounds that the second click on the maximize button restores; each maximize overwrites
        /// it.
        /// </summary>
        Rect defaultRect;
        /// <summary>
        /// Tracks only the custom maximize done by btnMaximize_Click, which leaves WindowState at
        /// Normal.
        /// </summary>
        private bool isMaximized;
        private Color backupColor = Colors.Black;
        /// <summary>
        /// True while the colour in effect before the marker is held in backupBrush and backupColor
        /// and still waits to be restored.
        /// </summary>
        private bool backupHasColor;
        private Brush backupBrush;

        /// <summary>The editor's main window, which the other windows take as their owner.</summary>
        public static MainForm Handle;
        
        public MainForm()
        {
            Handle = this;
            InitializeComponent();

            // The Plus check below replaces this title, so only one of the two texts is ever
            // shown.
            lblTitle.Text = "    " + "Schirmfoto " + Constants.APP_VERSION_DISPLAY;

            if (Constants.IsPlus())
            {
                lblTitle.Text = "    " +  "Schirmfoto Plus " + Constants.APP_VERSION_DISPLAY;
            }
            // No backup is held yet, so this call only sets the toggle buttons from the canvas's
            // current tool.
            UpdateToolsState();
           
            _fileName = App.FileName;
            drawingCanvas.SetBackground(_fileName);
            this.defaultRect = new Rect(this.Left, this.Top, this.Width, this.Height);

            // The update check runs on its own thread, so the window does not wait on the
            // download. A new Thread is a foreground thread, so the process stays alive until the
            // check ends.
            Thread t = new Thread(new ThreadStart(WorkThreadFunction));
            t.Start();

            // Keeps the undo and redo buttons in step with the canvas's undo history.
            drawingCanvas.GetDrawingUndoManager().StateChanged += new EventHandler(Undo_StateChanged);
            this.KeyDown += drawingCanvas.DrawingCanvas_KeyDown;
        }

        /// <summary>
        /// Checks for updates at most once every seven days. The last check time is stored as
        /// DateTime.Now converted to text and read back with DateTime.Parse. The fallback of
        /// 2009-01-01 makes the first run always check; a value stored six days ago gives TotalDays
        /// of about 6 and skips the check. Any exception, including a parse failure, is swallowed.
        /// </summary>
        public void WorkThreadFunction()
        {
            try
            {
                if ((System.DateTime.Now - System.DateTime.Parse(Constants.sk.GetValue("lastUpdateCheck", System.DateTime.Parse("2009-01-01") + ""))).TotalDays > 7)
                {
                    // The timestamp is written before the download, so a failed download still
                    // delays the next try by a week.
                    Constants.sk.SetEntry("lastUpdateCheck", System.DateTime.Now + "");
                    string urlConfig = "schirmfoto";
                    // SE licences query the "schirmfoto/SE" path instead of "schirmfoto".
                    if (Constants.GetLicenseType() == AbCommons.Enums.LicenseTypeEnum.LicenseSE)
                    {
                        urlConfig += "/SE";
                    }
                    ManualUpdateCheck m = new ManualUpdateCheck(urlConfig, 5f, Constants.GetLicenseType(), Constants.li, Constants.sk);
                    m.DownloadUpdateInfo();
                    if (m.HasMajorUpdate() || m.HasSettingsUpdate())
                    {                        
                        MessageBoxResult brt = MessageBox.Show(Constants.li.GetEntry("schirmfoto.updatecheck"), "Schirmfoto", System.Windows.MessageBoxButton.YesNo);
                        // Only an answer of No skips the update dialog.
                        if (brt != System.Windows.MessageBoxResult.No)
                        {
                            AbUpdater.GUI.GuiBasedUpdateCheck verCheck = new AbUpdater.GUI.GuiBasedUpdateCheck(m, Constants.li);
                            verCheck.ShowDialog();
                        }

                    }
                }

            }
            catch (Exception)
            {
                
            }
        }

        private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // BuyNowForm.ShowIfNecessary is called before Close, so anything it shows appears
            // while the editor is still open.
            BuyNowForm.ShowIfNecessary(true);
            Close();
        }

        /// <summary>
        /// Emulates maximize by filling the primary screen's working area instead of setting
        /// WindowState. The window therefore stays Normal and the resize thumb remains visible. The
        /// second click puts back the saved position and size and swaps the icon between the
        /// "actualsize" and "maximize" resources.
        /// </summary>
        private void btnMaximize_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!isMaximized)
            {
                // The size comes from RestoreBounds and the position from Left and Top, taken just
                // before they are overwritten.
                this.defaultRect = new Rect(this.Left, this.Top, this.RestoreBounds.Width, this.RestoreBounds.Height);
                this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                this.Left = 0;
                this.Top = 0;
                isMaximized = true;
                this.btnMaximize.SetValue(EyeCandy.ImageProperty, ((System.Windows.Controls.Image)this.Resources["actualsize"]).Source);
                
            }
            else
            {
                this.Width = defaultRect.Width;
                this.Height = defaultRect.Height;
                this.Left = defaultRect.Left;
                this.Top = defaultRect.Top;
                isMaximized = false;
                this.btnMaximize.SetValue(EyeCandy.ImageProperty, ((System.Windows.Controls.Image)this.Resources["maximize"]).Source);
            }

        }

        private void btnMinimize_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _title = this.FindName("PART_Title") as FrameworkElement;
            if (_title != null)
                _title.MouseLeftButtonDown += new MouseButtonEventHandler(title_MouseLeftButtonDown);
            // A class handler receives the DragDelta event of every Thumb inside any MainForm, and
            // OnDragDelta then picks out the corner thumb.
            EventManager.RegisterClassHandler(typeof(MainForm), Thumb.DragDeltaEvent, new DragDeltaEventHandler(OnDragDelta));

            // Relies on SetBackground having set an ImageBrush; the canvas takes the image's size
            // in device-independent units, so zoom and export start from the image's own
            // dimensions.
            ImageBrush cbr = drawingCanvas.Background as ImageBrush;
            drawingCanvas.Height = cbr.ImageSource.Height;
            drawingCanvas.Width = cbr.ImageSource.Width;
        }

        /// <summary>
        /// Only the PART_SizeSE thumb resizes, and only in the Normal state. Deltas are clamped so
        /// the size never drops below MinWidth or MinHeight. Example: with ActualWidth 800 and
        /// MinWidth 300, a drag of -600 is clamped to -500, giving a width of 300.
        /// </summary>
        private static void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            var window = (MainForm)sender;
            var thumb = e.OriginalSource as Thumb;
            if (thumb != null)
            {
                if (window.WindowState == System.Windows.WindowState.Normal)
                {
                    var maxHeightDelta = Math.Max(0.0, window.ActualHeight - window.MinHeight);
                    var maxWidthDelta = Math.Max(0.0, window.ActualWidth - window.MinWidth);

                    var verticalDelta = e.VerticalChange;
                    var horizontalDelta = e.HorizontalChange;

                    
                    if (thumb.Name.Equals("PART_SizeSE"))
                    {
                        verticalDelta = Math.Max(verticalDelta, -maxHeightDelta);
                        horizontalDelta = Math.Max(horizontalDelta, -maxWidthDelta);

                        window.Width = Math.Max(window.ActualWidth + horizontalDelta, window.MinWidth);
                        window.Height = Math.Max(window.ActualHeight + verticalDelta, window.MinHeight);

                    }
                }
            }
        }

        private void title_MouseLeftButtonDown(object sender,
            MouseButtonEventArgs e)
        {
            DragMove();
        }


       

        /// <summary>
        /// Shared handler for the tool buttons. The watermark button opens a dialog and adds the
        /// watermark at 45 degrees without changing drawingCanvas.Tool. Every other button must be
        /// a ToggleButton whose Tag is the exact name of a ToolType value, or Enum.Parse throws.
        /// </summary>
        private void ToolMenuItem_Click(object sender, RoutedEventArgs e)
        {

            // Clears the selection and closes the popups before the tool changes, so no selected
            // shape or open popup carries over to the new tool.
            drawingCanvas.UnselectAll();
            this.HideColorsAndZoom();

            if (sender == this.btnWaterMark)
            {
                
                WatermarkDialog wd = new WatermarkDialog();
                wd.SelectedColor = this.cPicker.SelectedColor;
                wd.ShowDialog();
                if (wd.Command == WatermarkDialog.WatermarkDialogCommand.Add)
                {
                    drawingCanvas.AddWatermark(wd.SelectedColor, wd.SelectedFontSize, 45, wd.SelectedText);
                }
            }
            else
            {
                if (sender == btnMarker)
                {
                    // The marker switches the colour to yellow. The previous brush and colour are
                    // saved, unless a backup is kept already, so UpdateToolsState can restore them
                    // once another tool is active.
                    if (!backupHasColor)
                    {
                        backupBrush = colorRect.Fill;
                        backupColor = cPicker.SelectedColor;
                        backupHasColor = true;
                    }

                    this.cPicker.SetValue(ColorPicker.SelectedColorProperty, Colors.Yellow);
                    colorRect.Fill = new SolidColorBrush(Colors.Yellow);
                }
     
                // Clicking the active button again toggles it off, but UpdateToolsState below
                // checks it again because the tool is unchanged.
                drawingCanvas.Tool = (ToolType)Enum.Parse(typeof(ToolType), ((ToggleButton)sender).Tag.ToString());
            }
            UpdateToolsState();
        }

        /// <summary>
        /// Each toggle is derived only from drawingCanvas.Tool, so exactly the button for the
        /// active tool is checked. btnBlack stands for ToolType.Pen.
        /// </summary>
        private void UpdateToolsState()
        {
            btnSelect.IsChecked = drawingCanvas.Tool == ToolType.Select;
            btnCrop.IsChecked = drawingCanvas.Tool == ToolType.Crop;

            btnText.IsChecked = drawingCanvas.Tool == ToolType.Text;
            btnArrow.IsChecked = drawingCanvas.Tool == ToolType.Arrow;
            btnPencil.IsChecked = drawingCanvas.Tool == ToolType.Pencil;
            btnMarker.IsChecked = drawingCanvas.Tool == ToolType.Marker;
            btnBlack.IsChecked = drawingCanvas.Tool == ToolType.Pen;
            btnRectangle.IsChecked = drawingCanvas.Tool == ToolType.Rectangle;
            btnCircle.IsChecked = drawingCanvas.Tool == ToolType.Circle;
            btnWaterMark.IsChecked = drawingCanvas.Tool == ToolType.WaterMark;
            // Runs when any tool other than the marker becomes active. It restores the saved
            // swatch and picker colour and then resets the backup, so the next marker use saves
            // afresh.
            if (!btnMarker.IsChecked.Value && backupHasColor)
            {
                colorRect.Fill = backupBrush;
                this.cPicker.SetValue(ColorPicker.SelectedColorProperty, backupColor);
                backupBrush = null;
                backupHasColor = false;
                backupColor = Colors.Black;
            }
        }

        private void Undo_StateChanged(object sender, EventArgs e)
        {
            btnUndo.Visibility = drawingCanvas.CanUndo ? Visibility.Visible : Visibility.Hidden;
            btnRedo.Visibility = drawingCanvas.CanRedo ? Visibility.Visible : Visibility.Hidden;
            // The frame around the buttons is hidden only when neither undo nor redo is possible;
            // Hidden keeps its layout space.
            borderUndoRedo.Visibility = drawingCanvas.CanRedo || drawingCanvas.CanUndo ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// The routed Undo and Redo commands call the canvas directly, while the buttons further
        /// down check CanUndo and CanRedo first.
        /// </summary>
        private void EditUndoCommand(object sender, ExecutedRoutedEventArgs args)
        {
            drawingCanvas.Undo();
        }
        private void EditRedoCommand(object sender, ExecutedRoutedEventArgs args)
        {
            drawingCanvas.Redo();
        }
        /// <summary>
        /// Prints the flattened canvas image at the top left of the page. Any failure, including in
        /// the print dialog, shows the PrintingError text.
        /// </summary>
        private void FilePrintCommand(object sender, ExecutedRoutedEventArgs args)
        {
            try {
                this.HideColorsAndZoom();
                PrintDialog pd = new PrintDialog();
                if (pd.ShowDialog() == true)
                {
                    BitmapSource bs = drawingCanvas.GetImageSource();
                    
                    DrawingVisual drawingVisual = new DrawingVisual();
                    DrawingContext drawingContext = drawingVisual.RenderOpen();

                    double width = bs.Width;
                    double height = bs.Height;
                    // Shrinks by 5 percent per step until the image fits, which keeps the aspect
                    // ratio. Example: a 1000x800 image on an area 816 wide needs four steps,
                    // giving about 814.5x651.6.
                    while (width > pd.PrintableAreaWidth || height > pd.PrintableAreaHeight)
                    {
                        width *= 0.95;
                        height *= 0.95;
                    }

                    Rect rc = new Rect(0, 0, width, height);

                    drawingContext.DrawImage(bs, rc);
                    drawingContext.Close();
                    pd.PrintVisual(drawingVisual, "My Image");
                }
            }
            catch (System.Exception) {
                MessageBox.Show(Constants.li.GetEntry("PrintingError"));
            }        
        }

        /// <summary>
        /// The image is exported whatever the dialog returned; when DialogCommand matches none of
        /// the cases, nothing is written. Any failure, including in the export, shows the SaveError
        /// text. The using block disposes the exported image.
        /// </summary>
        private void FileSaveCommand(object sender, ExecutedRoutedEventArgs args)
        {
            this.HideColorsAndZoom();
            SaveDialog dialog = new SaveDialog();
            dialog.ShowDialog();
            try
            {
                using (System.Drawing.Image original = this.drawingCanvas.ExportToImage())
                {
                    switch (dialog.DialogCommand)
                    {
                        case SaveDialog.SaveDialogCommand.SaveAsPng:
                            {
                                original.Save(dialog.Filename, System.Drawing.Imaging.ImageFormat.Png);
                                break;
                            }
                        case SaveDialog.SaveDialogCommand.SaveAsJpg:
                            {
                                original.Save(dialog.Filename, System.Drawing.Imaging.ImageFormat.Jpeg);
                                break;
                            }
                        case SaveDialog.SaveDialogCommand.SaveAsPdf:
                            {
                                SaveToPdf(original,dialog.Filename);
                                break;
                            }
                    }
                }
            }
            catch (Exception)
            {
                string text= Constants.li.GetEntry("SaveError");
                MessageBox.Show(text, "Schirmfoto", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the image onto a single PDF page. It is first encoded as JPEG in memory, because
        /// iTextSharp builds its image from those bytes.
        /// </summary>
        private void SaveToPdf(System.Drawing.Image image, string path)
        {
            Document document = new Document();
            try
            {
                // Deletes the old file first. FileMode.OpenOrCreate does not truncate, so a
                // shorter PDF would otherwise leave the old file's tail behind.
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(path, FileMode.OpenOrCreate));
                document.Open();
                MemoryStream jpeg = new MemoryStream();
                image.Save(jpeg, ImageFormat.Jpeg);
                iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(jpeg.ToArray());
                // Scales when the image comes within 150 points of either page edge. On
                // iTextSharp's default A4 page of 595x842 points, a 500-point-wide image triggers
                // this and is fitted into 520x767 with its aspect ratio kept.
                if ((img.Width + 150 > document.PageSize.Width) ||
                    (img.Height + 150 > document.PageSize.Height))
                {
                    img.ScaleToFit(document.PageSize.Width - 75, document.PageSize.Height - 75);
                }
                document.Add(img);
            }
            finally
            {
                // Closing the document also finishes the PDF writer, including on a failure
                // partway through.
                document.Close();
            }
        }

        private void Window_StateChanged(object sender, System.EventArgs e)
        {
            this.HideColorsAndZoom();
            // The resize thumb is shown only in the Normal state, because OnDragDelta ignores
            // every other state.
            this.PART_SizeSE.Visibility = this.WindowState == System.Windows.WindowState.Normal ? Visibility.Visible : Visibility.Hidden;
        }

        private void btnColor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            zoomSlider.Visibility = Visibility.Hidden;
            // Toggles the colour picker and always hides the zoom slider, so the two popups never
            // show together; colorRect_MouseDown does the same.
            this.cPicker.Visibility = this.cPicker.Visibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
           
        }
        private void cPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
            // Keeps the swatch and the canvas's drawing colour in step with the picker.
            colorRect.Fill = new SolidColorBrush(cPicker.SelectedColor);
            drawingCanvas.DrawingColor = cPicker.SelectedColor;
        }

        private void btnZoom_Click(object sender, RoutedEventArgs e)
        {
            this.cPicker.Visibility = Visibility.Hidden;
            this.zoomSlider.Visibility = this.zoomSlider.Visibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
        }

        private void zoomControl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider holds twice the percentage. A value of 200 gives a scale of 1.0 and
            // "100%"; 151 gives Math.Round(75.5), which is 76 with .NET's default rounding of
            // halves to even, so a scale of 0.76.
            drawingCanvas.ActualScale = Math.Round(e.NewValue/2)/ 100.0;
            // The slider's XAML values raise this before btnZoom, declared later, exists; it already shows 100%.
            if (btnZoom != null)
                btnZoom.SetValue(EyeCandy.ButtonTextProperty, string.Format("{0}%", Math.Round(e.NewValue / 2, 0)));
        }

        private void drawingCanvas_SelectedToolChanged(object sender, RoutedPropertyChangedEventArgs<ToolType> e)
        {
            UpdateToolsState();
        }

        /// <summary>
        /// Closes both popups; called before printing, saving, copying, tool changes and clicks on
        /// the canvas.
        /// </summary>
        private void HideColorsAndZoom()
        {
            this.cPicker.Visibility = Visibility.Hidden;
            this.zoomSlider.Visibility = Visibility.Hidden;

        }
        private void btncopyToClipbord_Click(object sender, RoutedEventArgs e)
        {
            this.HideColorsAndZoom();
            // Copies the same flattened image that printing uses.
            Clipboard.SetImage(drawingCanvas.GetImageSource());
        }
        private void drawingCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.HideColorsAndZoom();
        }

        private void colorRect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            zoomSlider.Visibility = Visibility.Hidden;
            this.cPicker.Visibility = this.cPicker.Visibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
        }

        private void btnFacebook_Click(object sender, RoutedEventArgs e)
        {
            upload();
        }
        /// <summary>
        /// Linear search of the installed GDI+ encoders by MIME type; returns null when none
        /// matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// Saves the flattened image as JPEG at quality 95, passes its path and the UI language
        /// name, each quoted, to the uploader program in the application folder, and waits for it.
        /// </summary>
        private void upload()
        {
            System.Drawing.Image original = this.drawingCanvas.ExportToImage();
            string tempFile = System.IO.Path.GetTempFileName();
            // GetTempFileName has already created an empty .tmp file. ChangeExtension only yields
            // a second path, so both files are deleted at the end.
            string path = System.IO.Path.ChangeExtension(tempFile, "jpg");
            EncoderParameters myEncoderParameters = new EncoderParameters(1);
            myEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 95L);

            ImageCodecInfo myImageCodecInfo = GetEncoderInfo("image/jpeg");

            original.Save(path, myImageCodecInfo, myEncoderParameters);
            original.Dispose();

            // The editor stays hidden and blocked until the uploader exits. The temporary files are
            // deleted only after that.
            this.Hide();
            string runDir = AppDomain.CurrentDomain.BaseDirectory;

            using (Process p = new Process())
            {
                p.StartInfo.FileName = runDir+"\\Schirmfotouploader.exe";
                p.StartInfo.Arguments = "\"" + path + "\" \"" + Constants.li.LanguageName + "\"";
                p.Start();
                // WaitForExit blocks the UI thread, so the hidden editor handles no input until
                // the uploader ends.
                p.WaitForExit();
            }
            this.Show();
            System.IO.File.Delete(path);
            System.IO.File.Delete(tempFile);
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            Schirmfoto.Controls.Forms.SchirmfotoSettings.ShowSettingsWindow();
        }

        private void btnAbout_Click_1(object sender, RoutedEventArgs e)
        {
            (new AboutDialog()).ShowDialog();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }

        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
           
        }

        private void btnUndo_Click(object sender, RoutedEventArgs e)
        {
            // The check keeps the button harmless even though Undo_StateChanged hides it when
            // nothing can be undone.
            if (drawingCanvas.CanUndo)
            {
                drawingCanvas.Undo();
            }
        }

        private void btnRedo_Click(object sender, RoutedEventArgs e)
        {
            if (drawingCanvas.CanRedo)
            {
                drawingCanvas.Redo();
            }
        }

  
        
    }
}
