// A point of the layout (brel: x, brem: y).
using System.Drawing;

internal struct vh
{
	internal double brel;
	internal double brem;

	internal vh(double x, double y)
	{
		brel = x;
		brem = y;
	}

	internal PointF qfp()
	{
		return new PointF((float)brel, (float)brem);
	}
}
