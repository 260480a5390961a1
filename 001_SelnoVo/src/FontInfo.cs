// Written from its callers (LayoutEngine, LayoutEngine.2, PageRenderer4): the font of a text item, as the
// layout measures with it. qip maps glyph space to text space; brfk is the font's height (ascent less
// descent) and brff its space width, both in glyph units; qij is set when the item's spacing is kept as drawn.
using System;
using System.Drawing;

internal class FontInfo
{
	internal bool qij;
	internal Matrix3x2 qip = new Matrix3x2(0.001, 0d, 0d, 0.001, 0d, 0d);
	internal double brfk;
	internal double brff;
	internal double Descent;
	public string Name;
	internal bool Bold;
	internal bool Italic;

	// the font of an item drawn with none (an image, a path)
	internal FontInfo()
	{
	}

	internal FontInfo(PageFont font)
	{
		Name = font.Name;
		Bold = font.Bold;
		Italic = font.Italic;
		brfk = (font.Ascent - font.Descent) * 1000d;
		Descent = font.Descent * 1000d;
		// a font whose pages draw no space gets a quarter of an em
		brff = font.SpaceWidth > 0d ? font.SpaceWidth * 1000d : 250d;
	}

	/// <summary>Bold and italic as a System.Drawing style.</summary>
	internal FontStyle Style => (Bold ? FontStyle.Bold : FontStyle.Regular) | (Italic ? FontStyle.Italic : FontStyle.Regular);

	/// <summary>An installed font family for this font: its own family when installed, else a generic one of its kind.</summary>
	internal string GetSubstituteName()
	{
		string name = Name ?? "";
		int plus = name.IndexOf('+');
		if (plus >= 0)
			name = name.Substring(plus + 1);
		string family = name.Split('-', ',')[0];
		foreach (FontFamily installed in FontFamily.Families)
		{
			if (string.Equals(installed.Name.Replace(" ", ""), family.Replace(" ", ""), StringComparison.OrdinalIgnoreCase))
				return installed.Name;
		}
		string lower = name.ToLowerInvariant();
		if (lower.Contains("courier") || lower.Contains("mono"))
			return FontFamily.GenericMonospace.Name;
		if (lower.Contains("times") || (lower.Contains("serif") && !lower.Contains("sans")))
			return FontFamily.GenericSerif.Name;
		return FontFamily.GenericSansSerif.Name;
	}

	// a font known by its name only (the words that OCR recognizes): an em high from the baseline, a quarter em space
	internal FontInfo(string name)
	{
		Name = name;
		brfk = 1000d;
		brff = 250d;
	}
}
