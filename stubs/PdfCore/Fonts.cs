// Stand-in for the PDF SDK's font helpers (outside code) that 001's HTML page renderer (PageRenderer4) calls: the font
// cache (xp: the installed font families, rol, and the FreeType faces loaded for the document's fonts, roj), the
// standard 14 fonts (vw: a font's standard name; vi: a program to draw it with, from Debian's DejaVu fonts, as
// FontResolver serves PDFsharp), and a font's CID for a code (vv).
using System.Collections.Generic;
using System.Drawing.Text;
using SharpFont;
using UglyToad.PdfPig.Fonts.Standard14Fonts;

internal class xp
{
	internal readonly InstalledFontCollection rol = new InstalledFontCollection();

	internal readonly FaceTable roj = new FaceTable();
}

/// <summary>FreeType faces by key (a font's object or program number).</summary>
internal class FaceTable
{
	private readonly Dictionary<int, Face> faces = new Dictionary<int, Face>();

	internal bool roq(int key)
	{
		return faces.ContainsKey(key);
	}

	internal void Add(int key, Face face)
	{
		faces[key] = face;
	}

	internal Face GetFont(int key)
	{
		return faces.TryGetValue(key, out Face face) ? face : null;
	}
}

internal static class vw
{
	/// <summary>The standard 14 name of a font name ("/Arial,Bold" is "/Helvetica-Bold"), or the name itself.</summary>
	internal static string qnj(string name)
	{
		string plain = (name ?? "").TrimStart('/');
		return "/" + (Standard14.IsFontInStandard14(plain) ? Standard14.GetMappedFontName(plain) : plain);
	}
}

internal static class vi
{
	/// <summary>The font program that draws a standard font ("/helvetica-bold"): DejaVu's face of its kind and style.</summary>
	internal static byte[] qfq(string name)
	{
		string lower = name.ToLowerInvariant();
		bool bold = lower.Contains("bold"), italic = lower.Contains("italic") || lower.Contains("oblique");
		FontResolver resolver = new FontResolver();
		return resolver.GetFont(resolver.ResolveTypeface(lower.TrimStart('/'), bold, italic).FaceName);
	}
}

/// <summary>A code's CID (qmb: its bytes, high byte first) through a font's CMap.</summary>
internal class vv
{
	internal byte[] qmb;
}
