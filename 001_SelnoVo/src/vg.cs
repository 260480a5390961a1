// A drawing transform built up by turns (qfa, degrees), moves (qfe) and scales (qfh), each before or after what it
// holds; qfi gives it as a System.Drawing matrix.
using System.Drawing.Drawing2D;

internal class vg
{
	private readonly Matrix matrix = new Matrix();

	internal void qfa(double degrees, MatrixOrder order)
	{
		matrix.Rotate((float)degrees, order);
	}

	internal void qfe(double dx, double dy, MatrixOrder order)
	{
		matrix.Translate((float)dx, (float)dy, order);
	}

	internal void qfh(double sx, double sy, MatrixOrder order)
	{
		matrix.Scale((float)sx, (float)sy, order);
	}

	internal Matrix qfi()
	{
		return matrix.Clone();
	}
}
