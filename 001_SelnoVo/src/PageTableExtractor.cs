using System;
using System.IO;

/// <summary>
/// Offers table data extraction features.
/// </summary>
internal class PageTableExtractor : TableExtractorBase, ITableExtractor
{
	/// <summary>
	/// Layout handled by this extractor.
	/// </summary>
	internal override OutputFormat2 Layout
	{
		get { return OutputFormat2.PageTable; }
	}

	private readonly Random rnd = ByteConverter.TextHelper.CreateRandom();

	#region Constructors
	/// <summary>
	/// Constructor. Prepares an object to extract data from tabular document(s).
	/// </summary>
	public PageTableExtractor() : base() { }
	/// <summary>
	/// Constructor. Prepares an object to extract data from tabular
	/// document(s) with password-protected content.
	/// </summary>
	/// <param name="userPassword">
	/// Document-level user password required to process the content.
	/// Use empty string if no user password is necessary.
	/// </param>
	/// <param name="ownerPassword">
	/// Document-level owner password required to override access restrictions.
	/// </param>
	public PageTableExtractor(
		string userPassword, string ownerPassword)
		: base(userPassword, ownerPassword)
	{ }
	#endregion

	internal override void LoadDocumentFromStream(Stream stream, bool rotate)
	{
		base.LoadDocumentFromStream(stream, rotate);
		RegInfo.SetOffset(0L);
	}

	#region Public Methods
	/// <summary>
	/// Extracts the table data of the specified document page.
	/// </summary>
	/// <param name="targetPage">
	/// Specifies source document page index.
	/// </param>
	public void ExtractTable(int targetPage)
	{
		if (RegInfo.IsRestricted && !RegInfo.IsUnlocked)
			throw new ExtractionException(StringDecoder.Lookup("", 59329));

		if (Document == null)
			throw new ExtractionException(StringDecoder.Lookup("", 58897));

		ProcessDeferredProfiles();
		PageData page = (PageData)this.Pages[targetPage];
		SetupExtractor(page);
		ApplyExtractionArea(page, ExtractionAreaInternal);
		if (IsExtractionAreaDefined())
			page.RebuildRequested = true;

		if (CustomExtractionColumns != null && CustomExtractionColumns.Length != 0)
		{
			page.CachedLines.Clear();
			page.CachedLines.AddRange(CustomExtractionColumns);
		}

		page.BuildCellGrid(false);
		this.OcrScale = page.OCRConfidence;
		this.OcrIndex = page.OCRConfidence > 0f ? 1 : 0;
		this.CustomColumnsValues = page.ColumnStarts.ToArray();
	}

	/// <summary>
	/// Returns the count of table rows on the specified page.
	/// </summary>
	public int GetRowCount(int targetPage)
	{
		if (Document == null)
			throw new ExtractionException(StringDecoder.Lookup("", 59486));

		return this.Pages[targetPage].CellRowCount;
	}

	/// <summary>
	/// Returns the count of cells in the specified row.
	/// </summary>
	public int GetCellCount(int targetPage, int row)
	{
		if (Document == null)
			throw new ExtractionException(StringDecoder.Lookup("", 62982));

		return this.Pages[targetPage].GetRowCellCount(row);
	}

	/// <summary>
	/// Returns the text of the specified cell, or an empty string.
	/// </summary>
	public string GetCellText(int targetPage, int row, int cell)
	{
		if (Document == null)
			throw new ExtractionException(StringDecoder.Lookup("", 60371));

		CellEntry entry = this.Pages[targetPage].rdz(row, cell);
		string text = this.Pages[targetPage].GetCellText(entry);
		if (text == null)
			text = "";
		return text;
	}
	#endregion
}
