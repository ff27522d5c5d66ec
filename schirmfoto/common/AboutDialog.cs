/*
 * A fixed-size dialog whose label shows the program name, with Plus added when Constants.IsPlus()
 * is true, followed by the display version.
 */
using System.Drawing;
using System.Windows.Forms;

namespace schirmfoto.common
{
    /// <summary>Shows the program's name and version.</summary>
    public class AboutDialog : Form
    {
        public AboutDialog()
        {
            Text = "Schirmfoto";
            ClientSize = new Size(300, 120);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // Its DialogResult closes the dialog when it is opened with ShowDialog, and
            // AcceptButton below lets Enter press it.
            var ok = new Button { Text = "OK", Location = new Point(212, 84), DialogResult = DialogResult.OK };
            Controls.Add(new Label
            {
                Location = new Point(16, 16),
                Size = new Size(268, 60),
                Font = new Font("Segoe UI", 11F),
                Text = (Constants.IsPlus() ? "Schirmfoto Plus " : "Schirmfoto ") + Constants.APP_VERSION_DISPLAY
            });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
