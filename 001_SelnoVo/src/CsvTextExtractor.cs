using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Bytescout.PDFExtractor;

// ReSharper disable CheckNamespace
// ReSharper disable UnassignedField.Compiler
// ReSharper disable InconsistentNaming

internal class CsvTextExtractor : TableExtractorBase, ICsvExtractor

{
    private StringBuilder textCollector;
    private bool allowStandalonePunctuation;
    private bool normalizeCsv;
    private string pageSeparator;
    private bool detectUnderline;
    private bool detectStrikeout;

    internal override OutputFormat2 Layout {
        get {
            return OutputFormat2.Csv;
        }
    }

    /// <summary>
    /// Gets or sets the symbol that is used as column separator in CSV file. By default, taken from Windows regional settings.
    /// </summary>
    /// <value>CSV formatting delimiter symbol.</value>
    [Description("Sets the CSV separator symbol. Default symbol is taken from Windows regional settings ('List Separator').")]
    [Category("CSV Format")]
    public string CSVSeparatorSymbol {
        get {
            return separatorSymbol;
        }
        set {
            if (string.Compare(
                    value,
                    "[CSV Separator Symbol]",
                    StringComparison.OrdinalIgnoreCase)
                == 0)
                separatorSymbol = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            else
                separatorSymbol = value ??
                    CultureInfo.CurrentCulture.TextInfo
                        .ListSeparator;
        }
    }

    /// <summary>
    /// Gets or sets the symbol to put if CSV delimiter (column separator) symbol found in CSV data. Set it to null or empty string to disable quotation logic.
    /// </summary>
    /// <value>The CSV quotation symbol.</value>
    [Description("Sets the CSV quotation symbol. Default is double quote.")]
    [Category("CSV Format")]
    [DefaultValue("\"")]
    public string CSVQuotaionSymbol {
        get {
            return quotationSymbol;
        }
        set {
            quotationSymbol = value ?? string.Empty;
        }
    }

    [DefaultValue(false)]
    [Description("Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object.")]
    [Category("Text Extraction")]
    public bool AllowStandalonePunctuation {
        get {
            return allowStandalonePunctuation;
        }
        set {
            allowStandalonePunctuation = value;
        }
    }

    [Description("Makes CSV data produced from multiple pages contain the same number of columns. This may be required for data export tools that do not support CSV with variable number of columns per row. ")]
    [Category("Text Extraction")]
    [DefaultValue(false)]
    public bool NormalizeCSV {
        get {
            return normalizeCsv;
        }
        set {
            normalizeCsv = value;
        }
    }

    /// <summary>
    /// Gets or sets the page separator that is inserted between pages in the CSV data.
    /// </summary>
    /// <value>The page separator.</value>
    [Description("Sets the page separator. If not empty, the extractor will insert between pages in the generated CSV data a row that will contain specified text in the first column.")]
    [Category("Text Extraction")]
    [DefaultValue(null)]
    public string PageSeparator {
        get {
            return pageSeparator;
        }
        set {
            pageSeparator = value;
        }
    }

    /// <summary>
    ///  When true text extraction will detect "underline" text style.
    /// </summary>
    [DefaultValue(false)]
    [Description("Sets whether to detect the 'underline' text style.")]
    [Category("Text Extraction")]
    public bool DetectUnderlineTextStyle {
        get {
            return detectUnderline;
        }
        set {
            detectUnderline = value;
        }
    }

    /// <summary>
    ///  When true text extraction will detect "strikeout" text style.
    /// </summary>
    [DefaultValue(false)]
    [Description("Sets whether to detect the 'strikeout' text style.")]
    [Category("Text Extraction")]
    public bool DetectStrikeoutTextStyle {
        get {
            return detectStrikeout;
        }
        set {
            detectStrikeout = value;
        }
    }

    private string separatorSymbol = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
    private string quotationSymbol = "\"";

    /// <summary>
    /// Initializes a new instance of the <see cref="CsvTextExtractor"/> class.
    /// </summary>
    public CsvTextExtractor() {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CsvTextExtractor"/> class.
    /// </summary>
    /// <param name="applicationId">The application id.</param>
    /// <param name="registrationKey">The registration key.</param>
    public CsvTextExtractor(string applicationId, string registrationKey)
        : base(applicationId, registrationKey) {
        separatorSymbol = CultureInfo.CurrentCulture.TextInfo
            .ListSeparator;
        quotationSymbol = "\"";
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be returned as CSV string.
    /// </summary>
    /// <returns>CSV data as as string</returns>
    public string ExtractCsv() {
        return ExtractCsvRange(0, -1);
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be returned as CSV string.
    /// </summary>
    /// <param name="pageIndexFrom">Starting page index of the range.</param>
    /// <param name="pageIndexTo">Ending page index of the range.</param>
    /// <returns>CSV data as as string</returns>
    public string ExtractCsvRange(int pageIndexFrom, int pageIndexTo) {
        if (SourceDocument == null)
            throw new ExtractionException(StringDecoder.Lookup("", 61588));
        var pageIDs = new List<int>();
        if (pageIndexFrom < 0)
            pageIndexFrom = 0;
        if (pageIndexTo < 0 || pageIndexTo > TextObjects.Count - 1)
            pageIndexTo = TextObjects.Count - 1;
        if (pageIndexFrom > pageIndexTo)
            throw new ExtractionException(StringDecoder.Lookup("", 62020));
        for (var pi = pageIndexFrom;
             pi <= pageIndexTo;
             pi++) pageIDs.Add(pi);
        return ExtractCsvPages(pageIDs);
    }

    /// <summary>
    /// Extracts CSV data from the PDF document specified in Source property using advanced text extraction mode. 
    /// Recognized text contained in the pages of the PDF document will be returned as CSV string.
    /// </summary>
    /// <param name="pageSet">A set of page ranges, e.g. "1-4;10-; -2; 3-5".</param>
    /// <returns></returns>
    public string ExtractCsvByPageSpec(string pageSet) {
        if (SourceDocument == null)
            throw new ExtractionException(StringDecoder.Lookup("", 57635));
        return ExtractCsvPages(ByteConverter.ParsePageSet(pageSet, TextObjects.Count));
    }

    /// <summary>
    /// Extracts CSV data from the PDF document specified in Source property using advanced text extraction mode. 
    /// Recognized text contained in the pages of the PDF document will be returned as CSV string.
    /// </summary>
    /// <param name="pageIDs">A list of page IDs to proceess</param>
    /// <returns>CSV data as as string</returns>
    /// <exception cref="System.ArgumentException">Page ID list cannot be null.</exception>
    [ComVisible(false)]
    public string ExtractCsvPages(IList<int> pageIDs) {
        if (ConfigFlags.IsRestricted &&
            !ConfigFlags.AllowCsv)
            throw new ExtractionException(StringDecoder.Lookup("", 57677));

        if (SourceDocument == null) throw new ExtractionException(StringDecoder.Lookup("", 57668));

        if (pageIDs == null)
            throw new ArgumentException(
                "Page ID list cannot be null.");

        PrepareExtraction();

        var OCRMode_repairFonts =
            OCRMode == OCRMode.AutoRepairFonts;
        var OCRMode_old = OCRMode;
        while (true) {
            var cancel = false;

            var result = new StringWriter();
            var totalAverageParagraphSpacing = 0.0f;
            var totalPagesProcessed = 0;
            if (NormalizeFlag || OCRMode_repairFonts)
                textCollector =
                    new StringBuilder();
            var allRows =
                new List<
                    List<List<object>>>();
            int currentTotalColumns = 0;
            var delimiters = new CsvOptions {
                QuoteChar = CSVQuotaionSymbol[0],
                SeparatorChar = CSVSeparatorSymbol[0],
                AlternativeSeparator = ";",
                QuoteIfNeeded = true
            };
            try {
                for (var i = 0; i < pageIDs.Count; i++) {
                    var pageIndex = i;
                    var pagesInRange =
                        pageIDs.Count;
                    var page =
                        (PageData)TextObjects[pageIDs[i]];
                    page.CancelRequested =
                        (double progress, ref bool cancelPage) => {
                            ReportProgress(
                                ProgressStage.TextExtraction,
                                pageIndex * 100f / pagesInRange
                                + progress / pagesInRange,
                                ref cancelPage);
                            if (!cancelPage) return;
                            AbortExtraction();
                        };
                    ApplySettings(
                        page);
                    page.allowPunctuation =
                        AllowStandalonePunctuation;
                    page.trimLeading =
                        DetectUnderlineTextStyle;
                    page.trimTrailing =
                        DetectStrikeoutTextStyle;
                    ApplyExtractionArea(
                        page,
                        ExtractionArea);
                    if (NeedsLayoutRebuild()) page.RebuildRequested = true;
                    if (CustomExtractionColumns != null &&
                        CustomExtractionColumns.Length > 0) {
                        page.CachedLines.Clear();
                        page.CachedLines.AddRange(
                            CustomExtractionColumns);
                    }

                    page.BuildCellGrid(
                        false);

                    CustomColumnsValues =
                        page.ColumnStarts.ToArray();
                    ExtractedRegions = page.Regions;
                    var rows =
                        BuildRows(
                            page,
                            ref
                                currentTotalColumns);
                    if (!string.IsNullOrEmpty(
                            PageSeparator) &&
                        i < pageIDs.Count - 1) {
                        var lastRow =
                            new List<
                                object>();
                        lastRow.Add(
                            PageSeparator);
                        for (int c = rows.Count > 0
                                    ? rows[rows.Count - 1].Count
                                    : 1,
                             j = 1;
                             j < c;
                             j++)
                            lastRow.Add(
                                "");
                        rows.Add(
                            lastRow);
                    }

                    if (NormalizeCSV)
                        allRows.Add(
                            rows);
                    else
                        foreach (var row in rows)
                            result.WriteLine(
                                CsvWriter.FormatRow(
                                    row,
                                    delimiters)
                                + CSVSeparatorSymbol);
                    totalAverageParagraphSpacing +=
                        page.AverageParagraphSpacing;
                    totalPagesProcessed +=
                        page.AverageParagraphSpacing > 0 ? 1 : 0;
                    page.CancelRequested =
                        null;
                }

                if (NormalizeCSV)
                    foreach (var rows in allRows) {
                        foreach (var row in rows) {
                            if (row.Count < currentTotalColumns) {
                                var needToAdd =
                                    currentTotalColumns -
                                    row.Count;
                                for (var j = 0;
                                     j < needToAdd;
                                     j++)
                                    row.Add(
                                        "");
                            }

                            result.WriteLine(
                                CsvWriter.FormatRow(
                                    row,
                                    delimiters));
                        }
                    }

                OcrIndex = totalPagesProcessed;
                OcrScale =
                    totalPagesProcessed > 0
                        ? totalAverageParagraphSpacing
                          / totalPagesProcessed
                        : 0;
                ReportProgress(
                    ProgressStage.TextExtraction,
                    100.0F,
                    ref
                        cancel);
                if (cancel)
                    AbortExtraction();
                if (NormalizeFlag || OCRMode_repairFonts)
                    AnalyzeTextQuality(textCollector.ToString());
                if (OCRMode_repairFonts &&
                    PageScanInfo.Kind == DocumentKind.UnreadableText &&
                    PageScanInfo.RepairPossible) {
                    OCRMode =
                        Bytescout.PDFExtractor
                            .OCRMode
                            .
                            TextFromImagesAndVectorsAndRepairedFonts;
                    OCRMode_repairFonts =
                        false;
                    TextObjects.Reset();
                    CachedOcrData = null;
                    continue;
                }

                OCRMode = OCRMode_old;
                return result.ToString();
            }
            catch (CancelException) {
                throw new OperationCancelledException();
            }
        }
    }

    private void AbortExtraction() {
        ResetExtractionState();
        throw new CancelException();
    }

    private List<List<object>> BuildRows(
        PageData page,
        ref
            int
            currentTotalColumns) {
        var rows =
            new List<List<object>>();

        var totalLines = page.CellRowCount;
        var addRows = true;
        for (var i = 0; i < totalLines; i++) {
            var columns = page.GetRowCellCount(i);
            var row =
                new List<object>();
            var hadRealText = false;
            for (var j = 0; j < columns; j++) {
                var text = page.GetCellText(i, j)
                           ?? "";
                if (TrimSpaces)
                    text = text.Trim();
                if (NormalizeText)
                    text = ByteConverter.NormalizeString(
                        text);
                if (PreserveFormattingOnTextExtraction ||
                    text.Trim().Length >
                    0) {
                    textCollector?.Append(text)
                        .Append(' ');
                    if (hadRealText == false &&
                        text.Length > 0)
                        hadRealText =
                            true;
                    row.Add(
                        text);
                }
            }

            var addRow = true;
            if (TrimSpaces && addRows) {
                if (hadRealText)
                    addRows =
                        false; // don't add blank rows before text
                else
                    addRow = false;
            }

            if (addRow) rows.Add(row);
            if (columns > currentTotalColumns)
                currentTotalColumns =
                    columns;
        }

        return rows;
    }

    /// <summary>
    /// Extracts CSV data from the PDF document specified in Source property using advanced text extraction mode. 
    /// Recognized text contained in the page of the PDF document will be returned as CSV string.
    /// </summary>
    /// <param name="pageID">A zero based page index to parse.</param>
    /// <returns>CSV data as as string</returns>
    public string ExtractCsvPage(int pageID) {
        return ExtractCsvRange(pageID, pageID);
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be saved as CSV file.
    /// </summary>
    /// <param name="destinationFile">Destination file path and name.</param>
    public void SaveCsv(string destinationFile) {
        SaveCsv(destinationFile,
            Encoding.UTF8);
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be saved as CSV file.
    /// </summary>
    [ComVisible(false)]
    public void SaveCsv(string destinationFile,
        Encoding destCodePage) {
        var content =
            ExtractCsv();

        try {
            using (var sw =
                   new StreamWriter(
                       destinationFile, false,
                       destCodePage)) {
                sw.Write(content);
            }
        }
        catch (Exception ex) {
            throw new ExtractionException(
                StringDecoder.Lookup("", 60281), ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be saved as CSV file.
    /// </summary>
    /// <param name="destinationFile">Destination file path and name.</param>
    /// <param name="pageIndexFrom">Standing page index of the range.</param>
    /// <param name="pageIndexTo">Ending page index of the range.</param>
    public void SaveCsvRange(int pageIndexFrom, int pageIndexTo,
        string destinationFile) {
        SaveCsvRange(pageIndexFrom, pageIndexTo, destinationFile,
            Encoding.UTF8);
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be saved as CSV file.
    /// </summary>
    [ComVisible(false)]
    public void SaveCsvRange(int pageIndexFrom, int pageIndexTo,
        string destinationFile,
        Encoding destCodePage) {
        var content =
            ExtractCsvRange(
                pageIndexFrom,
                pageIndexTo);

        try {
            using (var sw =
                   new StreamWriter(
                       destinationFile, false,
                       destCodePage)) {
                sw.Write(content);
            }
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be saved as CSV file.
    /// </summary>
    /// <param name="destinationFile">Destination file path and name.</param>
    /// <param name="pageSet">The page range.</param>
    public void SaveCsvByPageSpec(string pageSet,
        string destinationFile) {
        SaveCsvByPageSpec(pageSet, destinationFile,
            Encoding.UTF8);
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be saved as CSV file.
    /// </summary>
    [ComVisible(false)]
    public void SaveCsvByPageSpec(string pageSet,
        string destinationFile,
        Encoding destCodePage) {
        var content =
            ExtractCsvByPageSpec(
                pageSet);

        try {
            using (var sw =
                   new StreamWriter(
                       destinationFile, false,
                       destCodePage)) {
                sw.Write(content);
            }
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be saved as CSV file.
    /// </summary>
    /// <param name="destinationFile">Destination file path and name.</param>
    /// <param name="pageIDs">A list of page IDs to parse.</param>
    [ComVisible(false)]
    public void SaveCsvPages(IList<int> pageIDs,
        string destinationFile) {
        SaveCsvPages(pageIDs, destinationFile,
            Encoding.UTF8);
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be saved as CSV file.
    /// </summary>
    [ComVisible(false)]
    public void SaveCsvPages(IList<int> pageIDs,
        string destinationFile,
        Encoding destCodePage) {
        var content =
            ExtractCsvPages(
                pageIDs);

        try {
            using (var sw =
                   new StreamWriter(
                       destinationFile, false,
                       destCodePage)) {
                sw.Write(content);
            }
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsv(Stream targetStream) {
        var content =
            ExtractCsv();

        try {
            var sw =
                new StreamWriter(
                    targetStream);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsv(Stream targetStream,
        Encoding
            destCodePage) {
        var content =
            ExtractCsv();

        try {
            var sw =
                new StreamWriter(
                    targetStream,
                    destCodePage);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsvRange(int pageIndexFrom, int pageIndexTo,
        Stream targetStream) {
        var content =
            ExtractCsvRange(
                pageIndexFrom,
                pageIndexTo);

        try {
            var sw =
                new StreamWriter(
                    targetStream);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsvRange(int pageIndexFrom, int pageIndexTo,
        Stream targetStream,
        Encoding
            destCodePage) {
        var content =
            ExtractCsvRange(
                pageIndexFrom,
                pageIndexTo);

        try {
            var sw =
                new StreamWriter(
                    targetStream,
                    destCodePage);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsvByPageSpec(string pageSet,
        Stream targetStream) {
        var content =
            ExtractCsvByPageSpec(
                pageSet);

        try {
            var sw =
                new StreamWriter(
                    targetStream);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsvByPageSpec(string pageSet,
        Stream targetStream,
        Encoding
            destCodePage) {
        var content =
            ExtractCsvByPageSpec(
                pageSet);

        try {
            var sw =
                new StreamWriter(
                    targetStream,
                    destCodePage);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsvPages(IList<int> pageIDs,
        Stream targetStream) {
        var content =
            ExtractCsvPages(
                pageIDs);

        try {
            var sw =
                new StreamWriter(
                    targetStream);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsvPages(IList<int> pageIDs,
        Stream targetStream,
        Encoding
            destCodePage) {
        var content =
            ExtractCsvPages(
                pageIDs);

        try {
            var sw =
                new StreamWriter(
                    targetStream,
                    destCodePage);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to XML extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the page of the PDF document will be saved as CSV file.
    /// </summary>
    public void SaveCsvPage(int pageID,
        string destinationFile) {
        SaveCsvPage(pageID, destinationFile,
            Encoding.UTF8);
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the page of the PDF document will be saved as CSV file.
    /// </summary>
    [ComVisible(false)]
    public void SaveCsvPage(int pageID,
        string destinationFile,
        Encoding destCodePage) {
        var content =
            ExtractCsvPage(
                pageID);

        try {
            using (var sw =
                   new StreamWriter(
                       destinationFile, false,
                       destCodePage)) {
                sw.Write(content);
            }
        }
        catch (Exception ex) {
            throw new ExtractionException(
                "There was an error writing PDF to CSV extractor ouput file. Make sure the file path is valid and the extracted data is valid.", ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the page of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsvPage(int pageID,
        Stream targetStream) {
        var content =
            ExtractCsvPage(
                pageID);

        try {
            var sw =
                new StreamWriter(
                    targetStream);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                StringDecoder.Lookup("", 59984), ex);
        }
    }

    /// <summary>
    /// Generates CSV data from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the page of the PDF document will be written to the stream.
    /// </summary>
    [ComVisible(false)]
    public void WriteCsvPage(int pageID,
        Stream targetStream,
        Encoding
            destCodePage) {
        var content =
            ExtractCsvPage(
                pageID);

        try {
            var sw =
                new StreamWriter(
                    targetStream,
                    destCodePage);

            sw.Write(content);
            sw.Flush();
        }
        catch (Exception ex) {
            throw new ExtractionException(
                StringDecoder.Lookup("", 63050), ex);
        }
    }

    /// <summary>
    /// Generates CSV data as a byte array from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be returned as CSV string.
    /// </summary>
    /// <returns>CSV data as bytes array</returns>
    public object ToCsvBytes() {
        using (var ms = new MemoryStream()) {
            WriteCsv(ms);

            return ByteConverter.ToVariant(ms.ToArray());
        }
    }

    /// <summary>
    /// Generates CSV data as a byte array from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be returned as CSV string.
    /// </summary>
    /// <returns>CSV data as bytes array</returns>
    public object ToCsvRangeBytes(int pageIndexFrom, int pageIndexTo) {
        using (var ms = new MemoryStream()) {
            WriteCsvRange(pageIndexFrom,
                pageIndexTo, ms);

            return ByteConverter.ToVariant(ms.ToArray());
        }
    }

    /// <summary>
    /// Generates CSV data as a byte array from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the pages of the PDF document will be returned as CSV string.
    /// </summary>
    /// <returns>CSV data as bytes array</returns>
    public object ToCsvPageSpecBytes(string pageSet) {
        using (var ms = new MemoryStream()) {
            WriteCsvByPageSpec(pageSet, ms);

            return ByteConverter.ToVariant(ms.ToArray());
        }
    }

    /// <summary>
    /// Generates CSV data as a byte array from the PDF document specified in Source property using advanced text extraction mode.
    /// Recognized text contained in the page of the PDF document will be returned as CSV string.
    /// </summary>
    /// <returns>CSV data as bytes array</returns>
    public object ToCsvPageBytes(int pageID) {
        using (var ms = new MemoryStream()) {
            WriteCsvPage(pageID, ms);

            return ByteConverter.ToVariant(ms.ToArray());
        }
    }

    internal override JsonObject GetProfileSettings() {
        var result =
            base
                .GetProfileSettings();

        result.Add(
            "csv-format",
            (OptionValue)
                CSVSeparatorSymbol);
        if (CSVQuotaionSymbol != "\"")
            result.Add(
                "csv-format-quote",
                (OptionValue)
                    CSVQuotaionSymbol);
        if (AllowStandalonePunctuation)
            result.Add(
                "text-extraction-punctuation",
                (OptionValue)
                    AllowStandalonePunctuation);
        if (NormalizeCSV)
            result.Add(
                "text-extraction-normalize-csv",
                (OptionValue)
                    NormalizeCSV);
        if (PageSeparator != null)
            result.Add(
                "text-extraction-page-separator",
                (OptionValue)
                    PageSeparator);
        if (DetectUnderlineTextStyle)
            result.Add(
                "text-extraction-underline",
                (OptionValue)
                    DetectUnderlineTextStyle);
        if (DetectStrikeoutTextStyle)
            result.Add(
                "text-extraction-strike",
                (OptionValue)
                    DetectStrikeoutTextStyle);

        return result;
    }
}
