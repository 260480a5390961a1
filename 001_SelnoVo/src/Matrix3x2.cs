// Written from its callers (LayoutEngine, LayoutEngine.2, ExtractionHelper, PageRenderer4): an affine matrix
// in the PDF's form [a b; c d; e f], indexed [row, column]. A text item's matrix maps its text space to PDF
// space (brcv, brcw: the origin; brcx, brcy: the scales); an image's maps the unit square to its rectangle.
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
