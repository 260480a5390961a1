// What the text tools ask of a page besides its layout: its extraction region, its text as the text extractor writes
// it, the search in that text, and the page's box, id and vector paths. The searched text is the page's cells row by
// row (a space between two cells of a row, a line break after each row); a found text is given as regions, one for each
// cell it runs through, with the cell's top and bottom and the left and right edges of the found glyphs, in points from
// the page's top-left corner.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Bytescout.PDFExtractor;

internal partial class LayoutEngine
{
	internal int PageId;
	internal int PageIndex;
	internal AreaUsageMode AnalysisMode;

	// the extractor's settings (TableExtractorBase.SetupExtractor)
	internal OutputFormat2 Format;
	internal TextAlignmentMode ColumnDetectionByTextAlignment;
	internal bool TrimSpaces = true;
	internal List<TextPostProcessor> PostProcessorTranslateRegexAndSpecial = new List<TextPostProcessor>();
	internal bool AutodetectRtlText = true;
	internal bool ExtractAnnotationText = true;
	internal bool ExtractAnnotationLinks = true;
	internal bool ExtractAnnotationFields = true;
	internal bool PreventLineGlobalColunmsSplitting;
	internal bool DetectHyperlinksAndFormsAsColumns;
	internal bool DetectBackgroundGraphics;
	internal bool Unwrap;
	internal bool RemoveHyphenation = true;
	internal bool ConsiderFontNames;
	internal bool ConsiderVerticalBorders = true;
	internal int FallbackEncodingCodePage = 28591;
	internal double MinColumnWidth = double.NaN;
	internal double MinRowHeight = double.NaN;
	// OCR (the OCR tools read these)
	internal bool OCRUseLegacyMode;
	internal bool OCRDetectLines;
	internal List<ImageFilter> OcrPageRotationWorkRegions = new List<ImageFilter>();
	internal System.Collections.ArrayList OCRPageRotationWorkRegionsList;
	internal string OCRWhiteList;
	internal string OCRBlackList;
	internal bool OCRDisableAutoSegmentation;
	internal string OCRFontAutoCorrection;

	// the search settings (TextExtractor.Find): the text extractor sets these on the page before a search
	internal bool CaseSensitive;
	internal RegexOptions RegExpOptions = RegexOptions.Singleline;
	internal PDFWordMatchingMode WordMatchingMode;
	internal string WordMatchingPunctuationMarks = "";
	internal bool FuzzySearch;
	internal int FuzzySearchPermissibleErrors = 1;
	internal ExtractionMode2 SizeTolerance;
	internal bool TextExtractionMode = true;
	internal bool CatchStructure;
	internal bool CorrectIgnoringHiddenRows;

	// the text: row by row (ProcessTable) or column by column; OCR confidence of its text (0 with no OCR)
	internal bool ProcessTable = true;
	internal bool OriginalOrder;
	internal float OCRConfidence;

	internal bool SkipVectorObjects = true;
	internal bool CollectVectorObjects;
	private VectorObjects vectorObjects;

	private string searchText;
	private List<LayoutItem> searchItems;
	private List<int> searchGlyphs;
	private string searchPattern;
	private bool searchRegex;
	private int searchFrom;
	private double firstHitSize;

	// the table extractor asks for a grey page when it compares no colours; the layout keeps no colour mode
	internal void SetGreyscaleFlag()
	{
	}

	/// <summary>The page's rotation in degrees.</summary>
	internal int RotationAngle => (int)brgw;

	/// <summary>The crop box, or the media box with ignoreCropBox, in PDF space.</summary>
	internal RectangleF GetPageBox(bool ignoreCropBox)
	{
		if (!ignoreCropBox)
			return new RectangleF((float)OriginX, (float)OriginY, (float)brgu, (float)brgv);
		var media = Context.GetPdfPage(PageId).MediaBox.Bounds;
		return new RectangleF((float)media.Left, (float)media.Bottom, (float)media.Width, (float)media.Height);
	}

	/// <summary>Limits the page to an area (points from the top-left corner).</summary>
	internal void SetExtractionRegion(double left, double top, double width, double height)
	{
		ContentLeft = left;
		ContentWidth = left + width;
		ContentHeight = brgv - top;
		BottomMargin = brgv - (top + height);
	}

	internal void ResetExtractionRegion()
	{
		ContentLeft = 0d;
		BottomMargin = 0d;
		ContentWidth = brgu;
		ContentHeight = brgv;
	}

	/// <summary>Collects the painted paths in the extraction area, when they are asked for.</summary>
	internal void ParseContent()
	{
		vectorObjects = new VectorObjects(SkipVectorObjects || !CollectVectorObjects ? Enumerable.Empty<LayoutItem>() : qzd(false, true, true, item => item.brdw));
	}

	internal VectorObjects GetVectorObjects()
	{
		if (vectorObjects == null)
			ParseContent();
		return vectorObjects;
	}

	/// <summary>The left and right edges of a glyph of a text item, in points from the page's left edge.</summary>
	internal void GetGlyphEdges(LayoutItem item, int glyph, out double left, out double right)
	{
		double offset = 0d;
		for (int i = 0; i < glyph && i < item.pzf.Count; i++)
			offset += item.pzf[i];
		double width = glyph < item.pzf.Count ? item.pzf[glyph] : 0d;
		item.bree.Apply(offset, 0d, out double x1, out double y1);
		item.bree.Apply(offset + width, 0d, out double x2, out double y2);
		left = Math.Min(x1, x2) - OriginX;
		right = Math.Max(x1, x2) - OriginX;
	}

	/// <summary>The height of an item's baseline, in points from the page's top edge.</summary>
	internal double GetBaseline(LayoutItem item)
	{
		return brgv - (item.bree.brcw - OriginY);
	}

	internal string GetSearchText(int position, int length)
	{
		return searchText.Substring(position, length);
	}

	// the page's cells row by row, and for each character its item and glyph (null and -1 for a separator)
	private void BuildSearchText()
	{
		raf(includeHidden);
		StringBuilder text = new StringBuilder();
		searchItems = new List<LayoutItem>();
		searchGlyphs = new List<int>();
		int index = 0;
		foreach (int count in cellRows)
		{
			for (int column = 0; column < count; column++)
			{
				LayoutItem item = Cells[index++].pwk;
				if (column > 0)
					AddSeparator(text, ' ');
				for (int glyph = 0; glyph < item.brdk.Length; glyph++)
				{
					text.Append(item.brdk[glyph]);
					searchItems.Add(item);
					searchGlyphs.Add(glyph);
				}
			}
			AddSeparator(text, '\n');
		}
		searchText = text.ToString();
	}

	private void AddSeparator(StringBuilder text, char separator)
	{
		text.Append(separator);
		searchItems.Add(null);
		searchGlyphs.Add(-1);
	}

	/// <summary>Searches the page's text for a string (a regular expression with regex) and returns the first
	/// occurrence (the last with backward), or null.</summary>
	internal PDFSearchResult FindString(string text, bool backward, bool regex)
	{
		searchPattern = text;
		searchRegex = regex;
		BuildSearchText();
		searchFrom = backward ? searchText.Length : 0;
		firstHitSize = double.NaN;
		return FindNextStringOccurence(backward);
	}

	/// <summary>The next occurrence after the last one found (the one before it with backward), or null. After
	/// the first, an occurrence is taken only when its size fits SizeTolerance.</summary>
	internal PDFSearchResult FindNextStringOccurence(bool backward)
	{
		if (searchText == null || string.IsNullOrEmpty(searchPattern))
			return null;
		while (NextMatch(backward, out int start, out int length))
		{
			searchFrom = backward ? start : start + length;
			PDFSearchResult result = MakeResult(start, length, out double size);
			if (result == null)
				continue;
			if (double.IsNaN(firstHitSize))
				firstHitSize = size;
			else if (SizeTolerance == ExtractionMode2.None && Math.Abs(size - firstHitSize) > 0.5 || SizeTolerance == ExtractionMode2.LargerSize && size < firstHitSize - 0.5)
				continue;
			return result;
		}
		return null;
	}

	private bool IsWordEdge(int index)
	{
		return index < 0 || index >= searchText.Length || char.IsWhiteSpace(searchText[index]) || WordMatchingPunctuationMarks.IndexOf(searchText[index]) >= 0;
	}

	// whether an occurrence at [start, end) keeps to the word matching mode; IncludeAllWholeWords moves its end to
	// the end of the word
	private bool FitsWords(int start, ref int end)
	{
		if (WordMatchingMode == PDFWordMatchingMode.None)
			return true;
		if (!IsWordEdge(start - 1))
			return false;
		if (WordMatchingMode == PDFWordMatchingMode.IncludeAllWholeWords)
		{
			while (!IsWordEdge(end))
				end++;
			return true;
		}
		return IsWordEdge(end);
	}

	private bool NextMatch(bool backward, out int start, out int length)
	{
		start = length = 0;
		List<KeyValuePair<int, int>> found = new List<KeyValuePair<int, int>>();
		if (FuzzySearch && !searchRegex)
		{
			for (int at = 0; at < searchText.Length; at++)
			{
				if (backward ? at >= searchFrom : at < searchFrom)
					continue;
				int end = FuzzyMatch(at);
				if (end > at)
				{
					found.Add(new KeyValuePair<int, int>(at, end - at));
					if (!backward)
						break;
				}
			}
		}
		else
		{
			Regex regex = new Regex(searchRegex ? searchPattern : Regex.Escape(searchPattern), CaseSensitive ? RegExpOptions & ~RegexOptions.IgnoreCase : RegExpOptions | RegexOptions.IgnoreCase);
			for (Match match = regex.Match(searchText, backward ? 0 : searchFrom); match.Success; match = regex.Match(searchText, match.Index + 1))
			{
				if (backward && match.Index >= searchFrom)
					break;
				int end = match.Index + match.Length;
				if (match.Length == 0 || !FitsWords(match.Index, ref end))
					continue;
				found.Add(new KeyValuePair<int, int>(match.Index, end - match.Index));
				if (!backward)
					break;
			}
		}
		if (found.Count == 0)
			return false;
		KeyValuePair<int, int> hit = backward ? found[found.Count - 1] : found[0];
		start = hit.Key;
		length = hit.Value;
		return true;
	}

	// the end of the closest text at a word's start that differs from the search string by no more than the
	// permissible errors (inserted, left out or changed characters), or -1
	private int FuzzyMatch(int start)
	{
		if (!IsWordEdge(start - 1) || IsWordEdge(start))
			return -1;
		string pattern = CaseSensitive ? searchPattern : searchPattern.ToLowerInvariant();
		int errors = Math.Max(0, FuzzySearchPermissibleErrors);
		int best = -1, bestDistance = errors + 1;
		for (int length = Math.Max(1, pattern.Length - errors); length <= pattern.Length + errors && start + length <= searchText.Length; length++)
		{
			int end = start + length;
			if (WordMatchingMode != PDFWordMatchingMode.None && !IsWordEdge(end))
				continue;
			string candidate = searchText.Substring(start, length);
			if (candidate.IndexOf('\n') >= 0)
				break;
			int distance = EditDistance(pattern, CaseSensitive ? candidate : candidate.ToLowerInvariant());
			if (distance < bestDistance)
			{
				best = end;
				bestDistance = distance;
			}
		}
		return best;
	}

	private static int EditDistance(string a, string b)
	{
		int[] previous = Enumerable.Range(0, b.Length + 1).ToArray();
		for (int i = 1; i <= a.Length; i++)
		{
			int[] current = new int[b.Length + 1];
			current[0] = i;
			for (int j = 1; j <= b.Length; j++)
				current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
			previous = current;
		}
		return previous[b.Length];
	}

	// the result for the characters [start, start + length): a region for each run of characters of one item
	private PDFSearchResult MakeResult(int start, int length, out double size)
	{
		size = 0d;
		PDFSearchResult result = new PDFSearchResult();
		PDFSearchRegion region = null;
		LayoutItem regionItem = null;
		for (int i = start; i < start + length; i++)
		{
			LayoutItem item = searchItems[i];
			if (item == null)
			{
				regionItem = null;
				continue;
			}
			GetGlyphEdges(item, searchGlyphs[i], out double left, out double right);
			if (item != regionItem)
			{
				LayoutBox box = rad(item, false);
				region = new PDFSearchRegion
				{
					page = this, position = i, length = 0, left = left, right = right, top = box.bqzi, bottom = box.bqzh,
					searchLeftMargin = box.bqzf, searchRightMargin = box.bqzg, fontSize = item.Size,
					angle = Math.Atan2(item.bree[0, 1], item.bree[0, 0]) * 180d / Math.PI
				};
				result._regions.Add(region);
				regionItem = item;
				size = Math.Max(size, item.Size);
				if (result._regions.Count == 1)
					result.searchBaseLine = GetBaseline(item);
			}
			region.length = i - region.position + 1;
			region.left = Math.Min(region.left, left);
			region.right = Math.Max(region.right, right);
		}
		if (result._regions.Count == 0)
			return null;
		result.searchLeftMargin = result._regions.Min(r => r.left);
		result.searchRightMargin = result._regions.Max(r => r.right);
		result.searchTopLine = result._regions.Min(r => r.top);
		result.searchBottomLine = result._regions.Max(r => r.bottom);
		return result;
	}

	/// <summary>The page's text as the text extractor writes it: row by row, each cell after the one before it
	/// (with PreserveFormatting, UniformWidth, at about its place on the line), or with ProcessTable off column
	/// by column. The text rules (PostProcessorTranslateRegexAndSpecial) change or leave out a cell's text.</summary>
	internal string GetPageText()
	{
		raf(includeHidden);
		List<List<CellEntry>> rows = new List<List<CellEntry>>();
		int index = 0;
		foreach (int count in cellRows)
		{
			rows.Add(Cells.GetRange(index, count));
			index += count;
		}
		double charWidth = CharWidth();
		StringBuilder text = new StringBuilder();
		if (!ProcessTable)
		{
			// column by column: a cell belongs to the last column start at or left of it
			BuildCellGrid(false);
			List<double> starts = ColumnStarts.Count > 0 ? ColumnStarts : new List<double> { 0d };
			for (int column = 0; column < starts.Count; column++)
			{
				foreach (List<CellEntry> row in rows)
				{
					foreach (CellEntry cell in row)
					{
						int at = starts.FindLastIndex(edge => edge <= cell.pwl.bqzf + 0.5);
						string value = CellText(cell);
						if (Math.Max(at, 0) == column && value != null)
							text.AppendLine(value);
					}
				}
				text.AppendLine();
			}
			return text.ToString();
		}
		foreach (List<CellEntry> row in rows)
		{
			StringBuilder line = new StringBuilder();
			foreach (CellEntry cell in row)
			{
				string value = CellText(cell);
				if (value == null)
					continue;
				if (line.Length > 0)
					line.Append(' ');
				if (UniformWidth && charWidth > 0d)
				{
					int column = (int)Math.Round(cell.pwl.bqzf / charWidth);
					if (line.Length < column)
						line.Append(' ', column - line.Length);
				}
				line.Append(value);
			}
			text.AppendLine(line.ToString().TrimEnd());
		}
		return text.ToString();
	}

	/// <summary>The text of a cell as the text extractor writes it (null for no cell, or a cell the rules leave out).</summary>
	internal string GetCellText(CellEntry cell)
	{
		return cell == null ? null : CellText(cell);
	}

	private string CellText(CellEntry cell)
	{
		string value = cell.pwk.brdk;
		foreach (TextPostProcessor rule in PostProcessorTranslateRegexAndSpecial)
		{
			value = rule.Apply(cell.pwk, value);
			if (value == null)
				return null;
		}
		return TrimSpaces ? value.Trim() : value;
	}

	// the mean width of the page's non-space glyphs, in points
	private double CharWidth()
	{
		double total = 0d;
		int count = 0;
		foreach (CellEntry cell in Cells)
		{
			string text = cell.pwk.brdk;
			for (int i = 0; i < text.Length && i < cell.pwk.pzf.Count; i++)
			{
				if (char.IsWhiteSpace(text[i]))
					continue;
				total += cell.pwk.pzf[i] * cell.pwk.Scale;
				count++;
			}
		}
		return count == 0 ? 0d : total / count;
	}
}
