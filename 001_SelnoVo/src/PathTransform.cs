// A drawing transform built up by turns (in degrees), moves and scales, each before or after what it holds; ToMatrix
// gives it as a System.Drawing matrix.
using System.Drawing.Drawing2D;

internal class PathTransform
{
	private readonly Matrix matrix = new Matrix();

	internal void Rotate(double degrees, MatrixOrder order)
	{
		matrix.Rotate((float)degrees, order);
	}

	internal void Translate(double dx, double dy, MatrixOrder order)
	{
		matrix.Translate((float)dx, (float)dy, order);
	}

	internal void Scale(double sx, double sy, MatrixOrder order)
	{
		matrix.Scale((float)sx, (float)sy, order);
	}

	internal Matrix ToMatrix()
	{
		return matrix.Clone();
	}
}
