using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using schirmfoto.common;
using XtraPrintingDemos.HierarchicalReport;

namespace XtraPrintingDemos
{
    /// <summary>
    /// The 2.0 editor's window: the screenshot laid out on a page by the printing system and shown
    /// in the MasterDetailControl's print control.
    /// </summary>
    public class MainForm : Form
    {
        public static MainForm MainFormInstance;

        public PrintingSystem printingSystem1;
        private MasterDetailControl masterDetailControl1;

        public MainForm()
        {
            // The control reads MainFormInstance.printingSystem1 while it is built.
            MainFormInstance = this;
            printingSystem1 = new PrintingSystem();
            Text = "Schirmfoto " + schirmfoto.Constants.APP_VERSION_DISPLAY;
            ClientSize = new Size(1160, 840);
            StartPosition = FormStartPosition.CenterScreen;

            masterDetailControl1 = new MasterDetailControl();
            masterDetailControl1.Dock = DockStyle.Fill;
            Controls.Add(masterDetailControl1);
            masterDetailControl1.PrintingSystem = printingSystem1;

            Shown += (sender, e) => Splash.CloseForm();
        }

        /// <summary>A picture of the whole primary screen.</summary>
        public static Bitmap CaptureScreen()
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            var bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            return bitmap;
        }
    }
}
