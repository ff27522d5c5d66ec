/*
 * Shows a screenshot bitmap as one landscape page in a DevExpress printing system, hosted by a
 * print control on the control's single tab page. The bitmap comes from the file named by the
 * first command-line argument, from a fresh screen capture if that fails, or from the caller.
 * Setting PrintingSystem builds the page through CreateReport, binds it to the print control and
 * enables a set of commands; UpdateFromScreen later swaps in a new bitmap and rebuilds the same
 * system. The image is shrunk to fit the printable area, and the main form's image-export
 * resolution is raised to match that shrinking.
 */
using System;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;
using schirmfoto.common;
using System.Runtime;

namespace XtraPrintingDemos.HierarchicalReport
{
    public class MasterDetailControl : DevExpress.XtraEditors.XtraUserControl
    {
        private DevExpress.XtraTab.XtraTabControl PSTab;
        private DevExpress.XtraTab.XtraTabPage tabPage1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gets the currently selected print control.
        /// </summary>
        public DevExpress.XtraPrinting.Control.PrintControl PrintControl
        {
            get
            {
                // Returns the first child of the selected tab page if it is a PrintControl,
                // otherwise null; the control added in the constructors is the only such child.
                DevExpress.XtraTab.XtraTabPage page = PSTab.TabPages[PSTab.SelectedTabPageIndex];
                if (page.Controls.Count > 0)
                {
                    PrintControl pc = page.Controls[0] as PrintControl;
                    if (pc != null)
                        return pc;
                }
                return null;

            }
        }
        PrintingSystem printingSystem;

        private Bitmap bmpScreenshot;

        public void CopyToClipboard()
        {
            System.Windows.Forms.Clipboard.SetImage(bmpScreenshot);
        }

        #region ..................... Constructors and Destructor ---------------

        /// <summary>
        /// Created by the field initializer before either constructor body runs, so both
        /// constructors dock and add this same instance to tabPage1.
        /// </summary>
        public MyPrintControl pc = new MyPrintControl();

        public MasterDetailControl()
            : base()
        {
            InitializeComponent();
            try
            {
                // Index 0 is the executable path, so index 1 is the first user argument; a missing
                // argument or an unreadable file throws and falls through to the screen capture.
                string filename = Environment.GetCommandLineArgs()[1];
                bmpScreenshot = (Bitmap)Bitmap.FromFile(filename);
            }
            catch (Exception)
            {
                // The capture is taken only after the splash form is closed and 600 ms have
                // passed.
                Splash.CloseForm();
                System.Threading.Thread.Sleep(600);
                bmpScreenshot = MainForm.CaptureScreen();
            }

            try
            {
                // The cast truncates the vertical resolution, so 96.0 gives 96; any exception here
                // falls back to 96.
                if (bmpScreenshot != null)
                    MainForm.MainFormInstance.printingSystem1.ExportOptions.Image.Resolution = (int)bmpScreenshot.VerticalResolution;
            }
            catch (Exception)
            {
                MainForm.MainFormInstance.printingSystem1.ExportOptions.Image.Resolution = 96;
            }
            pc.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage1.Controls.Add(pc);
           
        }

        /// <summary>
        /// Uses the caller's bitmap without setting the export resolution, which SetDPI sets later
        /// when CreateReport runs.
        /// </summary>
        public MasterDetailControl(Bitmap bmpScreenshot)
            : base()
        {
            InitializeComponent();
            this.bmpScreenshot = bmpScreenshot;
            pc.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage1.Controls.Add(pc); 

        }

        #endregion

        #region ...................... InitializeComponent and Dispose ---------

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MasterDetailControl));
            this.PSTab = new DevExpress.XtraTab.XtraTabControl();
            this.tabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PSTab)).BeginInit();
            this.PSTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // PSTab
            // 
            this.PSTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PSTab.Location = new System.Drawing.Point(0, 0);
            this.PSTab.Name = "PSTab";
            this.PSTab.SelectedTabPage = this.tabPage1;
            this.PSTab.Size = new System.Drawing.Size(150, 150);
            this.PSTab.TabIndex = 3;
            this.PSTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPage1});
            this.PSTab.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.PSTab_SelectedIndexChanged);
            // 
            // tabPage1
            // 

            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(141, 120);
            this.tabPage1.Text = "Schirmfoto";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            // 
            // MasterDetailControl
            // 
            this.Controls.Add(this.PSTab);
            this.Name = "MasterDetailControl";
            ((System.ComponentModel.ISupportInitialize)(this.PSTab)).EndInit();
            this.PSTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        public PrintingSystem PrintingSystem
        {
            get { return printingSystem; }
            // CreateReport runs before the print control is bound and reads both this value and
            // bmpScreenshot, so neither may be null when this setter runs.
            set
            {
                printingSystem = value;
                CreateReport();
                pc.PrintingSystem = printingSystem;

                // Each command, chosen by its numeric enum value, is made visible everywhere.
                printingSystem.SetCommandVisibility((PrintingSystemCommand)31, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)34, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)32, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)37, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)33, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)36, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)41, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)44, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)42, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)43, CommandVisibility.All);
                printingSystem.SetCommandVisibility((PrintingSystemCommand)46, CommandVisibility.All);

            }
        }
        #endregion

        #region ................ Bitmap ..........................
        private void CreateReport()
        {
            // Page settings, the image and the export resolution are all applied between Begin and
            // End, which completes the document.
            PrintingSystem ps = printingSystem;
            BrickGraphics graph = ps.Graph;

            //set stuff
            ps.Begin();
            ps.PageSettings.Landscape = true;
            ps.PageSettings.TopMargin = 20;
            ps.PageSettings.BottomMargin = 20;
            ps.PageSettings.LeftMargin = 20;
            ps.PageSettings.RightMargin = 20;

            // The factor is at most 1, so small screenshots keep their size; only larger ones
            // shrink.
            float scalefactor = GetScaleFactor(bmpScreenshot, graph.ClientPageSize);
            int x = 0;
            int y = 0;

            // The image is drawn at the page origin with no border and a transparent background.
            graph.DrawImage(bmpScreenshot, new RectangleF(x, y, bmpScreenshot.Width * scalefactor, bmpScreenshot.Height * scalefactor), BorderSide.None, Color.Transparent);
            SetDPI(scalefactor, bmpScreenshot);

            ps.End();
        }

        private void SetDPI(float f, Bitmap screenshot)
        {
            try
            {

                // Divides by the scale factor, so a 96 dpi bitmap drawn at factor 0.5 exports at
                // 192 dpi, keeping the pixel detail of the shrunk image.
                MainForm.MainFormInstance.printingSystem1.ExportOptions.Image.Resolution = (int)Math.Round((bmpScreenshot.VerticalResolution/f));
            }
            catch (Exception)
            {
                MainForm.MainFormInstance.printingSystem1.ExportOptions.Image.Resolution = 96;
            }
        }

        /// <summary>
        /// So wieder rausfummelbar
        /// http://www.geekpedia.com/Getting_image_Height_and_Width_in_Csharp.html
        /// </summary>
        public Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
        {
            // Stretches b onto a new bitmap of exactly nWidth by nHeight; the caller owns and must
            // dispose the result.
            Bitmap result = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(result))
            {
                   g.DrawImage(b, 0, 0, nWidth, nHeight);
            }
            return result;
        }

        private float GetScaleFactor(Bitmap screenshot, SizeF size)
        {
            float factor = 1;
            float width = screenshot.Width;
            float height = screenshot.Height;
            // Shrinks the factor by 0.1% per pass until both sides fit. For example, a 2000 px
            // width against a client width of 1000 needs about 693 passes, ending with a factor
            // just under 0.5.
            while ((width > size.Width) || (height > size.Height))
            {
                factor = factor * 0.999f;
                width = screenshot.Width * factor;
                height = screenshot.Height * factor;
            }
            return factor;
        }

        #endregion;

        #region ...................... Event Handling --------------------------

        private void PSTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any tab change raises PrintControlChanged so listeners can pick up the newly
            // selected print control.
            OnPrintControlChanged();
        }

        public event EventHandler PrintControlChanged;

        private void OnPrintControlChanged()
        {
            // A null delegate means no one has subscribed, so nothing is raised.
            if (PrintControlChanged != null)
                PrintControlChanged(this, new EventArgs());
        }

        #endregion

        public void UpdateFromScreen(Bitmap bitmap)
        {
            // Rebuilds inside the printing system that is already set, so PrintingSystem must have
            // been assigned first; the command is then executed on the print control, chosen by
            // its numeric enum value.
            bmpScreenshot = bitmap;
            CreateReport();
            pc.ExecCommand((PrintingSystemCommand)50);
        }



    }

    public class MyPrintControl : PrintControl
    {

        /// <summary>
        /// Raised with the clicked brick as sender and the original event arguments.
        /// </summary>
        public event EventHandler ChangeClickBrick;
        public MyPrintControl()
        {
            this.BrickClick += new BrickEventHandler(MyBrickClick);
        }

        protected override void Dispose(bool disposing)
        {
            // A new delegate for the same method and target compares equal to the one added in the
            // constructor, so this removes that handler.
            this.BrickClick -= new BrickEventHandler(MyBrickClick);
            base.Dispose(disposing);
        }

        private void MyBrickClick(object sender, BrickEventArgs e)
        {
            // Clicks that hit no brick, or a brick whose ID is empty, are ignored.
            if (e.Brick == null) return;
            if (e.Brick.ID != "")
            {
                ChangeClickBrick(e.Brick, e);
            }
        }


    }
}
