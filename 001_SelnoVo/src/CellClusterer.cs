// Finds the tables of a page from how its texts line up. Texts whose middles lie within one another's height make a
// line; consecutive lines of at least two texts, no further apart than twice a line's height, make a table region
// (aqrt), whose columns start where its texts' left edges cluster (within buri points). With burj a column needs texts
// of at least two lines.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal class TextCell
{
	internal string aqot;
	internal RectangleF aqos;
}

internal class CellClusterer
{
	private readonly List<TextCell> cells;
	internal float buri;
	internal bool burj;
	internal List<TableRegion> aqrt = new List<TableRegion>();

	public CellClusterer(List<TextCell> cells)
	{
		this.cells = cells;
	}

	internal void aqsd()
	{
		aqrt.Clear();
		List<List<TextCell>> lines = new List<List<TextCell>>();
		foreach (TextCell cell in cells.OrderBy(c => c.aqos.Top))
		{
			List<TextCell> last = lines.Count > 0 ? lines[lines.Count - 1] : null;
			float middle = cell.aqos.Top + cell.aqos.Height / 2f;
			if (last != null && middle >= last.Min(c => c.aqos.Top) && middle <= last.Max(c => c.aqos.Bottom))
				last.Add(cell);
			else
				lines.Add(new List<TextCell> { cell });
		}
		List<List<TextCell>> region = new List<List<TextCell>>();
		foreach (List<TextCell> line in lines)
		{
			bool joins = region.Count > 0 && line.Count >= 2
				&& line.Min(c => c.aqos.Top) - region[region.Count - 1].Max(c => c.aqos.Bottom) <= 2f * line.Max(c => c.aqos.Height);
			if (!joins)
			{
				AddRegion(region);
				region = new List<List<TextCell>>();
			}
			if (line.Count >= 2)
				region.Add(line);
		}
		AddRegion(region);
	}

	private void AddRegion(List<List<TextCell>> lines)
	{
		if (lines.Count < 2)
			return;
		List<RectangleF> boxes = lines.SelectMany(line => line.Select(c => c.aqos)).ToList();
		TableRegion region = new TableRegion
		{
			aqra = boxes.Aggregate(RectangleF.Union)
		};
		// each cluster of left edges: its start and the lines it has texts of
		List<KeyValuePair<float, HashSet<int>>> clusters = new List<KeyValuePair<float, HashSet<int>>>();
		foreach (var left in lines.SelectMany((line, index) => line.Select(c => new { c.aqos.Left, index })).OrderBy(l => l.Left))
		{
			if (clusters.Count == 0 || left.Left - clusters[clusters.Count - 1].Key > buri)
				clusters.Add(new KeyValuePair<float, HashSet<int>>(left.Left, new HashSet<int>()));
			clusters[clusters.Count - 1].Value.Add(left.index);
		}
		foreach (var cluster in clusters)
		{
			if (!burj || cluster.Value.Count >= 2 || region.aqrc.Count == 0)
				region.aqrc.Add(cluster.Key);
		}
		aqrt.Add(region);
	}
}
