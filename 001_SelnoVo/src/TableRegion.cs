// Written from its callers (MainForm.DrawOverlays, LayoutEngine.3.cs): a detected table's area in points
// (aqra) and the x positions of its column edges (aqrc).
using System.Collections.Generic;
using System.Drawing;

internal class TableRegion
{
    internal RectangleF aqra;

    internal List<double> aqrc = new List<double>();
}
