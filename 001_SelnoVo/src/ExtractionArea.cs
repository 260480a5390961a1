// A search or extraction result on one page: its found elements (bvfr), each with its bounds in points (bvfj), and the
// bounds of them all. Coordinates are points from the page's top-left corner.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal class ExtractionArea
{
    internal List<ObjectReference> bvfr = new List<ObjectReference>();
    private readonly RectangleF bounds = RectangleF.Empty;

    internal ExtractionArea(int pageIndex)
    {
        PageIndex = pageIndex;
    }

    /// <summary>A search result: the lines above and below the found text and its left and right edges.</summary>
    internal ExtractionArea(double baseline, double left, double right, double top, double bottom, int pageIndex)
    {
        PageIndex = pageIndex;
        Baseline = baseline;
        bounds = RectangleF.FromLTRB((float)left, (float)top, (float)right, (float)bottom);
    }

    public int PageIndex { get; }

    public double Baseline { get; }

    /// <summary>The bounds given for the result, else those of its elements together.</summary>
    public RectangleF Bounds => !bounds.IsEmpty || bvfr.Count == 0 ? bounds : bvfr.Select(item => item.bvfj).Aggregate(RectangleF.Union);

    public string Text => string.Join(" ", bvfr.Select(item => item.Text));

    public float Left => Bounds.Left;

    public float Top => Bounds.Top;

    public float Width => Bounds.Width;

    public float Height => Bounds.Height;
}
