// The page's state and settings, the feed of its content into layout items and the helpers of line composition. The
// content comes from the PDF SDK's page reader (stubs/PdfCore, PageContent): text runs, paths and images. Coordinates:
// items are placed in PDF space; boxes (LayoutBox) are in layout space, points from the top-left corner of the crop
// box; the content area (ContentLeft, BottomMargin) - (ContentWidth, ContentHeight) is in PDF space from the crop box's
// lower-left corner (y up).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal partial class LayoutEngine
{
	internal delegate void CancelCallback(double progress, ref bool cancel);

	internal CancelCallback CancelRequested;
	internal double currentOffset;

	// the page
	internal Document Context;
	private readonly PageContent content;
	private readonly Dictionary<int, FontInfo> fonts = new Dictionary<int, FontInfo>();
	internal double brgu;
	internal double brgv;
	internal int brgw;
	internal double OriginX;
	internal double OriginY;
	internal double ContentLeft;
	internal double BottomMargin;
	internal double ContentWidth;
	internal double ContentHeight;

	// drawing: scales from points to the device, offsets, and the rendering settings
	internal double ScaleX = 1d;
	internal double ScaleY = 1d;
	internal double TranslateX;
	internal double TranslateY;
	internal double PageOffsetY;
	internal double CropLeft;
	internal double CropTop;
	internal double StrokeScale = 1d;
	internal bool InvertColors;
	internal bool HasTransform;
	internal Matrix3x2 ShapeMatrix = new Matrix3x2();
	internal Matrix3x2 BaseMatrix = new Matrix3x2();
	internal ColorSpace TextQuality = ColorSpace.HighQuality;
	internal ColorSpace SmoothingQuality = ColorSpace.HighQuality;
	internal ColorSpace InterpolationQuality = ColorSpace.HighQuality;
	internal bool StripSubsetPrefix;
	internal Hashtable FontNameCache = new Hashtable();
	internal ImageUtils.ImageType imageType = ImageUtils.ImageType.png;

	// the extractor's settings (TableExtractorBase.ApplySettings); defaults as the extractor's
	internal double spacingBefore = 20d;
	internal double spacingAfter = 30d;
	internal int indentLevel = 50;
	internal double MaxDistance = 49d;
	internal float RTLDetectionFractionSize = 1f;
	internal DetectionMode CurrentState;
	internal LayoutMode2 Output;
	internal bool UniformWidth = true;
	internal bool BalanceColumns = true;
	internal bool UseHorizontalBreaks = true;
	internal bool CompareBorders;
	internal bool CompareShading;
	internal bool CompareColors;
	internal bool mergeOverlaps;
	internal bool removeEmptyRuns;
	internal bool SkipGhostScriptInvisibleText = true;
	internal bool trimLeading;
	internal bool trimTrailing;
	internal bool includeHidden;
	internal bool preserveSpacing;
	internal bool skipLayout;
	internal List<double> CachedLines = new List<double>();
	internal double ToleranceRatio = 2d;

	// OCR: mode, resolution, language, data folder, cache; the page analysis that decides it (qzj)
	internal ImageMode Kind;
	internal float scaleFactor;
	internal string fontStyle;
	internal string fontFamily;
	internal bool keepWithNext;
	internal Alignment alignment;
	internal int OCRAutoModeMinExistingTextLength = 8;
	internal List<LayoutItem> pendingItems;
	internal ImageMode lastLayoutMode;
	internal float lastScaleFactor;
	internal string lastFontStyle;
	internal string lastFontFamily;
	internal bool lastKeepWithNext;
	internal double contentLeft;
	internal double contentTop;
	internal double contentRight;
	internal double contentBottom;
	internal int lineCount;
	internal bool isCompact;
	private bool analysed;

	// line composition
	private List<LayoutItem> cachedItems;
	private List<LayoutItem> currentItems;
	internal List<LayoutItem> Elements;
	private List<LayoutItem> laidOutItems;
	private List<LayoutItem> previousItems;
	private List<LayoutItem> previousRuns;
	private bool lastStripFirst;
	private bool lastSortItems;
	private bool lastSplitItems;
	private bool lastKeepOverlaps;
	private string layoutKey;

	// ruling lines
	internal List<LayoutBox> CurrentLine;
	internal List<LayoutBox> VerticalLines;
	internal List<LayoutBox> MinorHorizontalLines;
	internal List<LayoutBox> MinorVerticalLines;
	internal List<LayoutBox> ExtraHorizontalLines;
	internal List<LayoutBox> ExtraVerticalLines;
	internal double brgp = double.NaN;
	internal double brgq = double.NaN;

	// the cell grid and the table segments
	internal List<CellEntry> Cells;
	private List<int> cellRows;
	internal List<CellRow> CellGrid;
	internal List<double> ColumnStarts = new List<double>();
	internal List<TableRegion> Regions;
	internal bool RebuildRequested;
	internal double Anchor;
	internal List<List<LayoutBox>> Rows;
	internal List<ColumnGroup> Segments;
	internal DetectionMode PreviousState;
	internal int CurrentItem = -1;
	internal int CurrentRow = -1;
	internal int MinItems;
	internal int ColumnCount;
	internal int GridSpacing;
	internal int Tolerance;
	internal bool IsNested;

	protected LayoutEngine()
	{
	}

	/// <summary>The layout of a document's page (zero-based index).</summary>
	internal LayoutEngine(int pageNumber, Document document)
	{
		Context = document;
		PageId = PageIndex = pageNumber;
		content = new PageContent(document, pageNumber);
		brgu = content.Width;
		brgv = content.Height;
		brgw = content.Rotation;
		OriginX = content.OriginX;
		OriginY = content.OriginY;
		ContentWidth = brgu;
		ContentHeight = brgv;
	}

	public virtual void Dispose()
	{
		content?.Dispose();
		rah();
		currentItems = null;
		Elements = null;
		laidOutItems = null;
		Segments = null;
	}

	/// <summary>The page's items in drawing order: text runs and the words OCR recognizes (withText), paths and
	/// images (withGraphics); with inArea only those that reach into the content area, and those the filter keeps.</summary>
	internal List<LayoutItem> qzd(bool withText, bool withGraphics, bool inArea, Predicate<LayoutItem> filter = null)
	{
		List<LayoutItem> items = new List<LayoutItem>();
		if (content != null)
		{
			if (withText && !qrg)
				items.AddRange(content.Runs.Select(TextItem));
			if (withGraphics)
			{
				if (!qrd)
					items.AddRange(content.Paths.Select(PathItem));
				if (!qre)
					items.AddRange(content.Images.Select(ImageItem));
			}
		}
		if (withText)
			items.AddRange(RecognizedItems());
		items.Sort((a, b) => a.pys.CompareTo(b.pys));
		if (inArea)
		{
			RectangleF area = RectangleF.FromLTRB((float)(OriginX + ContentLeft), (float)(OriginY + BottomMargin), (float)(OriginX + ContentWidth), (float)(OriginY + ContentHeight));
			items.RemoveAll(item => AnalysisMode == AreaUsageMode.Inside ? !area.Contains(item.GetBounds()) : !area.IntersectsWith(item.GetBounds()));
		}
		if (filter != null)
			items.RemoveAll(item => !filter(item));
		cachedItems = items;
		return items;
	}

	private LayoutItem TextItem(TextRun run)
	{
		LayoutItem item = new LayoutItem();
		double cos = Math.Cos(run.Angle), sin = Math.Sin(run.Angle);
		item.bree = new Matrix3x2(run.Scale * cos, run.Scale * sin, -run.Scale * sin, run.Scale * cos, run.X, run.Y);
		item.bred = item.bree.pst();
		if (!fonts.TryGetValue(run.Font.Index, out item.brea))
			fonts[run.Font.Index] = item.brea = new FontInfo(run.Font);
		item.brdy.qdl = run.FontSize;
		item.brdy.qdf = run.RenderMode;
		item.brdz.prd = run.Fill;
		item.brdz.pre = run.Stroke;
		item.brdk = new string(run.Glyphs.ToArray());
		item.brdl = item.brdk.Length;
		item.brdy.qdo = item.brdk.Count(c => c == ' ');
		item.pzh = new List<double>();
		for (int i = 0; i < run.Glyphs.Count; i++)
		{
			item.pzf.Add(run.Widths[i] / run.Scale);
			item.pzh.Add(-run.Gaps[i] / run.Scale);
		}
		item.pzg.AddRange(item.pzf);
		item.pys = run.Order;
		item.pzi.AddRange(run.Codes);
		item.brdy.qdd = run.NewTextObject;
		item.brdy.qde = item.brea.brfn;
		item.brdq = Math.Abs(sin) > 0.7;
		if (run.Span != null)
			item.brdi = new List<ContentRange> { new ContentRange(run.Span, rad(item, false)) };
		return item;
	}

	private static LayoutItem PathItem(PathShape shape)
	{
		LayoutItem item = new LayoutItem { brdv = true, brdw = true, pys = shape.Order };
		item.brdz.TextPaths.Add(shape.Path);
		item.brdz.prd = shape.Fill;
		item.brdz.pre = shape.Stroke;
		item.brdz.LineWidth = shape.LineWidth;
		item.brdz.CapStyle = shape.Cap;
		item.brdz.JoinStyle = shape.Join;
		item.brdz.DashArray = shape.Dash;
		item.brdz.StrokeAndFill = shape.Filled && shape.Stroked;
		if (shape.Filled)
			item.PaintMode |= shape.EvenOdd ? ImageUtils.PaintFlags.EvenOddFill : ImageUtils.PaintFlags.Fill;
		if (shape.Stroked)
			item.PaintMode |= ImageUtils.PaintFlags.Stroke;
		if (shape.Span != null)
			item.brdi = new List<ContentRange> { new ContentRange(shape.Span, null) };
		return item;
	}

	private LayoutItem ImageItem(ImageShape image)
	{
		RectangleF bounds = image.Bounds;
		LayoutItem item = new LayoutItem
		{
			brdv = true,
			brdx = content.Images.IndexOf(image),
			pys = image.Order,
			bree = new Matrix3x2(bounds.Width, 0d, 0d, bounds.Height, bounds.X, bounds.Y),
			brdj = image.Image?.IsInlineImage ?? false
		};
		if (image.Image != null)
			item.ImageEntry = new SectionEntry { Image = image.Image, Owner = Context, bqwb = new nw(image.Image.ImageDictionary, 0), bqwc = image.Image.RawMemory.ToArray() };
		if (image.Span != null)
			item.brdi = new List<ContentRange> { new ContentRange(image.Span, rad(item, false)) };
		return item;
	}

	/// <summary>An item's box in layout space; trimmed leaves out a text run's leading and trailing spaces.</summary>
	internal LayoutBox rad(LayoutItem item, bool trimmed)
	{
		RectangleF bounds = item.GetBounds();
		LayoutBox box = new LayoutBox(bounds.Left - OriginX, brgv - (bounds.Bottom - OriginY), bounds.Right - OriginX, brgv - (bounds.Top - OriginY)) { pfw = item };
		if (trimmed && !item.brdv && !item.brdq)
		{
			box.bqzf += item.qbp();
			box.bqzg = Math.Max(box.bqzf, box.bqzg - item.qby());
		}
		return box;
	}

	/// <summary>Turns a point into the upright frame of the item's text: by the angle of its baseline less the
	/// page's rotation, in quarter turns about the origin. Upright text, on a turned page or not, stays.</summary>
	internal static void rev(double rotation, LayoutItem item, ref double x, ref double y)
	{
		double angle = Math.Atan2(item.bree[0, 1], item.bree[0, 0]) * 180d / Math.PI - rotation;
		int quarters = (((int)Math.Round(angle / 90d)) % 4 + 4) % 4;
		for (int i = 0; i < quarters; i++)
		{
			double turned = -y;
			y = x;
			x = turned;
		}
	}

	/// <summary>The page's paths painted at a resolution, on white: the colours under the text.</summary>
	private Bitmap rak(float dpi)
	{
		double scaleX = ScaleX, scaleY = ScaleY;
		ScaleX = ScaleY = dpi / 72d;
		Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(brgu * ScaleX)), Math.Max(1, (int)Math.Ceiling(brgv * ScaleY)));
		try
		{
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				Graphics target = graphics;
				foreach (LayoutItem element in Elements)
				{
					LayoutItem shape = element;
					if (shape.brdw)
						RenderShape(ref shape, ref target);
				}
			}
		}
		finally
		{
			ScaleX = scaleX;
			ScaleY = scaleY;
		}
		return bitmap;
	}

	/// <summary>Looks at the page once for the OCR decision: how many images it has (lineCount) and whether its
	/// text is shorter than the least that makes OCR unneeded (isCompact).</summary>
	internal void qzj()
	{
		if (analysed)
			return;
		analysed = true;
		int textLength = content?.Runs.Sum(run => run.Glyphs.Count(c => !char.IsWhiteSpace(c))) ?? 0;
		lineCount = content?.Images.Count ?? 0;
		isCompact = textLength < OCRAutoModeMinExistingTextLength;
	}

	// what the composed lines depend on
	private string LayoutKey()
	{
		return string.Join("|", ContentLeft, BottomMargin, ContentWidth, ContentHeight, CurrentState, Output, UniformWidth, mergeOverlaps,
			removeEmptyRuns, trimLeading, trimTrailing, CompareColors, includeHidden, skipLayout, spacingBefore, spacingAfter, indentLevel,
			RTLDetectionFractionSize, string.Join(",", CachedLines));
	}

	/// <summary>Whether the settings that the composed lines depend on changed since they were composed; if so,
	/// the ruling lines are dropped too.</summary>
	private bool rel()
	{
		if (LayoutKey() == layoutKey)
			return false;
		CurrentLine = VerticalLines = MinorHorizontalLines = MinorVerticalLines = null;
		return true;
	}

	/// <summary>Drops what was composed of the page, so that the next call builds it again.</summary>
	internal void rah()
	{
		previousItems = null;
		cachedItems = null;
		CurrentLine = VerticalLines = MinorHorizontalLines = MinorVerticalLines = null;
		Cells = null;
		cellRows = null;
		CellGrid = null;
		Rows = null;
		RebuildRequested = false;
	}

	// a gap at least this wide (text space) parts the columns of a run: DetectNewColumnBySpacesRatio em
	private double ColumnGap(LayoutItem item)
	{
		return RTLDetectionFractionSize * item.brdy.qdl * item.brdy.qdi / 100d;
	}

	/// <summary>A text run cut where its spaces are a column's gap wide.</summary>
	private List<LayoutItem> qzq(LayoutItem item)
	{
		List<LayoutItem> pieces = new List<LayoutItem>();
		int count = Math.Min(item.brdk.Length, item.pzf.Count);
		double limit = ColumnGap(item);
		int start = 0;
		for (int i = 0; i < count;)
		{
			if (item.brdk[i] != ' ')
			{
				i++;
				continue;
			}
			int end = i;
			double gap = 0d;
			while (end < count && item.brdk[end] == ' ')
				gap += item.pzf[end++];
			if (gap >= limit && i > start && end < count)
			{
				pieces.Add(item.Piece(start, i - start));
				start = end;
			}
			i = end;
		}
		if (start == 0)
			return new List<LayoutItem> { item };
		pieces.Add(item.Piece(start, count - start));
		return pieces;
	}

	/// <summary>A text run cut where a vertical ruling line or a custom column edge crosses it, or null when
	/// none does.</summary>
	private List<LayoutItem> qzr(LayoutItem item)
	{
		if (item.brdv || item.brdq)
			return null;
		LayoutBox box = rad(item, false);
		List<double> edges = new List<double>(CachedLines);
		if (VerticalLines != null)
			edges.AddRange(VerticalLines.Where(line => line.bqzi < box.bqzh && line.bqzh > box.bqzi).Select(line => (line.bqzf + line.bqzg) / 2d));
		int count = Math.Min(item.brdk.Length, item.pzf.Count);
		List<int> cuts = new List<int>();
		double offset = 0d;
		double previousMiddle = double.NaN;
		for (int i = 0; i < count; i++)
		{
			item.bree.Apply(offset + item.pzf[i] / 2d, 0d, out double x, out double y);
			double middle = x - OriginX;
			if (i > 0 && edges.Any(edge => edge > previousMiddle && edge <= middle))
				cuts.Add(i);
			previousMiddle = middle;
			offset += item.pzf[i];
		}
		if (cuts.Count == 0)
			return null;
		List<LayoutItem> pieces = new List<LayoutItem>();
		int start = 0;
		foreach (int cut in cuts.Concat(new[] { count }))
		{
			pieces.Add(item.Piece(start, cut - start));
			start = cut;
		}
		return pieces;
	}

	/// <summary>Joins text runs that follow one another on a line, closer than a column's gap and with no ruling
	/// line, column edge or image between them; a gap wider than 0.4 of a space (or of the font's height, if
	/// smaller) becomes a space. sourceIndices stays parallel to the result. With byContentOrder only runs drawn
	/// one after the other are joined.</summary>
	private List<LayoutItem> qzu(List<LayoutItem> items, List<LayoutItem> images, List<int> sourceIndices, List<int> imageIndices, bool byContentOrder)
	{
		List<LayoutItem> result = new List<LayoutItem>(items);
		for (bool joined = true; joined;)
		{
			joined = false;
			for (int a = 0; a < result.Count; a++)
			{
				int best = -1;
				double bestGap = double.MaxValue;
				for (int b = 0; b < result.Count; b++)
				{
					if (b == a || (byContentOrder && Math.Abs(sourceIndices[b] - sourceIndices[a]) > 1))
						continue;
					if (Follows(result[a], result[b], out double gap) && gap < bestGap)
					{
						best = b;
						bestGap = gap;
					}
				}
				if (best < 0 || bestGap >= ColumnGap(result[a]) * result[a].Scale || Parted(result[a], result[best], images))
					continue;
				result[a] = Join(result[a], result[best], bestGap);
				result.RemoveAt(best);
				sourceIndices.RemoveAt(best);
				if (best < a)
					a--;
				joined = true;
			}
		}
		return result;
	}

	// whether next starts on first's line after its end; gap: from first's end to next's start, page units
	private static bool Follows(LayoutItem first, LayoutItem next, out double gap)
	{
		gap = 0d;
		if (first.brdv || next.brdv || first.bref || next.bref || first.brdk.Length == 0 || next.brdk.Length == 0)
			return false;
		double scale = first.Scale;
		double cos = first.bree[0, 0] / scale, sin = first.bree[0, 1] / scale;
		double nextScale = next.Scale;
		if (Math.Abs(next.bree[0, 0] / nextScale - cos) > 0.01 || Math.Abs(next.bree[0, 1] / nextScale - sin) > 0.01)
			return false;
		double dx = next.bree.brcv - first.bree.brcv, dy = next.bree.brcw - first.bree.brcw;
		double along = dx * cos + dy * sin;
		double across = -dx * sin + dy * cos;
		double size = Math.Max(first.Size, next.Size);
		if (Math.Abs(across) > first.pzm / 100d * size)
			return false;
		gap = along - first.pzf.Sum() * scale;
		return gap > -0.2 * size;
	}

	// whether a vertical ruling line, a custom column edge or an image lies between two runs
	private bool Parted(LayoutItem first, LayoutItem next, List<LayoutItem> images)
	{
		LayoutBox left = rad(first, false), right = rad(next, false);
		double from = Math.Min(left.bqzg, right.bqzf), to = Math.Max(left.bqzg, right.bqzf);
		double top = Math.Min(left.bqzi, right.bqzi), bottom = Math.Max(left.bqzh, right.bqzh);
		if (CachedLines.Any(edge => edge > from && edge <= to))
			return true;
		if (VerticalLines != null && VerticalLines.Any(line => (line.bqzf + line.bqzg) / 2d > from && (line.bqzf + line.bqzg) / 2d < to && line.bqzi < bottom && line.bqzh > top))
			return true;
		RectangleF between = RectangleF.FromLTRB((float)from, (float)top, (float)to, (float)bottom);
		return images.Any(image => rad(image, false).bqzl.IntersectsWith(between));
	}

	private static LayoutItem Join(LayoutItem first, LayoutItem next, double gap)
	{
		LayoutItem joined = first.Piece(0, Math.Min(first.brdk.Length, first.pzf.Count));
		double scale = first.Scale;
		double spaceWidth = first.brea.brff * first.brea.qip[0, 0] * first.brdy.qdl * first.brdy.qdi / 100d;
		double fontHeight = first.brea.brfk * first.brea.qip[1, 1] * first.brdy.qdl;
		if (!first.brdk.EndsWith(" ") && !next.brdk.StartsWith(" ") && gap / scale > 0.4 * Math.Min(spaceWidth, fontHeight))
		{
			joined.brdk += " ";
			joined.pzf.Add(gap / scale);
			joined.pzg.Add(spaceWidth);
			joined.brdy.qdo++;
		}
		else if (joined.pzf.Count > 0)
		{
			joined.pzf[joined.pzf.Count - 1] += gap / scale;
		}
		double factor = next.Scale / scale;
		int count = Math.Min(next.brdk.Length, next.pzf.Count);
		joined.brdk += next.brdk.Substring(0, count);
		joined.pzf.AddRange(next.pzf.Take(count).Select(width => width * factor));
		joined.pzg.AddRange(next.pzg.Take(count).Select(width => width * factor));
		joined.pzh = joined.pzf.Select(width => 0d).ToList();
		joined.pzi.AddRange(next.pzi);
		joined.brdl = joined.brdk.Length;
		joined.brdy.qdo += next.brdy.qdo;
		joined.Underline |= next.Underline;
		joined.StrikeThrough |= next.StrikeThrough;
		return joined;
	}

	/// <summary>Marks a text run underlined or struck through by a thin horizontal ruling line under its baseline
	/// or across its middle, about as long as the run; such lines are flagged (Tag slot 3) as used.</summary>
	private void qzx(LayoutItem item, bool underline, bool strikeThrough)
	{
		if (item.brdv || item.brdq || CurrentLine == null)
			return;
		LayoutBox box = rad(item, false);
		double size = item.Size;
		double baseline = brgv - (item.bree.brcw - OriginY);
		foreach (LayoutBox line in CurrentLine)
		{
			if (line.bqzk > size * 0.3 || line.bqzj > box.bqzj * 1.5 + size || ImageUtils.oya(line.bqzf, line.bqzg, box.bqzf, box.bqzg) < box.bqzj * 0.5)
				continue;
			double y = (line.bqzi + line.bqzh) / 2d;
			bool under = underline && y >= baseline - size * 0.05 && y <= baseline + size * 0.3;
			bool through = strikeThrough && y >= baseline - size * 0.6 && y <= baseline - size * 0.15;
			item.Underline |= under;
			item.StrikeThrough |= through;
			if ((under || through) && line.Tag is object[] tag)
				tag[3] = true;
		}
	}
}
