namespace Schirmfoto.Tools
{
    /// <summary>A drawn shape, anchored at the point where the mouse was pressed.</summary>
    public interface IShape
    {
        double X1 { get; set; }

        double Y1 { get; set; }
    }
}
