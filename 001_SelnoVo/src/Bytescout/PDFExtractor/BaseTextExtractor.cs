using Bytescout.PDFExtractor.Image;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Bytescout.PDFExtractor
{
	/// <summary>
	/// The BaseTextExtractor class provides properties and methods for PDF document content extraction
	/// </summary>
	internal abstract class BaseTextExtractor : BaseExtractor, INativeExtractor, ISetupExtractor
	{
		/// <summary>
		/// All loaded and not disposed text pages of PDF document
		/// </summary>
		private protected PageCollection _cachedTextPages;

		internal List<DetectedTable> AIModeDetectedTables;

		private readonly List<ObjectFilterBase> _objectFilters = new List<ObjectFilterBase>();

		/// <summary>
		/// All loaded and not disposed text pages of PDF document
		/// </summary>
		internal override PageCollection Pages
		{
			get
			{
				var pages = _cachedTextPages;
				if (pages == null && Document != null)
				{
					// The page collection is built on first access after a load and then reused
					// until Reset clears it. Its caching switch is taken from PageDataCaching at
					// that moment only.
					_cachedTextPages = new PageCollection(Document.EnumAllPages());
					_cachedTextPages.DisablePageCaching = PageDataCaching == Bytescout.PDFExtractor.PageDataCaching.Disabled;
				}

				return _cachedTextPages;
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
			get
			{
				return _xCoordinateToleranceFactor;
			}
			set
			{
				_xCoordinateToleranceFactor = value;
			}
		}
		private double _xCoordinateToleranceFactor = 20.0;

		/// <summary>
		/// Sets Y coordinate tolerance to use when constructing table structure of PDF page.
		/// </summary>
		[Description("Sets Y coordinate tolerance to use when constructing table structure of PDF page.")]
		[Category("Table Structure")]
		[DefaultValue(30.0)]
		public double YCoordinateToleranceFactor
		{
			get
			{
				return _yCoordinateToleranceFactor;
			}
			set
			{
				_yCoordinateToleranceFactor = value;
			}
		}
		private double _yCoordinateToleranceFactor = 30.0;

		/// <summary>
		/// During the reconstruction of table structure,
		/// sets how much of the cell rectangle should intersect (by X coordinate axis) with the previous cell
		/// to treat both cells belong to the same column.
		/// </summary>
		[Description("During the reconstruction of table structure, " +
			"sets how much of the cell rectangle should intersect (by X coordinate axis) with the previous cell " +
			"to treat both cells belong to the same column.")]
		[Category("Table Structure")]
		[DefaultValue(49)]
		public int TableXMinIntersectionRequiredInPercents
		{
			get
			{
				return _tableXMinIntersectionRequiredInPercents;
			}
			set
			{
				_tableXMinIntersectionRequiredInPercents = value;
			}
		}
		private int _tableXMinIntersectionRequiredInPercents = 49;

		/// <summary>
		/// During the reconstruction of table structure,
		/// sets how much of the cell rectangle should intersect (by Y coordinate axis) with the previous cell
		/// to treat both cells belong to the same row.
		/// </summary>
		[Description("During the reconstruction of table structure, " +
			"sets how much of the cell rectangle should intersect (by Y coordinate axis) with the previous cell " +
			"to treat both cells belong to the same row.")]
		[Category("Table Structure")]
		[DefaultValue(50)]
		public int TableYMinIntersectionRequiredInPercents
		{
			get
			{
				return _tableYMinIntersectionRequiredInPercents;
			}
			set
			{
				_tableYMinIntersectionRequiredInPercents = value;
			}
		}
		private int _tableYMinIntersectionRequiredInPercents = 50;

		/// <summary>
		/// Enables RTL (Right-To-Left) text auto detection. Default is 'true'.
		/// </summary>
		[Description("Enables RTL (Right-To-Left) text auto detection. Default is 'true'.")]
		[Category("Text Extraction")]
		[DefaultValue(true)]
		public bool RTLTextAutoDetectionEnabled
		{
			get
			{
				return _rtlTextAutoDetectionEnabled;
			}
			set
			{
				_rtlTextAutoDetectionEnabled = value;
			}
		}
		private bool _rtlTextAutoDetectionEnabled = true;

		/// <summary>
		/// Sets whether to extract invisible text from a PDF document.
		/// </summary>
		[Description("Sets whether to extract invisible text from a PDF document.")]
		[Category("Text Extraction")]
		[DefaultValue(true)]
		public bool ExtractInvisibleText
		{
			get
			{
				return _extractInvisibleText;
			}
			set
			{
				_extractInvisibleText = value;
			}
		}
		private bool _extractInvisibleText = true;

		/// <summary>
		/// Sets whether to extract shadow-like text from a PDF document (when the same text is drawn twice with small offset).
		/// </summary>
		[Description("Sets whether to extract shadow-like text from a PDF document (when the same text is drawn twice with small offset).")]
		[Category("Text Extraction")]
		[DefaultValue(true)]
		public bool ExtractShadowLikeText
		{
			get
			{
				return _extractShadowLikeText;
			}
			set
			{
				_extractShadowLikeText = value;
			}
		}
		private bool _extractShadowLikeText = true;

		/// <summary>
		/// Sets whether to extract text from annotation objects. Default is 'true'.
		/// </summary>
		[Description("Sets whether to extract text from annotation objects. Default is 'true'.")]
		[Category("Text Extraction")]
		[DefaultValue(true)]
		public bool ExtractAnnotations
		{
			get
			{
				return _extractAnnotations;
			}
			set
			{
				_extractAnnotations = value;
			}
		}
		private bool _extractAnnotations = true;

		/// <summary>
		/// Sets whether to align text in the columns to the header.
		/// </summary>
		[Description("Sets whether to align text in the columns to the header.")]
		[Category("Table Structure")]
		[DefaultValue(true)]
		public bool AutoAlignColumnsToHeader
		{
			get
			{
				return _autoAlignColumnsToHeader;
			}
			set
			{
				_autoAlignColumnsToHeader = value;
			}
		}
		private bool _autoAlignColumnsToHeader = true;

		/// <summary>
		/// Sets whether to preserve the text formatting on the extraction. 
		/// </summary>
		[Description("Sets whether to preserve the text formatting on the extraction.")]
		[Category("Text Extraction")]
		[DefaultValue(true)]
		public bool PreserveFormattingOnTextExtraction
		{
			get
			{
				return _preserveFormattingOnTextExtraction;
			}
			set
			{
				_preserveFormattingOnTextExtraction = value;
			}
		}
		private bool _preserveFormattingOnTextExtraction = true;

		/// <summary>
		/// Sets whether to extract lines instead of merging them into paragraphs.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("DetectLinesInsteadOfParagraphs property is deprecated, use LineGroupingMode property instead.", true)]
		public bool DetectLinesInsteadOfParagraphs
		{
			get
			{
				return LineGroupingMode == LineGroupingMode.None;
			}
			set
			{
				// Setting true selects no grouping, and setting false selects
				// line-spacing-insensitive paragraphs. The getter reports true only for no
				// grouping.
				LineGroupingMode = value ? LineGroupingMode.None : LineGroupingMode.MergeByLineSpacingInsensitiveParagraph;
			}
		}

		/// <summary>
		/// Sets whether to remove trailing and ending spaces from the text of table cells.
		/// </summary>
		[Description("Sets whether to remove trailing and ending spaces from the text of table cells.")]
		[Category("Table Structure")]
		[DefaultValue(true)]
		public virtual bool TrimSpaces
		{
			get
			{
				return _trimSpaces;
			}
			set
			{
				_trimSpaces = value;
			}
		}
		private protected bool _trimSpaces = true;

		/// <summary>
		/// Sets whether we should reconstruct table structure or extract text objects as they go in the PDF document stream.
		/// </summary>
		[Description("Sets whether we should reconstruct table structure or extract text objects as they go in the PDF document stream.")]
		[Category("Text Extraction")]
		[DefaultValue(false)]
		public bool ExtractColumnByColumn
		{
			get
			{
				return _extractColumnByColumn;
			}
			set
			{
				_extractColumnByColumn = value;
			}
		}
		private bool _extractColumnByColumn;

		/// <summary>
		/// Space ratio between words. Large spacing is treated as column separator. Using this parameter you can control the column detection.
		/// </summary>
		[Description("Space ratio between words. Large spacing is treated as column separator. Using this parameter you can control the column detection.")]
		[Category("Table Structure")]
		[DefaultValue(1.0f)]
		public virtual float DetectNewColumnBySpacesRatio
		{
			get
			{
				return _detectNewColumnBySpacesRatio;
			}
			set
			{
				_detectNewColumnBySpacesRatio = value;
			}
		}
		private protected float _detectNewColumnBySpacesRatio = 1f;

		/// <summary>
		/// Suggests the extractor the visual text alignment in table cells. It helps to detect columns when tables don't have vertical separating lines between columns and the columns are formed by text alignment.
		/// </summary>
		[Description("Suggests the extractor the visual text alignment in table cells. It helps to detect columns when tables don't have vertical separating lines between columns and the columns are formed by text alignment.")]
		[Category("Table Structure")]
		[DefaultValue(ColumnDetectionByTextAlignment.Left)]
		public ColumnDetectionByTextAlignment ColumnDetectionByTextAlignment
		{
			get
			{
				return _columnDetectionByTextAlignment;
			}
			set
			{
				_columnDetectionByTextAlignment = value;
			}
		}
		private ColumnDetectionByTextAlignment _columnDetectionByTextAlignment;

		/// <summary>
		/// Consider font names in document text when detecting table structure. 
		/// </summary>
		[Description("Consider font names in document text when detecting table structure. ")]
		[Category("Table Structure")]
		[DefaultValue(false)]
		public bool ConsiderFontNames
		{
			get
			{
				return _considerFontNames;
			}
			set
			{
				_considerFontNames = value;
			}
		}
		private bool _considerFontNames;

		/// <summary>
		/// Consider font sizes in document text when detecting table structure.
		/// </summary>
		[Description("Consider font sizes in document text when detecting table structure.")]
		[Category("Table Structure")]
		[DefaultValue(false)]
		public bool ConsiderFontSizes
		{
			get
			{
				return _considerFontSizes;
			}
			set
			{
				_considerFontSizes = value;
			}
		}
		private bool _considerFontSizes;

		/// <summary>
		/// Consider font colors in document text when detecting table structure.
		/// </summary>
		[Description("Consider font colors in document text when detecting table structure.")]
		[Category("Table Structure")]
		[DefaultValue(false)]
		public bool ConsiderFontColors
		{
			get
			{
				return _considerFontColors;
			}
			set
			{
				_considerFontColors = value;
			}
		}
		private bool _considerFontColors;

		/// <summary>
		/// Consider background colors under text objects when detecting table structure. It can be useful for striped tables, but may degrade extraction quality on scanned documents because of uneven image background.
		/// </summary>
		[Description("Consider background colors under text objects when detecting table structure. It can be useful for striped tables, but may degrade extraction quality on scanned documents because of uneven image background.")]
		[Category("Table Structure")]
		[DefaultValue(false)]
		public bool ConsiderBackgroundColors
		{
			get
			{
				return _considerBackgroundColors;
			}
			set
			{
				_considerBackgroundColors = value;
			}
		}
		private bool _considerBackgroundColors;

		/// <summary>
		/// Consider vertical borders between text objects when detecting table structure and merging objects.
		/// </summary>
		[Description("Consider vertical borders between text objects when detecting table structure and merging objects.")]
		[Category("Table Structure")]
		[DefaultValue(true)]
		public virtual bool ConsiderVerticalBorders
		{
			get
			{
				return _considerVerticalBorders;
			}
			set
			{
				_considerVerticalBorders = value;
			}
		}
		private protected bool _considerVerticalBorders = true;

		/// <summary>
		/// Consider horizontal borders between text objects when detecting table structure and merging objects.
		/// </summary>
		[Description("Consider horizontal borders between text objects when detecting table structure and merging objects.")]
		[Category("Table Structure")]
		[DefaultValue(true)]
		public bool ConsiderHorizontalBorders
		{
			get
			{
				return _considerHorizontalBorders;
			}
			set
			{
				_considerHorizontalBorders = value;
			}
		}
		private protected bool _considerHorizontalBorders = true;

		[Browsable(false)]
		public double[] ExtractionColumns
		{
			get;
			internal set;
		}

		/// <summary>
		/// Allows to override automatic columns detection with custom columns coordinates. The first coordinate should be 0 or left edge of the most left text object.
		/// </summary>
		[Description("Allows to override automatic columns detection with custom columns coordinates. The first coordinate should be 0 or left edge of the most left text object.")]
		[Category("Table Structure")]
		[TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
		[DefaultValue((string)null)]
		public double[] CustomExtractionColumns
		{
			get
			{
				return _customExtractionColumns;
			}
			set
			{
				_customExtractionColumns = value;
			}
		}
		private protected double[] _customExtractionColumns;

		/// <summary>
		/// Sets how lines are grouped into paragraphs. 
		/// </summary>
		[Description("Sets how lines are grouped into paragraphs. ")]
		[Category("Table Structure")]
		[DefaultValue(LineGroupingMode.None)]
		public LineGroupingMode LineGroupingMode
		{
			get
			{
				return _lineGroupingMode;
			}
			set
			{
				_lineGroupingMode = value;
			}
		}
		private LineGroupingMode _lineGroupingMode;

		/// <summary>
		/// Sets whether to unwrap the contents of a multiline table cell into a single line.
		/// </summary>
		[Description("Sets whether to unwrap the contents of a multiline table cell into a single line.")]
		[Category("Table Structure")]
		[DefaultValue(false)]
		public bool Unwrap
		{
			get
			{
				return _unwrap;
			}
			set
			{
				_unwrap = value;
			}
		}
		private bool _unwrap;

		/// <summary>
		/// Sets whether to automatically remove hyphenations in end of lines (works when 'Unwrap' is enabled).
		/// </summary>
		[Description("Sets whether to automatically remove hyphenations in end of lines (works when 'Unwrap' is enabled).")]
		[Category("Table Structure")]
		[DefaultValue(true)]
		public bool RemoveHyphenation
		{
			get
			{
				return _removeHyphenation;
			}
			set
			{
				_removeHyphenation = value;
			}
		}
		private bool _removeHyphenation = true;

		/// <summary>
		/// Sets how columns are detected.
		/// </summary>
		[Description("Sets how columns are detected.")]
		[Category("Table Structure")]
		[DefaultValue(ColumnDetectionMode.ContentGroupsAndBorders)]
		public ColumnDetectionMode ColumnDetectionMode
		{
			get
			{
				return _columnDetectionMode;
			}
			set
			{
				_columnDetectionMode = value;
			}
		}
		private ColumnDetectionMode _columnDetectionMode;

		/// <summary>
		/// Enables use of the OCR (Optical Character Recognition) which allows you to recognize text from images embedded in PDF pages. 
		/// </summary>
		[Description("Enables use of the OCR (Optical Character Recognition) which allows you to recognize text from images embedded in PDF pages.")]
		[Category("Optical Character Recognition")]
		[DefaultValue(OCRMode.Off)]
		public OCRMode OCRMode
		{
			get
			{
				return _ocrMode;
			}
			set
			{
				_ocrMode = value;
			}
		}
		private OCRMode _ocrMode;

		/// <summary>
		/// Sets caching of OCR results.
		/// </summary>
		[Description("Sets caching of OCR results.")]
		[Category("Optical Character Recognition")]
		[DefaultValue(OCRCacheMode.WholePage)]
		public OCRCacheMode OCRCacheMode { get; set; } = OCRCacheMode.WholePage;

		/// <summary>
		/// Path to the folder with extra language data. The OCR engine requires tesseract data for document recognition and we automatically provide it to the OCR engine. If you wish to provide your own data it can be done by setting this property.
		/// </summary>
		[Browsable(false)]
		public string OCRLanguageDataFolder
		{
			get
			{
				return _ocrLanguageDataFolder;
			}
			set
			{
				// Assigning null restores the folder next to the executing assembly. Any other
				// value loses its trailing slashes or backslashes, so Path.Combine later adds
				// exactly one separator.
				if (value == null)
					_ocrLanguageDataFolder = GetDefaultTessdataLocation();
				else
					_ocrLanguageDataFolder = value.TrimEnd('\\', '/');
			}
		}
		private string _ocrLanguageDataFolder;

		private string GetDefaultTessdataLocation()
		{
			string binPath = Assembly.GetExecutingAssembly().Location;
			// When the assembly has no file location, as when it is loaded from bytes, a relative
			// path is returned and is resolved against the current directory.
			if (!String.IsNullOrEmpty(binPath))
			{
				binPath = Path.GetDirectoryName(binPath);
				return Path.Combine(binPath, @"Resources\tessdata");
			}

			return @"Resources\tessdata";
		}

		/// <summary>
		/// Language of OCR (Optical Character Recognition). You can combine languages using '+' symbol. This allows to process mixed-language documents.
		/// </summary>
		[Description("Language of OCR (Optical Character Recognition). You can combine languages using '+' symbol. This allows to process mixed-language documents.")]
		[Category("Optical Character Recognition")]
		[DefaultValue("eng")]
		public string OCRLanguage
		{
			get
			{
				return _ocrLanguage;
			}
			set
			{
				// A null or empty language falls back to "eng", so the getter never returns an
				// empty value.
				_ocrLanguage = String.IsNullOrEmpty(value) ? "eng" : value;
			}
		}
		private string _ocrLanguage = "eng";

		/// <summary>
		/// Resolution of OCR (Optical Character Recognition). 
		/// </summary>
		[Description("Resolution of OCR (Optical Character Recognition).")]
		[Category("Optical Character Recognition")]
		[DefaultValue(300.0f)]
		public float OCRResolution
		{
			get
			{
				return _ocrResolution;
			}
			set
			{
				_ocrResolution = value;
			}
		}
		private float _ocrResolution = 300.0f;

		/// <summary>
		/// Sets the minimal total length of normal text objects on the current page to decide whether to perform OCR or not.
		/// </summary>
		[Description("Sets the minimal total length of normal text objects on the current page to decide whether to perform OCR or not.")]
		[Category("Optical Character Recognition")]
		[DefaultValue(8)]
		public int OCRAutoModeMinExistingTextLength
		{
			get
			{
				return _ocrAutoModeMinExistingTextLength;
			}
			set
			{
				_ocrAutoModeMinExistingTextLength = value;
			}
		}
		private int _ocrAutoModeMinExistingTextLength = 8;

		/// <summary>
		/// A set of image processing filters to apply to the document page before OCR. Combination of different filers may improve the recognition of low-quality scanned documents.
		/// </summary>
		[Description("A set of image processing filters to apply to the document page before OCR. Combination of different filers may improve the recognition of low-quality scanned documents.")]
		[Category("Optical Character Recognition")]
		public ImagePreprocessingFiltersCollection OCRImagePreprocessingFilters
		{
			get
			{
				return _ocrImagePreprocessingFilters;
			}
			set
			{
				// The setter copies the items into the existing collection instead of replacing
				// it, so the collection held by the readonly field stays the same object.
				// Assigning null just empties it.
				_ocrImagePreprocessingFilters.Clear();
				if (value != null)
					_ocrImagePreprocessingFilters.AddRange(value);
			}
		}
		private readonly ImagePreprocessingFiltersCollection _ocrImagePreprocessingFilters = new ImagePreprocessingFiltersCollection();

		/// <summary>
		/// Sets whether to detect scanned page rotation. Slightly slows down the processing.
		/// </summary>
		[Description("Sets whether to detect scanned page rotation. Slightly slows down the processing.")]
		[Category("Optical Character Recognition")]
		[DefaultValue(false)]
		public bool OCRDetectPageRotation
		{
			get
			{
				return _ocrDetectPageRotation;
			}
			set
			{
				_ocrDetectPageRotation = value;
			}
		}
		private bool _ocrDetectPageRotation;

		[Browsable(false)]
		public bool OCRMaximizeCPUUtilization
		{
			get;
			set;
		}

		/// <summary>
		/// Sets whether to detect horizontal and vertical lines during OCR. They help to detect the table structure in scanned documents.
		/// Line detection is disabled by default, as it has little impact on performance and may produce false positives on scanned documents with uneven background color 
		/// </summary>
		[Description("Sets whether to detect horizontal and vertical lines during OCR. They help to detect the table structure in scanned documents. " +
			"Line detection is disabled by default, as it has little impact on performance and may produce false positives on scanned documents with uneven background color")]
		[Category("Optical Character Recognition")]
		[DefaultValue(false)]
		public bool OCRDetectLines
		{
			get
			{
				return _ocrDetectLines;
			}
			set
			{
				_ocrDetectLines = value;
			}
		}
		private bool _ocrDetectLines = false;

		[Browsable(false)]
		public float OCROverallConfidence
		{
			get;
			private protected set;
		}

		[Browsable(false)]
		public int OCRPageCount
		{
			get;
			private protected set;
		}

		[Browsable(false)]
		public OCRCorrections OCRCorrections
		{
			get
			{
				return _ocrCorrections;
			}
			set
			{
				_ocrCorrections = value;
			}
		}
		private OCRCorrections _ocrCorrections = new OCRCorrections();

		/// <summary>
		/// Sets the default text encoding. Default encoding is 'iso-8859-1'. You can find the full list of code pages at https://msdn.microsoft.com/en-us/library/system.text.encodinginfo.getencoding(v=vs.110).aspx
		/// </summary>
		[Description("Sets the default text encoding. Default encoding is 'iso-8859-1'. You can find the full list of code pages at https://msdn.microsoft.com/en-us/library/system.text.encodinginfo.getencoding(v=vs.110).aspx")]
		[Category("Text Extraction")]
		[DefaultValue(28591)]
		public int TextEncodingCodePage
		{
			get
			{
				return _textEncodingCodePage;
			}
			set
			{
				_textEncodingCodePage = value;
			}
		}
		private int _textEncodingCodePage = 28591;

		/// <summary>
		/// Sets whether to rotate document pages to specified angle before the extraction.
		/// </summary>
		[Description("Sets whether to rotate document pages to specified angle before the extraction.")]
		[DefaultValue(RotationAngle.None)]
		public RotationAngle RotationAngle
		{
			get
			{
				return _rotationAngle;
			}
			set
			{
				_rotationAngle = value;
			}
		}
		private RotationAngle _rotationAngle = RotationAngle.None;

		/// <summary>
		/// Replaces multiple spaces in text objects with a single space. Multiple spaces affect column detection, so removing them may improve the result.
		/// </summary>
		[Description("Replaces multiple spaces in text objects with a single space. Multiple spaces affect column detection, so removing them may improve the result.")]
		[Category("Table Structure")]
		[DefaultValue(false)]
		public bool ShrinkMultipleSpaces
		{
			get
			{
				return _shrinkMultipleSpaces;
			}
			set
			{
				_shrinkMultipleSpaces = value;
			}
		}
		private bool _shrinkMultipleSpaces = false;

		[Browsable(false)]
		public bool EnableTextAnalysis
		{
			get
			{
				return _enableTextAnalysis;
			}
			set
			{
				_enableTextAnalysis = value;
			}
		}
		private bool _enableTextAnalysis = false;

		[Browsable(false)]
		public TextAnalysisResults TextAnalysisResults
		{
			get;
			internal set;
		}

		[Browsable(false)]
		public float TextAnalysisCorruptedTextThreshold
		{
			get
			{
				return _textAnalysisCorruptedTextThreshold;
			}
			set
			{
				_textAnalysisCorruptedTextThreshold = value;
			}
		}
		private float _textAnalysisCorruptedTextThreshold = 0.5f;

		/// <summary>
		/// Set whether the extracted text should be normalized. Some applications are unable to correctly render Unicode spaces and hyphens. The normalization replaces them with normal ' ' and '-' characters.
		/// </summary>
		[Category("Text Extraction")]
		[DefaultValue(false)]
		[Description("Set whether the extracted text should be normalized. Some applications are unable to correctly render Unicode spaces and hyphens. The normalization replaces them with normal ' ' and '-' characters.")]
		public bool NormalizeText
		{
			get
			{
				return _normalizeText;
			}
			set
			{
				_normalizeText = value;
			}
		}
		private bool _normalizeText;

		/// <summary>
		/// A set of characters allowed to be recognized from scanned document. Only characters from this list will appear in the result text. 
		/// </summary>
		[Description("A set of characters allowed to be recognized from scanned document. Only characters from this list will appear in the result text.")]
		[Category("Optical Character Recognition")]
		public string OCRWhiteList { 
			get
			{
				return _ocrWhiteList;
			}
			set
			{
				_ocrWhiteList = value;
			}
		}
		private string _ocrWhiteList;

		/// <summary>
		/// A set of characters not allowed to be recognized from scanned document. The resulting text will only contain characters that are not in this list.
		/// </summary>
		[Description("A set of characters not allowed to be recognized from scanned document. The resulting text will only contain characters that are not in this list.")]
		[Category("Optical Character Recognition")]
		public string OCRBlackList { 
			get
			{
				return _ocrBlackList;
			}
			set
			{
				_ocrBlackList = value;
			}
		}
		private string _ocrBlackList;

		/// <summary>
		/// Sets whether to disable the automatic segmentation. All pages will be treated as containing sparse text (as a typical document such as an invoice).
		/// </summary>
		[Description("Sets whether to disable the automatic segmentation. All pages will be treated as containing sparse text (as a typical document such as an invoice).")]
		[Category("Optical Character Recognition")]
		[DefaultValue(false)]
		public bool OCRDisableAutoSegmentation
		{
			get
			{
				return _ocrDisableAutoSegmentation;
			}
			set
			{
				_ocrDisableAutoSegmentation = value;
			}
		}
		private bool _ocrDisableAutoSegmentation = false;

		#region Public Methods

		/// <summary>
		/// Creates and prepares to use the BaseTextExtractor object 
		/// </summary>
		protected BaseTextExtractor()
		{
			Initialize();
		}

		/// <summary>
		/// Initializes the BaseTextExtractor object 
		/// </summary>
		void Initialize()
		{
			this._ocrLanguageDataFolder = GetDefaultTessdataLocation();
		}

		/// <summary>
		/// Resets extraction settings
		/// </summary>
		public override void Reset()
		{
			ResetBaseExtractionData();

			base.Reset();
		}

		/// <summary>
		/// Loads document from a stream. Don't close this stream immediately because it is used by the PDFium object when processing document pages.
		/// </summary>
		/// <param name="stream">Data stream, containing the document</param>
		/// <param name="checkPDFA">Specifies whether to check if the document is PDF/A compatible</param>
		internal override void LoadDocumentFromStream(Stream stream, bool checkPDFA)
		{
			if (this.RotationAngle != RotationAngle.None)
			{
				// pre-rotate the document
				MemoryStream rotatedMemoryStream = new MemoryStream();
				// The rotation is written into a temporary document and saved back out; the
				// temporary document is disposed here, while the saved bytes stay in the memory
				// stream.
				using (OwnedDocument doc = new OwnedDocument())
				{
					doc.LoadFromStream(stream, Password);
					foreach (OwnedPage page in doc.Pages)
					{
						// calculate rotation
						int currentRotation = page.Rotation == PageRotation.Rotate90 ? 90 : page.Rotation == PageRotation.Rotate180 ? 180 : page.Rotation == PageRotation.Rotate270 ? 270 : 0;
						int desiredRotation = 0;
						switch (this.RotationAngle)
						{
							case RotationAngle.Deg90: desiredRotation = 90; break;
							case RotationAngle.Deg180: desiredRotation = 180; break;
							case RotationAngle.Deg270: desiredRotation = 270; break;
						}

						// The requested angle is added to the page's existing rotation. For
						// example, a page already at 270 with Deg180 requested gives (180 + 270) %
						// 360 = 90, so it becomes Rotate90.
						if (currentRotation != 0)
						{
							desiredRotation += currentRotation;
							desiredRotation = desiredRotation % 360;
						}

						// Any sum that is not exactly 90, 180 or 270 maps to no rotation. A
						// multiple of 360 lands here, as does an angle from an unlisted enum
						// value, which leaves desiredRotation at 0.
						page.Rotation = 
							desiredRotation == 90 ? PageRotation.Rotate90 : 
							desiredRotation == 180 ? PageRotation.Rotate180 : 
							desiredRotation == 270 ? PageRotation.Rotate270 : 
							PageRotation.None;
					}
					doc.SaveToStream(rotatedMemoryStream);
				}

				// The position is rewound so the base loader reads the saved document from its
				// first byte instead of from its end.
				rotatedMemoryStream.Position = 0;
				stream = rotatedMemoryStream;
			}
			// The stream handed to the base loader is the rotated in-memory copy when a rotation
			// angle is set, so every later page operation sees the already rotated pages rather
			// than the caller's original stream.
			base.LoadDocumentFromStream(stream, checkPDFA);
		}

		/// <summary>
		/// Resets current extraction data. Called during Reset()
		/// </summary>
		protected void ResetBaseExtractionData()
		{
			// Cached pages are released before the cache reference is dropped, so page resources
			// do not outlive a reset.
			_cachedTextPages?.EnableCachingAndDisposeOfAll();
			_cachedTextPages = null;
			ExtractionColumns = null;
			// Custom columns are cleared on reset along with the computed ones, so they must be
			// set again for the next document.
			CustomExtractionColumns = null;
			TextAnalysisResults = null;
			AIModeDetectedTables = null;
		}

		/// <summary>
		/// Disposes specified document page.
		/// </summary>
		/// <param name="pageIndex">Zero-based index of the page in the document</param>
		public void DisposePage(int pageIndex)
		{
			if (Document == null)
				throw new ExtractionFailedException("PDF document is not loaded.");
			
			// validate incoming parameters
			if (_cachedTextPages == null)
				throw new ExtractionFailedException("Page is not opened.");

			// Valid indexes run from 0 to Count - 1; a page that was already disposed also counts
			// as not opened.
			if (pageIndex < 0 || pageIndex > _cachedTextPages.Count - 1)
				throw new ExtractionFailedException("Page is not opened.");

			if (_cachedTextPages[pageIndex] == null)
				throw new ExtractionFailedException("Page is not opened.");

			// destroy page resource
			if (_cachedTextPages[pageIndex] != null)
				_cachedTextPages[pageIndex].Dispose();
			// The slot is set to null so that a second call on the same index is reported as not
			// opened instead of disposing the page twice.
			_cachedTextPages[pageIndex] = null;
		}
		#endregion

		#region ISetupExtractor Members

		/// <summary>
		/// For internal use only
		/// </summary>
		/// <param name="obj">For internal use only</param>
		internal override void SetupExtractor(Page obj)
		{
			obj.XCoordinateToleranceFactor = XCoordinateToleranceFactor;
			obj.YCoordinateToleranceFactor = YCoordinateToleranceFactor;
			obj.TableXMinIntersectionRequiredInPercents = TableXMinIntersectionRequiredInPercents;
			obj.TableYMinIntersectionRequiredInPercents = TableYMinIntersectionRequiredInPercents;
			obj.RTLTextAutoDetectionEnabled = RTLTextAutoDetectionEnabled;
			// The public enums are cast by number to the internal enums here and below. Reordering
			// or renumbering either side changes which mode a page gets.
			obj.LineGroupingMode = (Bytescout.PDFExtractor.Internal.LineGroupingMode)LineGroupingMode;
			obj.ColumnDetectionMode = (Bytescout.PDFExtractor.Internal.ColumnDetectionMode)ColumnDetectionMode;
			obj.DetectNewColumnBySpacesRatio = DetectNewColumnBySpacesRatio;
			obj.PreserveFormattingOnTextExtraction = PreserveFormattingOnTextExtraction;
			obj.IgnoreInvisibleText = !ExtractInvisibleText;
			obj.ExtractShadowLikeText = ExtractShadowLikeText;
			obj.ExtractFormFields = ExtractAnnotations;
			obj.ExtractLinkAnnotations = ExtractAnnotations;
			obj.ExtractSquareAnnotations = ExtractAnnotations;
			obj.AutoAlignColumnsToHeader = AutoAlignColumnsToHeader;
			obj.TrimSpaces = TrimSpaces;
			obj.CaptureLinksInCells = false;
			obj.CaptureLinksInText = false;
			obj.CaptureInfoForLinksInText = false;
			obj.Unwrap = Unwrap;
			obj.RemoveHyphenation = RemoveHyphenation;
			obj.ConsiderFontNames = ConsiderFontNames;
			obj.ConsiderFontSizes = ConsiderFontSizes;
			obj.ConsiderFontColors = ConsiderFontColors;
			obj.ConsiderBackgroundColors = ConsiderBackgroundColors;
			obj.ConsiderVerticalBorders = ConsiderVerticalBorders;
			obj.ConsiderHorizontalBorders = ConsiderHorizontalBorders;
			obj.TextEncodingCodePage = TextEncodingCodePage;

			obj.ExtractionAreaUsageMode = (Bytescout.PDFExtractor.Internal.ExtractionAreaUsageMode)ExtractionAreaUsageMode;
			obj.ColumnDetectionMode = (Bytescout.PDFExtractor.Internal.ColumnDetectionMode)ColumnDetectionMode;
			obj.ColumnDetectionByTextAlignment = (Bytescout.PDFExtractor.Internal.ColumnDetectionByTextAlignment)ColumnDetectionByTextAlignment;

			// This runs before the filters below are appended to the page's object filter list.
			obj.FixNumberOfFiltersToApply();

			if (ShrinkMultipleSpaces)
				_objectFilters.Add(new ObjectFilter("(?<=[ ])[ ]+", false, true));

			// Filters added through AddFilter are copied onto the page here. Filters added after a
			// page has been set up reach that page only when SetupExtractor is called on it again.
			obj.ObjectFilters.AddRange(_objectFilters);

			// AutoRepairFonts is passed to the page as Auto, because the page-level OCR mode is
			// cast from the public enum. Every other mode is cast unchanged, so the two enums must
			// keep matching numeric values.
			obj.OCRMode = (Bytescout.PDFExtractor.Internal.OCRMode)(this.OCRMode == OCRMode.AutoRepairFonts ? OCRMode.Auto : this.OCRMode);
			obj.OCRLanguageDataFolder = OCRLanguageDataFolder;
			obj.OCRLanguage = OCRLanguage;
			obj.OCRResolution = OCRResolution;
			obj.OCRAutoModeMinExistingTextLength = OCRAutoModeMinExistingTextLength;
			obj.OCRCacheMode = (Bytescout.PDFExtractor.Internal.OCRCacheMode)OCRCacheMode;
			obj.OCRDetectPageRotation = OCRDetectPageRotation;
			obj.OCRMaximizeCPUUtilization = OCRMaximizeCPUUtilization;
			obj.OCRDetectLines = OCRDetectLines;
			
			// The page's preprocessing filters are cleared first so they mirror the extractor's
			// current collection instead of adding to an earlier one.
			obj.ImagePreprocessingFilters.Clear();
			obj.ImagePreprocessingFilters.AddRange(this.OCRImagePreprocessingFilters.GetCollection());

			// Corrections are copied onto the page only when at least one exists, so an empty
			// collection leaves the page's corrections as they were.
			if (OCRCorrections.Count > 0)
			{
				var corrections = new ArrayList();
				foreach (OCRCorrection c in OCRCorrections)
				{
					corrections.Add(new OCRCorrectionMoniker(c.Text, c.ConversionType, c.FontAttributes, c.FontSizeInPts));
				}
				obj.OCRCorrections = corrections;
			}

			obj.OCRWhiteList = OCRWhiteList;
			obj.OCRBlackList = OCRBlackList;
			obj.OCRDisableAutoSegmentation = OCRDisableAutoSegmentation;
			// OCR prerequisites are checked on every setup, so a missing language file fails here
			// before any page is processed.
			CheckOCRComponents();
		}

		/// <summary>
		/// Checks if OCR (Optical Character Recognition) is available
		/// </summary>
		void CheckOCRComponents()
		{
			OCRMode mode = this.OCRMode;

			if (mode != OCRMode.Off)
			{
				// Only the free-licence path checks the OCR entitlement, and TextExtractor
				// instances skip that check.
				bool checkLicense = !(this is TextExtractor) && RegInfo.IsFree;
				if (checkLicense && !RegInfo.IsOCREnabled)
					throw new ExtractionFailedException("Your key doesn't include OCR. Please upgrade.");

				if (String.IsNullOrEmpty(OCRLanguageDataFolder) || !Directory.Exists(OCRLanguageDataFolder))
					throw new ExtractionFailedException("Folder with OCR language files is not found: " + OCRLanguageDataFolder + ". Please make sure all files are in place.");

				if (String.IsNullOrEmpty(OCRLanguage))
					throw new ExtractionFailedException("OCR language isn't specified");

				// Language codes are split on '+', with empty entries dropped. For example,
				// "eng++deu" checks eng.traineddata and deu.traineddata, and each file must exist
				// in the data folder.
				var langs = OCRLanguage.Split(new[] {'+'}, StringSplitOptions.RemoveEmptyEntries);

				for (int i = 0; i < langs.Length; i++)
				{
					string lang = langs[i];
					if (!File.Exists(Path.Combine(OCRLanguageDataFolder, lang + ".traineddata")))
						throw new ExtractionFailedException("Folder with OCR language files is '" + OCRLanguageDataFolder + "', but language data for '" + lang + "' is not found. Please make sure required language files are in place.");
				}
			}
		}

		public bool IsOCRRecommendedForPage(int pageIndex)
		{
			if (Document == null)
				throw new ExtractionFailedException("Document is not loaded.");

			if (!Document.PageRange.IsValidPageIndex(pageIndex))
				throw new IndexOutOfRangeException("Page with specified index is not found in the document.");

			// The page is set up first so that its OCR recommendation is computed with the
			// extractor's current settings.
			SetupExtractor(Pages[pageIndex]);

			return Pages[pageIndex].OcrRecommended;
		}

		#endregion

		#region Filters Operations

		/// <summary>
		/// Set filter to use in text extraction. For example, you can specify to exclude all text with "object.txt" string
		/// </summary>
		/// <param name="searchPattern">Text to search and exclude</param>
		/// <param name="caseSensitive">Indicates whether searching should be case sensitive</param>
		/// <param name="useRegex">Indicates whether searchPattern should be interpreted as regular expression</param>
		public void AddFilter(string searchPattern, bool caseSensitive, bool useRegex)
		{
			// An empty pattern is rejected, so every stored text filter has something to match.
			if (String.IsNullOrEmpty(searchPattern))
				throw new ArgumentException("Parameter 'searchPattern' cannot be null or empty", "searchPattern");

			_objectFilters.Add(new ObjectFilter(searchPattern, caseSensitive, useRegex));
		}

		/// <summary>
		/// Set filter to use in text extraction. For example, you can specify to replace text "object" with string "document"
		/// </summary>
		/// <param name="searchPattern">Content to search</param>
		/// <param name="replacementString">Content to replace</param>
		/// <param name="caseSensitive">Indicates whether searching should be case sensitive</param>
		/// <param name="useRegex">Indicates whether searchPattern should be interpreted as regular expression</param>
		public void AddFilter(string searchPattern, string replacementString, bool caseSensitive, bool useRegex)
		{
			if (String.IsNullOrEmpty(searchPattern))
				throw new ArgumentException("Parameter 'searchPattern' cannot be null or empty", "searchPattern");

			_objectFilters.Add(new ObjectFilter(searchPattern, replacementString, caseSensitive, useRegex));
		}

		/// <summary>
		/// Set font filter to use in text extraction. For example, you can specify to exclude all text with Arial font of size 12.
		/// </summary>
		/// <param name="fontName">Font name</param>
		/// <param name="fontSize">Font size</param>
		/// <param name="exclude">Indicates whether to exclude text (True) or extract only text (False) that matches the filter</param>
		public void AddFilter(string fontName, int fontSize, bool exclude)
		{
			// Color.Empty on this overload means no colour was given, unlike the overloads that
			// take a colour.
			_objectFilters.Add(new ObjectFontFilter(fontSize, Color.Empty, fontName, exclude ? FilterAction.Exclude : FilterAction.Extract));
		}

		/// <summary>
		/// Set font filter to use in text extraction. For example, you can specify to exclude all text with Arial font of size 12 and color rgb(0,187.5,125).
		/// </summary>
		/// <param name="fontName">Font name</param>
		/// <param name="fontSize">Font size</param>
		/// <param name="fontColorR">Font Red color component</param>
		/// <param name="fontColorG">Font Green color component</param>
		/// <param name="fontColorB">Font Blue color component</param>
		/// <param name="exclude">Indicates whether to exclude text (True) or extract only text (False) that matches the filter</param>
		public void AddFilter(string fontName, int fontSize, int fontColorR, int fontColorG, int fontColorB, bool exclude)
		{
			_objectFilters.Add(new ObjectFontFilter(fontSize, Color.FromArgb(fontColorR, fontColorG, fontColorB), fontName, exclude ? FilterAction.Exclude : FilterAction.Extract));
		}

		/// <summary>
		/// Set font filter to use in text extraction. For example, you can specify to exclude all text with Arial font of size 12 and color rgb(0,187.5,125).
		/// </summary>
		/// <param name="fontName">Font name</param>
		/// <param name="fontSize">Font size</param>
		/// <param name="fontColor">Font color</param>
		/// <param name="exclude">Indicates whether to exclude text (True) or extract only text (False) that matches the filter</param>
		[ComVisible(false)]
		public void AddFilter(string fontName, int fontSize, Color fontColor, bool exclude)
		{
			_objectFilters.Add(new ObjectFontFilter(fontSize, fontColor, fontName, exclude ? FilterAction.Exclude : FilterAction.Extract));
		}

		/// <summary>
		/// Reset (remove) all filters to use in text extraction.
		/// </summary>
		public void ResetFilters()
		{
			_objectFilters.Clear();
		}
		#endregion

		/// <summary>
		/// Allows to override automatic columns detection with custom columns coordinates. Use doubles as array parameters. The first coordinate should be 0 or left edge of the most left text object.
		/// </summary>
		/// <param name="columnCoordinates">An array of columns coordinates.</param>
		/// <example>
		/// The following example shows how to set custom columns in a series of X coordinates.
		/// <code>
		/// extractor.SetCustomExtractionColumns(0, 200, 400, 600); // or extractor.SetCustomExtractionColumns(new double[] { 0, 200, 400, 600 });
		/// </code>
		/// </example>
		public void SetCustomExtractionColumns(params object[] columnCoordinates)
		{
			List<double> columnCoordinatesArray = new List<double>();
			for (int i = 0; i < columnCoordinates.Length; i++)
			{
				columnCoordinatesArray.Add(Convert.ToDouble(columnCoordinates[i]));
			}
			CustomExtractionColumns = columnCoordinatesArray.ToArray();
		}

		protected void PerformTextAnalysis(string text)
		{
			TextAnalysisResults = new TextAnalysisResults();

			// Text of 1000 characters or more is classed as big.
			TextAnalysisResults.IsBigText = text.Length >= 1000 ? TriState.True : TriState.False;

			try
			{
				float corruptedTextConfidence = CorruptedTextAnalysis.CalculateCorruptedTextConfidence(text);

				// The confidence is lowered by 0.3 only when it lies strictly between the user
				// threshold and the fixed corrupted threshold and the text has none of the listed
				// words. For example, with the default threshold of 0.5, a confidence of 0.7 drops
				// to 0.4 and the text is marked corrupted.
				if (corruptedTextConfidence > TextAnalysisCorruptedTextThreshold &&
					corruptedTextConfidence < CorruptedTextAnalysis.CorruptedThreshold &&
					text.IndexOf("abc", StringComparison.OrdinalIgnoreCase) == -1 &&
					text.IndexOf("test", StringComparison.OrdinalIgnoreCase) == -1 &&
					text.IndexOf("document", StringComparison.OrdinalIgnoreCase) == -1)
				{
					corruptedTextConfidence -= 0.3f;
				}

				// A lower confidence means more corrupted text. At or below the user threshold the
				// text counts as corrupted, and at or above the fixed threshold it counts as
				// extremely corrupted.
				TextAnalysisResults.IsCorrupted = corruptedTextConfidence <= TextAnalysisCorruptedTextThreshold;
				TextAnalysisResults.IsExtremelyCorrupted = corruptedTextConfidence >= CorruptedTextAnalysis.CorruptedThreshold;
			}
			catch (Exception)
			{
				TextAnalysisResults.IsBigText = TriState.False;
			}
		}

		public Bitmap GetPreprocessedPagePreview(int pageIndex)
		{
			Page page = Pages[pageIndex];

			SetupExtractor(page);
			// The extraction area is applied after setup, so the page bounds copied into the OCR
			// parameters below reflect that area.
			ApplyExtractionArea(page, ExtractionAreaInternal);

			var param = new OCREngine.OcrParams
			{
				Page = page,
				Document = Document,
				Resolution = OCRResolution,
				OCRMode = page.OCRMode,
				LeftX = page.LeftX,
				TopY = page.TopY,
				RightX = page.RightX,
				BottomY = page.BottomY
			};

			param.ImagePreprocessingFilters.AddRange(OCRImagePreprocessingFilters.GetCollection());
			
			Bitmap bmp = OCREngine.GetAngleCorrectedImageOfIncompleteInformation(param, out double angle, false, out uint[][] pageSegmentationResult);

			if (!SkipDemoNagsForInternalUse)
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					string trialMsg = "TRIAL VERSION";
					StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
					// The watermark font size scales with the OCR resolution, at a quarter of it
					// in points. For example, 300 dpi gives 75 pt, so the mark keeps the same
					// share of the rendered page.
					using (Font font = new Font("Arial", 0.25f * OCRResolution, FontStyle.Bold, GraphicsUnit.Point))
					using (Brush brush = new SolidBrush(Color.FromArgb(64, Color.Red)))
					{
						var pageCenter = new PointF(bmp.Width / 2f, bmp.Height / 2f);
						// Drawing at the origin after translating to the page centre, with centred
						// alignment, places the rotated text in the middle of the bitmap.
						g.TranslateTransform(pageCenter.X, pageCenter.Y);
						g.RotateTransform(-45);
						g.DrawString(trialMsg, font, brush, 0, 0, format);
						g.ResetTransform();
					}
				}
			}

			return bmp;
		}

		/// <summary>
		/// The caller does not receive the bitmap, which is disposed here after saving.
		/// </summary>
		public void SavePreprocessedPagePreview(int pageIndex, string fileName)
		{
			using (var bmp = GetPreprocessedPagePreview(pageIndex))
				bmp.Save(fileName, ImageFormat.Png);
		}

		/// <summary>
		/// Used when saving extraction profile, should be overridden in descendants
		/// </summary>
		internal override Bytescout.PDFExtractor.Internal.Serialization.IObjectData SerializeForProfile()
		{
			// Each setting is written only when it differs from its default, so a profile stores
			// only the changes. The defaults tested here must match the field initialisers and
			// DefaultValue attributes, or settings will be dropped or written needlessly.
			var resultObject = base.SerializeForProfile();

			if (XCoordinateToleranceFactor != 20.0)
				resultObject.Add("XCoordinateToleranceFactor", XCoordinateToleranceFactor);
			if (YCoordinateToleranceFactor != 30.0)
				resultObject.Add("YCoordinateToleranceFactor", YCoordinateToleranceFactor);
			if (TableXMinIntersectionRequiredInPercents != 49)
				resultObject.Add("TableXMinIntersectionRequiredInPercents", TableXMinIntersectionRequiredInPercents);
			if (TableYMinIntersectionRequiredInPercents != 50)
				resultObject.Add("TableYMinIntersectionRequiredInPercents", TableYMinIntersectionRequiredInPercents);
			if (!RTLTextAutoDetectionEnabled)
				resultObject.Add("RTLTextAutoDetectionEnabled", RTLTextAutoDetectionEnabled);
			if (!ExtractInvisibleText)
				resultObject.Add("ExtractInvisibleText", ExtractInvisibleText);
			if (!ExtractShadowLikeText)
				resultObject.Add("ExtractShadowLikeText", ExtractShadowLikeText);
			if (!ExtractAnnotations)
				resultObject.Add("ExtractAnnotations", ExtractAnnotations);
			if (!AutoAlignColumnsToHeader)
				resultObject.Add("AutoAlignColumnsToHeader", AutoAlignColumnsToHeader);
			if (!PreserveFormattingOnTextExtraction)
				resultObject.Add("PreserveFormattingOnTextExtraction", PreserveFormattingOnTextExtraction);
			// TextExtractor treats TrimSpaces and ConsiderVerticalBorders as off by default, while
			// other extractors treat them as on. So the value is written when it differs from the
			// default of that kind of extractor.
			if ((this is TextExtractor && TrimSpaces) || (!(this is TextExtractor) && !TrimSpaces))
				resultObject.Add("TrimSpaces", TrimSpaces);
			if (NormalizeText)
				resultObject.Add("NormalizeText", NormalizeText);

			if (ExtractColumnByColumn)
				resultObject.Add("ExtractColumnByColumn", ExtractColumnByColumn);
			
			// For the same reason, the spacing ratio is compared with 1.2 for TextExtractor and
			// with 1.0 for other extractors.
			if ((this is TextExtractor && DetectNewColumnBySpacesRatio != 1.2f) || (!(this is TextExtractor) && DetectNewColumnBySpacesRatio != 1f))
				resultObject.Add("DetectNewColumnBySpacesRatio", DetectNewColumnBySpacesRatio);
			// These enums are written by name, not number, so the profile stays readable even if
			// the numeric values change.
			if (ColumnDetectionByTextAlignment != ColumnDetectionByTextAlignment.None)
				resultObject.Add("ColumnDetectionByTextAlignment", ColumnDetectionByTextAlignment.ToString());
			if (ConsiderFontNames)
				resultObject.Add("ConsiderFontNames", ConsiderFontNames);
			if (ConsiderFontColors)
				resultObject.Add("ConsiderFontColors", ConsiderFontColors);
			if (ConsiderBackgroundColors)
				resultObject.Add("ConsiderBackgroundColors", ConsiderBackgroundColors);
			if (ConsiderFontSizes)
				resultObject.Add("ConsiderFontSizes", ConsiderFontSizes);
			if ((this is TextExtractor && ConsiderVerticalBorders) || (!(this is TextExtractor) && !ConsiderVerticalBorders))
				resultObject.Add("ConsiderVerticalBorders", ConsiderVerticalBorders);
			if (!ConsiderHorizontalBorders)
				resultObject.Add("ConsiderHorizontalBorders", ConsiderHorizontalBorders);
			// Custom columns are written whenever set, including as an empty array; only null is
			// skipped.
			if (CustomExtractionColumns != null)
				resultObject.Add("CustomExtractionColumns", new Internal.Serialization.ObjectData(CustomExtractionColumns));
			if (LineGroupingMode != LineGroupingMode.None)
				resultObject.Add("LineGroupingMode", LineGroupingMode.ToString());
			if (Unwrap)
				resultObject.Add("Unwrap", Unwrap);
			if (!RemoveHyphenation)
				resultObject.Add("RemoveHyphenation", RemoveHyphenation);
			if (ColumnDetectionMode != ColumnDetectionMode.None)
				resultObject.Add("ColumnDetectionMode", ColumnDetectionMode.ToString());
			if (OCRMode != OCRMode.Off)
				resultObject.Add("OCRMode", OCRMode.ToString());
			if (OCRCacheMode != OCRCacheMode.WholePage)
				resultObject.Add("OCRCacheMode", OCRCacheMode.ToString());
			if (OCRLanguage != "eng")
				resultObject.Add("OCRLanguage", OCRLanguage);
			if (OCRResolution != 300.0f)
				resultObject.Add("OCRResolution", OCRResolution);
			if (OCRAutoModeMinExistingTextLength != 8)
				resultObject.Add("OCRAutoModeMinExistingTextLength", OCRAutoModeMinExistingTextLength);
			this.OCRImagePreprocessingFilters.SerializeForProfile(ref resultObject, false);
			if (OCRDetectPageRotation)
				resultObject.Add("OCRDetectPageRotation", OCRDetectPageRotation);
			if (OCRDetectLines)
				resultObject.Add("OCRDetectLines", OCRDetectLines);
			this.OCRCorrections.SerializeForProfile(ref resultObject);
			if (TextEncodingCodePage != 28591)
				resultObject.Add("TextEncodingCodePage", TextEncodingCodePage);
			if (RotationAngle != RotationAngle.None)
				resultObject.Add("RotationAngle", RotationAngle.ToString());

			if (ShrinkMultipleSpaces)
				resultObject.Add("ShrinkMultipleSpaces", ShrinkMultipleSpaces);

			if (!String.IsNullOrEmpty(OCRWhiteList))
				resultObject.Add("OCRWhiteList", OCRWhiteList);

			if (!String.IsNullOrEmpty(OCRBlackList))
				resultObject.Add("OCRBlackList", OCRBlackList);

			if (OCRDisableAutoSegmentation)
				resultObject.Add("OCRDisableAutoSegmentation", OCRDisableAutoSegmentation);

			return resultObject;
		}
	}
}
