using System.Drawing;
using System.Windows.Forms;
using schirmfoto;

namespace Intro
{
    /// <summary>
    /// The intro window: what the tray icon, the camera and the Print key do, and a button that
    /// closes it.
    /// </summary>
    public class Form1 : Form
    {
        public Form1()
        {
            Text = "Schirmfoto " + Constants.APP_VERSION_DISPLAY;
            ClientSize = new Size(480, 260);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            var lblIntro = new Label
            {
                Name = "lblIntro",
                Location = new Point(16, 16),
                Size = new Size(448, 180),
                Font = new Font("Segoe UI", 10F),
                Text = Constants.li.GetEntry("schirmfoto.intro.tray") + "\n\n"
                       + Constants.li.GetEntry("schirmfoto.intro.camera") + "\n\n"
                       + Constants.li.GetEntry("schirmfoto.intro.printkey")
            };
            var btnClose = new Button
            {
                Name = "btnClose",
                Location = new Point(364, 216),
                Size = new Size(100, 28),
                Text = Constants.li.GetEntry("schirmfoto.intro.close")
            };
            btnClose.Click += (sender, e) => Close();
            Controls.Add(lblIntro);
            Controls.Add(btnClose);
            AcceptButton = btnClose;
        }
    }
}
