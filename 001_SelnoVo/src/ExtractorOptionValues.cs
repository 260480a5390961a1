/*
 * Exposes fixed option values for the Bytescout.PDFExtractor library, plus System.Drawing image
 * formats, as read-only instance properties, so callers can pick settings through an instance
 * rather than naming the enum types directly. Each getter returns the same constant on every call
 * and reads no state. The only state is the host reference stored by the constructor, and no
 * getter uses it. Several groups are built by casting integers 0, 1 or 2 to the enum instead of
 * naming a member.
 */
using Bytescout.PDFExtractor;

internal class ExtractorOptionValues
{
	/// <summary>
	/// Assigned once in the constructor and never reassigned, so Source returns the same object for
	/// the life of this instance.
	/// </summary>
	private readonly ExtractorHost host;

	internal ExtractorHost Source => host;

	/// <summary>
	/// Stores the argument as given with no null check, so a null host is accepted and Source then
	/// returns null.
	/// </summary>
	internal ExtractorOptionValues(ExtractorHost source)
	{
		host = source;
	}

	/// <summary>
	/// The cast yields whichever ExtractionMode member has underlying value 0, or an unnamed value
	/// if the enum defines none, so this depends on the enum's numbering rather than on a member
	/// name.
	/// </summary>
	public ExtractionMode StateOff
	{
		get { return (ExtractionMode)0; }
	}

	public ExtractionMode StateOn
	{
		get { return (ExtractionMode)1; }
	}

	public OCRMode OcrOff
	{
		get { return OCRMode.Off; }
	}

	public OCRMode OcrAuto
	{
		get { return OCRMode.Auto; }
	}

	public OCRMode OcrAutoRepairFonts
	{
		get { return OCRMode.AutoRepairFonts; }
	}

	public OCRMode OcrTextFromImagesAndVectorsAndFonts
	{
		get { return OCRMode.TextFromImagesAndVectorsAndFonts; }
	}

	public OCRMode OcrTextFromImagesAndVectorsAndRepairedFonts
	{
		get { return OCRMode.TextFromImagesAndVectorsAndRepairedFonts; }
	}

	public OCRMode OcrTextFromRepairedFontsOnly
	{
		get { return OCRMode.TextFromRepairedFontsOnly; }
	}

	public OCRMode OcrTextFromImagesAndRepairedFonts
	{
		get { return OCRMode.TextFromImagesAndRepairedFonts; }
	}

	public OCRMode OcrTextFromImagesAndFonts
	{
		get { return OCRMode.TextFromImagesAndFonts; }
	}

	public OCRMode OcrTextFromImagesOnly
	{
		get { return OCRMode.TextFromImagesOnly; }
	}

	public OCRMode OcrTextFromVectorsOnly
	{
		get { return OCRMode.TextFromVectorsOnly; }
	}

	public OCRMode OcrTextFromImagesAndVectorsOnly
	{
		get { return OCRMode.TextFromImagesAndVectorsOnly; }
	}

	public OCRMode OcrTextFromVectorsAndRepairedFonts
	{
		get { return OCRMode.TextFromVectorsAndRepairedFonts; }
	}

	public OCRMode OcrTextFromVectorsAndFonts
	{
		get { return OCRMode.TextFromVectorsAndFonts; }
	}

	/// <summary>
	/// OCRCacheMode is its own enum type, distinct from OCRMode above, so these two values cannot
	/// be assigned where an OCRMode is expected.
	/// </summary>
	public OCRCacheMode OcrCacheOff
	{
		get { return OCRCacheMode.Off; }
	}

	public OCRCacheMode OcrCacheWholePage
	{
		get { return OCRCacheMode.WholePage; }
	}

	public LineGroupingMode LineGroupNone
	{
		get { return LineGroupingMode.None; }
	}

	public LineGroupingMode LineGroupByRows
	{
		get { return LineGroupingMode.GroupByRows; }
	}

	public LineGroupingMode LineGroupByColumns
	{
		get { return LineGroupingMode.GroupByColumns; }
	}

	public LineGroupingMode LineGroupJoinOrphanedRows
	{
		get { return LineGroupingMode.JoinOrphanedRows; }
	}

	public ColumnDetectionMode ColumnsContentGroupsAndBorders
	{
		get { return ColumnDetectionMode.ContentGroupsAndBorders; }
	}

	public ColumnDetectionMode ColumnsContentGroups
	{
		get { return ColumnDetectionMode.ContentGroups; }
	}

	public ColumnDetectionMode ColumnsBorders
	{
		get { return ColumnDetectionMode.Borders; }
	}

	public ColumnDetectionMode ColumnsBorderedTables
	{
		get { return ColumnDetectionMode.BorderedTables; }
	}

	public ColumnDetectionMode ColumnsContentGroupsAI
	{
		get { return ColumnDetectionMode.ContentGroupsAI; }
	}

	/// <summary>
	/// Like StateOff and StateOn, FlagClear and FlagSet come from integer casts, so their meaning
	/// follows the DocumentKind numbering.
	/// </summary>
	public DocumentKind FlagClear
	{
		get { return (DocumentKind)0; }
	}

	public DocumentKind FlagSet
	{
		get { return (DocumentKind)1; }
	}

	/// <summary>
	/// The three levels are casts of 0, 1 and 2, so each maps to the CacheMode member with that
	/// underlying value.
	/// </summary>
	public CacheMode DetailLevelNone
	{
		get { return (CacheMode)0; }
	}

	public CacheMode DetailLevelLow
	{
		get { return (CacheMode)1; }
	}

	public CacheMode DetailLevelHigh
	{
		get { return (CacheMode)2; }
	}

	/// <summary>
	/// EmbeddedImageFormat is a separate type from OutputImageFormat further down, so EmbeddedJpeg
	/// and OutputJpeg are not interchangeable despite the shared format name.
	/// </summary>
	public EmbeddedImageFormat EmbeddedJpeg
	{
		get { return EmbeddedImageFormat.JPEG; }
	}

	public EmbeddedImageFormat EmbeddedPng
	{
		get { return EmbeddedImageFormat.PNG; }
	}

	public SpreadseetOutputFormat SheetXls
	{
		get { return SpreadseetOutputFormat.XLS; }
	}

	public SpreadseetOutputFormat SheetXlsx
	{
		get { return SpreadseetOutputFormat.XLSX; }
	}

	public RotationAngle RotateNone
	{
		get { return RotationAngle.None; }
	}

	public RotationAngle Rotate90
	{
		get { return RotationAngle.Deg90; }
	}

	public RotationAngle Rotate180
	{
		get { return RotationAngle.Deg180; }
	}

	public RotationAngle Rotate270
	{
		get { return RotationAngle.Deg270; }
	}

	public BinaryFlag FlagOff
	{
		get { return (BinaryFlag)0; }
	}

	public BinaryFlag FlagOn
	{
		get { return (BinaryFlag)1; }
	}

	/// <summary>
	/// The three page modes are casts of 0, 1 and 2 on ExtractionMode2, not named members.
	/// </summary>
	public ExtractionMode2 PageModeFirst
	{
		get { return (ExtractionMode2)0; }
	}

	public ExtractionMode2 PageModeSecond
	{
		get { return (ExtractionMode2)1; }
	}

	public ExtractionMode2 PageModeThird
	{
		get { return (ExtractionMode2)2; }
	}

	public ImageHandling ImageNone
	{
		get { return ImageHandling.None; }
	}

	public ImageHandling ImageEmbed
	{
		get { return ImageHandling.Embed; }
	}

	public ImageHandling ImageOuterFile
	{
		get { return ImageHandling.OuterFile; }
	}

	public OutputImageFormat OutputPng
	{
		get { return OutputImageFormat.PNG; }
	}

	public OutputImageFormat OutputJpeg
	{
		get { return OutputImageFormat.JPEG; }
	}

	public OutputImageFormat OutputGif
	{
		get { return OutputImageFormat.GIF; }
	}

	public OutputImageFormat OutputBmp
	{
		get { return OutputImageFormat.BMP; }
	}

	/// <summary>
	/// These return the shared static ImageFormat instances from System.Drawing.Imaging, not
	/// library enums, and suit calls that take an ImageFormat such as Image.Save.
	/// </summary>
	public System.Drawing.Imaging.ImageFormat DrawingBmp
	{
		get { return System.Drawing.Imaging.ImageFormat.Bmp; }
	}

	public System.Drawing.Imaging.ImageFormat DrawingJpeg
	{
		get { return System.Drawing.Imaging.ImageFormat.Jpeg; }
	}

	public System.Drawing.Imaging.ImageFormat DrawingPng
	{
		get { return System.Drawing.Imaging.ImageFormat.Png; }
	}

	public System.Drawing.Imaging.ImageFormat DrawingTiff
	{
		get { return System.Drawing.Imaging.ImageFormat.Tiff; }
	}
}
