namespace Schirmfoto.ToolsLib
{
    /// <summary>The drawing canvas's tools; MainForm's tool buttons carry these names as tags.</summary>
    public enum ToolType
    {
        Select,
        Crop,
        Text,
        Arrow,
        Pencil,
        Marker,
        Pen,
        Rectangle,
        Circle,
        WaterMark
    }
}
