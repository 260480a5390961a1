/*
 * Holds one region found on a page: its page index, its bounds as a RectangleF and a float array
 * of values. Left, Top, Width and Height read from the bounds, so they follow any new Bounds
 * value.
 */
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// A detected region with its page, bounds and values.
/// </summary>
internal class ExtractedRegion
{
	private int pageIndex;
	private RectangleF bounds;
	private float[] values;

	public int PageIndex
	{
		get { return pageIndex; }
		internal set { pageIndex = value; }
	}

	[ComVisible(false)]
	[SkipSerialization]
	public RectangleF Bounds
	{
		get { return bounds; }
		internal set { bounds = value; }
	}

	public float Left
	{
		get { return Bounds.X; }
	}

	public float Top
	{
		get { return Bounds.Y; }
	}

	public float Width
	{
		get { return Bounds.Width; }
	}

	public float Height
	{
		get { return Bounds.Height; }
	}

	public float[] Values
	{
		get { return values; }
		internal set { values = value; }
	}

	internal ExtractedRegion(int pageIndex, float left, float top, float width, float height, float[] values)
	{
		PageIndex = pageIndex;
		// For example, left 10, top 20, width 100 and height 50 give a rectangle whose Right is
		// 110 and Bottom is 70.
		Bounds = new RectangleF(left, top, width, height);
		// The array reference is kept as passed, so later changes to the caller's array show
		// through Values.
		Values = values;
	}

	internal ExtractedRegion(int pageIndex, RectangleF bounds, float[] values)
	{
		PageIndex = pageIndex;
		Bounds = bounds;
		Values = values;
	}
}
