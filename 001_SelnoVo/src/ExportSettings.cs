// Written from its callers (the tool panels): the panels' settings, kept for the session (the other
// version keeps its merge list on its Program class the same way).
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
}
