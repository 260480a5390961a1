// What painting a path item needs. ShadingGeometry maps the item's paths from PDF space to the device (the fill and the
// outline); ShadingDefinition is a shading that fills a path; PatternPainter paints a pattern fill; ImageBlender blends
// a fill with the pixels under it; PixelWriter reads pixels of a rendered page. The page's reader (PdfPig) gives no
// shading or pattern content, so pages read through it bring neither: a pattern paints with the state's colours and a
// shading as an axial blend of its two colours.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class ShadingGeometry : IDisposable
{
	internal GraphicsPath TextFillPath;
	internal GraphicsPath OutlinePath;

	/// <summary>The item's paths on the device: x' = scaleX (x - originX + translateX), y' = scaleY (pageHeight -
	/// (y - originY) + translateY) + pageOffsetY. The layout works on the unrotated page; rotation is applied to its
	/// results, so it does not turn the paths here.</summary>
	internal static ShadingGeometry Build(ref LayoutItem shape, double originX, double translateX, double originY, double translateY, double scaleX, double scaleY, double pageHeight, double rotation, double pageOffsetY)
	{
		GraphicsPath path = new GraphicsPath();
		foreach (GraphicsPath part in shape.brdz.TextPaths)
			path.AddPath(part, false);
		Matrix3x2 own = shape.bree;
		using (Matrix placed = new Matrix((float)own[0, 0], (float)own[0, 1], (float)own[1, 0], (float)own[1, 1], (float)own[2, 0], (float)own[2, 1]))
		{
			path.Transform(placed);
		}
		using (Matrix device = new Matrix((float)scaleX, 0f, 0f, (float)-scaleY, (float)(scaleX * (translateX - originX)), (float)(scaleY * (pageHeight + originY + translateY) + pageOffsetY)))
		{
			path.Transform(device);
		}
		return new ShadingGeometry { TextFillPath = path, OutlinePath = (GraphicsPath)path.Clone() };
	}

	public void Dispose()
	{
		TextFillPath?.Dispose();
		OutlinePath?.Dispose();
	}
}

internal class ShadingDefinition
{
	internal enum BlendMode
	{
		Axial,
		TensorPatch
	}

	internal BlendMode Type;
	internal Region ClipRegion;
	internal Brush BackgroundBrush;
	// the axis in PDF space and the colours at its ends
	internal PointF Start;
	internal PointF End;
	internal Color StartColor;
	internal Color EndColor;

	internal Brush GetBrush(Matrix3x2 matrix, double scaleX, double scaleY, double pageHeight, double offsetX, double offsetY, int alpha)
	{
		matrix.Apply(Start.X, Start.Y, out double x0, out double y0);
		matrix.Apply(End.X, End.Y, out double x1, out double y1);
		PointF from = new PointF((float)(x0 * scaleX - offsetX), (float)((pageHeight - y0) * scaleY - offsetY));
		PointF to = new PointF((float)(x1 * scaleX - offsetX), (float)((pageHeight - y1) * scaleY - offsetY));
		if (from == to)
			return new SolidBrush(Color.FromArgb(alpha, StartColor));
		return new LinearGradientBrush(from, to, Color.FromArgb(alpha, StartColor), Color.FromArgb(alpha, EndColor));
	}
}

internal class PatternPainter
{
	public PatternPainter(string name, Document context, Matrix3x2 matrix, LayoutEngine engine)
	{
	}

	/// <summary>A brush for the pattern: its cell is not read, so it mixes the fill and stroke colours.</summary>
	internal Brush scn(Color fill, Color stroke)
	{
		return new HatchBrush(HatchStyle.Percent50, stroke, fill);
	}
}

internal static class ImageBlender
{
	/// <summary>Multiply blending: each channel of the backdrop times the source's, where the source paints.</summary>
	internal static Bitmap Multiply(Bitmap source, Bitmap backdrop)
	{
		Bitmap result = new Bitmap(backdrop.Width, backdrop.Height, PixelFormat.Format32bppArgb);
		for (int y = 0; y < result.Height; y++)
		{
			for (int x = 0; x < result.Width; x++)
			{
				Color under = backdrop.GetPixel(x, y);
				Color over = x < source.Width && y < source.Height ? source.GetPixel(x, y) : Color.Transparent;
				double a = over.A / 255d;
				int Blend(int b, int s) => (int)Math.Round(b * (1 - a) + b * s / 255d * a);
				result.SetPixel(x, y, Color.FromArgb(under.A, Blend(under.R, over.R), Blend(under.G, over.G), Blend(under.B, over.B)));
			}
		}
		return result;
	}
}

/// <summary>Reads pixels of a bitmap while it holds it locked: omk(x, y) loads the pixel's red, green and
/// blue into bqxn, bqxo, bqxp.</summary>
internal sealed class PixelWriter : IDisposable
{
	private readonly Bitmap bitmap;
	private readonly BitmapData data;
	internal int bqxn;
	internal int bqxo;
	internal int bqxp;

	public PixelWriter(Bitmap bitmap)
	{
		this.bitmap = bitmap;
		data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
	}

	internal void omk(int x, int y)
	{
		Color color = Color.FromArgb(Marshal.ReadInt32(data.Scan0, y * data.Stride + x * 4));
		bqxn = color.R;
		bqxo = color.G;
		bqxp = color.B;
	}

	public void Dispose()
	{
		bitmap.UnlockBits(data);
	}
}
