// A table that the auto-detection found: its bounds and the x of its column edges (the left edge of each column, then
// the table's right edge), points from the page's top-left corner.
using System.Drawing;

internal class DetectedTable
{
    internal DetectedTable(RectangleF bounds, float[] columnEdges)
    {
        Bounds = bounds;
        ColumnEdges = columnEdges;
    }

    internal RectangleF Bounds { get; }

    internal float[] ColumnEdges { get; }
}
