// Finds the bordered tables of a page in its ruling lines. Horizontal and vertical lines that meet make one grid; a
// grid with at least two cells is a table, its columns the spaces between its vertical lines and its rows those between
// its horizontal lines.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal static class LineBreaker
{
	/// <summary>The tables in the area (x1, y1)-(x2, y2): PDF space from the crop box, y up, as the page's content
	/// area. Lines whose ends and crossings lie within columnTolerance (x) and rowTolerance (y) points meet; edges
	/// closer than minCellGap make one; with trimCells the cells keep clear of their borders. Bounds and cells are
	/// in layout space.</summary>
	internal static List<ColumnGroup> BuildGroups(LayoutEngine engine, Document context, double x1, double y1, double x2, double y2, int columnTolerance, int rowTolerance, int minCellGap, bool trimCells)
	{
		if (engine.CurrentLine == null || engine.VerticalLines == null)
		{
			// composing the page's lines builds its ruling lines
			engine.raf(engine.includeHidden);
		}
		List<ColumnGroup> groups = new List<ColumnGroup>();
		if (engine.CurrentLine == null || engine.VerticalLines == null)
			return groups;
		RectangleF area = RectangleF.FromLTRB((float)x1, (float)(engine.brgv - y2), (float)x2, (float)(engine.brgv - y1));
		area.Inflate(1f, 1f);
		List<LayoutBox> horizontal = engine.CurrentLine.Where(line => area.IntersectsWith(line.bqzl)).ToList();
		List<LayoutBox> vertical = engine.VerticalLines.Where(line => area.IntersectsWith(line.bqzl)).ToList();
		double xTolerance = Math.Max(1, columnTolerance);
		double yTolerance = Math.Max(1, rowTolerance);

		int[] parent = Enumerable.Range(0, horizontal.Count + vertical.Count).ToArray();
		int Find(int i) => parent[i] == i ? i : parent[i] = Find(parent[i]);
		for (int h = 0; h < horizontal.Count; h++)
		{
			LayoutBox across = horizontal[h];
			double y = (across.bqzi + across.bqzh) / 2d;
			for (int v = 0; v < vertical.Count; v++)
			{
				LayoutBox down = vertical[v];
				double x = (down.bqzf + down.bqzg) / 2d;
				if (x >= across.bqzf - xTolerance && x <= across.bqzg + xTolerance && y >= down.bqzi - yTolerance && y <= down.bqzh + yTolerance)
					parent[Find(h)] = Find(horizontal.Count + v);
			}
		}

		foreach (var grid in Enumerable.Range(0, parent.Length).GroupBy(Find))
		{
			List<double> xs = Edges(grid.Where(i => i >= horizontal.Count).Select(i => vertical[i - horizontal.Count]).Select(line => (line.bqzf + line.bqzg) / 2d), Math.Max(xTolerance, minCellGap));
			List<double> ys = Edges(grid.Where(i => i < horizontal.Count).Select(i => horizontal[i]).Select(line => (line.bqzi + line.bqzh) / 2d), Math.Max(yTolerance, minCellGap));
			if (xs.Count < 2 || ys.Count < 2 || (xs.Count - 1) * (ys.Count - 1) < 2)
				continue;
			float inset = trimCells ? 0.5f : 0f;
			RectangleF[][] columns = new RectangleF[xs.Count - 1][];
			for (int column = 0; column < columns.Length; column++)
			{
				columns[column] = new RectangleF[ys.Count - 1];
				for (int row = 0; row < ys.Count - 1; row++)
					columns[column][row] = RectangleF.FromLTRB((float)xs[column] + inset, (float)ys[row] + inset, (float)xs[column + 1] - inset, (float)ys[row + 1] - inset);
			}
			groups.Add(new ColumnGroup(RectangleF.FromLTRB((float)xs[0], (float)ys[0], (float)xs[xs.Count - 1], (float)ys[ys.Count - 1]), columns));
		}
		return groups.OrderBy(group => group.Bounds.Top).ThenBy(group => group.Bounds.Left).ToList();
	}

	// positions closer than the tolerance to the first of their cluster make one edge, at their mean
	private static List<double> Edges(IEnumerable<double> positions, double tolerance)
	{
		List<double> edges = new List<double>();
		List<double> cluster = new List<double>();
		foreach (double position in positions.OrderBy(p => p))
		{
			if (cluster.Count > 0 && position - cluster[0] > tolerance)
			{
				edges.Add(cluster.Average());
				cluster.Clear();
			}
			cluster.Add(position);
		}
		if (cluster.Count > 0)
			edges.Add(cluster.Average());
		return edges;
	}
}
