// Stand-in for a command-link button library (Vista_Api, not served): a button with its Text and,
// under it, a Description.
using System.Drawing;
using System.Windows.Forms;

namespace Vista_Api
{
    public class CommandLink : Button
    {
        private string description;

        public CommandLink()
        {
            TextAlign = ContentAlignment.TopLeft;
        }

        public string Description
        {
            get { return description; }
            set { description = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(description))
                return;
            var area = new Rectangle(8, Font.Height + 12, Width - 16, Height - Font.Height - 16);
            TextRenderer.DrawText(e.Graphics, description, Font, area, ForeColor, TextFormatFlags.WordBreak);
        }
    }
}
