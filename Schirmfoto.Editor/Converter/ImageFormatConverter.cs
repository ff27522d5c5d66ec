/*
 * Maps between the image formats offered for saving, their list positions and their file-filter
 * patterns. The two arrays line up by index, so entry i of Formats pairs with entry i of
 * Extensions.
 */
using System;
using System.Drawing.Imaging;

namespace Schirmfoto.Converter
{
    public class ImageFormatConverter
    {
        #region Definition Image Formats
        public static ImageFormat[] Formats = {ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Bmp, ImageFormat.Gif};

        public static string[] Extensions = {"*.png", "*.jpeg", "*.bmp", "*.gif"};
        #endregion

        public static int ConvertToInt(ImageFormat format)
        {
            for (int i = 0; i < Formats.Length; i++)
            {
                if (format.Equals(Formats[i]))
                {
                    return i;
                }
            }
            // A format not found in Formats maps to index 0 and so is treated as Png, including in
            // ConvertToExtension.
            return 0;
        }

        public static ImageFormat ConvertToImageFormat(int i)
        {
            if ((i >= 0) && (i < Formats.Length))
            {
                return Formats[i];
            }
            // An index outside the array falls back to Png.
            return ImageFormat.Png;
        }

        public static string ConvertToExtension(ImageFormat format)
        {
            int i = ConvertToInt(format);
            return Extensions[i];
        }
    }
}
