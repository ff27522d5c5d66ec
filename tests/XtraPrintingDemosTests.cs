/*
 * Drives the demo's MainForm. A screenshot handed to its MasterDetailControl must become one brick
 * that fits the landscape page, and the image export resolution must rise as the brick shrinks.
 * The private update check, called through reflection, must show a dialog only after fourteen days
 * and for a newer listed version.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using AbUpdater;
using DevExpress.XtraPrinting;
using schirmfoto;
using Xunit;
using XtraPrintingDemos;
using XtraPrintingDemos.HierarchicalReport;

namespace Tests
{
    public class XtraPrintingDemosTests
    {
        [Fact]
        public void LargeScreenshotIsScaledIntoThePageAndTheResolutionFollows()
        {
            using (var form = new MainForm())
            {
                PrintingSystem ps = form.printingSystem1;
                var control = form.Controls.OfType<MasterDetailControl>().Single();
                SizeF client = ps.Graph.ClientPageSize;
                Assert.True(ps.PageSettings.Landscape);

                control.UpdateFromScreen(Screenshot(3000, 1500));
                RectangleF rect = Assert.Single(ps.Bricks).Rect;
                Assert.True(rect.Width <= client.Width && rect.Height <= client.Height);
                Assert.True(rect.Width > client.Width * 0.99f);
                // The resolution grows with the shrink: 3000 px drawn 1000 units wide gives 96 /
                // (1000 / 3000) = 288.
                Assert.Equal((int)Math.Round(96 / (rect.Width / 3000)), ps.ExportOptions.Image.Resolution);

                control.UpdateFromScreen(Screenshot(200, 100));
                // A screenshot that already fits keeps its pixel size and the plain 96.
                Assert.Equal(new SizeF(200, 100), Assert.Single(ps.Bricks).Rect.Size);
                Assert.Equal(96, ps.ExportOptions.Image.Resolution);
            }
        }

        private static Bitmap Screenshot(int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            // A fixed 96 dpi keeps the expected resolution arithmetic the same on any screen.
            bitmap.SetResolution(96, 96);
            return bitmap;
        }

        [Fact]
        public void UpdateCheckRunsAfterFourteenDaysAndAsksOnlyForANewerVersion()
        {
            var sk = Helpers.FreshConstants();
            string info = Path.GetTempFileName();
            sk.SetEntry(ManualUpdateCheck.KEY_UPDATE_INFO_ADDRESS, info);
            MethodInfo updateCheck = typeof(MainForm).Assembly.GetType("XtraPrintingDemos.Program")
                .GetMethod("updateCheck", BindingFlags.NonPublic | BindingFlags.Static);
            Func<string> run = () =>
            {
                string asked = null;
                // WhenShown closes any form that appears and records its caption, so null means no
                // dialog was shown.
                using (Helpers.WhenShown<System.Windows.Forms.Form>(box => { asked = box.Text; box.Close(); }))
                    updateCheck.Invoke(null, new object[] { sk, Constants.li });
                return asked;
            };

            File.WriteAllText(info, "version=3.0\nurl=http://127.0.0.1/schirmfoto3.exe\n");
            // Thirteen days is inside the interval, so no dialog appears and the stored time stays
            // as it was.
            string lastCheck = DateTime.Now.AddDays(-13) + "";
            sk.SetEntry("lastUpdateCheck", lastCheck);
            Assert.Null(run());
            Assert.Equal(lastCheck, sk.GetValue("lastUpdateCheck", null));

            sk.SetEntry("lastUpdateCheck", DateTime.Now.AddDays(-15) + "");
            Assert.Equal("Schirmfoto", run());
            // A check that runs stores the current time as the new lastUpdateCheck.
            Assert.True((DateTime.Now - DateTime.Parse(sk.GetValue("lastUpdateCheck", null))).TotalMinutes < 1);

            File.WriteAllText(info, "version=2.5\n");
            // With no stored check time, the null result here comes from the lower listed version.
            sk.RemoveEntry("lastUpdateCheck");
            Assert.Null(run());
            File.Delete(info);
        }
    }
}
