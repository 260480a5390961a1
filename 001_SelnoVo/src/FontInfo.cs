// The font of a text item, as the layout measures with it. qip maps glyph space to text space; brfk is the font's
// height (ascent less descent) and brff its space width, both in glyph units; qij is set when the item's spacing is
// kept as drawn. It is the font's object too (SectionEntry: its dictionary, bqwb): what the HTML page's renderer reads
// of it (its kind, name, program, encoding, CMap and glyph procedures) is read from there.
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using PDFCore.Font;
using UglyToad.PdfPig.Fonts;
using UglyToad.PdfPig.Fonts.Encodings;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Fonts.TrueType;
using UglyToad.PdfPig.Fonts.TrueType.Parser;
using UglyToad.PdfPig.Tokens;

internal class FontInfo : SectionEntry
{
	internal bool qij;
	internal Matrix3x2 qip = new Matrix3x2(0.001, 0d, 0d, 0.001, 0d, 0d);
	internal double brfk;
	internal double brff;
	internal double Descent;
	public string Name;
	internal bool Bold;
	internal bool Italic;
	// the renderer's findings: glyphs are still looked for by their order in the face (qin), a symbol font's glyphs
	// stand in the private area (qio); the offset (plus one) added to codes in the face's maps, -1 none (brfe)
	internal bool qin = true;
	internal bool qio;
	internal int brfe = -1;
	private FontInfo descendant;
	private Hashtable differences, names, procedures;
	private TrueTypeFont trueType;

	private FontType? type;
	private int? program;

	internal FontType Type => type ?? (type = ReadType()).Value;

	private FontType ReadType()
	{
		{
			switch (bqwb["/Subtype"])
			{
				case "/Type0": return FontType.Type0;
				case "/MMType1": return FontType.MMType1;
				case "/TrueType": return FontType.TrueType;
				case "/Type3": return FontType.Type3;
				case "/CIDFontType0": return FontType.CIDFontType0;
				case "/CIDFontType2": return FontType.CIDFontType2;
				default: return Descriptor?["/FontFile3"] != null ? FontType.Type1C : FontType.Type1;
			}
		}
	}

	/// <summary>The font's name ("/" and its /BaseFont).</summary>
	internal string brev => "/" + (Owner?.nzo(bqwb["/BaseFont"]) ?? Name ?? "");

	/// <summary>A standard 14 font that the document does not embed.</summary>
	internal bool brew => qkj() < 0 && Standard14.IsFontInStandard14(brev.Substring(brev.IndexOf('+') + 1).TrimStart('/'));

	/// <summary>A composite font's descendant font.</summary>
	internal FontInfo brfm
	{
		get
		{
			if (descendant == null && Type == FontType.Type0 && Owner != null && Regex.Match(bqwb["/DescendantFonts"] ?? "", @"\d+\s+\d+\s+R") is Match first && first.Success)
				descendant = new FontInfo(Owner.GetEntry(Document.ReferenceNumber(first.Value)));
			return descendant;
		}
	}

	// vertical writing (a composite font's -V CMap)
	internal bool brfn => Type == FontType.Type0 && (bqwb["/Encoding"] ?? "").EndsWith("-V");

	private nw Descriptor => Owner?.oac(bqwb["/FontDescriptor"]);

	/// <summary>The descriptor's flags (FixedPitch 1, Serif 2, Symbolic 4, Italic 64, ForceBold 1 &lt;&lt; 18...).</summary>
	internal int qjo => brfm?.qjo ?? (int.TryParse(Descriptor?["/Flags"], out int flags) ? flags : 0);

	internal float[] brfj
	{
		get
		{
			string box = bqwb["/FontBBox"] ?? Descriptor?["/FontBBox"] ?? brfm?.Descriptor?["/FontBBox"];
			return box == null ? null : ImageUtils.ParseNumbers(box).Select(value => (float)value).ToArray();
		}
	}

	/// <summary>The number of the font's program (its /FontFile, /FontFile2 or /FontFile3), or -1.</summary>
	internal int qkj()
	{
		if (program == null)
		{
			nw descriptor = Descriptor;
			program = brfm != null ? brfm.qkj() : Document.ReferenceNumber(descriptor?["/FontFile2"] ?? descriptor?["/FontFile"] ?? descriptor?["/FontFile3"]);
		}
		return program.Value;
	}

	/// <summary>The font's program.</summary>
	internal byte[] qkk()
	{
		return Owner.GetEntry(qkj())?.bqwc;
	}

	/// <summary>A composite font's map from CIDs to glyphs, or null for the identity.</summary>
	internal SectionEntry qjf => Owner?.GetEntry(Document.ReferenceNumber(bqwb["/CIDToGIDMap"]));

	/// <summary>The font's ToUnicode map, or null.</summary>
	internal SectionEntry brfb => Owner?.GetEntry(Document.ReferenceNumber(bqwb["/ToUnicode"]));

	/// <summary>The glyph names that the font's /Differences give its codes.</summary>
	internal Hashtable brez
	{
		get
		{
			if (differences == null)
			{
				differences = new Hashtable();
				nw encoding = Owner?.oac(bqwb["/Encoding"]);
				int code = 0;
				foreach (string item in Regex.Matches(encoding?["/Differences"] ?? "", @"-?\d+|/[^\s/\[\]]+").Cast<Match>().Select(match => match.Value))
				{
					if (item.StartsWith("/"))
						differences[code++] = item.Substring(1);
					else
						code = int.Parse(item);
				}
			}
			return differences;
		}
	}

	/// <summary>The glyph name of each code: the base encoding's (the font's own, else standard or WinAnsi), and the
	/// differences over it.</summary>
	internal Hashtable brfa
	{
		get
		{
			if (names == null)
			{
				names = new Hashtable();
				nw dictionary = Owner?.oac(bqwb["/Encoding"]);
				string baseName = dictionary?["/BaseEncoding"] ?? (bqwb["/Encoding"] ?? "").Trim();
				if (!Encoding.TryGetNamedEncoding(NameToken.Create(baseName.TrimStart('/')), out Encoding encoding))
					encoding = Type == FontType.TrueType ? (Encoding)WinAnsiEncoding.Instance : StandardEncoding.Instance;
				foreach (var pair in encoding.CodeToNameMap)
					names[pair.Key] = pair.Value;
				foreach (DictionaryEntry pair in brez)
					names[pair.Key] = pair.Value;
			}
			return names;
		}
	}

	/// <summary>A Type 3 font's glyph procedures: the object of each glyph name.</summary>
	internal Hashtable brfi
	{
		get
		{
			if (procedures == null)
			{
				procedures = new Hashtable();
				nw charProcs = Owner?.oac(bqwb["/CharProcs"]);
				foreach (string key in charProcs?.Keys.OfType<string>() ?? Enumerable.Empty<string>())
					procedures[key.Substring(1)] = Document.ReferenceNumber(charProcs[key]);
			}
			return procedures;
		}
	}

	/// <summary>The character of a code through the font's encoding (its glyph name's), or the code itself.</summary>
	internal char qma(char code)
	{
		string name = brfa[(int)code] as string;
		string text = name == null ? null : GlyphList.AdobeGlyphList.NameToUnicode(name);
		return string.IsNullOrEmpty(text) ? code : text[0];
	}

	/// <summary>A code's CID through the composite font's CMap: the code itself for the identity CMaps, else from
	/// an embedded CMap's cidchar and cidrange entries; null when the CMap does not hold it.</summary>
	internal vv qlv(byte[] code)
	{
		string encoding = bqwb["/Encoding"] ?? "";
		if (encoding.StartsWith("/Identity"))
			return new vv { qmb = code };
		SectionEntry cmap = Owner?.GetEntry(Document.ReferenceNumber(encoding));
		if (cmap == null)
			return null;
		int value = code.Aggregate(0, (sum, b) => sum * 256 + b);
		string text = new string(cmap.bqwc.Select(b => (char)b).ToArray());
		foreach (Match entry in Regex.Matches(text, @"<([0-9A-Fa-f]+)>\s*(?:<([0-9A-Fa-f]+)>\s*)?(\d+)"))
		{
			int low = Convert.ToInt32(entry.Groups[1].Value, 16);
			int high = entry.Groups[2].Success ? Convert.ToInt32(entry.Groups[2].Value, 16) : low;
			if (value >= low && value <= high)
			{
				int cid = int.Parse(entry.Groups[3].Value) + value - low;
				return new vv { qmb = new[] { (byte)(cid >> 8), (byte)cid } };
			}
		}
		return null;
	}

	/// <summary>The number of codes that the font's /Differences name.</summary>
	internal int qlm()
	{
		return brez.Count;
	}

	/// <summary>The glyph of a character in the embedded TrueType program's own character map (0: none).</summary>
	internal uint qlo(char character)
	{
		try
		{
			if (trueType == null && Type == FontType.TrueType && qkk() is byte[] file)
				trueType = TrueTypeFontParser.Parse(new TrueTypeDataBytes(file));
		}
		catch (Exception)
		{
			return 0;
		}
		return trueType?.TableRegister.CMapTable != null && trueType.TableRegister.CMapTable.TryGetGlyphIndex(character, out int index) ? (uint)index : 0;
	}

	internal string qkc()
	{
		return Bold ? "font-weight:bold;" : "";
	}

	internal string qkd()
	{
		return Italic ? "font-style:italic;" : "";
	}

	/// <summary>A font read from its object (a composite font's descendant, a font that a content stream names): its
	/// descriptor's ascent and descent, its flags' and name's bold and italic.</summary>
	internal FontInfo(SectionEntry entry) : base(entry)
	{
		Name = Owner?.nzo(bqwb["/BaseFont"]);
		nw descriptor = Descriptor ?? brfm?.Descriptor;
		double ascent = double.TryParse(descriptor?["/Ascent"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double a) && a != 0d ? a : 800d;
		double descent = double.TryParse(descriptor?["/Descent"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d) ? Math.Min(0d, d) : -200d;
		brfk = ascent - descent;
		Descent = descent;
		brff = 250d;
		Bold = (Name ?? "").IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0 || ImageUtils.owh(this, ImageUtils.FontFlag.ForceBold);
		Italic = (Name ?? "").IndexOf("Italic", StringComparison.OrdinalIgnoreCase) >= 0 || (Name ?? "").IndexOf("Oblique", StringComparison.OrdinalIgnoreCase) >= 0 || ImageUtils.owh(this, ImageUtils.FontFlag.Italic);
		UseOwnMatrix();
	}

	// a Type 3 font's glyph space is its own (its /FontMatrix): the sizes are in its units
	private void UseOwnMatrix()
	{
		double[] matrix = Type == FontType.Type3 ? ImageUtils.ParseNumbers(bqwb["/FontMatrix"] ?? "") : new double[0];
		if (matrix.Length == 6 && matrix[0] != 0d && matrix[3] != 0d)
		{
			qip = new Matrix3x2(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5]);
			brfk *= 0.001 / Math.Abs(matrix[3]);
			Descent *= 0.001 / Math.Abs(matrix[3]);
			brff *= 0.001 / Math.Abs(matrix[0]);
		}
	}

	// the font of an item drawn with none (an image, a path)
	internal FontInfo()
	{
	}

	internal FontInfo(PageFont font) : base(font.Entry)
	{
		Name = font.Name;
		Bold = font.Bold;
		Italic = font.Italic;
		brfk = (font.Ascent - font.Descent) * 1000d;
		Descent = font.Descent * 1000d;
		// a font whose pages draw no space gets a quarter of an em
		brff = font.SpaceWidth > 0d ? font.SpaceWidth * 1000d : 250d;
		UseOwnMatrix();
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
