/*
 * Keeps the current splash window in a static field. ShowSplashScreen creates and shows it, and
 * CloseForm, which MainForm calls when its window is shown, closes it and clears the field.
 */
using System.Drawing;
using System.Windows.Forms;

namespace schirmfoto.common
{
    /// <summary>
    /// A small borderless window with the program's name and version, shown while the program
    /// starts.
    /// </summary>
    public class Splash : Form
    {
        private static Splash splash;

        private Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            ClientSize = new Size(320, 120);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Segoe UI", 14F),
                Text = "Schirmfoto\n" + Constants.APP_VERSION_DISPLAY
            });
        }

        public static void ShowSplashScreen()
        {
            splash = new Splash();
            splash.Show();
            // DoEvents handles pending messages so the splash paints before start-up work blocks
            // the thread.
            Application.DoEvents();
        }

        public static void CloseForm()
        {
            // Clearing the field after closing makes a second call do nothing.
            if (splash == null)
                return;
            splash.Close();
            splash = null;
        }
    }
}
