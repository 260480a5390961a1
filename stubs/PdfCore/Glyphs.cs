// Stand-in for the PDF SDK's glyph helpers (outside code) that 001's HTML page renderer (PageRenderer4) calls, on the
// SharpFont stand-in (FreeType): a glyph of a face by character, name or index (vp), the glyph drawn in a colour
// (vm, from vp.makeDotNetGlyph), its outline as a path (vo).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using SharpFont;
using UglyToad.PdfPig.Fonts;

internal static class vp
{
	/// <summary>The glyph of a character in the face's character map; with the font's name given, else by the
	/// character's glyph name; null when the face has neither.</summary>
	internal static GlyphSlot getGlyphSlot(char character, Face face, string fontName)
	{
		uint index = face.GetCharIndex(character);
		if (index == 0 && fontName != null)
		{
			string name = GlyphList.AdobeGlyphList.UnicodeCodePointToName(character);
			index = name == null ? 0 : face.GetNameIndex(name);
		}
		return index == 0 ? null : getGlyphSlot(index, face);
	}

	/// <summary>The glyph of a glyph name, or null.</summary>
	internal static GlyphSlot getGlyphSlot(string glyphName, Face face)
	{
		uint index = glyphName == null ? 0 : face.GetNameIndex(glyphName.TrimStart('/'));
		return index == 0 ? null : getGlyphSlot(index, face);
	}

	/// <summary>The glyph of an index, loaded into the face's slot; null for an index the face does not have.</summary>
	internal static GlyphSlot getGlyphSlot(uint glyphIndex, Face face)
	{
		if (glyphIndex >= face.GlyphCount)
			return null;
		try
		{
			face.LoadGlyph(glyphIndex, LoadFlags.Default, LoadTarget.Normal);
		}
		catch (FreeTypeException)
		{
			return null;
		}
		return face.Glyph;
	}

	/// <summary>The glyph of a code in any of the face's character maps (or in the private area symbol fonts use).</summary>
	internal static uint findIndex(uint code, Face face)
	{
		foreach (CharMap map in face.CharMaps)
		{
			face.SetCharmap(map);
			uint index = face.GetCharIndex(code);
			if (index == 0)
				index = face.GetCharIndex(0xF000 + code);
			if (index != 0)
				return index;
		}
		return 0;
	}

	/// <summary>Sets the face's first Unicode map from index on (else the map at index); gives the index it set.</summary>
	internal static int FaceSetCharmap(Face face, CharMap[] maps, int index)
	{
		if (maps.Length == 0)
			return 0;
		index = Math.Max(0, Math.Min(index, maps.Length - 1));
		for (int i = index; i < maps.Length; i++)
		{
			if (maps[i].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && maps[i].EncodingId == 1)
			{
				index = i;
				break;
			}
		}
		face.SetCharmap(maps[index]);
		return index;
	}

	/// <summary>The loaded glyph drawn as the text's rendering mode asks: filled (0, 2, 4, 6) in the fill colour,
	/// its outline stroked (1, 2, 5, 6) lineWidth pixels wide in the stroke colour; null when it has no pixels.</summary>
	internal static vm makeDotNetGlyph(Library library, GlyphSlot glyph, Color fill, Color stroke, int renderMode, double lineWidth, double offset)
	{
		bool filled = renderMode != 1 && renderMode != 5;
		bool stroked = renderMode == 1 || renderMode == 2 || renderMode == 5 || renderMode == 6;
		glyph.RenderGlyph(RenderMode.Normal);
		GraphicsPath outline = stroked ? new vo().Decompose(glyph) : null;
		FTBitmap coverage = glyph.Bitmap;
		int pad = stroked ? (int)Math.Ceiling(lineWidth + offset) + 1 : 0;
		int width = coverage.Width + 2 * pad, height = coverage.Rows + 2 * pad;
		if (width <= 0 || height <= 0 || (coverage.Width == 0 && outline == null))
			return null;
		Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		if (filled && coverage.Width > 0)
		{
			byte[] rows = coverage.BufferData;
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			int[] pixels = new int[width * height];
			for (int y = 0; y < coverage.Rows; y++)
			{
				for (int x = 0; x < coverage.Width; x++)
				{
					int alpha = rows[y * Math.Abs(coverage.Pitch) + x] * fill.A / 255;
					pixels[(y + pad) * width + x + pad] = Color.FromArgb(alpha, fill).ToArgb();
				}
			}
			Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
			bitmap.UnlockBits(data);
		}
		if (outline != null)
		{
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (Pen pen = new Pen(stroke, (float)Math.Max(1d, lineWidth)))
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.TranslateTransform(pad, pad);
				graphics.DrawPath(pen, outline);
			}
			outline.Dispose();
		}
		return new vm { qgi = bitmap, qgj = glyph.BitmapLeft - pad, qgk = glyph.BitmapTop + pad };
	}
}

/// <summary>A glyph drawn: its image (qgi) and where the image's corner stands from the glyph's origin (qgj to the
/// right, qgk up).</summary>
internal class vm : IDisposable
{
	internal Bitmap qgi;
	internal double qgj;
	internal double qgk;

	public void Dispose()
	{
		qgi?.Dispose();
		qgi = null;
	}
}

/// <summary>A rendered glyph's outline as a path, in pixels from its image's top-left corner (y down).</summary>
internal class vo
{
	private GraphicsPath path;
	private PointF current;
	private int left, top;

	internal GraphicsPath Decompose(GlyphSlot glyph)
	{
		path = new GraphicsPath(FillMode.Winding);
		left = glyph.BitmapLeft;
		top = glyph.BitmapTop;
		MoveToFunc moveTo = MoveTo;
		LineToFunc lineTo = LineTo;
		ConicToFunc conicTo = ConicTo;
		CubicToFunc cubicTo = CubicTo;
		glyph.Outline.Decompose(new OutlineFuncs(moveTo, lineTo, conicTo, cubicTo, 0, 0), IntPtr.Zero);
		path.CloseAllFigures();
		return path;
	}

	private PointF Point(FTVector vector)
	{
		return new PointF(vector.X.ToInt64() / 64f - left, top - vector.Y.ToInt64() / 64f);
	}

	private int MoveTo(ref FTVector to, IntPtr user)
	{
		path.StartFigure();
		current = Point(to);
		return 0;
	}

	private int LineTo(ref FTVector to, IntPtr user)
	{
		PointF end = Point(to);
		path.AddLine(current, end);
		current = end;
		return 0;
	}

	private int ConicTo(ref FTVector control, ref FTVector to, IntPtr user)
	{
		// a quadratic curve as the cubic one it equals
		PointF c = Point(control), end = Point(to);
		path.AddBezier(current, new PointF(current.X + 2f / 3f * (c.X - current.X), current.Y + 2f / 3f * (c.Y - current.Y)),
			new PointF(end.X + 2f / 3f * (c.X - end.X), end.Y + 2f / 3f * (c.Y - end.Y)), end);
		current = end;
		return 0;
	}

	private int CubicTo(ref FTVector control1, ref FTVector control2, ref FTVector to, IntPtr user)
	{
		PointF end = Point(to);
		path.AddBezier(current, Point(control1), Point(control2), end);
		current = end;
		return 0;
	}
}
