/*
 * Holds one formatting record made of a frame, a cell-border set, a pattern, an outline, a numeric
 * rank, border options and a rotation flag, and converts it to and from several source types, a
 * flat summary record and XML. Each constructor fills every field from a single input. ReadXml
 * starts from the parameterless defaults, may first copy a shared entry picked by FrameSerno, then
 * applies attributes and child elements, and finally resets any part whose flag attribute was not
 * true. WriteXml stores outline, pattern and palette as positions in lookups the caller passes in.
 */
using System;
using System.Xml;

/// <summary>
/// Equality and hashing both combine all seven fields, so changing a field of an instance used as a
/// dictionary key changes its hash.
/// </summary>
internal class CharacterPart : ICloneable
{
	private Frame frame;

	private CellBorders palette;

	private Pattern pattern;

	private Outline outline;

	private ushort rank;

	private BorderOptions trim;

	private bool nonSquareRotation;

	public Frame Frame
	{
		get
		{
			return frame;
		}
		set
		{
			frame = value;
		}
	}

	public CellBorders Palette
	{
		get
		{
			return palette;
		}
		set
		{
			palette = value;
		}
	}

	public Pattern Pattern
	{
		get
		{
			return pattern;
		}
		set
		{
			pattern = value;
		}
	}

	public Outline Outline
	{
		get
		{
			return outline;
		}
		set
		{
			outline = value;
		}
	}

	public ushort Rank
	{
		get
		{
			return rank;
		}
		set
		{
			rank = value;
		}
	}

	public BorderOptions Trim
	{
		get
		{
			return trim;
		}
		set
		{
			trim = value;
		}
	}

	/// <summary>
	/// Builds a new summary record on every read, so edits to the returned record do not flow back
	/// into this part.
	/// </summary>
	public SummaryData Snapshot
	{
		get
		{
			return BuildSnapshot();
		}
	}

	public CharacterPart()
		: base()
	{
		frame = new Frame();
		palette = new CellBorders();
		pattern = new Pattern();
		outline = new Outline();
		rank = 0;
		trim = new BorderOptions();
		nonSquareRotation = false;
	}

	/// <summary>
	/// Uses the source's outline object as it is, builds the other parts from the source, and takes
	/// rank and the rotation flag from the source's nested record.
	/// </summary>
	public CharacterPart(SourceA source)
		: base()
	{
		frame = new Frame(source);
		palette = new CellBorders(source);
		pattern = new Pattern(source);
		outline = source.bcso;
		rank = source.bcsp.cipd;
		trim = new BorderOptions(source);
		nonSquareRotation = source.bcsp.ciph;
	}

	public CharacterPart(SourceB source)
		: base()
	{
		frame = new Frame(source);
		palette = new CellBorders(source);
		pattern = new Pattern(source);
		outline = source.bdhb;
		rank = source.bdhc.cipd;
		trim = new BorderOptions(source);
		nonSquareRotation = source.bdhc.ciph;
	}

	/// <summary>
	/// Reverses BuildSnapshot, which puts no outline into the summary, so the outline has to be
	/// passed in separately.
	/// </summary>
	public CharacterPart(SummaryData summary, Outline summaryOutline)
		: base()
	{
		frame = new Frame(summary);
		palette = new CellBorders(summary);
		pattern = new Pattern(summary);
		outline = summaryOutline;
		rank = summary.cipd;
		trim = new BorderOptions(summary);
		nonSquareRotation = summary.ciph;
	}

	public CharacterPart(SourceC source)
		: base()
	{
		frame = new Frame(source);
		palette = new CellBorders(source);
		pattern = new Pattern(source);
		outline = source.bedw;
		rank = source.bedx.cipd;
		trim = new BorderOptions(source);
		nonSquareRotation = source.bedx.ciph;
	}

	public CharacterPart(Frame frameValue, CellBorders paletteValue, Pattern patternValue, Outline outlineValue, ushort rankValue, BorderOptions trimValue, bool nonSquareRotationValue)
		: base()
	{
		frame = frameValue;
		palette = paletteValue;
		pattern = patternValue;
		outline = outlineValue;
		rank = rankValue;
		trim = trimValue;
		nonSquareRotation = nonSquareRotationValue;
	}

	/// <summary>
	/// Replaces frame, palette, pattern and trim with clones of the other part's, and the outline
	/// with a new one built from its seven values, so later edits to the other part do not reach
	/// this one; rank is copied and the rotation flag keeps its current value.
	/// </summary>
	public void CopyFrom(CharacterPart other)
	{
		frame = other.Frame.Clone() as Frame;
		palette = other.Palette.Clone() as CellBorders;
		pattern = other.Pattern.Clone() as Pattern;
		Outline source = other.Outline;
		outline = new Outline(source.cixo, source.cixe, source.cixp, source.cixh, source.cixk, source.cixl, source.cixn);
		rank = other.Rank;
		trim = other.Trim.Clone() as BorderOptions;
	}

	/// <summary>
	/// Chains to the parameterless constructor so every field has a default before ReadXml overlays
	/// what the XML supplies.
	/// </summary>
	public CharacterPart(ItemContext context, XmlReader reader)
		: this()
	{
		ReadXml(context, reader);
	}

	public override int GetHashCode()
	{
		return frame.GetHashCode() ^ palette.GetHashCode() ^ pattern.GetHashCode() ^ outline.GetHashCode() ^ rank.GetHashCode() ^ trim.GetHashCode() ^ nonSquareRotation.GetHashCode();
	}

	/// <summary>
	/// The reference check handles both-null and same-instance in one step; after that, one null
	/// gives false, and otherwise all seven fields must match, with the object parts compared by
	/// their own == operators.
	/// </summary>
	public static bool operator ==(CharacterPart left, CharacterPart right)
	{
		if ((object)left == (object)right)
		{
			return true;
		}
		if ((object)left == null || (object)right == null)
		{
			return false;
		}
		if (!(left.frame == right.frame) || !(left.palette == right.palette) || !(left.pattern == right.pattern) || !(left.outline == right.outline) || left.rank != right.rank || left.trim != right.trim || left.nonSquareRotation != right.nonSquareRotation)
		{
			return false;
		}
		return true;
	}

	public static bool operator !=(CharacterPart left, CharacterPart right)
	{
		return !(left == right);
	}

	/// <summary>
	/// Any object that is not a CharacterPart, including null, is unequal; otherwise this defers to
	/// == so both paths agree.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		CharacterPart other = obj as CharacterPart;
		if ((object)other == null)
		{
			return false;
		}
		return this == other;
	}

	/// <summary>
	/// Only the frame gets its own copy; the palette, pattern and trim instances are shared with
	/// the clone, so changing one of them through either part shows in both.
	/// </summary>
	public object Clone()
	{
		return new CharacterPart(frame.Clone() as Frame, palette, pattern, outline, rank, trim, nonSquareRotation);
	}

	/// <summary>
	/// Width, Color and CharSet hold positions found through the resolver and the two lists, so the
	/// caller's lists must already contain this part's pattern and palette; frame and trim then
	/// write their own content inside the element.
	/// </summary>
	public void WriteXml(XmlWriter writer, LabelResolver resolver, SectionList sections, EntryList entries)
	{
		writer.WriteStartElement("Font");
		writer.WriteAttributeString("FrameSerno", rank.ToString());
		writer.WriteAttributeString("Width", resolver.bjrx(outline).ToString());
		writer.WriteAttributeString("Color", sections.IndexOf(pattern).ToString());
		writer.WriteAttributeString("CharSet", entries.IndexOf(palette).ToString());
		writer.WriteAttributeString("AlignBase", "0");
		writer.WriteAttributeString("AlignLeft", "0");
		writer.WriteAttributeString("AlignRight", "0");
		writer.WriteAttributeString("AlignUp", "0");
		writer.WriteAttributeString("AlignDown", "0");
		writer.WriteAttributeString("Valid", "0");
		// OleData and NonSquareRot are written only when rank is nonzero or the flag is set,
		// respectively.
		if (rank != 0)
		{
			writer.WriteAttributeString("OleData", "0");
		}
		if (nonSquareRotation)
		{
			writer.WriteAttributeString("NonSquareRot", "0");
		}
		frame.bhdy(writer);
		trim.WriteXml(writer);
		writer.WriteEndElement();
	}

	/// <summary>
	/// Flattens the parts into one record: rank and rotation flag directly, trim's two directions,
	/// seven frame values, two values per border side plus the diagonal ones, and three pattern
	/// values; the outline is not included.
	/// </summary>
	private SummaryData BuildSnapshot()
	{
		return new SummaryData(default(ElementKind))
		{
			cipd = rank,
			cipe = trim.Vertical,
			cipf = trim.Horizontal,
			ciph = nonSquareRotation,
			cipi = frame.ckbv,
			cipj = frame.ckbw,
			cipk = frame.ckcb,
			cipl = frame.ckbz,
			cipm = frame.ckbx,
			cipn = frame.ckca,
			cipp = frame.ckby,
			cipq = palette.Left.ckcc,
			cipr = palette.Top.ckcc,
			cips = palette.Right.ckcc,
			cipt = palette.Bottom.ckcc,
			cipu = palette.DiagonalUp,
			cipv = palette.DiagonalDown,
			cipw = palette.Left.ckcd,
			cipx = palette.Top.ckcd,
			cipy = palette.Right.ckcd,
			cipz = palette.Bottom.ckcd,
			ciqa = palette.Diagonal.ckcd,
			ciqb = palette.Diagonal.ckcc,
			ciqc = pattern.Pattern2,
			ciqd = pattern.BackColor,
			ciqe = pattern.ForeColor
		};
	}

	private void ReadXml(ItemContext context, XmlReader reader)
	{
		// When FrameSerno names an existing entry in the context's list, that entry is cloned and
		// copied in first, so the attributes below override a shared base; an index past the end
		// is ignored, and this parse sits outside the per-attribute try.
		string frameSerno = reader.GetAttribute("FrameSerno");
		if (frameSerno != null && context.ckhg != null)
		{
			ushort index = ushort.Parse(frameSerno);
			if (index < context.ckhg.Count)
			{
				CopyFrom(context.ckhg[index].Clone() as CharacterPart);
			}
		}
		// Each flag starts true and is cleared only when its attribute is present with a value
		// other than "true" or "True"; a cleared flag resets that part after everything else is
		// read.
		bool hasFrame = true;
		bool hasPalette = true;
		bool hasPattern = true;
		bool hasOutline = true;
		bool hasRank = true;
		bool hasTrim = true;
		ushort value;
		string text;
		// Each attribute is handled inside its own try, so a failing parse or lookup skips just
		// that attribute and keeps the previous value.
		while (reader.MoveToNextAttribute())
		{
			try
			{
				value = 0;
				text = reader.Name;
				switch (text)
				{
				case "Underline":
					hasFrame = reader.Value == "true" || reader.Value == "True";
					break;
				case "Width":
					hasPalette = reader.Value == "true" || reader.Value == "True";
					break;
				case "OleData":
					hasPattern = reader.Value == "true" || reader.Value == "True";
					break;
				case "StrikeOut":
					hasOutline = reader.Value == "true" || reader.Value == "True";
					break;
				case "ItalicStyle":
					hasRank = reader.Value == "true" || reader.Value == "True";
					break;
				case "BoldStyle":
					hasTrim = reader.Value == "true" || reader.Value == "True";
					break;
				case "CharSet":
					value = ushort.Parse(reader.Value);
					Palette = context.ckhk[value];
					break;
				case "BackgroundColor":
					value = ushort.Parse(reader.Value);
					Pattern = context.ckhj[value];
					break;
				case "Color":
					value = ushort.Parse(reader.Value);
					Outline = context.ckhi[value];
					break;
				case "FontSize":
					value = ushort.Parse(reader.Value);
					Rank = value;
					break;
				case "NonSquareRotation":
					nonSquareRotation = BoolParser.bhtm(reader.Value);
					break;
				// Already handled before the loop, so it is passed over here.
				case "FrameSerno":
					break;
				}
			}
			catch (Exception)
			{
			}
		}
		// Returns from the last attribute to the element so that IsEmptyElement and Depth describe
		// the element itself.
		reader.MoveToElement();
		if (!reader.IsEmptyElement)
		{
			// Reads until the reader is back at the element's own depth, which consumes its end
			// tag; only FontFamilyName and StringDecoration start elements are used.
			int depth = reader.Depth;
			while (reader.Read() && reader.Depth > depth)
			{
				if (!reader.IsStartElement())
				{
					continue;
				}
				string localName = reader.LocalName;
				if (!(localName == "FontFamilyName"))
				{
					if (localName == "StringDecoration")
					{
						Trim = new BorderOptions(reader);
					}
				}
				else
				{
					Frame = new Frame(reader);
				}
			}
		}
		// These resets run last, so a cleared flag overrides FrameSerno, attributes and children;
		// for example, Underline="false" leaves a default Frame even when FontFamilyName was read.
		if (!hasFrame)
		{
			Frame = new Frame();
		}
		if (!hasPalette)
		{
			Palette = new CellBorders();
		}
		if (!hasPattern)
		{
			Pattern = new Pattern();
		}
		if (!hasOutline)
		{
			Outline = new Outline("Arial", 10f);
		}
		if (!hasRank)
		{
			Rank = 0;
		}
		if (!hasTrim)
		{
			Trim = new BorderOptions();
		}
	}
}
