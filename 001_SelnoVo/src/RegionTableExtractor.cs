using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Detects table regions and their cells on document pages.
/// </summary>
internal class RegionTableExtractor : TableExtractorBase, IRegionExtractor
{
	private RectangleF[][] lastCellRegions;
	private int minCellGap;
	private int maxCellGap;

	/// <summary>
	/// Layout handled by this extractor.
	/// </summary>
	internal override OutputFormat2 Layout
	{
		get { return OutputFormat2.RegionTable; }
	}

	public int RowTolerance
	{
		get { return rowTolerance; }
		set { rowTolerance = value; }
	}

	public int ColumnTolerance
	{
		get { return columnTolerance; }
		set { columnTolerance = value; }
	}

	public int MinCellGap
	{
		get { return minCellGap; }
		set { minCellGap = value; }
	}

	public int MaxCellGap
	{
		get { return maxCellGap; }
		set { maxCellGap = value; }
	}

	public bool TrimCells
	{
		get { return trimCells; }
		set { trimCells = value; }
	}

	/// <summary>
	/// Bounds of the last detected region.
	/// </summary>
	[ComVisible(false), Browsable(false)]
	public RectangleF LastBounds
	{
		get { return lastBounds; }
	}

	/// <summary>
	/// Cell areas of the last detected region.
	/// </summary>
	[ComVisible(false), Browsable(false)]
	public RectangleF[][] LastCellRegions
	{
		get { return lastCellRegions; }
	}

	private int selectedPage = -1;
	private RectangleF lastBounds = RectangleF.Empty;
	private int rowTolerance = 3;
	private int columnTolerance = 3;
	private bool trimCells = true;

	#region Constructors
	/// <summary>
	/// Constructor. Prepares an object to detect tables on a tabular document.
	/// </summary>
	public RegionTableExtractor()
		: base()
	{
		ColumnDetectionMode = Bytescout.PDFExtractor.ColumnDetectionMode.BorderedTables;
	}
	/// <summary>
	/// Constructor. Prepares an object to detect tables on a password-protected tabular document.
	/// </summary>
	/// <param name="userPassword">
	/// Document-level user password required to process the content.
	/// Use empty string if no user password is necessary.
	/// </param>
	/// <param name="ownerPassword">
	/// Document-level owner password required to override access restrictions.
	/// </param>
	public RegionTableExtractor(string userPassword, string ownerPassword)
		: base(userPassword, ownerPassword)
	{
		ColumnDetectionMode = Bytescout.PDFExtractor.ColumnDetectionMode.BorderedTables;
	}
	#endregion

	public override void Reset()
	{
		base.Reset();
		selectedPage = -1;
		lastBounds = RectangleF.Empty;
		lastCellRegions = null;
	}

	internal override void LoadDocumentFromStream(Stream stream, bool rotate)
	{
		base.LoadDocumentFromStream(stream, rotate);
		RegInfo.SetOffset(0L);
	}

	#region Public Methods
	/// <summary>
	/// Detects the first table region on the specified page.
	/// </summary>
	/// <param name="targetPage">Target zero-based page index.</param>
	/// <returns>True if a region was found, False if not.</returns>
	public bool TryGetRegion(int targetPage)
	{
		return TryGetRegion(targetPage, out lastBounds);
	}

	/// <summary>
	/// Detects the first table region on the specified page.
	/// </summary>
	/// <param name="targetPage">Target zero-based page index.</param>
	/// <param name="result">Bounds of the detected region.</param>
	/// <returns>True if a region was found, False if not.</returns>
	[ComVisible(false)]
	public bool TryGetRegion(int targetPage, out RectangleF result)
	{
		if (RegInfo.IsRestricted && !RegInfo.IsUnlocked)
			throw new ExtractionException(StringDecoder.Lookup("", 58670));

		if (Document == null)
			throw new ExtractionException(StringDecoder.Lookup("", 60538));

		if (Document.PageEntries.Count == 0)
			throw new ExtractionException(StringDecoder.Lookup("", 63478));

		if (!ByteConverter.IsValidIndex(Document.PageEntries, targetPage))
			throw new IndexOutOfRangeException(StringDecoder.Lookup("", 59111));

		ProcessDeferredProfiles();
		result = RectangleF.Empty;
		selectedPage = targetPage;
		LayoutEngine engine = this.Pages[targetPage];
		SetupExtractor(engine);
		if (ApplyExtractionArea(engine, ExtractionAreaInternal))
			engine.rah();
		if (IsExtractionAreaDefined())
			engine.RebuildRequested = true;

		engine.MinItems = RowTolerance;
		engine.ColumnCount = ColumnTolerance;
		engine.GridSpacing = MinCellGap;
		engine.Tolerance = MaxCellGap;
		engine.IsNested = TrimCells;

		if (CustomExtractionColumns != null && CustomExtractionColumns.Length != 0)
		{
			engine.CachedLines.Clear();
			engine.CachedLines.AddRange(CustomExtractionColumns);
		}

		ColumnGroup group = engine.RestartSegments(false);
		this.CustomColumnsValues = engine.ColumnStarts.ToArray();
		if (group == null)
			return false;

		result = group.Bounds;
		lastBounds = group.Bounds;
		lastCellRegions = group.CellRegions;
		return true;
	}

	/// <summary>
	/// Detects the next table region on the last selected page.
	/// </summary>
	/// <returns>True if a region was found, False if not.</returns>
	public bool TryGetSelectedRegion()
	{
		return TryGetSelectedRegion(out lastBounds);
	}

	/// <summary>
	/// Detects the next table region on the last selected page.
	/// </summary>
	/// <param name="result">Bounds of the detected region.</param>
	/// <returns>True if a region was found, False if not.</returns>
	[ComVisible(false)]
	public bool TryGetSelectedRegion(out RectangleF result)
	{
		result = RectangleF.Empty;
		if (Document == null)
			return false;
		if (selectedPage == -1)
			return false;

		ColumnGroup group = this.Pages[selectedPage].NextSegment(false);
		if (group == null)
			return false;

		result = group.Bounds;
		lastBounds = group.Bounds;
		lastCellRegions = group.CellRegions;
		return true;
	}

	public float GetLeft()
	{
		return lastBounds.Left;
	}

	public float GetTop()
	{
		return lastBounds.Top;
	}

	public float GetWidth()
	{
		return lastBounds.Width;
	}

	public float GetHeight()
	{
		return lastBounds.Height;
	}
	#endregion

	internal override JsonObject SerializeForProfile()
	{
		JsonObject settings = base.SerializeForProfile();
		if (RowTolerance != 3)
			settings.Add(StringDecoder.Lookup("", 59284), (OptionValue)RowTolerance);
		if (ColumnTolerance != 3)
			settings.Add(StringDecoder.Lookup("", 62106), (OptionValue)ColumnTolerance);
		if (MinCellGap != 0)
			settings.Add(StringDecoder.Lookup("", 61716), (OptionValue)MinCellGap);
		if (MaxCellGap != 0)
			settings.Add(StringDecoder.Lookup("", 61010), (OptionValue)MaxCellGap);
		if (!TrimCells)
			settings.Add(StringDecoder.Lookup("", 59877), (OptionValue)TrimCells);
		return settings;
	}
}
