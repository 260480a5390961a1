// Written from its callers (LayoutEngine, LayoutEngine.2/.3): the measuring and small helpers that the layout
// stage calls. Only these members; the rest of the class is called by files not yet in the build.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

internal static class ImageUtils
{
	internal enum ImageType
	{
		png,
		bmp,
		jpg,
		gif
	}

	[Flags]
	internal enum PaintFlags
	{
		None = 0,
		Fill = 1,
		EvenOddFill = 2,
		Stroke = 4
	}

	internal static int DoubleToInt(double value)
	{
		return (int)Math.Round(value);
	}

	internal static double DegreesToRadians(double degrees)
	{
		return degrees * Math.PI / 180d;
	}

	internal static bool StartsWithOrdinal(string text, string prefix)
	{
		return text != null && text.StartsWith(prefix, StringComparison.Ordinal);
	}

	internal static void DisposeAndClear(ref Bitmap bitmap)
	{
		bitmap?.Dispose();
		bitmap = null;
	}

	/// <summary>The index of the first right-to-left letter (Hebrew, Arabic, Syriac, Thaana, N'Ko and their presentation
	/// forms) at or after start, with the length of the run of such letters (runLength); -1 when there is none.</summary>
	internal static int DetectRightToLeft(ref char[] chars, int start, out int runLength)
	{
		runLength = 0;
		for (int i = Math.Max(0, start); i < chars.Length; i++)
		{
			if (!IsRightToLeft(chars[i]))
				continue;
			while (i + runLength < chars.Length && IsRightToLeft(chars[i + runLength]))
				runLength++;
			return i;
		}
		return -1;
	}

	private static bool IsRightToLeft(char c)
	{
		return (c >= '\u0590' && c <= '\u07FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
	}

	/// <summary>Image.RotateFlip for a page image. libgdiplus (Mono) crashes the process turning 24-bit and 32-bit RGB
	/// bitmaps, so any other than 32-bit ARGB is copied into one first.</summary>
	internal static void RotateFlip(ref Bitmap bitmap, RotateFlipType type)
	{
		if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
		{
			Bitmap copy = new Bitmap(bitmap.Width, bitmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			copy.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
			using (Graphics graphics = Graphics.FromImage(copy))
				graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
			bitmap.Dispose();
			bitmap = copy;
		}
		bitmap.RotateFlip(type);
	}

	internal static bool TryParseIndex(string text, out int index)
	{
		return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out index);
	}

	internal static string RemoveAccents(string text)
	{
		StringBuilder result = new StringBuilder();
		foreach (char c in text.Normalize(NormalizationForm.FormD))
		{
			if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
				result.Append(c);
		}
		return result.ToString().Normalize(NormalizationForm.FormC);
	}

	internal static double[] ParseNumbers(string text)
	{
		return Regex.Matches(text, @"[-+]?(\d+(\.\d*)?|\.\d+)")
			.Cast<Match>()
			.Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture))
			.ToArray();
	}

	/// <summary>Nearly equal.</summary>
	internal static bool pbr(double a, double b)
	{
		return Math.Abs(a - b) < 0.001;
	}

	/// <summary>Compares with a tolerance: 0 when a and b are within it.</summary>
	internal static int oxe(double a, double b, double tolerance)
	{
		if (Math.Abs(a - b) <= tolerance)
			return 0;
		return a < b ? -1 : 1;
	}

	/// <summary>Length of the overlap of [a1, a2] and [b1, b2].</summary>
	internal static double oya(double a1, double a2, double b1, double b2)
	{
		return Math.Max(0d, Math.Min(a2, b2) - Math.Max(a1, b1));
	}

	/// <summary>Share of a that b covers, in percent.</summary>
	internal static double oyd(RectangleF a, RectangleF b)
	{
		return CoveredArea(a, b) / Area(a) * 100d;
	}

	/// <summary>Share of b that a covers, in percent.</summary>
	internal static double oye(RectangleF a, RectangleF b)
	{
		return CoveredArea(a, b) / Area(b) * 100d;
	}

	/// <summary>Area that a and b have in common.</summary>
	internal static double oyg(RectangleF a, RectangleF b)
	{
		return CoveredArea(a, b);
	}

	/// <summary>Share of current's width that it has in common with other, in percent.</summary>
	internal static double oyc(LayoutBox current, LayoutBox other)
	{
		return current.bqzj <= 0d ? 0d : oya(current.bqzf, current.bqzg, other.bqzf, other.bqzg) / current.bqzj * 100d;
	}

	/// <summary>Distance between two boxes (0 when they touch or overlap).</summary>
	internal static double oyf(LayoutBox a, LayoutBox b)
	{
		double dx = Math.Max(0d, Math.Max(a.bqzf - b.bqzg, b.bqzf - a.bqzg));
		double dy = Math.Max(0d, Math.Max(a.bqzi - b.bqzh, b.bqzi - a.bqzh));
		return Math.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>The box that covers all rectangles.</summary>
	internal static LayoutBox pcp(RectangleF[] rects)
	{
		LayoutBox box = new LayoutBox(rects[0]);
		foreach (RectangleF rect in rects)
			box.pgw(new LayoutBox(rect), true);
		return box;
	}

	/// <summary>The box that covers all boxes of a row.</summary>
	internal static LayoutBox pcn(List<LayoutBox> boxes)
	{
		LayoutBox box = new LayoutBox(boxes[0]);
		foreach (LayoutBox other in boxes)
			box.pgw(other, true);
		return box;
	}

	/// <summary>The anchor of a page's rows: the median height of their boxes, the font size that gaps are measured in.</summary>
	internal static double pco(List<List<LayoutBox>> lines)
	{
		List<double> heights = lines.SelectMany(line => line).Where(box => box.bqzk > 0d).Select(box => box.bqzk).OrderBy(h => h).ToList();
		return heights.Count == 0 ? 0d : heights[heights.Count / 2];
	}

	private static double Area(RectangleF rect)
	{
		return Math.Max((double)rect.Width * rect.Height, 1e-9);
	}

	private static double CoveredArea(RectangleF a, RectangleF b)
	{
		RectangleF common = RectangleF.Intersect(a, b);
		return common.IsEmpty ? 0d : (double)common.Width * common.Height;
	}
}
