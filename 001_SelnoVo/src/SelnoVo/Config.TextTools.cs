using Bytescout.PDFExtractor;
using Bytescout.PDF2HTML;

namespace SelnoVo
{
    /// <summary>
    /// The text tools' settings (the other version's panels keep them in Settings.Default, CommonProperties,
    /// ExtractionSettings, HTMLSettings and the JSON panel's holder): one store, cached in Options and saved with
    /// the rest. The defaults are the extractors' own.
    /// </summary>
    partial class Config
    {
        // the text extractor's settings, shared by the text, CSV and spreadsheet panels
        public bool ExtractColumnByColumn { get { return Get<bool>("ExtractColumnByColumn", false); } set { Options["ExtractColumnByColumn"] = value; } }
        public float DetectNewColumnBySpacesRatio { get { return Get<float>("DetectNewColumnBySpacesRatio", 1.2f); } set { Options["DetectNewColumnBySpacesRatio"] = value; } }
        public bool PreserveFormattingOnTextExtraction { get { return Get<bool>("PreserveFormattingOnTextExtraction", true); } set { Options["PreserveFormattingOnTextExtraction"] = value; } }
        public bool TrimSpaces { get { return Get<bool>("TrimSpaces", true); } set { Options["TrimSpaces"] = value; } }
        public bool AutoAlignColumnsToHeader { get { return Get<bool>("AutoAlignColumnsToHeader", true); } set { Options["AutoAlignColumnsToHeader"] = value; } }
        public bool Unwrap { get { return Get<bool>("Unwrap", false); } set { Options["Unwrap"] = value; } }
        public bool RemoveHyphenation { get { return Get<bool>("RemoveHyphenation", true); } set { Options["RemoveHyphenation"] = value; } }
        public Bytescout.PDFExtractor.ColumnDetectionMode ColumnDetectionMode { get { return Get<Bytescout.PDFExtractor.ColumnDetectionMode>("ColumnDetectionMode", Bytescout.PDFExtractor.ColumnDetectionMode.ContentGroupsAndBorders); } set { Options["ColumnDetectionMode"] = value; } }
        public Bytescout.PDFExtractor.LineGroupingMode LineGroupingMode { get { return Get<Bytescout.PDFExtractor.LineGroupingMode>("LineGroupingMode", Bytescout.PDFExtractor.LineGroupingMode.None); } set { Options["LineGroupingMode"] = value; } }
        public bool ExtractCurrentPageOnly { get { return Get<bool>("ExtractCurrentPageOnly", true); } set { Options["ExtractCurrentPageOnly"] = value; } }
        public int TableXMinIntersectionRequiredInPercents { get { return Get<int>("TableXMinIntersectionRequiredInPercents", 49); } set { Options["TableXMinIntersectionRequiredInPercents"] = value; } }

        // OCR (the text panel's names; the CSV and spreadsheet panels name the same settings their own way)
        public OCRMode OcrMode { get { return Get<OCRMode>("OcrMode", OCRMode.Off); } set { Options["OcrMode"] = value; } }
        public string OcrLanguage { get { return Get<string>("OcrLanguage", "eng"); } set { Options["OcrLanguage"] = value; } }
        public int OcrResolution { get { return Get<int>("OcrResolution", 300); } set { Options["OcrResolution"] = value; } }
        public bool OcrDeskew { get { return Get<bool>("OcrDeskew", false); } set { Options["OcrDeskew"] = value; } }
        public bool OcrDilate { get { return Get<bool>("OcrDilate", false); } set { Options["OcrDilate"] = value; } }
        public bool OcrVertLinesRemover { get { return Get<bool>("OcrVertLinesRemover", false); } set { Options["OcrVertLinesRemover"] = value; } }
        public bool OcrHorzLinesRemover { get { return Get<bool>("OcrHorzLinesRemover", false); } set { Options["OcrHorzLinesRemover"] = value; } }
        public bool OcrMedianFilter { get { return Get<bool>("OcrMedianFilter", false); } set { Options["OcrMedianFilter"] = value; } }
        public bool OcrGammaCorrection { get { return Get<bool>("OcrGammaCorrection", false); } set { Options["OcrGammaCorrection"] = value; } }

        // the CSV panel's own names
        public string CSVSeparatorChar { get { return Get<string>("CSVSeparatorChar", System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator); } set { Options["CSVSeparatorChar"] = value; } }
        public string CSVQuotationChar { get { return Get<string>("CSVQuotationChar", "\""); } set { Options["CSVQuotationChar"] = value; } }
        public float CSVSpacesRatio { get { return Get<float>("CSVSpacesRatio", 1f); } set { Options["CSVSpacesRatio"] = value; } }
        public bool PreserveFormatting { get { return Get<bool>("PreserveFormatting", true); } set { Options["PreserveFormatting"] = value; } }
        public bool SaveOutputToCSVForCurrentPageOnly { get { return Get<bool>("SaveOutputToCSVForCurrentPageOnly", true); } set { Options["SaveOutputToCSVForCurrentPageOnly"] = value; } }
        public OCRMode OCRMode { get { return Get<OCRMode>("OCRMode", OCRMode.Off); } set { Options["OCRMode"] = value; } }
        public string OCRLanguage { get { return Get<string>("OCRLanguage", "eng"); } set { Options["OCRLanguage"] = value; } }
        public int OCRPDFImageRenderingResolution { get { return Get<int>("OCRPDFImageRenderingResolution", 300); } set { Options["OCRPDFImageRenderingResolution"] = value; } }
        public bool OCR_AddDeskew { get { return Get<bool>("OCR_AddDeskew", false); } set { Options["OCR_AddDeskew"] = value; } }
        public bool OCR_AddDilate { get { return Get<bool>("OCR_AddDilate", false); } set { Options["OCR_AddDilate"] = value; } }
        public bool OCR_AddVerticalLinesRemover { get { return Get<bool>("OCR_AddVerticalLinesRemover", false); } set { Options["OCR_AddVerticalLinesRemover"] = value; } }
        public bool OCR_AddHorizontalLinesRemover { get { return Get<bool>("OCR_AddHorizontalLinesRemover", false); } set { Options["OCR_AddHorizontalLinesRemover"] = value; } }
        public bool OCR_AddMedian { get { return Get<bool>("OCR_AddMedian", false); } set { Options["OCR_AddMedian"] = value; } }
        public bool OCR_AddGammaCorrection { get { return Get<bool>("OCR_AddGammaCorrection", false); } set { Options["OCR_AddGammaCorrection"] = value; } }

        // the spreadsheet panel's own names
        public int OCRResolution { get { return Get<int>("OCRResolution", 300); } set { Options["OCRResolution"] = value; } }
        public bool UseFilterDeskew { get { return Get<bool>("UseFilterDeskew", false); } set { Options["UseFilterDeskew"] = value; } }
        public bool UseFilterDilate { get { return Get<bool>("UseFilterDilate", false); } set { Options["UseFilterDilate"] = value; } }
        public bool UseFilterRemoveLinesVertical { get { return Get<bool>("UseFilterRemoveLinesVertical", false); } set { Options["UseFilterRemoveLinesVertical"] = value; } }
        public bool UseFilterRemoveLinesHorizontal { get { return Get<bool>("UseFilterRemoveLinesHorizontal", false); } set { Options["UseFilterRemoveLinesHorizontal"] = value; } }
        public bool UseFilterMedian { get { return Get<bool>("UseFilterMedian", false); } set { Options["UseFilterMedian"] = value; } }
        public bool UseFilterGammaCorrection { get { return Get<bool>("UseFilterGammaCorrection", false); } set { Options["UseFilterGammaCorrection"] = value; } }

        // the HTML panel's own names
        public HTMLExtractionMode ExtractionMode { get { return Get<HTMLExtractionMode>("ExtractionMode", HTMLExtractionMode.HTMLWithCSS); } set { Options["ExtractionMode"] = value; } }
        public bool HightTextPos { get { return Get<bool>("HightTextPos", false); } set { Options["HightTextPos"] = value; } }
        public bool TextFromControls { get { return Get<bool>("TextFromControls", false); } set { Options["TextFromControls"] = value; } }
        public bool SimpleConvert { get { return Get<bool>("SimpleConvert", true); } set { Options["SimpleConvert"] = value; } }
        public bool ColumnByColumn { get { return Get<bool>("ColumnByColumn", false); } set { Options["ColumnByColumn"] = value; } }
        public float NewTextRatio { get { return Get<float>("NewTextRatio", 1f); } set { Options["NewTextRatio"] = value; } }
        public bool MergeSpans { get { return Get<bool>("MergeSpans", false); } set { Options["MergeSpans"] = value; } }
        public bool SkipWhiteSpaces { get { return Get<bool>("SkipWhiteSpaces", true); } set { Options["SkipWhiteSpaces"] = value; } }
        public bool FonstAsImages { get { return Get<bool>("FonstAsImages", true); } set { Options["FonstAsImages"] = value; } }
        public OutputImageFormat ImageOuputFormat { get { return Get<OutputImageFormat>("ImageOuputFormat", OutputImageFormat.PNG); } set { Options["ImageOuputFormat"] = value; } }
        public Bytescout.PDF2HTML.LineGroupingMode HTMLLineGroupingMode { get { return Get<Bytescout.PDF2HTML.LineGroupingMode>("HTMLLineGroupingMode", Bytescout.PDF2HTML.LineGroupingMode.DetectAutomatically); } set { Options["HTMLLineGroupingMode"] = value; } }
        public bool ConvertCurrentPage { get { return Get<bool>("ConvertCurrentPage", true); } set { Options["ConvertCurrentPage"] = value; } }

        // the JSON panel's own names
        public bool ExtractTextAsEXCEL_AutoAlignColumnsToHeader { get { return Get<bool>("ExtractTextAsEXCEL_AutoAlignColumnsToHeader", true); } set { Options["ExtractTextAsEXCEL_AutoAlignColumnsToHeader"] = value; } }
        public Bytescout.PDFExtractor.ColumnDetectionMode ExtractTextAsEXCEL_ColumnDetectionMode { get { return Get<Bytescout.PDFExtractor.ColumnDetectionMode>("ExtractTextAsEXCEL_ColumnDetectionMode", Bytescout.PDFExtractor.ColumnDetectionMode.ContentGroupsAndBorders); } set { Options["ExtractTextAsEXCEL_ColumnDetectionMode"] = value; } }
        public float ExtractTextAsEXCEL_DetectNewColumnBySpacesRatio { get { return Get<float>("ExtractTextAsEXCEL_DetectNewColumnBySpacesRatio", 1f); } set { Options["ExtractTextAsEXCEL_DetectNewColumnBySpacesRatio"] = value; } }
        public bool ExtractTextAsEXCEL_ExtractFromAllPages { get { return Get<bool>("ExtractTextAsEXCEL_ExtractFromAllPages", true); } set { Options["ExtractTextAsEXCEL_ExtractFromAllPages"] = value; } }
        public Bytescout.PDFExtractor.LineGroupingMode ExtractTextAsEXCEL_LineGroupingMode { get { return Get<Bytescout.PDFExtractor.LineGroupingMode>("ExtractTextAsEXCEL_LineGroupingMode", Bytescout.PDFExtractor.LineGroupingMode.None); } set { Options["ExtractTextAsEXCEL_LineGroupingMode"] = value; } }
        public string ExtractTextAsEXCEL_OCRLanguage { get { return Get<string>("ExtractTextAsEXCEL_OCRLanguage", "eng"); } set { Options["ExtractTextAsEXCEL_OCRLanguage"] = value; } }
        public OCRMode ExtractTextAsEXCEL_OCRMode { get { return Get<OCRMode>("ExtractTextAsEXCEL_OCRMode", OCRMode.Off); } set { Options["ExtractTextAsEXCEL_OCRMode"] = value; } }
        public int ExtractTextAsEXCEL_OCRResolution { get { return Get<int>("ExtractTextAsEXCEL_OCRResolution", 300); } set { Options["ExtractTextAsEXCEL_OCRResolution"] = value; } }
        public bool ExtractTextAsEXCEL_PreserveFormattingOnTextExtraction { get { return Get<bool>("ExtractTextAsEXCEL_PreserveFormattingOnTextExtraction", true); } set { Options["ExtractTextAsEXCEL_PreserveFormattingOnTextExtraction"] = value; } }
        public int ExtractTextAsEXCEL_TableXMinIntersectionRequiredInPercents { get { return Get<int>("ExtractTextAsEXCEL_TableXMinIntersectionRequiredInPercents", 49); } set { Options["ExtractTextAsEXCEL_TableXMinIntersectionRequiredInPercents"] = value; } }
        public bool ExtractTextAsEXCEL_TrimSpaces { get { return Get<bool>("ExtractTextAsEXCEL_TrimSpaces", true); } set { Options["ExtractTextAsEXCEL_TrimSpaces"] = value; } }
        public bool ExtractTextAsEXCEL_UseImagePreprocessingDeskew { get { return Get<bool>("ExtractTextAsEXCEL_UseImagePreprocessingDeskew", false); } set { Options["ExtractTextAsEXCEL_UseImagePreprocessingDeskew"] = value; } }
        public bool ExtractTextAsEXCEL_UseImagePreprocessingDilate { get { return Get<bool>("ExtractTextAsEXCEL_UseImagePreprocessingDilate", false); } set { Options["ExtractTextAsEXCEL_UseImagePreprocessingDilate"] = value; } }
        public bool ExtractTextAsEXCEL_UseImagePreprocessingVerticalLinesRemover { get { return Get<bool>("ExtractTextAsEXCEL_UseImagePreprocessingVerticalLinesRemover", false); } set { Options["ExtractTextAsEXCEL_UseImagePreprocessingVerticalLinesRemover"] = value; } }
        public bool ExtractTextAsEXCEL_UseImagePreprocessingHorizontalLinesRemover { get { return Get<bool>("ExtractTextAsEXCEL_UseImagePreprocessingHorizontalLinesRemover", false); } set { Options["ExtractTextAsEXCEL_UseImagePreprocessingHorizontalLinesRemover"] = value; } }
        public bool ExtractTextAsEXCEL_UseImagePreprocessingMedian { get { return Get<bool>("ExtractTextAsEXCEL_UseImagePreprocessingMedian", false); } set { Options["ExtractTextAsEXCEL_UseImagePreprocessingMedian"] = value; } }
        public bool ExtractTextAsEXCEL_UseImagePreprocessingGammaCorrection { get { return Get<bool>("ExtractTextAsEXCEL_UseImagePreprocessingGammaCorrection", false); } set { Options["ExtractTextAsEXCEL_UseImagePreprocessingGammaCorrection"] = value; } }
    }
}
