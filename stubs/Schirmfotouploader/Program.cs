// Stand-in for the separate upload program that the editor starts with the picture's path and the
// language's name. Uploading needs the maker's server, which this build does not reach: it says so
// and uploads nothing.
using System;
using System.Windows.Forms;

namespace Schirmfotouploader
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string picture = args.Length > 0 ? args[0] : "";
            bool german = args.Length > 1 && args[1] == "de";
            MessageBox.Show(german
                    ? "Das Hochladen braucht den Server des Herstellers, den dieses Programm nicht erreicht.\n\n" + picture
                    : "Uploading needs the maker's server, which this build does not reach.\n\n" + picture,
                "Schirmfoto");
        }
    }
}
