// An affine matrix in the PDF's form [a b; c d; e f], indexed [row, column]. A text item's matrix maps its text space
// to PDF space (brcv, brcw: the origin; brcx, brcy: the scales); an image's maps the unit square to its rectangle.
using System;

internal class Matrix3x2
{
	private readonly double[,] m = { { 1d, 0d }, { 0d, 1d }, { 0d, 0d } };

	public Matrix3x2()
	{
	}

	public Matrix3x2(double a, double b, double c, double d, double e, double f)
	{
		m[0, 0] = a; m[0, 1] = b;
		m[1, 0] = c; m[1, 1] = d;
		m[2, 0] = e; m[2, 1] = f;
	}

	public double this[int row, int column]
	{
		get { return m[row, column]; }
		set { m[row, column] = value; }
	}

	internal double brcv => m[2, 0];

	// the origin, as the OCR service sets it on a point
	internal double X { get { return m[2, 0]; } set { m[2, 0] = value; } }

	internal double Y { get { return m[2, 1]; } set { m[2, 1] = value; } }

	internal double brcw => m[2, 1];

	internal double brcx => m[0, 0];

	internal double brcy => m[1, 1];

	/// <summary>The angle of the x axis on the page, in degrees clockwise as the screen (y down) turns (brcz: rounded).</summary>
	internal double brda => -Math.Atan2(m[0, 1], m[0, 0]) * 180d / Math.PI;

	internal int brcz => (int)Math.Round(brda);

	// whether the x axis (brdc) or the y axis (brdd) runs against the page's
	internal bool brdc => m[0, 0] < 0d;

	internal bool brdd => m[1, 1] < 0d;

	/// <summary>The matrix moved by (tx, ty) in its own space.</summary>
	internal Matrix3x2 psu(double tx, double ty)
	{
		return new Matrix3x2(m[0, 0], m[0, 1], m[1, 0], m[1, 1], m[2, 0] + tx * m[0, 0] + ty * m[1, 0], m[2, 1] + tx * m[0, 1] + ty * m[1, 1]);
	}

	/// <summary>A point of this matrix's space on the page.</summary>
	internal LayoutPoint pss(LayoutPoint point)
	{
		Apply(point.X, point.Y, out double x, out double y);
		return new LayoutPoint(x, y);
	}

	/// <summary>This matrix, then a turn by degrees (counter-clockwise) about the corner of a page of the size given,
	/// moved back onto the page.</summary>
	internal Matrix3x2 Transform(double width, double height, double rotation)
	{
		double radians = ImageUtils.DegreesToRadians(rotation);
		double cos = Math.Round(Math.Cos(radians), 12), sin = Math.Round(Math.Sin(radians), 12);
		double[] xs = { 0d, width * cos, -height * sin, width * cos - height * sin };
		double[] ys = { 0d, width * sin, height * cos, width * sin + height * cos };
		return Multiply(this, new Matrix3x2(cos, sin, -sin, cos, -Math.Min(Math.Min(xs[0], xs[1]), Math.Min(xs[2], xs[3])), -Math.Min(Math.Min(ys[0], ys[1]), Math.Min(ys[2], ys[3]))));
	}

	public static Matrix3x2 operator *(Matrix3x2 x, Matrix3x2 y)
	{
		return Multiply(x, y);
	}

	internal Matrix3x2 pst()
	{
		return new Matrix3x2(m[0, 0], m[0, 1], m[1, 0], m[1, 1], m[2, 0], m[2, 1]);
	}

	/// <summary>The matrix moved by tx along its own x axis (a glyph advance in text space).</summary>
	internal Matrix3x2 psv(double tx)
	{
		return new Matrix3x2(m[0, 0], m[0, 1], m[1, 0], m[1, 1], m[2, 0] + tx * m[0, 0], m[2, 1] + tx * m[0, 1]);
	}

	/// <summary>The distance between the origins of two matrices.</summary>
	internal double psk(Matrix3x2 other)
	{
		double dx = m[2, 0] - other[2, 0];
		double dy = m[2, 1] - other[2, 1];
		return Math.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>Maps a point of this matrix's space.</summary>
	internal void Apply(double x, double y, out double px, out double py)
	{
		px = x * m[0, 0] + y * m[1, 0] + m[2, 0];
		py = x * m[0, 1] + y * m[1, 1] + m[2, 1];
	}

	/// <summary>This matrix, then the shape's, then the base one, then a rotation by degrees.</summary>
	internal Matrix3x2 Transform(Matrix3x2 shape, Matrix3x2 baseMatrix, double rotation)
	{
		double radians = ImageUtils.DegreesToRadians(rotation);
		double cos = Math.Cos(radians), sin = Math.Sin(radians);
		return Multiply(Multiply(Multiply(this, shape), baseMatrix), new Matrix3x2(cos, sin, -sin, cos, 0d, 0d));
	}

	private static Matrix3x2 Multiply(Matrix3x2 x, Matrix3x2 y)
	{
		return new Matrix3x2(
			x[0, 0] * y[0, 0] + x[0, 1] * y[1, 0], x[0, 0] * y[0, 1] + x[0, 1] * y[1, 1],
			x[1, 0] * y[0, 0] + x[1, 1] * y[1, 0], x[1, 0] * y[0, 1] + x[1, 1] * y[1, 1],
			x[2, 0] * y[0, 0] + x[2, 1] * y[1, 0] + y[2, 0], x[2, 0] * y[0, 1] + x[2, 1] * y[1, 1] + y[2, 1]);
	}
}
