// The measuring and small helpers that the layout stage calls. Only these members; the rest of the class is called by
// files left out of the build (PdfCompressor.cs).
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
		gif,
		tif,
		emf,
		webp,
		// no format: images keep their transparency
		unknown
	}

	/// <summary>A font descriptor's flags.</summary>
	[Flags]
	internal enum FontFlag
	{
		FixedPitch = 1,
		Serif = 2,
		Symbolic = 4,
		Script = 8,
		Nonsymbolic = 32,
		Italic = 64,
		AllCap = 1 << 16,
		SmallCap = 1 << 17,
		ForceBold = 1 << 18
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

	// the helpers of the HTML page (PageRenderer4)

	/// <summary>Where a text stands in another, ignoring case; -1 when it does not.</summary>
	internal static int ozo(string text, string part)
	{
		return (text ?? "").IndexOf(part ?? "", StringComparison.OrdinalIgnoreCase);
	}

	internal static double oxh(string text)
	{
		return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	internal static int owd(string text)
	{
		return (int)double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	/// <summary>Whether a text starts with a character.</summary>
	internal static bool oxw(string text, char c)
	{
		return !string.IsNullOrEmpty(text) && text[0] == c;
	}

	/// <summary>Whether a value is a reference to an object ("n g R").</summary>
	internal static bool ovw(string text)
	{
		return Document.ReferenceNumber(text) >= 0;
	}

	/// <summary>A text as HTML (its markup characters escaped).</summary>
	internal static string owy(string text)
	{
		return System.Net.WebUtility.HtmlEncode(text ?? "");
	}

	/// <summary>HTML text whose spaces all show: a space after a space, or at the start, is a non-breaking one.</summary>
	internal static string owi(string html)
	{
		return Regex.Replace(html, "(?<=^| ) ", "&nbsp;");
	}

	/// <summary>A text without its control characters.</summary>
	internal static string pbc(string text)
	{
		return new string((text ?? "").Where(c => !char.IsControl(c)).ToArray());
	}

	/// <summary>A file's name without its folder and extension.</summary>
	internal static string ozx(string fileName)
	{
		return System.IO.Path.GetFileNameWithoutExtension(fileName ?? "");
	}

	// how much of a width and a height a page turned by degrees lays along its x axis (oww) and across it (owv)
	internal static double owv(double degrees)
	{
		return Math.Abs(Math.Sin(DegreesToRadians(degrees)));
	}

	internal static double oww(double degrees)
	{
		return Math.Abs(Math.Cos(DegreesToRadians(degrees)));
	}

	/// <summary>Whether a font's descriptor has the flag.</summary>
	internal static bool owh(FontInfo font, FontFlag flag)
	{
		return (font.qjo & (int)flag) != 0;
	}

	/// <summary>The file of an installed font family in the style, as fontconfig matches it; "" when none is.</summary>
	internal static string ovp(string family, bool bold, bool italic)
	{
		IntPtr pattern = FcNameParse(family + ":weight=" + (bold ? 200 : 80) + ":slant=" + (italic ? 100 : 0));
		if (pattern == IntPtr.Zero)
			return "";
		try
		{
			FcConfigSubstitute(IntPtr.Zero, pattern, 0);
			FcDefaultSubstitute(pattern);
			IntPtr match = FcFontMatch(IntPtr.Zero, pattern, out int result);
			if (match == IntPtr.Zero)
				return "";
			string file = FcPatternGetString(match, "file", 0, out IntPtr value) == 0 ? System.Runtime.InteropServices.Marshal.PtrToStringAnsi(value) : "";
			FcPatternDestroy(match);
			return file;
		}
		finally
		{
			FcPatternDestroy(pattern);
		}
	}

	[System.Runtime.InteropServices.DllImport("libfontconfig.so.1")]
	private static extern IntPtr FcNameParse(string name);

	[System.Runtime.InteropServices.DllImport("libfontconfig.so.1")]
	private static extern int FcConfigSubstitute(IntPtr config, IntPtr pattern, int kind);

	[System.Runtime.InteropServices.DllImport("libfontconfig.so.1")]
	private static extern void FcDefaultSubstitute(IntPtr pattern);

	[System.Runtime.InteropServices.DllImport("libfontconfig.so.1")]
	private static extern IntPtr FcFontMatch(IntPtr config, IntPtr pattern, out int result);

	[System.Runtime.InteropServices.DllImport("libfontconfig.so.1")]
	private static extern int FcPatternGetString(IntPtr pattern, string key, int index, out IntPtr value);

	[System.Runtime.InteropServices.DllImport("libfontconfig.so.1")]
	private static extern void FcPatternDestroy(IntPtr pattern);

	/// <summary>An embedded resource of the program, or null when it has none of that name.</summary>
	internal static byte[] ovm(string name)
	{
		using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
		{
			if (stream == null)
				return null;
			byte[] data = new byte[stream.Length];
			stream.Read(data, 0, data.Length);
			return data;
		}
	}

	/// <summary>The part of an image that holds a drawing (its pixels other than the first corner's), with where it
	/// stands; the image itself when that is all of it, null when it holds none.</summary>
	internal static Image pap(Bitmap image, out Point offset)
	{
		offset = Point.Empty;
		System.Drawing.Imaging.BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		int[] pixels = new int[image.Width * image.Height];
		System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
		image.UnlockBits(data);
		int left = image.Width, top = image.Height, right = -1, bottom = -1;
		for (int y = 0; y < image.Height; y++)
		{
			for (int x = 0; x < image.Width; x++)
			{
				if (pixels[y * image.Width + x] == pixels[0])
					continue;
				left = Math.Min(left, x);
				right = Math.Max(right, x);
				top = Math.Min(top, y);
				bottom = Math.Max(bottom, y);
			}
		}
		if (right < 0)
			return null;
		offset = new Point(left, top);
		if (left == 0 && top == 0 && right == image.Width - 1 && bottom == image.Height - 1)
			return image;
		return image.Clone(Rectangle.FromLTRB(left, top, right + 1, bottom + 1), image.PixelFormat);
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
