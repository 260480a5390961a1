// A table found on a page, its bounds and, for a bordered table, the cells of each of its columns (null when only the
// bounds are known).
using System.Drawing;

internal class ColumnGroup
{
	internal RectangleF Bounds;
	internal RectangleF[][] CellRegions;

	public ColumnGroup(RectangleF bounds, RectangleF[][] cellRegions)
	{
		Bounds = bounds;
		CellRegions = cellRegions;
	}
}
