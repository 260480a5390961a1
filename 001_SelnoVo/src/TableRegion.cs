// A detected table's area in points (aqra) and the x positions of its column edges (aqrc).
using System.Collections.Generic;
using System.Drawing;

internal class TableRegion
{
    internal RectangleF aqra;

    internal List<double> aqrc = new List<double>();
}
