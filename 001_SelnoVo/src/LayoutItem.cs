// An item of a page as the layout stage sees it. A text run: its text (brdk), and per glyph its width (pzf), advance
// (pzg) and the adjustment to the next glyph (pzh, negative for a gap), all in text space, placed in PDF space by bree;
// font (brea), text state (brdy), graphics state (brdz). An image (brdv; brdx its index; bree maps the unit square onto
// it) or a path (brdv and brdw; its geometry in brdz.TextPaths, PDF space). pys is its place in the page's drawing
// order. A recognized word is an item too (the 9-argument constructor).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

internal class LayoutItem : IComparable<LayoutItem>
{
	internal string brdk = "";
	internal int brdl;
	internal List<double> pzf = new List<double>();
	internal List<double> pzg = new List<double>();
	// null for an item that has no glyphs
	internal List<double> pzh;
	internal FontInfo brea = new FontInfo();
	internal TextState brdy = new TextState();
	internal GraphicState brdz = new GraphicState();
	internal Matrix3x2 bree = new Matrix3x2();
	internal Matrix3x2 bred = new Matrix3x2();
	// the extractor's tolerances: X and Y in percent of the font size, vertical overlap in percent for one row
	internal double pzl;
	internal double pzm;
	internal int pzn;
	internal bool brdv;
	internal bool brdw;
	internal int brdx = -1;
	// where the item stands in the page's content (null when the reader does not know)
	internal List<ContentRange> brdi;
	internal bool bref;
	// vertical text
	internal bool brdq;
	internal int pys;
	internal FieldKind pyc;
	// a text run's codes as the page shows them (a two-byte font's two bytes a glyph)
	internal List<byte> pzi = new List<byte>();
	// a form field's item: its name (pyd), flags (pye), state (pyf: 1 checked)
	internal string pyd = "";
	internal FormFieldFlags pye;
	internal int pyf;
	// an image with no page index of its own (inline, or in a glyph procedure); pym: its bitmap is there (pyl)
	internal bool brdj;
	internal bool pym;
	internal Bitmap pyl;
	// an image as the page read it (qbo finds the image object otherwise)
	internal SectionEntry ImageEntry;
	// a path that only clips (breb) or is not painted (brec)
	internal bool breb;
	internal bool brec;
	// an image turned a quarter the other way (with brdq: a quarter clockwise)
	internal bool brdr;
	// what the HTML page keeps with the item as it writes it (an image's file, a vector image's place)
	internal object Tag;
	private char[] glyphs;

	/// <summary>The run's characters, one a glyph (the same array while the text keeps its length).</summary>
	internal char[] brdm
	{
		get
		{
			if (glyphs == null || glyphs.Length != brdk.Length)
				glyphs = brdk.ToCharArray();
			return glyphs;
		}
	}

	/// <summary>The item's image: as the page read it, else its image object (brdx) in the document.</summary>
	internal SectionEntry qbo(Document document)
	{
		return ImageEntry ?? (ImageEntry = document.GetEntry(brdx));
	}

	/// <summary>A copy of the item (its matrices and lists its own).</summary>
	internal LayoutItem qak()
	{
		LayoutItem copy = (LayoutItem)MemberwiseClone();
		copy.bree = bree.pst();
		copy.bred = bred.pst();
		copy.pzf = new List<double>(pzf);
		copy.pzg = new List<double>(pzg);
		copy.pzi = new List<byte>(pzi);
		copy.glyphs = null;
		return copy;
	}

	/// <summary>Whether the item is written with the other's style: the same font and size (and colour, when asked).</summary>
	internal bool qch(LayoutItem other, bool sameColor)
	{
		return other != null && other.brea == brea && qck(other) && (!sameColor || qcn(other)) && other.brdy.qdf == brdy.qdf;
	}
	// the colour under the run, when the page's colours are compared
	internal Color pzq = Color.White;
	internal bool Underline;
	internal bool StrikeThrough;
	internal string SoftMask;
	internal ShadingDefinition Shading;
	internal ImageUtils.PaintFlags PaintMode;
	// a recognized word's: the OCR confidence (0 to 100)
	internal float Confidence;

	internal LayoutItem()
	{
	}

	/// <summary>A recognized word (OcrService): its box from bottomLeft to topRight (PDF space; the matrices' X and
	/// Y), its text with the widths (text space, spanning the box) and advances of its glyphs, text state, colours,
	/// font and the codes of its text.</summary>
	internal LayoutItem(Matrix3x2 bottomLeft, Matrix3x2 topRight, string text, TextState state, GraphicState colors, FontInfo font, List<double> widths, List<double> advances, List<byte> codes)
	{
		bree = new Matrix3x2(1d, 0d, 0d, 1d, bottomLeft.X, bottomLeft.Y);
		bred = bree.pst();
		brdk = text;
		brdl = text.Length;
		brdy = state;
		brdz = colors;
		brea = font;
		pzf = new List<double>(widths);
		pzg = new List<double>(advances);
		pzh = pzf.Select(width => 0d).ToList();
		brdy.qdo = text.Count(c => c == ' ');
		pzi = codes;
	}

	/// <summary>Sets the font size so that the item's box is height tall.</summary>
	internal void AdjustHeight(double height)
	{
		brdy.qdl = height / (brea.brfk * brea.qip[1, 1]);
	}

	/// <summary>A text run of spaces only.</summary>
	internal bool brdp => !brdv && brdk.Trim().Length == 0;

	/// <summary>Page units per text-space unit along the baseline.</summary>
	internal double Scale => Math.Sqrt(bree[0, 0] * bree[0, 0] + bree[0, 1] * bree[0, 1]);

	/// <summary>The font size on the page.</summary>
	internal double Size => brdy.qdl * Math.Sqrt(bree[1, 0] * bree[1, 0] + bree[1, 1] * bree[1, 1]);

	/// <summary>The item's bounds in PDF space (X, Y: the lower-left corner).</summary>
	internal RectangleF GetBounds()
	{
		if (brdw)
		{
			RectangleF bounds = RectangleF.Empty;
			foreach (GraphicsPath path in brdz.TextPaths)
				bounds = bounds.IsEmpty ? path.GetBounds() : RectangleF.Union(bounds, path.GetBounds());
			return bounds;
		}
		double x0 = 0d, x1 = 1d, y0 = 0d, y1 = 1d;
		if (!brdv)
		{
			x1 = pzf.Sum();
			y0 = brea.Descent * brea.qip[1, 1] * brdy.qdl;
			y1 = (brea.Descent + brea.brfk) * brea.qip[1, 1] * brdy.qdl;
		}
		double left = double.MaxValue, bottom = double.MaxValue, right = double.MinValue, top = double.MinValue;
		foreach (double[] corner in new[] { new[] { x0, y0 }, new[] { x1, y0 }, new[] { x0, y1 }, new[] { x1, y1 } })
		{
			bree.Apply(corner[0], corner[1], out double px, out double py);
			left = Math.Min(left, px); right = Math.Max(right, px);
			bottom = Math.Min(bottom, py); top = Math.Max(top, py);
		}
		return new RectangleF((float)left, (float)bottom, (float)(right - left), (float)(top - bottom));
	}

	/// <summary>Width of the leading spaces, in page units.</summary>
	internal double qbp()
	{
		double width = 0d;
		for (int i = 0; i < brdk.Length && i < pzf.Count && brdk[i] == ' '; i++)
			width += pzf[i];
		return width * Scale;
	}

	/// <summary>Width of the trailing spaces, in page units.</summary>
	internal double qby()
	{
		double width = 0d;
		for (int i = Math.Min(brdk.Length, pzf.Count) - 1; i >= 0 && brdk[i] == ' '; i--)
			width += pzf[i];
		return width * Scale;
	}

	/// <summary>Whether this run repeats part of the other's text within the other's bounds.</summary>
	internal bool qda(LayoutItem outer)
	{
		if (brdv || outer.brdv || brdp || !outer.brdk.Contains(brdk.Trim()))
			return false;
		RectangleF inner = GetBounds();
		RectangleF bounds = outer.GetBounds();
		bounds.Inflate(1f, 1f);
		return bounds.Contains(inner);
	}

	/// <summary>Orders by text, then by position.</summary>
	internal int qdf(LayoutItem other)
	{
		int result = string.CompareOrdinal(brdk, other.brdk);
		if (result == 0)
			result = bree.brcv.CompareTo(other.bree.brcv);
		return result != 0 ? result : bree.brcw.CompareTo(other.bree.brcw);
	}

	/// <summary>Whether a colour is the one under this run.</summary>
	internal bool qcq(Color color)
	{
		return SameColor(pzq, color);
	}

	/// <summary>Same font size.</summary>
	internal bool qck(LayoutItem other)
	{
		return Math.Abs(Size - other.Size) < 0.5;
	}

	/// <summary>Same text colour.</summary>
	internal bool qcn(LayoutItem other)
	{
		return SameColor(brdz.prd, other.brdz.prd);
	}

	/// <summary>Same colour under the runs.</summary>
	internal bool qcp(LayoutItem other)
	{
		return SameColor(pzq, other.pzq);
	}

	private static bool SameColor(Color a, Color b)
	{
		return Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B) < 24;
	}

	/// <summary>Reading order: from the top of the page down, then from left to right.</summary>
	public int CompareTo(LayoutItem other)
	{
		int result = other.bree.brcw.CompareTo(bree.brcw);
		return result != 0 ? result : bree.brcv.CompareTo(other.bree.brcv);
	}

	/// <summary>A run of the glyphs [start, start + count) of this one.</summary>
	internal LayoutItem Piece(int start, int count)
	{
		LayoutItem piece = (LayoutItem)MemberwiseClone();
		piece.brdk = brdk.Substring(start, count);
		piece.brdl = count;
		piece.pzf = pzf.GetRange(start, count);
		piece.pzg = pzg.GetRange(start, count);
		piece.pzh = pzh != null && pzh.Count == pzf.Count ? pzh.GetRange(start, count) : null;
		// the codes of the glyphs taken, where each glyph has its code (one or two bytes)
		int bytes = pzf.Count > 0 && pzi.Count % pzf.Count == 0 ? pzi.Count / pzf.Count : 0;
		piece.pzi = bytes > 0 ? pzi.GetRange(start * bytes, count * bytes) : new List<byte>(pzi);
		piece.glyphs = null;
		piece.brdy = (TextState)brdy.Clone();
		double offset = 0d;
		for (int i = 0; i < start; i++)
			offset += pzf[i];
		piece.bree = bree.psv(offset);
		piece.bred = bred.psv(offset);
		return piece;
	}
}

/// <summary>The text state of a run: font size (qdl), horizontal scaling in percent (qdi), character spacing
/// (qdp), its count of spaces (qdo), an offset folded into each glyph's width (qdg), rendering mode (qdf).</summary>
internal class TextState : ICloneable
{
	internal double qdl;
	internal double qdi = 100d;
	internal double qdp;
	internal int qdo;
	internal double qdg;
	internal double qdf;
	// the text rise (qdm), vertical writing (qde), the first run of its text object, where a text clip starts again (qdd)
	internal double qdm;
	internal bool qde;
	internal bool qdd;

	public object Clone()
	{
		return MemberwiseClone();
	}
}

/// <summary>The graphics state of an item: clip paths in layout space (pqw), fill (prd) and stroke (pre)
/// colours, and for a path what paints it.</summary>
internal class GraphicState
{
	internal List<GraphicsPath> pqw = new List<GraphicsPath>();
	internal Color prd = Color.Black;
	internal Color pre = Color.Black;
	// the soft mask that the graphics state sets (/None, or the mask's object)
	internal string pqv;
	internal List<GraphicsPath> TextPaths = new List<GraphicsPath>();
	internal string FillPattern;
	internal bool StrokeAndFill;
	internal double TextScaleX = 1d;
	internal double TextScaleY = 1d;
	internal double Rise;
	internal PDFCore.Rendering.PDFBlendModes BlendMode;
	internal double LineWidth = 1d;
	internal int CapStyle;
	internal int JoinStyle;
	internal double MiterLimit = -1d;
	internal float[] DashArray;
}
