/*
 * Declares four enums with explicit integer values: tool kinds, email client choices, image
 * processing steps and line styles; none holds any logic.
 */
using Schirmfoto.Resources;

namespace Schirmfoto.Tools 
{
    public enum ToolType
    {
        /// <summary>
        /// None is zero, so it is the value of an unassigned ToolType field.
        /// </summary>
        None = 0,
        Text = 1,
        Crop = 2,
        Arrow = 3,
        Pen = 4,
        Marker = 5,
        Blacker = 6,
        Circle = 7,
        Rectangle = 8,
        Copyright = 9,
        Enumeration = 10,
        Watermark = 11,
        Picture = 12
    }

    public enum EmailClientType
    {
        Outlook = 0,
        Thunderbird = 1,
        Hotmail = 2,
        Yahoo = 3,
        AOL = 4,
        Gmail = 5,
        Gmx = 6,
        WebDe = 7,
        /// <summary>
        /// Explicit numbers keep each value fixed even if entries are reordered.
        /// </summary>
        Custom = 8
    }

    public enum ProcessType
    {
        AddForm = 0,
        RemoveForm = 1,
        CropImage = 2,
        InsertWatermark = 3
    }

    public enum LineType
    {
        Default = 0,
        Dashed = 1,
        Thin = 2,
        Medium = 3,
        Strong = 4,
    }
}
