using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using Bytescout.PDFExtractor;

internal abstract class TableExtractorBase : ExtractorBase, IExtractorSettings, IOcrExtractor
{
	private protected DisposableList<LayoutEngine> _textObjects = null;
	private string _ocrDataPath = null;
	private bool _includeClippedText = false;
	private bool _extractColumnByColumn = false;
	private ColumnDetectionByTextAlignment _columnsAlignment = 0;
	private bool _considerFontNames = false;
	private bool _considerFontSizes = false;
	private bool _considerFontColors = false;
	private bool _considerBackgroundColors = false;
	private double[] _customColumnsValues = null;
	internal List<TableRegion> TableRegions;
	private protected double[] _customExtractionColumns;
	private LineGroupingMode _lineGroupingMode = LineGroupingMode.None;
	private bool _unwrap = false;
	private ColumnDetectionMode _columnDetectionMode = ColumnDetectionMode.ContentGroupsAndBorders;
	private OCRMode _ocrModeProp = OCRMode.Off;
	private bool _ocrDetectPageRotation = false;
	private bool _ocrFlag = false;
	private bool _ocrDetectLines = false;
	private float _ocrScale;
	private int _ocrIndex;
	internal string outputTag;
	private RotationAngle _rotationAngle = RotationAngle.None;
	private bool _replaceMultipleSpaceWithASingleOne = false;
	private bool _normalizeFlag = false;
	private WidgetState _pageScanInfo;
	private bool _normalizeText = false;
	private string _ocrWhiteList;
	private string _ocrBlackList;
	private bool _ocrDisableAutoSegmentation = false;

	internal abstract OutputFormat2 Layout
	{
		get;
	}

	internal override DisposableList<LayoutEngine> Pages
	{
		get
		{
			if (_textObjects == null && Document != null)
			{
				_textObjects = new DisposableList<LayoutEngine>((IEnumerable<LayoutEngine>) PageData.CreatePages(Document));
				_textObjects.OwnsItems = PageDataCaching == ExtractionMode.Normal;
			}
			return _textObjects;
		}
	}

	internal double MinColumnWidth
	{
		get { return _minColumnWidth; }
		set
		{
			this._minColumnWidth = value;
		}
	}

	internal double MinRowHeight
	{
		get { return _minRowHeight; }
		set
		{
			this._minRowHeight = value;
		}
	}

	/// <summary>
	/// Sets X coordinate tolerance to use when constructing table structure of PDF page.
	/// </summary>
	[Description("Sets X coordinate tolerance to use when constructing table structure of PDF page.")]
	[Category("Table Structure")]
	[DefaultValue(20.0)]
	public double XCoordinateToleranceFactor
	{
		get { return _xCoordinateToleranceFactor; }
		set
		{
			this._xCoordinateToleranceFactor = value;
		}
	}

	/// <summary>
	/// Sets Y coordinate tolerance to use when constructing table structure of PDF page.
	/// </summary>
	[Description("Sets Y coordinate tolerance to use when constructing table structure of PDF page.")]
	[Category("Table Structure")]
	[DefaultValue(30.0)]
	public double YCoordinateToleranceFactor
	{
		get { return _yCoordinateToleranceFactor; }
		set
		{
			this._yCoordinateToleranceFactor = value;
		}
	}

	/// <summary>
	/// During the reconstruction of table structure, sets how much of the cell rectangle should intersect (by X coordinate axis) with the previous cell to treat both cells belong to the same column.
	/// </summary>
	[Description("During the reconstruction of table structure, sets how much of the cell rectangle should intersect (by X coordinate axis) with the previous cell to treat both cells belong to the same column.")]
	[Category("Table Structure")]
	[DefaultValue(49)]
	public int TableXMinIntersectionRequiredInPercents
	{
		get { return _tableXMinIntersectionRequiredInPercents; }
		set
		{
			this._tableXMinIntersectionRequiredInPercents = value;
		}
	}

	/// <summary>
	/// During the reconstruction of table structure, sets how much of the cell rectangle should intersect (by Y coordinate axis) with the previous cell to treat both cells belong to the same row.
	/// </summary>
	[Description("During the reconstruction of table structure, sets how much of the cell rectangle should intersect (by Y coordinate axis) with the previous cell to treat both cells belong to the same row.")]
	[Category("Table Structure")]
	[DefaultValue(50)]
	public int TableYMinIntersectionRequiredInPercents
	{
		get { return _tableYMinIntersectionRequiredInPercents; }
		set
		{
			this._tableYMinIntersectionRequiredInPercents = value;
		}
	}

	/// <summary>
	/// Enables RTL (Right-To-Left) text auto detection. Default is 'true'.
	/// </summary>
	[Description("Enables RTL (Right-To-Left) text auto detection. Default is 'true'.")]
	[Category("Text Extraction")]
	[DefaultValue(true)]
	public bool RTLTextAutoDetectionEnabled
	{
		get { return _rtlTextAutoDetectionEnabled; }
		set
		{
			this._rtlTextAutoDetectionEnabled = value;
		}
	}

	/// <summary>
	/// Sets whether to extract invisible text from a PDF document.
	/// </summary>
	[Description("Sets whether to extract invisible text from a PDF document.")]
	[Category("Text Extraction")]
	[DefaultValue(true)]
	public bool ExtractInvisibleText
	{
		get { return _extractInvisibleText; }
		set
		{
			this._extractInvisibleText = value;
		}
	}

	/// <summary>Whether the extractor may ask its user (kept as the tool panels set it).</summary>
	public bool InteractiveMode { get; set; } = true;

	public bool IncludeClippedText
	{
		get { return _includeClippedText; }
		set
		{
			this._includeClippedText = value;
		}
	}

	/// <summary>
	/// Sets whether to extract shadow-like text from a PDF document (when the same text is drawn twice with small offset).
	/// </summary>
	[Description("Sets whether to extract shadow-like text from a PDF document (when the same text is drawn twice with small offset).")]
	[Category("Text Extraction")]
	[DefaultValue(true)]
	public bool ExtractShadowLikeText
	{
		get { return _extractShadowLikeText; }
		set
		{
			this._extractShadowLikeText = value;
		}
	}

	/// <summary>
	/// Sets whether to extract text from annotation objects. Default is 'true'.
	/// </summary>
	[Description("Sets whether to extract text from annotation objects. Default is 'true'.")]
	[Category("Text Extraction")]
	[DefaultValue(true)]
	public bool ExtractAnnotations
	{
		get { return _extractAnnotations; }
		set
		{
			this._extractAnnotations = value;
		}
	}

	/// <summary>
	/// Sets whether to align text in the columns to the header.
	/// </summary>
	[Description("Sets whether to align text in the columns to the header.")]
	[Category("Table Structure")]
	[DefaultValue(true)]
	public bool AutoAlignColumnsToHeader
	{
		get { return _autoAlignColumnsToHeader; }
		set
		{
			this._autoAlignColumnsToHeader = value;
		}
	}

	/// <summary>
	/// Sets whether to preserve the text formatting on the extraction.
	/// </summary>
	[Description("Sets whether to preserve the text formatting on the extraction.")]
	[Category("Text Extraction")]
	[DefaultValue(true)]
	public bool PreserveFormattingOnTextExtraction
	{
		get { return _preserveFormattingOnTextExtraction; }
		set
		{
			this._preserveFormattingOnTextExtraction = value;
		}
	}

	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("DetectLinesInsteadOfParagraphs property is deprecated, use LineGroupingMode property instead.", true)]
	public bool LegacyLineGrouping { get { return LineGroupingMode == LineGroupingMode.None; } set { LineGroupingMode = value ? LineGroupingMode.None : LineGroupingMode.GroupByRows; } }

	/// <summary>
	/// Sets whether to remove trailing and ending spaces from the text of table cells.
	/// </summary>
	[Description("Sets whether to remove trailing and ending spaces from the text of table cells.")]
	[Category("Table Structure")]
	[DefaultValue(true)]
	public virtual bool TrimSpaces
	{
		get { return _trimSpaces; }
		set { this._trimSpaces = value; }
	}

	/// <summary>
	/// Sets whether we should reconstruct table structure or extract text objects as they go in the PDF document stream.
	/// </summary>
	[Description("Sets whether we should reconstruct table structure or extract text objects as they go in the PDF document stream.")]
	[Category("Text Extraction")]
	[DefaultValue(false)]
	public bool ExtractColumnByColumn
	{
		get { return _extractColumnByColumn; }
		set
		{
			this._extractColumnByColumn = value;
		}
	}

	/// <summary>
	/// Space ratio between words. Large spacing is treated as column separator. Using this parameter you can control the column detection.
	/// </summary>
	[Description("Space ratio between words. Large spacing is treated as column separator. Using this parameter you can control the column detection.")]
	[Category("Table Structure")]
	[DefaultValue(1.0f)]
	public virtual float DetectNewColumnBySpacesRatio
	{
		get { return _detectNewColumnBySpacesRatio; }
		set { this._detectNewColumnBySpacesRatio = value; }
	}

	/// <summary>
	/// Suggests the extractor the visual text alignment in table cells. It helps to detect columns when tables don't have vertical separating lines between columns and the columns are formed by text alignment.
	/// </summary>
	[Description("Suggests the extractor the visual text alignment in table cells. It helps to detect columns when tables don't have vertical separating lines between columns and the columns are formed by text alignment.")]
	[Category("Table Structure")]
	[DefaultValue(ColumnDetectionByTextAlignment.Left)]
	public ColumnDetectionByTextAlignment ColumnDetectionByTextAlignment
	{
		get { return _columnsAlignment; }
		set
		{
			this._columnsAlignment = value;
		}
	}

	/// <summary>
	/// Consider font names in document text when detecting table structure. 
	/// </summary>
	[Description("Consider font names in document text when detecting table structure. ")]
	[Category("Table Structure")]
	[DefaultValue(false)]
	public bool ConsiderFontNames
	{
		get { return _considerFontNames; }
		set
		{
			this._considerFontNames = value;
		}
	}

	/// <summary>
	/// Consider font sizes in document text when detecting table structure.
	/// </summary>
	[Description("Consider font sizes in document text when detecting table structure.")]
	[Category("Table Structure")]
	[DefaultValue(false)]
	public bool ConsiderFontSizes
	{
		get { return _considerFontSizes; }
		set
		{
			this._considerFontSizes = value;
		}
	}

	/// <summary>
	/// Consider font colors in document text when detecting table structure.
	/// </summary>
	[Description("Consider font colors in document text when detecting table structure.")]
	[Category("Table Structure")]
	[DefaultValue(false)]
	public bool ConsiderFontColors
	{
		get { return _considerFontColors; }
		set
		{
			this._considerFontColors = value;
		}
	}

	/// <summary>
	/// Consider background colors under text objects when detecting table structure. It can be useful for striped tables, but may degrade extraction quality on scanned documents because of uneven image background.
	/// </summary>
	[Description("Consider background colors under text objects when detecting table structure. It can be useful for striped tables, but may degrade extraction quality on scanned documents because of uneven image background.")]
	[Category("Table Structure")]
	[DefaultValue(false)]
	public bool ConsiderBackgroundColors
	{
		get { return _considerBackgroundColors; }
		set
		{
			this._considerBackgroundColors = value;
		}
	}

	/// <summary>
	/// Consider vertical borders between text objects when detecting table structure and merging objects.
	/// </summary>
	[Description("Consider vertical borders between text objects when detecting table structure and merging objects.")]
	[Category("Table Structure")]
	[DefaultValue(true)]
	public virtual bool ConsiderVerticalBorders
	{
		get { return _considerVerticalBorders; }
		set { this._considerVerticalBorders = value; }
	}

	/// <summary>
	/// Consider horizontal borders between text objects when detecting table structure and merging objects.
	/// </summary>
	[Description("Consider horizontal borders between text objects when detecting table structure and merging objects.")]
	[Category("Table Structure")]
	[DefaultValue(true)]
	public bool ConsiderHorizontalBorders
	{
		get { return _considerHorizontalBorders; }
		set
		{
			this._considerHorizontalBorders = value;
		}
	}

	[Browsable(false)]
	public double[] CustomColumnsValues
	{
		get { return this._customColumnsValues; }
		internal set { this._customColumnsValues = value; }
	}

	/// <summary>
	/// Allows to override automatic columns detection with custom columns coordinates. The first coordinate should be 0 or left edge of the most left text object.
	/// </summary>
	[Description("Allows to override automatic columns detection with custom columns coordinates. The first coordinate should be 0 or left edge of the most left text object.")]
	[Category("Table Structure")]
	[TypeConverter(typeof(CollectionConverter))]
	[DefaultValue(null)]
	public double[] CustomExtractionColumns
	{
		get { return this._customExtractionColumns; }
		set { this._customExtractionColumns = value; }
	}

	/// <summary>
	/// Sets how lines are grouped into paragraphs. 
	/// </summary>
	[Description("Sets how lines are grouped into paragraphs. ")]
	[Category("Table Structure")]
	[DefaultValue(LineGroupingMode.None)]
	public LineGroupingMode LineGroupingMode
	{
		get { return this._lineGroupingMode; }
		set
		{
			this._lineGroupingMode = value;
		}
	}

	/// <summary>
	/// Sets whether to unwrap the contents of a multiline table cell into a single line.
	/// </summary>
	[Description("Sets whether to unwrap the contents of a multiline table cell into a single line.")]
	[Category("Table Structure")]
	[DefaultValue(false)]
	public bool Unwrap
	{
		get { return this._unwrap; }
		set { this._unwrap = value; }
	}

	/// <summary>
	/// Sets whether to automatically remove hyphenations in end of lines (works when 'Unwrap' is enabled).
	/// </summary>
	[Description("Sets whether to automatically remove hyphenations in end of lines (works when 'Unwrap' is enabled).")]
	[Category("Table Structure")]
	[DefaultValue(true)]
	public bool RemoveHyphenation
	{
		get { return this._removeHyphenation; }
		set { this._removeHyphenation = value; }
	}

	/// <summary>
	/// Sets how columns are detected.
	/// </summary>
	[Description("Sets how columns are detected.")]
	[Category("Table Structure")]
	[DefaultValue(ColumnDetectionMode.ContentGroupsAndBorders)]
	public ColumnDetectionMode ColumnDetectionMode
	{
		get { return this._columnDetectionMode; }
		set { this._columnDetectionMode = value; }
	}

	/// <summary>
	/// Enables use of the OCR (Optical Character Recognition) which allows you to recognize text from images embedded in PDF pages.
	/// </summary>
	[Description("Enables use of the OCR (Optical Character Recognition) which allows you to recognize text from images embedded in PDF pages.")]
	[Category("Optical Character Recognition")]
	[DefaultValue(OCRMode.Off)]
	public OCRMode OCRMode
	{
		get { return this._ocrModeProp; }
		set { this._ocrModeProp = value; }
	}

	/// <summary>
	/// Sets caching of OCR results.
	/// </summary>
	[Description("Sets caching of OCR results.")]
	[Category("Optical Character Recognition")]
	[DefaultValue(OCRCacheMode.WholePage)]
	public OCRCacheMode OCRCacheMode
	{
		get { return this._ocrCacheMode; }
		set { this._ocrCacheMode = value; }
	}

	[Browsable(false)]
	public string TessdataPath
	{
		get { return this._ocrDataPath; }
		set
		{
			if (value == null)
			{
				_ocrDataPath = GetInternalOcrDataPath();
			}
			else
			{
				_ocrDataPath = value.TrimEnd('\\', '/');
			}
		}
	}

	private string GetInternalOcrDataPath()
	{
		string assemblyLocation = Assembly.GetExecutingAssembly().Location;
		return !string.IsNullOrEmpty(assemblyLocation) ? Path.Combine(Path.GetDirectoryName(assemblyLocation), "tessdata") : ("tessdata");
	}

	/// <summary>
	/// Language of OCR (Optical Character Recognition). You can combine languages using '+' symbol. This allows to process mixed-language documents.
	/// </summary>
	[Description("Language of OCR (Optical Character Recognition). You can combine languages using '+' symbol. This allows to process mixed-language documents.")]
	[Category("Optical Character Recognition")]
	[DefaultValue("eng")]
	public string OCRLanguage
	{
		get { return this._ocrLanguage; }
		set { this._ocrLanguage = string.IsNullOrEmpty(value) ? "eng" : value; }
	}

	/// <summary>
	/// Resolution of OCR (Optical Character Recognition).
	/// </summary>
	[Description("Resolution of OCR (Optical Character Recognition).")]
	[Category("Optical Character Recognition")]
	[DefaultValue(300.0f)]
	public float OCRResolution
	{
		get { return this._ocrResolution; }
		set { this._ocrResolution = value; }
	}

	/// <summary>
	/// Sets the minimal total length of normal text objects on the current page to decide whether to perform OCR or not.
	/// </summary>
	[Description("Sets the minimal total length of normal text objects on the current page to decide whether to perform OCR or not.")]
	[Category("Optical Character Recognition")]
	[DefaultValue(8)]
	public int OCRAutoModeMinExistingTextLength
	{
		get { return this._ocrAutoModeMinExistingTextLength; }
		set { this._ocrAutoModeMinExistingTextLength = value; }
	}

	/// <summary>
	/// A set of image processing filters to apply to the document page before OCR. Combination of different filers may improve the recognition of low-quality scanned documents.
	/// </summary>
	[Description("A set of image processing filters to apply to the document page before OCR. Combination of different filers may improve the recognition of low-quality scanned documents.")]
	[Category("Optical Character Recognition")]
	public ImagePreprocessingFiltersCollection OCRImagePreprocessingFilters
	{
		get { return this._ocrImagePreprocessingFilters; }
		set
		{
			this._ocrImagePreprocessingFilters.Clear();
			if (value != null)
			{
				this._ocrImagePreprocessingFilters.AddRange(value);
			}
		}
	}

	/// <summary>
	/// Sets whether to detect scanned page rotation. Slightly slows down the processing.
	/// </summary>
	[Description("Sets whether to detect scanned page rotation. Slightly slows down the processing.")]
	[Category("Optical Character Recognition")]
	[DefaultValue(false)]
	public bool OCRDetectPageRotation
	{
		get { return this._ocrDetectPageRotation; }
		set { this._ocrDetectPageRotation = value; }
	}

	[Browsable(false)]
	public bool OcrFlag
	{
		get { return this._ocrFlag; }
		set { this._ocrFlag = value; }
	}

	/// <summary>
	/// Sets whether to detect horizontal and vertical lines during OCR. They help to detect the table structure in scanned documents. Line detection is disabled by default, as it has little impact on performance and may produce false positives on scanned documents with uneven background color
	/// </summary>
	[Description("Sets whether to detect horizontal and vertical lines during OCR. They help to detect the table structure in scanned documents. Line detection is disabled by default, as it has little impact on performance and may produce false positives on scanned documents with uneven background color")]
	[Category("Optical Character Recognition")]
	[DefaultValue(false)]
	public bool OCRDetectLines
	{
		get { return this._ocrDetectLines; }
		set { this._ocrDetectLines = value; }
	}

	[Browsable(false)]
	public float OcrScale {
		get { return this._ocrScale; }
		private protected set { this._ocrScale = value; }
	}

	[Browsable(false)]
	public int OcrIndex
	{
		get { return this._ocrIndex; }
		private protected set { this._ocrIndex = value; }
	}

	[Browsable(false)]
	public RuleCollection OcrRegionCollection { get { return this._ocrRegionCollection; } set { _ocrRegionCollection = value; } }

	/// <summary>
	/// Sets the default text encoding. Default encoding is 'iso-8859-1'. You can find the full list of code pages at https://msdn.microsoft.com/en-us/library/system.text.encodinginfo.getencoding(v=vs.110).aspx
	/// </summary>
	[Description("Sets the default text encoding. Default encoding is 'iso-8859-1'. You can find the full list of code pages at https://msdn.microsoft.com/en-us/library/system.text.encodinginfo.getencoding(v=vs.110).aspx")]
	[Category("Text Extraction")]
	[DefaultValue(28591)] // 28591 is iso-8859-1 encoding code page number
	public int TextEncodingCodePage
	{
		get { return this._textEncodingCodePage; }
		set { this._textEncodingCodePage = value; }
	}

	/// <summary>
	/// Sets whether to rotate document pages to specified angle before the extraction.
	/// </summary>
	[Description("Sets whether to rotate document pages to specified angle before the extraction.")]
	[DefaultValue(RotationAngle.None)]
	public RotationAngle RotationAngle
	{
		get { return this._rotationAngle; }
		set { this._rotationAngle = value; }
	}

	/// <summary>
	/// Replaces multiple spaces in text objects with a single space. Multiple spaces affect column detection, so removing them may improve the result.
	/// </summary>
	[Description("Replaces multiple spaces in text objects with a single space. Multiple spaces affect column detection, so removing them may improve the result.")]
	[Category("Table Structure")]
	[DefaultValue(false)]
	public bool ShrinkMultipleSpaces
	{
		get { return this._replaceMultipleSpaceWithASingleOne; }
		set { this._replaceMultipleSpaceWithASingleOne = value; }
	}

	[Browsable(false)]
	public bool NormalizeFlag { get { return _normalizeFlag; } set { _normalizeFlag = value; } }

	[Browsable(false)]
	public WidgetState PageScanInfo
	{
		get
		{
			return this._pageScanInfo;
		}
		internal set
		{
			this._pageScanInfo = value;
		}
	}

	[Browsable(false)]
	public float ScaleFactor
	{
		get { return this._scaleFactor; }
		set { this._scaleFactor = value; }
	}

	[Browsable(false)]
	public float OCROverallConfidence { get; private protected set; }

	[Browsable(false)]
	public int OCRPageCount { get; private protected set; }

	[Browsable(false)]
	public bool EnableTextAnalysis { get; set; }

	/// <summary>
	/// Set whether the extracted text should be normalized. Some applications are unable to correctly render Unicode spaces and hyphens. The normalization replaces them with normal ' ' and '-' characters.
	/// </summary>
	[Description("Set whether the extracted text should be normalized. Some applications are unable to correctly render Unicode spaces and hyphens. The normalization replaces them with normal ' ' and '-' characters.")]
	[Category("Text Extraction")]
	[DefaultValue(false)]
	public bool NormalizeText
	{
		get { return this._normalizeText; }
		set { this._normalizeText = value; }
	}

	/// <summary>
	/// A set of characters allowed to be recognized from scanned document. Only characters from this list will appear in the result text.
	/// </summary>
	[Description("A set of characters allowed to be recognized from scanned document. Only characters from this list will appear in the result text.")]
	[Category("Optical Character Recognition")]
	public string OCRWhiteList
	{
		get { return this._ocrWhiteList; }
		set { this._ocrWhiteList = value; }
	}

	/// <summary>
	/// A set of characters not allowed to be recognized from scanned document. The resulting text will only contain characters that are not in this list.
	/// </summary>
	[Description("A set of characters not allowed to be recognized from scanned document. The resulting text will only contain characters that are not in this list.")]
	[Category("Optical Character Recognition")]
	public string OCRBlackList
	{
		get { return this._ocrBlackList; }
		set { this._ocrBlackList = value; }
	}

	/// <summary>
	/// Sets whether to disable the automatic segmentation. All pages will be treated as containing sparse text (as a typical document such as an invoice).
	/// </summary>
	[Description("Sets whether to disable the automatic segmentation. All pages will be treated as containing sparse text (as a typical document such as an invoice).")]
	[Category("Optical Character Recognition")]
	[DefaultValue(false)]
	public bool OCRDisableAutoSegmentation
	{
		get { return this._ocrDisableAutoSegmentation; }
		set { this._ocrDisableAutoSegmentation = value; }
	}

	private readonly List<TextPostProcessor> _replacements = new List<TextPostProcessor>();
	private double _minColumnWidth = Double.NaN;
	private double _minRowHeight = Double.NaN;
	private double _xCoordinateToleranceFactor = 20.0;
	private double _yCoordinateToleranceFactor = 30.0;
	private int _tableXMinIntersectionRequiredInPercents = 49;
	private int _tableYMinIntersectionRequiredInPercents = 50;
	private bool _rtlTextAutoDetectionEnabled = true;
	private bool _extractInvisibleText = true;
	private bool _extractShadowLikeText = true;
	private bool _extractAnnotations = true;
	private bool _autoAlignColumnsToHeader = true;
	private bool _preserveFormattingOnTextExtraction = true;
	private protected bool _trimSpaces = true;
	private protected float _detectNewColumnBySpacesRatio = 1;
	private protected bool _considerVerticalBorders = true;
	private protected bool _considerHorizontalBorders = true;
	private bool _removeHyphenation = true;
	private OCRCacheMode _ocrCacheMode = OCRCacheMode.WholePage;
	private string _ocrLanguage = "eng";
	private float _ocrResolution = 300;
	private int _ocrAutoModeMinExistingTextLength = 8;
	private readonly ImagePreprocessingFiltersCollection _ocrImagePreprocessingFilters = new ImagePreprocessingFiltersCollection();
	private RuleCollection _ocrRegionCollection = new RuleCollection();
	private int _textEncodingCodePage = 28591; // 28591 is iso-8859-1 encoding code page number
	private float _scaleFactor = 0.5f;

	protected TableExtractorBase()
	{
		ConstructorBody();
	}

	protected TableExtractorBase(string licenseName, string licenseKey) : base(licenseName, licenseKey)
	{
		_replacements = new List<TextPostProcessor>();
		_minColumnWidth = double.NaN;
		_minRowHeight = double.NaN;
		_xCoordinateToleranceFactor = 20.0;
		_yCoordinateToleranceFactor = 30.0;
		_tableXMinIntersectionRequiredInPercents = 49;
		_tableYMinIntersectionRequiredInPercents = 50;
		_rtlTextAutoDetectionEnabled = true;
		_extractInvisibleText = true;
		_extractShadowLikeText = true;
		_extractAnnotations = true;
		_autoAlignColumnsToHeader = true;
		_preserveFormattingOnTextExtraction = true;
		_trimSpaces = true;
		_detectNewColumnBySpacesRatio = 1f;
		_considerVerticalBorders = true;
		_considerHorizontalBorders = true;
		_removeHyphenation = true;
		_ocrCacheMode = OCRCacheMode.WholePage;
		_ocrLanguage = "eng";
		_ocrResolution = 300;
		_ocrAutoModeMinExistingTextLength = 8;
		_ocrImagePreprocessingFilters = new ImagePreprocessingFiltersCollection();
		_ocrRegionCollection = new RuleCollection();
		_textEncodingCodePage = 28591;
		_scaleFactor = 0.5f;
		ConstructorBody();
	}

	private void ConstructorBody()
	{
		this._ocrDataPath = GetInternalOcrDataPath();
	}

	public override void Reset()
	{
		ResetExtractionState();
		base.Reset();
	}

	internal override void LoadDocumentFromStream(System.IO.Stream Data, bool PathIsStream)
	{
		if (RotationAngle != RotationAngle.None)
		{
			MemoryStream rotatedDocumentStream = new MemoryStream();
			using (PdfDocument3 document = new PdfDocument3())
			{
				document.LegacyReadFromStream(Data, this.Password);
				foreach (PdfPage page in document.Pages)
				{
					int initialAngle = page.Rotation == PageRotation.Rotate90 ? 90 : page.Rotation == PageRotation.Rotate180 ? 180 : page.Rotation == PageRotation.Rotate270 ? 270 : 0;
					int targetAngle = 0;
					switch (RotationAngle)
					{
						case RotationAngle.Deg90:
							targetAngle = 90;
							break;
						case RotationAngle.Deg180:
							targetAngle = 180;
							break;
						case RotationAngle.Deg270:
							targetAngle = 270;
							break;
						default:
							break;
					}
					if (initialAngle != 0)
					{
						targetAngle += initialAngle;
						targetAngle %= 360;
					}
					page.Rotation = GetTargetPageRotation(targetAngle);
				}
				document.LegacyWriteToStream(rotatedDocumentStream);
			}
			rotatedDocumentStream.Position = 0;
			Data = rotatedDocumentStream;
		}
		base.LoadDocumentFromStream(Data, PathIsStream);
	}

	private static PageRotation GetTargetPageRotation(int targetAngle)
	{
		switch (targetAngle)
		{
			case 270:
				return PageRotation.Rotate270;
			case 180:
				return PageRotation.Rotate180;
			case 90:
				return PageRotation.Rotate90;
			default:
				return PageRotation.Rotate0;
		}
	}

	protected void ResetExtractionState()
	{
		if (_textObjects != null)
		{
			_textObjects.DisposeAll();
			_textObjects = null;
		}
		this.CustomColumnsValues = null;
		this.CustomExtractionColumns = null;
		this.PageScanInfo = null;
		this.TableRegions = null;
	}

	public void ReleaseTextObject(int PageIndex)
	{
		if (Document == null || _textObjects == null)
			throw new ExtractionException("Data not loaded");

		if (PageIndex < 0 || PageIndex > _textObjects.Count - 1)
			throw new ExtractionException("PageIndex is past the end of PageDatas");

		if (_textObjects[PageIndex] == null)
			throw new ExtractionException("No PageData at PageIndex");

		if (_textObjects[PageIndex] != null)
		{
			_textObjects[PageIndex].Dispose();
			_textObjects[PageIndex] = null;
		}
	}

	internal override void SetupExtractor(LayoutEngine parameters)
	{
		LayoutEngine data = parameters;
		data.Format = Layout;
		data.spacingBefore = XCoordinateToleranceFactor;
		data.spacingAfter = YCoordinateToleranceFactor;
		data.MaxDistance = TableXMinIntersectionRequiredInPercents;
		data.indentLevel = TableYMinIntersectionRequiredInPercents;
		data.AutodetectRtlText = RTLTextAutoDetectionEnabled;
		data.Output = (LayoutMode2)LineGroupingMode;
		data.CurrentState = (DetectionMode)ColumnDetectionMode;
		data.RTLDetectionFractionSize = DetectNewColumnBySpacesRatio;
		data.UniformWidth = PreserveFormattingOnTextExtraction;
		data.mergeOverlaps = !ExtractInvisibleText;
		data.removeEmptyRuns = IncludeClippedText;
		data.SkipGhostScriptInvisibleText = ExtractShadowLikeText;
		data.ExtractAnnotationText = ExtractAnnotations;
		data.ExtractAnnotationLinks = ExtractAnnotations;
		data.ExtractAnnotationFields = ExtractAnnotations;
		data.BalanceColumns = AutoAlignColumnsToHeader;
		data.TrimSpaces = TrimSpaces;
		data.PreventLineGlobalColunmsSplitting = false;
		data.DetectHyperlinksAndFormsAsColumns = false;
		data.DetectBackgroundGraphics = false;
		data.Unwrap = Unwrap;
		data.RemoveHyphenation = RemoveHyphenation;
		data.ConsiderFontNames = ConsiderFontNames;
		data.CompareBorders = ConsiderFontSizes;
		data.CompareShading = ConsiderFontColors;
		data.CompareColors = ConsiderBackgroundColors;
		data.ConsiderVerticalBorders = ConsiderVerticalBorders;
		data.UseHorizontalBreaks = ConsiderHorizontalBorders;
		data.FallbackEncodingCodePage = TextEncodingCodePage;
		data.AnalysisMode = (AreaUsageMode)ExtractionAreaUsageMode;
		data.CurrentState = (DetectionMode)ColumnDetectionMode;
		data.ColumnDetectionByTextAlignment = (TextAlignmentMode)ColumnDetectionByTextAlignment;
		data.SetGreyscaleFlag();
		data.PostProcessorTranslateRegexAndSpecial.Clear();
		data.PostProcessorTranslateRegexAndSpecial.AddRange(_replacements);
		if (ShrinkMultipleSpaces)
			data.PostProcessorTranslateRegexAndSpecial.Add(new RegexReplacer(@"(?<=[ ])[ ]+", false, true));
		data.Kind = (ImageMode)(OCRMode == OCRMode.AutoRepairFonts ? OCRMode.Auto : OCRMode);
		data.fontFamily = TessdataPath;
		data.fontStyle = OCRLanguage;
		data.scaleFactor = OCRResolution;
		data.OCRAutoModeMinExistingTextLength = OCRAutoModeMinExistingTextLength;
		data.alignment = (Alignment)OCRCacheMode;
		data.keepWithNext = OCRDetectPageRotation;
		data.OCRUseLegacyMode = OcrFlag;
		data.OCRDetectLines = OCRDetectLines;
		data.OcrPageRotationWorkRegions.Clear();
		data.OcrPageRotationWorkRegions.AddRange(OCRImagePreprocessingFilters.GetCollection());
		if (OcrRegionCollection.Count > 0)
		{
			ArrayList tempArrayList = new ArrayList();
			foreach (ReplaceRule rule in OcrRegionCollection)
			{
				tempArrayList.Add(new ReplacementRule(rule.SearchString, rule.ReplacementString, rule.IsRegex, rule.Options));
			}
			data.OCRPageRotationWorkRegionsList = tempArrayList;
		}
		data.OCRWhiteList = OCRWhiteList;
		data.OCRBlackList = OCRBlackList;
		data.OCRDisableAutoSegmentation = OCRDisableAutoSegmentation;
		data.OCRFontAutoCorrection = outputTag;
		data.MinColumnWidth = MinColumnWidth;
		data.MinRowHeight = MinRowHeight;
		ValidateOcrSettings();
	}

	private void ValidateOcrSettings()
	{
		if (OCRMode == OCRMode.Off)
			return;

		if (!(this is ExtractorEngine) && RegInfo.IsRestricted && !RegInfo.OcrLicensed)
			throw new ExtractionException(StringDecoder.Lookup("", 61189));

		if (string.IsNullOrEmpty(TessdataPath) || !Directory.Exists(TessdataPath))
			throw new ExtractionException(StringDecoder.Lookup("", 60320) + TessdataPath + StringDecoder.Lookup("", 60401));

		if (string.IsNullOrEmpty(OCRLanguage))
			throw new ExtractionException(StringDecoder.Lookup("", 58221));

		string[] languages = OCRLanguage.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
		foreach (string language in languages)
		{
			if (!File.Exists(Path.Combine(TessdataPath, language + StringDecoder.Lookup("", 60545))))
				throw new ExtractionException(StringDecoder.Lookup("", 57526) + TessdataPath + StringDecoder.Lookup("", 59056) + language + StringDecoder.Lookup("", 62457));
		}
	}

	public bool GetTextObjectFlag(int PageIndex)
	{
		if (Document == null)
			throw new ExtractionException("Data not loaded");
		if (!ByteConverter.BelongsTo(Document.PageCount, PageIndex))
			throw new System.IndexOutOfRangeException("PageIndex");

		SetupExtractor(Pages[PageIndex]);
		return Pages[PageIndex].HasLines;
	}

	public void AddRule(string searchString, bool caseSensitive, bool isRegex)
	{
		if (string.IsNullOrEmpty(searchString))
			throw new ArgumentException(StringDecoder.Lookup("", 60595), StringDecoder.Lookup("", 60851));
		_replacements.Add(new RegexReplacer(searchString, caseSensitive, isRegex));
	}

	public void AddRule(string searchString, string replacementString, bool caseSensitive, bool isRegex)
	{
		if (string.IsNullOrEmpty(searchString))
			throw new ArgumentException(StringDecoder.Lookup("", 62621), StringDecoder.Lookup("", 63245));
		_replacements.Add(new RegexReplacer(searchString, replacementString, caseSensitive, isRegex));
	}

	public void AddRule(string text, int fontSize, bool exactMatch)
	{
		_replacements.Add(new StyledTextFilter(fontSize, Color.Empty, text, exactMatch ? MatchMode.Exact : MatchMode.Partial));
	}

	public void AddRule(string text, int fontSize, int red, int green, int blue, bool exactMatch)
	{
		_replacements.Add(new StyledTextFilter(fontSize, Color.FromArgb(red, green, blue), text, exactMatch ? MatchMode.Exact : MatchMode.Partial));
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public void AddRule(string text, int fontSize, Color color, bool exactMatch)
	{
		_replacements.Add(new StyledTextFilter(fontSize, color, text, exactMatch ? MatchMode.Exact : MatchMode.Partial));
	}

	public void ClearRules()
	{
		_replacements.Clear();
	}

	public void SetCustomColumns(object[] values)
	{
		List<double> columns = new List<double>();
		for (int i = 0; i < values.Length; i++)
		{
			columns.Add(Convert.ToDouble(values[i]));
		}
		CustomExtractionColumns = columns.ToArray();
	}

	protected void AnalyzeTextQuality(string text)
	{
		PageScanInfo = new WidgetState();
		PageScanInfo.State = text.Length < 1000 ? DocumentKind.Short : DocumentKind.Long;
		try
		{
			float score = TextMetrics.GetScore(text);
			if (score > ScaleFactor && score < TextMetrics.UpperThreshold
				&& text.IndexOf(StringDecoder.Lookup("", 59006), StringComparison.OrdinalIgnoreCase) == -1
				&& text.IndexOf(StringDecoder.Lookup("", 57523), StringComparison.OrdinalIgnoreCase) == -1
				&& text.IndexOf(StringDecoder.Lookup("", 63606), StringComparison.OrdinalIgnoreCase) == -1)
			{
				score -= 0.3f;
			}
			PageScanInfo.IsVisible = score <= ScaleFactor;
			PageScanInfo.IsEnabled = score >= TextMetrics.UpperThreshold;
		}
		catch (Exception)
		{
			PageScanInfo.State = DocumentKind.Short;
		}
	}

	public System.Drawing.Bitmap RenderWatermarkedPage(int PageIndex)
	{
		PageData page = (PageData) Pages[PageIndex];
		SetupExtractor(page);
		ApplyExtractionArea(page, ExtractionAreaInternal);
		OcrService.OcrRequest request = new OcrService.OcrRequest()
		{
			Source = page,
			Renderer = Document,
			Dpi = OCRResolution,
			Mode = page.Kind,
			Left = page.ContentLeft,
			Top = page.BottomMargin,
			Right = page.ContentWidth,
			Bottom = page.ContentHeight
		};
		request.Filters.AddRange(OCRImagePreprocessingFilters.GetCollection());
		double scale;
		uint[][] lines;
		Bitmap bitmap = OcrService.PreprocessPage(request, out scale, false, out lines);
		if (!RegInfo.IsRegistered)
		{
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				string watermarkText = StringDecoder.Lookup("", 60621);
				StringFormat format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
				using (Font font = new Font(StringDecoder.Lookup("", 62752), 0.25f * OCRResolution, FontStyle.Bold, GraphicsUnit.Point))
				using (Brush brush = new SolidBrush(Color.FromArgb(64, Color.Red)))
				{
					PointF center = new PointF(bitmap.Width / 2f, bitmap.Height / 2f);
					graphics.TranslateTransform(center.X, center.Y);
					graphics.RotateTransform(-45f);
					graphics.DrawString(watermarkText, font, brush, 0f, 0f, format);
					graphics.ResetTransform();
				}
			}
		}
		return bitmap;
	}

	public void SavePageImage(int PageIndex, string FileName)
	{
		using (System.Drawing.Bitmap bmp = RenderWatermarkedPage(PageIndex))
			bmp.Save(FileName, System.Drawing.Imaging.ImageFormat.Png);
	}

	internal override JsonObject SerializeForProfile()
	{
		JsonObject result = base.SerializeForProfile();
		if (!(this.XCoordinateToleranceFactor == 20.0))
			result.Add("XCoordinateToleranceFactor", (OptionValue) this.XCoordinateToleranceFactor);
		if (!(this.YCoordinateToleranceFactor == 30.0))
			result.Add("YCoordinateToleranceFactor", (OptionValue) this.YCoordinateToleranceFactor);
		if (!(this.TableXMinIntersectionRequiredInPercents == 49))
			result.Add("TableXMinIntersectionRequiredInPercents", (OptionValue) this.TableXMinIntersectionRequiredInPercents);
		if (!(this.TableYMinIntersectionRequiredInPercents == 50))
			result.Add("TableYMinIntersectionRequiredInPercents", (OptionValue) this.TableYMinIntersectionRequiredInPercents);
		if (!this.RTLTextAutoDetectionEnabled)
			result.Add("RTLTextAutoDetectionEnabled", (OptionValue) this.RTLTextAutoDetectionEnabled);
		if (!this.ExtractInvisibleText)
			result.Add("ExtractInvisibleText", (OptionValue) this.ExtractInvisibleText);
		if (this.IncludeClippedText)
			result.Add("ExtractGhostScriptInvisibleText", (OptionValue) this.IncludeClippedText);
		if (!this.ExtractShadowLikeText)
			result.Add("ExtractShadowLikeText", (OptionValue) this.ExtractShadowLikeText);
		if (!this.ExtractAnnotations)
			result.Add("ExtractAnnotations", (OptionValue) this.ExtractAnnotations);
		if (!this.AutoAlignColumnsToHeader)
			result.Add("AutoAlignColumnsToHeader", (OptionValue) this.AutoAlignColumnsToHeader);
		if (!this.PreserveFormattingOnTextExtraction)
			result.Add("PreserveFormattingOnTextExtraction", (OptionValue) this.PreserveFormattingOnTextExtraction);
		if ((this is ExtractorEngine && this.TrimSpaces) || (!(this is ExtractorEngine) && !this.TrimSpaces))
			result.Add("TrimSpaces", (OptionValue) this.TrimSpaces);
		if (this.NormalizeText)
			result.Add("NormalizeText", (OptionValue) this.NormalizeText);
		if (this.ExtractColumnByColumn)
			result.Add("ExtractColumnByColumn", (OptionValue) this.ExtractColumnByColumn);
		if ((this is ExtractorEngine && this.DetectNewColumnBySpacesRatio != 1.2f) || (!(this is ExtractorEngine) && this.DetectNewColumnBySpacesRatio != 1.0f))
			result.Add("DetectNewColumnBySpacesRatio", (OptionValue) this.DetectNewColumnBySpacesRatio);
		if (this.ColumnDetectionByTextAlignment != ColumnDetectionByTextAlignment.Left)
			result.Add("ColumnDetectionByTextAlignment", (OptionValue) this.ColumnDetectionByTextAlignment.ToString());
		if (this.ConsiderFontNames)
			result.Add("ConsiderFontNames", (OptionValue) this.ConsiderFontNames);
		if (this.ConsiderFontColors)
			result.Add("ConsiderFontColors", (OptionValue) this.ConsiderFontColors);
		if (this.ConsiderBackgroundColors)
			result.Add("ConsiderBackgroundColors", (OptionValue) this.ConsiderBackgroundColors);
		if (this.ConsiderFontSizes)
			result.Add("ConsiderFontSizes", (OptionValue) this.ConsiderFontSizes);
		if ((this is ExtractorEngine && this.ConsiderVerticalBorders) || (!(this is ExtractorEngine) && !this.ConsiderVerticalBorders))
			result.Add("ConsiderVerticalBorders", (OptionValue) this.ConsiderVerticalBorders);
		if (!this.ConsiderHorizontalBorders)
			result.Add("ConsiderHorizontalBorders", (OptionValue) this.ConsiderHorizontalBorders);
		if (this.CustomExtractionColumns != null)
			result.Add("CustomExtractionColumns", new JsonArray((object) this.CustomExtractionColumns));
		if (this.LineGroupingMode != LineGroupingMode.None)
			result.Add("LineGroupingMode", (OptionValue) this.LineGroupingMode.ToString());
		if (this.Unwrap)
			result.Add("Unwrap", (OptionValue) this.Unwrap);
		if (!this.RemoveHyphenation)
			result.Add("RemoveHyphenation", (OptionValue) this.RemoveHyphenation);
		if (this.ColumnDetectionMode != ColumnDetectionMode.ContentGroupsAndBorders)
			result.Add("ColumnDetectionMode", (OptionValue) this.ColumnDetectionMode.ToString());
		if (this.OCRMode != OCRMode.Off)
			result.Add("OCRMode", (OptionValue) this.OCRMode.ToString());
		if (this.OCRCacheMode != OCRCacheMode.WholePage)
			result.Add("OCRCacheMode", (OptionValue) this.OCRCacheMode.ToString());
		if (this.OCRLanguage != "eng")
			result.Add("OCRLanguage", (OptionValue) this.OCRLanguage);
		if (this.OCRResolution != 300.00f)
			result.Add("OCRResolution", (OptionValue) this.OCRResolution);
		if (this.OCRAutoModeMinExistingTextLength != 8)
			result.Add("OCRAutoModeMinExistingTextLength", (OptionValue) this.OCRAutoModeMinExistingTextLength);
		OCRImagePreprocessingFilters.SerializeForProfile(ref result, false);
		if (this.OCRDetectPageRotation)
			result.Add("OCRDetectPageRotation", (OptionValue) this.OCRDetectPageRotation);
		if (this.OCRDetectLines)
			result.Add("OCRDetectLines", (OptionValue) this.OCRDetectLines);
		this.OcrRegionCollection.SerializeRules(ref result);
		if (this.TextEncodingCodePage != 28591)
			result.Add("TextEncodingCodePage", (OptionValue) this.TextEncodingCodePage);
		if (this.RotationAngle != RotationAngle.None)
			result.Add("RotationAngle", (OptionValue) this.RotationAngle.ToString());
		if (this.ShrinkMultipleSpaces)
			result.Add("ShrinkMultipleSpaces", (OptionValue) this.ShrinkMultipleSpaces);
		if (!string.IsNullOrEmpty(OCRWhiteList))
			result.Add("OCRWhiteList", (OptionValue) OCRWhiteList);
		if (!string.IsNullOrEmpty(OCRBlackList))
			result.Add("OCRBlackList", (OptionValue) OCRBlackList);
		if (OCRDisableAutoSegmentation)
			result.Add("OCRDisableAutoSegmentation", (OptionValue) OCRDisableAutoSegmentation);
		return result;
	}
}
