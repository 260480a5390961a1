// The tool panels' settings, kept while the program runs (the other version keeps its merge list on its Program class
// the same way).
using System.Collections.Generic;
using Bytescout.PDFExtractor;

internal static class ExportSettings
{
    // merge (FileListControl): the files in their order, and the merger's options
    internal static readonly List<string> FileNames = new List<string>();

    internal static readonly List<string> BookmarkTitles = new List<string>();

    internal static bool ReuseResources = true;

    internal static bool KeepBookmarks;

    // XML (PageEditor): the current page only, or a page range
    internal static bool SplitCurrentPage = true;

    // detect tables (ExtractionSettingsControl): the region detector's settings, as RegionTableExtractor's defaults,
    // and whether the tables are found with no settings (AutoTableExtractor)
    internal static int LinesPerTextLine = 3;

    internal static int CharsPerLine = 3;

    internal static int LinesInTable;

    internal static int HeaderFooterLines;

    internal static float DetectNewColumnBySpacesRatio = 1f;

    internal static ColumnDetectionMode ColumnDetectionMode = ColumnDetectionMode.BorderedTables;

    internal static bool CheckColumnsBySpaces = true;

    internal static bool UseAutoDetection;

    // find text (ExtractorPanel): the text, how it is searched, and the OCR settings
    internal static string ReplaceText = "";

    internal static bool ReplaceCaseSensitive;

    internal static bool ReplaceSimilarText;

    internal static ExtractionMode2 ReplaceSizeTolerance;

    internal static bool ReplacePluralWords;

    internal static int ReplaceMinimalAccuracy = 1;

    internal static OCRMode OcrMode = OCRMode.Off;

    internal static string OcrLanguage = "eng";

    internal static int OcrResolution = 300;

    internal static bool OcrDetectPageRotation;

    internal static List<ImageFilter> OcrImageFilters = new List<ImageFilter>();

    // make searchable (SelnoVo.OcrSettingsControl): the maker's OCR settings as a profile, and the current page
    // (OcrAllPages, the name of its first radio button) or the range from OcrStartPage to OcrEndPage (zero-based)
    internal static string OcrSettingsDescription;

    internal static bool OcrAllPages = true;

    internal static int OcrStartPage;

    internal static int OcrEndPage;

    // the OCR settings analyser (OcrPanel): its last result and log, and the result as the filters that its menu
    // hands on (as JSON, or as the filters)
    internal static ImageFilterSettings ScanResult;

    internal static string[] ScanLog;

    internal static string RubbishFilter, OrderNumberFilter, InterchangeNumberFilter, MarketNumberFilter, InvalidFilter, SuspectFilter;

    internal static List<ImageFilter> AllFindings;

    // raster image (PdfExportOptionsControl): the renderer's options as JSON, the page choice, resolution and format
    internal static string SettingsXml;

    internal static bool CurrentPageOnly = true;

    internal static int Resolution = 300;

    internal static Bytescout.PDFRenderer.OutputFormat Format = Bytescout.PDFRenderer.OutputFormat.PNG;

    internal static bool MultipageTiff;

    // vector image (ExportPanel2)
    internal static bool ExportCurrentPageOnly = true;

    // extract images (ExtractionOptionsPanel): the extractor's options as JSON and the pages
    internal static string ImageExtractorSettings;

    internal static bool ExtractImagesFromAllPages = true;

    internal static int ExtractImagesFirstPage;

    internal static int ExtractImagesLastPage;

    // split (ExportPanel3): the action is 0 split at a page, 1 extract a range, 2 remove a range; pages are 1-based
    internal static string SplitSourceFile;

    internal static int SplitAction;

    internal static int SplitPageCount = 1, SplitAtPage = 1, ExtractFromPage = 1, ExtractToPage = 1, RemoveFromPage = 1, RemoveToPage = 1;

    internal static bool CompressSplitOutput;

    // stamp (SelnoVo.PropertiesUtilityStamper; the other version calls this holder UtilityParams)
    internal static string StampImageFile;

    internal static bool StampImageTransparent;

    internal static bool StampCurrentPageOnly;

    internal static System.Drawing.RectangleF StampRectangle;

    internal static int StampFirstPage;

    internal static int StampLastPage = -1;
}
