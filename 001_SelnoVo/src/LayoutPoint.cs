// A point of the layout.
using System.Drawing;

internal struct LayoutPoint
{
	internal double X;
	internal double Y;

	internal LayoutPoint(double x, double y)
	{
		X = x;
		Y = y;
	}

	internal PointF ToPointF()
	{
		return new PointF((float)X, (float)Y);
	}
}
