// A rectangle of the layout stage, in points from the top-left corner of the page's crop box (y grows downwards): bqzf
// left, bqzi top, bqzg right, bqzh bottom, bqzj width, bqzk height. A ruling line carries in Tag its layer, colour,
// item and a used flag; a cell's box knows its cell (pfv) and the item it was measured from (pfw).
using System;
using System.Collections.Generic;
using System.Drawing;

internal class LayoutBox
{
	internal double bqzf;
	internal double bqzi;
	internal double bqzg;
	internal double bqzh;
	internal object Tag;
	internal CellEntry pfv;
	internal LayoutItem pfw;

	public LayoutBox()
	{
	}

	public LayoutBox(RectangleF rect) : this(rect.Left, rect.Top, rect.Right, rect.Bottom)
	{
	}

	public LayoutBox(LayoutBox box)
	{
		bqzf = box.bqzf; bqzi = box.bqzi; bqzg = box.bqzg; bqzh = box.bqzh;
		Tag = box.Tag; pfv = box.pfv; pfw = box.pfw;
	}

	public LayoutBox(double[] edges) : this(edges[0], edges[1], edges[2], edges[3])
	{
	}

	public LayoutBox(double left, double top, double right, double bottom)
	{
		bqzf = left; bqzi = top; bqzg = right; bqzh = bottom;
	}

	/// <summary>Width; setting it moves the right edge.</summary>
	internal double bqzj
	{
		get { return bqzg - bqzf; }
		set { bqzg = bqzf + value; }
	}

	/// <summary>Height; setting it moves the bottom edge.</summary>
	internal double bqzk
	{
		get { return bqzh - bqzi; }
		set { bqzh = bqzi + value; }
	}

	internal RectangleF bqzl => new RectangleF((float)bqzf, (float)bqzi, (float)bqzj, (float)bqzk);

	/// <summary>Whether this box lies within the other, half a point either way.</summary>
	internal bool pgb(LayoutBox other)
	{
		return bqzf >= other.bqzf - 0.5 && bqzg <= other.bqzg + 0.5 && bqzi >= other.bqzi - 0.5 && bqzh <= other.bqzh + 0.5;
	}

	internal LayoutBox pgv()
	{
		return new LayoutBox(this);
	}

	/// <summary>The box that covers this one and the other; in place or as a new box.</summary>
	internal LayoutBox pgw(LayoutBox other, bool inPlace)
	{
		LayoutBox result = inPlace ? this : new LayoutBox(this);
		result.bqzf = Math.Min(bqzf, other.bqzf);
		result.bqzi = Math.Min(bqzi, other.bqzi);
		result.bqzg = Math.Max(bqzg, other.bqzg);
		result.bqzh = Math.Max(bqzh, other.bqzh);
		return result;
	}
}

/// <summary>Orders vertical spans: left to right, then top to bottom.</summary>
internal class SpanOrderComparer : IComparer<LayoutBox>
{
	public int Compare(LayoutBox x, LayoutBox y)
	{
		int result = x.bqzf.CompareTo(y.bqzf);
		return result != 0 ? result : x.bqzi.CompareTo(y.bqzi);
	}
}

/// <summary>Orders horizontal spans: top to bottom, then left to right.</summary>
internal class SpanPositionComparer : IComparer<LayoutBox>
{
	public int Compare(LayoutBox x, LayoutBox y)
	{
		int result = x.bqzi.CompareTo(y.bqzi);
		return result != 0 ? result : x.bqzf.CompareTo(y.bqzf);
	}
}
