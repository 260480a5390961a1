// Stand-in for the PDF SDK's content parser (outside code) that 001's HTML page renderer (PageRenderer4) calls: it reads
// a content stream (a Type 3 glyph's procedure, an annotation's appearance) into 001's layout items, as the page's own
// content is read (PageContent): text runs, painted paths and images in PDF space, through the matrix it is given.
// Its fonts, images and forms come from the resources the content names (else the page's). Clip paths are kept on
// the device, as the page's frame (the constructor's) draws them. It makes layout items, so SelnoVo compiles it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PDFCore.Font;
using UglyToad.PdfPig.Fonts.Standard14Fonts;

internal class uo
{
	internal delegate void uq(double progress, ref bool cancel);

	// a glyph procedure: one that declares itself uncoloured (d1) takes the text's colours
	internal bool pnj;

	private readonly nw page;
	private readonly double pageHeight, originX, originY, translateX, translateY, scaleX, scaleY, offsetY;
	private Document document;
	private List<LayoutItem> items;
	private Predicate<LayoutItem> filter;
	private uq progress;
	private int order;
	private bool uncoloured, cancelled;
	private Color givenFill, givenStroke;
	private readonly Dictionary<string, FontInfo> fonts = new Dictionary<string, FontInfo>();
	private readonly Dictionary<FontInfo, Func<int, double>> widths = new Dictionary<FontInfo, Func<int, double>>();
	private readonly Dictionary<FontInfo, Dictionary<int, string>> unicodes = new Dictionary<FontInfo, Dictionary<int, string>>();

	/// <summary>A parser for a page (its dictionary) and its frame: turn, shape and base matrices, height, origin,
	/// offsets and scales to the device (the two switches are the SDK's, off for these callers).</summary>
	internal uo(nw page, bool compact, int rotation, Matrix3x2 shape, Matrix3x2 baseMatrix, double pageHeight, double originX, double translateX, double originY, double translateY, double scaleX, double scaleY, double offsetY, bool keepOrder)
	{
		this.page = page;
		this.pageHeight = pageHeight;
		this.originX = originX;
		this.originY = originY;
		this.translateX = translateX;
		this.translateY = translateY;
		this.scaleX = scaleX;
		this.scaleY = scaleY;
		this.offsetY = offsetY;
	}

	private class State
	{
		internal Matrix3x2 Ctm;
		internal Matrix3x2 Text = new Matrix3x2(), Line = new Matrix3x2();
		internal Color Fill = Color.Black, Stroke = Color.Black;
		internal double LineWidth = 1d, Size, CharSpacing, WordSpacing, Scale = 100d, Leading, Rise;
		internal int Mode;
		internal FontInfo Font;
		internal string SoftMask;
		internal List<GraphicsPath> Clips = new List<GraphicsPath>();

		internal State Copy()
		{
			State copy = (State)MemberwiseClone();
			copy.Clips = new List<GraphicsPath>(Clips);
			return copy;
		}
	}

	/// <summary>The items that the content (/Contents: its stream or streams) draws with its /Resources (else the
	/// page's), through the matrix, in the fill and stroke colours given until it sets its own; those the filter keeps.</summary>
	internal List<LayoutItem> pox(ref nw content, ref Document document, bool flag, Matrix3x2 matrix, Color fill, Color stroke, bool flag2, uq progress, Predicate<LayoutItem> filter)
	{
		this.document = document;
		this.filter = filter;
		this.progress = progress;
		items = new List<LayoutItem>();
		givenFill = fill;
		givenStroke = stroke;
		nw resources = document.oac(content["/Resources"]);
		if (resources == null || resources.Count == 0)
			resources = document.oac(page?["/Resources"]) ?? new nw();
		StringBuilder text = new StringBuilder();
		foreach (Match reference in Regex.Matches(content["/Contents"] ?? "", @"(\d+)\s+\d+\s+(R|obj)"))
		{
			SectionEntry stream = document.GetEntry(int.Parse(reference.Groups[1].Value));
			if (stream != null)
				text.Append(Encoding.GetEncoding(28591).GetString(stream.bqwc)).Append('\n');
		}
		Run(text.ToString(), resources, new State { Ctm = matrix.pst(), Fill = fill, Stroke = stroke }, 0);
		return items;
	}

	private void Run(string content, nw resources, State state, int depth)
	{
		Stack<State> saved = new Stack<State>();
		List<string> operands = new List<string>();
		GraphicsPath path = new GraphicsPath();
		PointF current = PointF.Empty, start = PointF.Empty;
		bool clip = false, evenOddClip = false, newText = false;
		int position = 0, count = 0;
		while (position < content.Length && !cancelled)
		{
			char c = content[position];
			if (char.IsWhiteSpace(c))
			{
				position++;
				continue;
			}
			if (c == '%')
			{
				while (position < content.Length && content[position] != '\n' && content[position] != '\r')
					position++;
				continue;
			}
			if (c == '/' || c == '(' || c == '<' || c == '[' || char.IsDigit(c) || c == '.' || c == '-' || c == '+')
			{
				operands.Add(nw.ReadValue(content, ref position));
				continue;
			}
			int end = position;
			while (end < content.Length && !char.IsWhiteSpace(content[end]) && "/[]()<>%".IndexOf(content[end]) < 0)
				end++;
			string op = content.Substring(position, Math.Max(1, end - position));
			position = Math.Max(position + 1, end);
			double[] n = operands.Select(Number).ToArray();
			if (++count % 100 == 0 && progress != null)
			{
				bool cancel = false;
				progress(100d * position / content.Length, ref cancel);
				cancelled = cancel;
			}
			switch (op)
			{
				case "q": saved.Push(state.Copy()); break;
				case "Q": if (saved.Count > 0) state = saved.Pop(); break;
				case "cm": if (n.Length == 6) state.Ctm = new Matrix3x2(n[0], n[1], n[2], n[3], n[4], n[5]) * state.Ctm; break;
				case "w": if (n.Length == 1) state.LineWidth = n[0]; break;
				case "m": if (n.Length == 2) { path.StartFigure(); current = start = Point(state, n[0], n[1]); } break;
				case "l": if (n.Length == 2) { PointF to = Point(state, n[0], n[1]); path.AddLine(current, to); current = to; } break;
				case "c": if (n.Length == 6) current = Curve(path, current, Point(state, n[0], n[1]), Point(state, n[2], n[3]), Point(state, n[4], n[5])); break;
				case "v": if (n.Length == 4) current = Curve(path, current, current, Point(state, n[0], n[1]), Point(state, n[2], n[3])); break;
				case "y": if (n.Length == 4) { PointF to = Point(state, n[2], n[3]); current = Curve(path, current, Point(state, n[0], n[1]), to, to); } break;
				case "h": path.CloseFigure(); current = start; break;
				case "re":
					if (n.Length == 4)
					{
						path.StartFigure();
						path.AddPolygon(new[] { Point(state, n[0], n[1]), Point(state, n[0] + n[2], n[1]), Point(state, n[0] + n[2], n[1] + n[3]), Point(state, n[0], n[1] + n[3]) });
						current = start = Point(state, n[0], n[1]);
					}
					break;
				case "W": clip = true; break;
				case "W*": clip = evenOddClip = true; break;
				case "S": case "s": case "f": case "F": case "f*": case "B": case "B*": case "b": case "b*": case "n":
					if (op == "s" || op == "b" || op == "b*")
						path.CloseFigure();
					if (op != "n" && path.PointCount > 0)
						Paint(path, state, op);
					if (clip && path.PointCount > 0)
					{
						GraphicsPath device = (GraphicsPath)path.Clone();
						device.FillMode = evenOddClip ? FillMode.Alternate : FillMode.Winding;
						device.Transform(Device());
						state.Clips.Add(device);
					}
					clip = evenOddClip = false;
					path = new GraphicsPath();
					break;
				case "g": case "rg": case "k": case "sc": case "scn": if (!uncoloured) state.Fill = Colour(n, state.Fill); break;
				case "G": case "RG": case "K": case "SC": case "SCN": if (!uncoloured) state.Stroke = Colour(n, state.Stroke); break;
				case "d1":
					uncoloured = pnj;
					if (uncoloured)
					{
						state.Fill = givenFill;
						state.Stroke = givenStroke;
					}
					break;
				case "gs":
					nw graphics = Resource(resources, "/ExtGState", operands);
					if (graphics?["/SMask"] != null)
						state.SoftMask = graphics["/SMask"];
					break;
				case "BT": state.Text = new Matrix3x2(); state.Line = new Matrix3x2(); newText = true; break;
				case "Tf":
					if (operands.Count == 2)
					{
						state.Font = Font(resources, operands[0]);
						state.Size = n[1];
					}
					break;
				case "Tc": if (n.Length == 1) state.CharSpacing = n[0]; break;
				case "Tw": if (n.Length == 1) state.WordSpacing = n[0]; break;
				case "Tz": if (n.Length == 1) state.Scale = n[0]; break;
				case "TL": if (n.Length == 1) state.Leading = n[0]; break;
				case "Ts": if (n.Length == 1) state.Rise = n[0]; break;
				case "Tr": if (n.Length == 1) state.Mode = (int)n[0]; break;
				case "Td": case "TD":
					if (n.Length == 2)
					{
						if (op == "TD")
							state.Leading = -n[1];
						state.Text = state.Line = new Matrix3x2(1d, 0d, 0d, 1d, n[0], n[1]) * state.Line;
					}
					break;
				case "Tm": if (n.Length == 6) state.Text = state.Line = new Matrix3x2(n[0], n[1], n[2], n[3], n[4], n[5]); break;
				case "T*": case "'": case "\"":
					if (op == "\"" && n.Length == 3)
					{
						state.WordSpacing = n[0];
						state.CharSpacing = n[1];
					}
					state.Text = state.Line = new Matrix3x2(1d, 0d, 0d, 1d, 0d, -state.Leading) * state.Line;
					if (op != "T*" && operands.Count > 0)
						newText = Show(state, Bytes(operands[operands.Count - 1]), newText);
					break;
				case "Tj": if (operands.Count == 1) newText = Show(state, Bytes(operands[0]), newText); break;
				case "TJ":
					if (operands.Count == 1)
					{
						int at = 1;
						string array = operands[0];
						while (at < array.Length - 1)
						{
							while (at < array.Length - 1 && char.IsWhiteSpace(array[at]))
								at++;
							if (at >= array.Length - 1)
								break;
							string element = nw.ReadValue(array, ref at);
							if (element.StartsWith("(") || element.StartsWith("<"))
								newText = Show(state, Bytes(element), newText);
							else
								state.Text = new Matrix3x2(1d, 0d, 0d, 1d, -Number(element) / 1000d * state.Size * state.Scale / 100d, 0d) * state.Text;
						}
					}
					break;
				case "Do":
					XObject(resources, operands, state, depth);
					break;
				case "BI":
					position = InlineImage(content, position, state);
					break;
			}
			operands.Clear();
		}
	}

	private static double Number(string text)
	{
		return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0d;
	}

	private static byte[] Bytes(string operand)
	{
		return nw.DecodeString(operand, false).Select(c => (byte)c).ToArray();
	}

	private static PointF Point(State state, double x, double y)
	{
		state.Ctm.Apply(x, y, out double px, out double py);
		return new PointF((float)px, (float)py);
	}

	private static PointF Curve(GraphicsPath path, PointF from, PointF first, PointF second, PointF to)
	{
		path.AddBezier(from, first, second, to);
		return to;
	}

	// from PDF space to the device, as the page draws (ShapePainting's rule)
	private Matrix Device()
	{
		return new Matrix((float)scaleX, 0f, 0f, (float)-scaleY, (float)(scaleX * (translateX - originX)), (float)(scaleY * (pageHeight + originY + translateY) + offsetY));
	}

	private static Color Colour(double[] n, Color previous)
	{
		Func<double, int> c = v => Math.Max(0, Math.Min(255, (int)Math.Round(v * 255d)));
		switch (n.Length)
		{
			case 1: return Color.FromArgb(c(n[0]), c(n[0]), c(n[0]));
			case 3: return Color.FromArgb(c(n[0]), c(n[1]), c(n[2]));
			case 4: return Color.FromArgb(c((1d - n[0]) * (1d - n[3])), c((1d - n[1]) * (1d - n[3])), c((1d - n[2]) * (1d - n[3])));
			default: return previous;
		}
	}

	private void Add(LayoutItem item, State state)
	{
		item.pys = order++;
		item.brdz.pqw = new List<GraphicsPath>(state.Clips);
		item.brdz.pqv = state.SoftMask;
		if (filter == null || filter(item))
			items.Add(item);
	}

	private void Paint(GraphicsPath path, State state, string op)
	{
		LayoutItem item = new LayoutItem { brdv = true, brdw = true };
		bool fills = op != "S" && op != "s", strokes = op == "S" || op == "s" || op.StartsWith("B") || op.StartsWith("b");
		item.brdz.TextPaths.Add((GraphicsPath)path.Clone());
		item.brdz.prd = state.Fill;
		item.brdz.pre = state.Stroke;
		item.brdz.LineWidth = state.LineWidth;
		item.brdz.StrokeAndFill = fills && strokes;
		if (fills)
			item.PaintMode |= op.EndsWith("*") ? ImageUtils.PaintFlags.EvenOddFill : ImageUtils.PaintFlags.Fill;
		if (strokes)
			item.PaintMode |= ImageUtils.PaintFlags.Stroke;
		Add(item, state);
	}

	private nw Resource(nw resources, string kind, List<string> operands)
	{
		nw table = document.oac(resources[kind]);
		return operands.Count > 0 ? document.oac(table?[operands[0]]) : null;
	}

	private FontInfo Font(nw resources, string name)
	{
		string reference = document.oac(resources["/Font"])?[name];
		if (reference == null)
			return null;
		if (!fonts.TryGetValue(reference, out FontInfo font))
		{
			SectionEntry entry = document.GetEntry(Document.ReferenceNumber(reference));
			fonts[reference] = font = entry == null ? null : new FontInfo(entry);
		}
		return font;
	}

	/// <summary>A text run of the codes (a composite font's two bytes a code): its characters (ToUnicode, else the
	/// encoding's), widths and place; the text matrix moves past it.</summary>
	private bool Show(State state, byte[] codes, bool newText)
	{
		FontInfo font = state.Font;
		if (font == null || codes.Length == 0)
			return newText;
		bool twoBytes = font.Type == FontType.Type0;
		Func<int, double> width = Widths(font);
		Dictionary<int, string> unicode = Unicodes(font);
		LayoutItem item = new LayoutItem { brea = font };
		StringBuilder text = new StringBuilder();
		double h = state.Scale / 100d;
		for (int i = 0; i + (twoBytes ? 1 : 0) < codes.Length; i += twoBytes ? 2 : 1)
		{
			int code = twoBytes ? codes[i] * 256 + codes[i + 1] : codes[i];
			string characters = unicode.TryGetValue(code, out string mapped) ? mapped : twoBytes ? ((char)code).ToString() : font.qma((char)code).ToString();
			double advance = (width(code) * state.Size + state.CharSpacing + (!twoBytes && code == 32 ? state.WordSpacing : 0d)) * h;
			foreach (char character in characters)
			{
				text.Append(character);
				item.pzf.Add(advance / characters.Length);
			}
		}
		item.brdk = text.ToString();
		item.brdl = item.brdk.Length;
		item.pzg.AddRange(item.pzf);
		item.pzh = item.pzf.Select(w => 0d).ToList();
		item.pzi.AddRange(codes);
		item.brdy.qdl = state.Size;
		item.brdy.qdi = state.Scale;
		item.brdy.qdp = state.CharSpacing;
		item.brdy.qdf = state.Mode;
		item.brdy.qdm = state.Rise;
		item.brdy.qdd = newText;
		item.brdy.qdo = item.brdk.Count(c => c == ' ');
		item.brdz.prd = state.Fill;
		item.brdz.pre = state.Stroke;
		item.bree = new Matrix3x2(1d, 0d, 0d, 1d, 0d, state.Rise) * state.Text * state.Ctm;
		item.bred = item.bree.pst();
		Add(item, state);
		state.Text = new Matrix3x2(1d, 0d, 0d, 1d, item.pzf.Sum(), 0d) * state.Text;
		return false;
	}

	// a font's glyph widths in text space per unit of size: its /Widths (a Type 3 font's through its matrix), a
	// composite font's /W and /DW, a standard font's metrics, else its /MissingWidth
	private Func<int, double> Widths(FontInfo font)
	{
		if (widths.TryGetValue(font, out Func<int, double> known))
			return known;
		Dictionary<int, double> table = new Dictionary<int, double>();
		double unit = font.Type == FontType.Type3 ? font.qip[0, 0] : 0.001;
		double missing = 500d;
		if (font.Type == FontType.Type0)
		{
			nw descendant = font.brfm?.bqwb;
			missing = Number(descendant?["/DW"] ?? "1000");
			string w = ResolveArray(descendant?["/W"]);
			MatchCollection parts = Regex.Matches(w, @"\[[^\]]*\]|-?[\d.]+");
			for (int i = 0; i + 1 < parts.Count; i++)
			{
				int first = (int)Number(parts[i].Value);
				if (parts[i + 1].Value.StartsWith("["))
				{
					double[] values = ImageUtils.ParseNumbers(parts[i + 1].Value);
					for (int k = 0; k < values.Length; k++)
						table[first + k] = values[k];
					i++;
				}
				else if (i + 2 < parts.Count)
				{
					for (int code = first; code <= (int)Number(parts[i + 1].Value); code++)
						table[code] = Number(parts[i + 2].Value);
					i += 2;
				}
			}
		}
		else
		{
			int firstChar = (int)Number(font.bqwb["/FirstChar"] ?? "0");
			double[] values = ImageUtils.ParseNumbers(ResolveArray(font.bqwb["/Widths"]));
			for (int k = 0; k < values.Length; k++)
				table[firstChar + k] = values[k];
			missing = Number(document.oac(font.bqwb["/FontDescriptor"])?["/MissingWidth"] ?? "500");
			string name = font.brev.TrimStart('/');
			if (values.Length == 0 && Standard14.IsFontInStandard14(name))
			{
				var metrics = Standard14.GetAdobeFontMetrics(name).CharacterMetrics;
				for (int code = 0; code < 256; code++)
				{
					if (font.brfa[code] is string glyph && metrics.TryGetValue(glyph, out var metric))
						table[code] = metric.Width.X;
				}
			}
		}
		Func<int, double> result = code => (table.TryGetValue(code, out double value) ? value : missing) * unit;
		widths[font] = result;
		return result;
	}

	private string ResolveArray(string value)
	{
		int number = Document.ReferenceNumber(value);
		return number >= 0 ? document.oax(number) : value ?? "";
	}

	// a font's ToUnicode map: bfchar and bfrange entries, each code's characters
	private Dictionary<int, string> Unicodes(FontInfo font)
	{
		if (unicodes.TryGetValue(font, out Dictionary<int, string> known))
			return known;
		Dictionary<int, string> map = new Dictionary<int, string>();
		SectionEntry cmap = font.brfb;
		if (cmap != null)
		{
			string text = Encoding.GetEncoding(28591).GetString(cmap.bqwc);
			foreach (Match block in Regex.Matches(text, @"beginbf(char|range)(.*?)endbf\1", RegexOptions.Singleline))
			{
				bool range = block.Groups[1].Value == "range";
				foreach (Match entry in Regex.Matches(block.Groups[2].Value, range ? @"<(\w+)>\s*<(\w+)>\s*(<\w*>|\[[^\]]*\])" : @"<(\w+)>\s*(<\w*>)"))
				{
					int low = Convert.ToInt32(entry.Groups[1].Value, 16);
					if (!range)
					{
						map[low] = Utf16(entry.Groups[2].Value);
						continue;
					}
					int high = Convert.ToInt32(entry.Groups[2].Value, 16);
					string target = entry.Groups[3].Value;
					string[] list = target.StartsWith("[") ? Regex.Matches(target, @"<\w*>").Cast<Match>().Select(m => Utf16(m.Value)).ToArray() : null;
					string first = list == null ? Utf16(target) : null;
					for (int code = low; code <= high && code - low < 65536; code++)
					{
						if (list != null)
						{
							if (code - low < list.Length)
								map[code] = list[code - low];
						}
						else if (first.Length > 0)
						{
							map[code] = first.Substring(0, first.Length - 1) + (char)(first[first.Length - 1] + code - low);
						}
					}
				}
			}
		}
		unicodes[font] = map;
		return map;
	}

	private static string Utf16(string hex)
	{
		string digits = hex.Trim('<', '>');
		byte[] bytes = Enumerable.Range(0, digits.Length / 2).Select(i => Convert.ToByte(digits.Substring(i * 2, 2), 16)).ToArray();
		return Encoding.BigEndianUnicode.GetString(bytes);
	}

	// an XObject that the content draws: an image (an item of the unit square, its object in brdx), or a form (read in
	// place, through its matrix, with its resources)
	private void XObject(nw resources, List<string> operands, State state, int depth)
	{
		string reference = operands.Count > 0 ? document.oac(resources["/XObject"])?[operands[0]] : null;
		int number = Document.ReferenceNumber(reference);
		nw xobject = number < 0 ? null : document.oab(number);
		if (xobject == null)
			return;
		if (xobject.nvm("/Image"))
		{
			LayoutItem image = new LayoutItem { brdv = true, brdx = number, bree = state.Ctm.pst() };
			image.bred = image.bree.pst();
			image.brdz.prd = state.Fill;
			Add(image, state);
		}
		else if (xobject.nvm("/Form") && depth < 8)
		{
			double[] m = ImageUtils.ParseNumbers(xobject["/Matrix"] ?? "[1 0 0 1 0 0]");
			State inner = state.Copy();
			if (m.Length == 6)
				inner.Ctm = new Matrix3x2(m[0], m[1], m[2], m[3], m[4], m[5]) * state.Ctm;
			nw own = document.oac(xobject["/Resources"]);
			SectionEntry stream = document.GetEntry(number);
			Run(Encoding.GetEncoding(28591).GetString(stream.bqwc), own != null && own.Count > 0 ? own : resources, inner, depth + 1);
		}
	}

	// the long names of an inline image's keys and values
	private static readonly Dictionary<string, string> InlineNames = new Dictionary<string, string>
	{
		{ "/W", "/Width" }, { "/H", "/Height" }, { "/BPC", "/BitsPerComponent" }, { "/CS", "/ColorSpace" }, { "/F", "/Filter" },
		{ "/D", "/Decode" }, { "/IM", "/ImageMask" }, { "/DP", "/DecodeParms" }, { "/I", "/Interpolate" },
		{ "/G", "/DeviceGray" }, { "/RGB", "/DeviceRGB" }, { "/CMYK", "/DeviceCMYK" }, { "/AHx", "/ASCIIHexDecode" },
		{ "/A85", "/ASCII85Decode" }, { "/LZW", "/LZWDecode" }, { "/Fl", "/FlateDecode" }, { "/RL", "/RunLengthDecode" },
		{ "/CCF", "/CCITTFaxDecode" }, { "/DCT", "/DCTDecode" }
	};

	/// <summary>An inline image (BI ... ID data EI): an item that holds its bitmap, decoded at once; gives the
	/// position after EI.</summary>
	private int InlineImage(string content, int position, State state)
	{
		int data = Regex.Match(content.Substring(position), @"\sID\s").Index + position;
		Match endMatch = Regex.Match(content.Substring(data + 4), @"\sEI(\s|$)");
		int end = endMatch.Success ? data + 4 + endMatch.Index : content.Length;
		string parameters = content.Substring(position, Math.Max(0, data - position));
		foreach (var pair in InlineNames)
			parameters = Regex.Replace(parameters, Regex.Escape(pair.Key) + @"(?![A-Za-z0-9])", pair.Value);
		nw dictionary = new nw("<<" + parameters + ">>");
		byte[] bytes = Encoding.GetEncoding(28591).GetBytes(content.Substring(Math.Min(data + 4, end), Math.Max(0, end - data - 4)));
		SectionEntry entry = new SectionEntry { bqwb = dictionary, Owner = document, bqwc = document.DecodeInline(dictionary, bytes) };
		LayoutItem item = new LayoutItem { brdv = true, brdj = true, pym = true, bree = state.Ctm.pst(), ImageEntry = entry };
		item.bred = item.bree.pst();
		item.brdz.prd = state.Fill;
		Bitmap bitmap = yr.ryu(entry, document);
		if (bitmap != null)
		{
			yr.ryv(dictionary, document, ref bitmap, item);
			item.pyl = bitmap;
			Add(item, state);
		}
		return endMatch.Success ? end + 3 : content.Length;
	}
}
