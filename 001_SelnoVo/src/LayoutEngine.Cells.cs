// The cells of a page and the helpers that BuildCellGrid and NextSegment build the grid and the table segments with. A
// cell is a composed text run with its box; the cells are kept row by row (rows: cells whose boxes overlap vertically
// by indentLevel percent of the lower one's height), each row from left to right.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal partial class LayoutEngine
{
	/// <summary>Composes the page's lines and makes a cell of each text run, row by row; includeHidden keeps
	/// invisible text (rendering mode 3).</summary>
	internal List<CellEntry> raf(bool includeHidden)
	{
		ComposeLines(true, true, true, SkipGhostScriptInvisibleText);
		layoutKey = LayoutKey();
		List<CellEntry> entries = new List<CellEntry>();
		foreach (LayoutItem item in laidOutItems)
		{
			if (item.brdv || item.brdp || (!includeHidden && item.brdy.qdf == 3d))
				continue;
			entries.Add(new CellEntry(item, rad(item, false)));
		}
		List<List<CellEntry>> rows = new List<List<CellEntry>>();
		double top = 0d, bottom = 0d;
		foreach (CellEntry entry in entries.OrderBy(e => e.pwl.bqzi).ThenBy(e => e.pwl.bqzf))
		{
			LayoutBox box = entry.pwl;
			double overlap = ImageUtils.oya(box.bqzi, box.bqzh, top, bottom);
			if (rows.Count > 0 && overlap > 0d && overlap >= indentLevel / 100d * Math.Min(box.bqzk, bottom - top))
			{
				rows[rows.Count - 1].Add(entry);
				top = Math.Min(top, box.bqzi);
				bottom = Math.Max(bottom, box.bqzh);
			}
			else
			{
				rows.Add(new List<CellEntry> { entry });
				top = box.bqzi;
				bottom = box.bqzh;
			}
		}
		Cells = rows.SelectMany(row => row.OrderBy(e => e.pwl.bqzf)).ToList();
		cellRows = rows.Select(row => row.Count).ToList();
		return Cells;
	}

	/// <summary>The number of rows of cells, which are collected first if need be.</summary>
	internal int rdv()
	{
		if (Cells == null || RebuildRequested)
		{
			if (RebuildRequested)
				rah();
			raf(includeHidden);
		}
		return cellRows.Count;
	}

	/// <summary>The number of cells in a row.</summary>
	internal int rdw(int row)
	{
		return cellRows[row];
	}

	/// <summary>The box of a row's cell; total is the number of cells in the rows above.</summary>
	internal LayoutBox ras(int row, int column, int total)
	{
		return Cells[total + column].pwl;
	}

	/// <summary>The cell in a slot of the grid, or null.</summary>
	internal CellEntry rdz(int row, int column)
	{
		return column < CellGrid[row].Count ? CellGrid[row][column].Cell : null;
	}

	/// <summary>A row with the boxes closer than a column's gap (anchor: the rows' font size) joined.</summary>
	private List<LayoutBox> rdq(List<LayoutBox> line, double anchor)
	{
		List<LayoutBox> result = new List<LayoutBox>();
		foreach (LayoutBox box in line.OrderBy(b => b.bqzf))
		{
			LayoutBox last = result.Count > 0 ? result[result.Count - 1] : null;
			if (last != null && box.bqzf - last.bqzg < anchor * RTLDetectionFractionSize)
				last.pgw(box, true);
			else
				result.Add(box.pgv());
		}
		return result;
	}

	/// <summary>The number of boxes of a row that hold text.</summary>
	private int rdp(List<LayoutBox> line)
	{
		return line.Count(box => box.pfv != null && !box.pfv.pwk.brdp);
	}

	/// <summary>Column starts from the anchor row: its boxes' left edges, and with alignToAnchor those of the
	/// other rows' boxes that lie beside all of its boxes (else the left edges of all boxes).</summary>
	private List<double> rdo(List<List<LayoutBox>> lines, bool alignToAnchor, int anchorRow)
	{
		List<LayoutBox> anchor = lines[anchorRow];
		List<double> positions = anchor.Select(box => box.bqzf).ToList();
		foreach (LayoutBox box in lines.SelectMany(line => line))
		{
			if (!alignToAnchor || !anchor.Any(a => ImageUtils.oya(a.bqzf, a.bqzg, box.bqzf, box.bqzg) > 0d))
				positions.Add(box.bqzf);
		}
		return positions;
	}

	/// <summary>Sorted column starts with those closer than the X tolerance (spacingBefore percent of the rows'
	/// font size) to the one before left out.</summary>
	private List<double> rdj(List<double> positions)
	{
		double tolerance = spacingBefore / 100d * Anchor;
		List<double> result = new List<double>();
		foreach (double position in positions)
		{
			if (result.Count == 0 || position - result[result.Count - 1] > tolerance)
				result.Add(position);
		}
		return result;
	}

	/// <summary>The cell for a row's column: the row's next cell (index next within the row, total cells in the
	/// rows above), unless it belongs to a later column: it starts at or beyond the next column's start, or it
	/// reaches past it with less than MaxDistance percent of its width inside this column. -1 if none.</summary>
	private int ral(int row, int column, int total, ref int next, List<double> positions)
	{
		if (next >= rdw(row))
			return -1;
		LayoutBox box = Cells[total + next].pwl;
		if (column + 1 < positions.Count && (box.bqzf >= positions[column + 1]
			|| (box.bqzg > positions[column + 1] && ImageUtils.oya(box.bqzf, box.bqzg, positions[column], positions[column + 1]) < MaxDistance / 100d * box.bqzj)))
			return -1;
		return total + next++;
	}

	/// <summary>Drops the grid's columns that are empty in every row.</summary>
	private void rdu()
	{
		int width = CellGrid.Count == 0 ? 0 : CellGrid.Max(row => row.Count);
		for (int column = width - 1; column >= 0; column--)
		{
			if (CellGrid.All(row => column >= row.Count || row[column].rfm < 0))
			{
				foreach (CellRow row in CellGrid)
				{
					if (column < row.Count)
						row.RemoveAt(column);
				}
			}
		}
	}

	/// <summary>Line grouping: joins each row into the one above when no border parts them (rows of the same
	/// columns in GridRows mode, any rows otherwise); joined cells keep their lines apart with a line break.</summary>
	private void rds()
	{
		for (int row = CellGrid.Count - 1; row > 0; row--)
		{
			if (!(Output == LayoutMode2.GridRows ? CanMergeRows(row - 1, row) : CanMergeColumns(row - 1, row)))
				continue;
			CellRow upper = CellGrid[row - 1];
			CellRow lower = CellGrid[row];
			for (int column = 0; column < lower.Count; column++)
			{
				CellEntry below = lower[column].Cell;
				if (below == null)
					continue;
				while (upper.Count <= column)
					upper.Add(new CellSlot(-1, this));
				CellEntry above = upper[column].Cell;
				if (above == null)
				{
					upper[column].rfm = lower[column].rfm;
					continue;
				}
				LayoutItem item = above.pwk.Piece(0, Math.Min(above.pwk.brdk.Length, above.pwk.pzf.Count));
				int count = Math.Min(below.pwk.brdk.Length, below.pwk.pzf.Count);
				item.brdk += "\n" + below.pwk.brdk.Substring(0, count);
				item.pzf.Add(0d);
				item.pzf.AddRange(below.pwk.pzf.Take(count));
				item.pzg.Add(0d);
				item.pzg.AddRange(below.pwk.pzg.Take(count));
				item.brdl = item.brdk.Length;
				Cells[upper[column].rfm] = new CellEntry(item, above.pwl.pgw(below.pwl, false));
			}
			CellGrid.RemoveAt(row);
		}
	}

	/// <summary>Groups rows: records for the rows of a group (positions start to end of state.rfr) the row of the
	/// group with the most cells.</summary>
	private void rez(int start, int end, ref GroupState state)
	{
		int widest = start;
		for (int position = start; position <= end; position++)
		{
			if (state.rfr[position].Value > state.rfr[widest].Value)
				widest = position;
		}
		for (int position = start; position <= end; position++)
			state.rfs.Add(widest);
	}

	/// <summary>Layout-space bounds (left, bottom, right, top; y down) to PDF space (left, lower, right, upper).</summary>
	private double[] TransformBounds(double[] bounds)
	{
		return new[] { bounds[0] + OriginX, brgv - bounds[1] + OriginY, bounds[2] + OriginX, brgv - bounds[3] + OriginY };
	}

	/// <summary>PDF-space bounds onto the page as it shows, turned by its rotation, from the crop box's corner.</summary>
	private double[] RotateBounds(double[] bounds)
	{
		double[] result = new double[4];
		for (int corner = 0; corner < 2; corner++)
		{
			double x = bounds[corner * 2] - OriginX, y = bounds[corner * 2 + 1] - OriginY;
			switch ((((int)brgw % 360) + 360) % 360)
			{
				case 90: result[corner * 2] = y; result[corner * 2 + 1] = brgu - x; break;
				case 180: result[corner * 2] = brgu - x; result[corner * 2 + 1] = brgv - y; break;
				case 270: result[corner * 2] = brgv - y; result[corner * 2 + 1] = x; break;
				default: result[corner * 2] = x; result[corner * 2 + 1] = y; break;
			}
		}
		return result;
	}

	/// <summary>Bounds as left, top, right, bottom: in PDF space (y up) to copy them, else from the top-left corner
	/// of the page as it shows (turned bounds).</summary>
	private double[] FinishBounds(double[] bounds, bool copyData)
	{
		double left = Math.Min(bounds[0], bounds[2]), right = Math.Max(bounds[0], bounds[2]);
		double lower = Math.Min(bounds[1], bounds[3]), upper = Math.Max(bounds[1], bounds[3]);
		if (copyData)
			return new[] { left, lower, right, upper };
		double height = (((int)brgw % 180) + 180) % 180 == 90 ? brgu : brgv;
		return new[] { left, height - upper, right, height - lower };
	}

	// The offset of a box's top-left corner from its anchor when the box is turned by rotation degrees.
	internal double CalculateAbacusX(double rotation, double width, double height)
	{
		return TurnedCorners(rotation, width, height).Min(corner => corner.X);
	}

	internal double CalculateAbacusY(double rotation, double width, double height)
	{
		return TurnedCorners(rotation, width, height).Min(corner => corner.Y);
	}

	private static IEnumerable<PointF> TurnedCorners(double rotation, double width, double height)
	{
		double radians = ImageUtils.DegreesToRadians(rotation);
		double cos = Math.Cos(radians), sin = Math.Sin(radians);
		foreach (PointF corner in new[] { new PointF(0f, 0f), new PointF((float)width, 0f), new PointF(0f, (float)-height), new PointF((float)width, (float)-height) })
			yield return new PointF((float)(corner.X * cos + corner.Y * sin), (float)(-corner.X * sin + corner.Y * cos));
	}
}
