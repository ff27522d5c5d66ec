using System.Drawing;
using System.Runtime.InteropServices;

namespace MagniMan
{
    /// <summary>user32's window and device-context calls, with the int handles of a 32-bit process.</summary>
    public class User32
    {
        [DllImport("user32.dll")]
        public static extern int GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern int GetWindowDC(int hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(int hWnd, int hDC);
    }

    /// <summary>gdi32's calls that copy and stretch a part of the screen into a bitmap.</summary>
    public class GDI32
    {
        [DllImport("gdi32.dll")]
        public static extern int CreateCompatibleDC(int hdc);

        [DllImport("gdi32.dll")]
        public static extern int CreateCompatibleBitmap(int hdc, int nWidth, int nHeight);

        [DllImport("gdi32.dll")]
        public static extern int SelectObject(int hdc, int hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool StretchBlt(int hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest,
            int hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, int dwRop);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(int hdc);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(int hObject);
    }

    public class Win32
    {
        /// <summary>Point has the layout of POINT: two ints, X then Y.</summary>
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(ref Point lpPoint);
    }
}
