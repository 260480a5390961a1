/*
 * Turns the text objects of the chosen PDF pages into a spreadsheet and writes it to a file, a
 * stream or an in-memory object, as XLS or, for any other OutputFormat, through
 * ChannelWriter.Write. Every public save, write and get-data method narrows the request to
 * WriteToStream(IList<int>, Stream). That method sets up each page's PageData and lets
 * FillWorksheet copy the page's cell grid, detected numbers, fonts and column widths into one
 * worksheet per page or one shared worksheet. A pass may be repeated once with repaired-font OCR
 * when a scanned document needs it. Per-page progress goes through ProgressReporter, which can
 * abort the run, and GetProfileSettings exports the options that differ from their defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Bytescout.PDFExtractor;

internal class SpreadsheetExtractor : TableExtractorBase, IExtractorOptions
{
    /// <summary>
    /// Holds the text of every written cell, separated by spaces, for AnalyzeTextQuality. It is
    /// recreated at the start of a pass only when NormalizeFlag or auto-repair is active, and
    /// FillWorksheet appends to it through a null-conditional call.
    /// </summary>
    private StringBuilder collectedText;
    private SpreadseetOutputFormat outputFormat;
    private bool allowStandalonePunctuation;
    private string pageSeparator;
    private bool detectUnderlineTextStyle;
    private bool detectStrikeoutTextStyle;
    /// <summary>
    /// Widths by column index. A negative entry, or a column past the end of the array, falls back
    /// to the measured width in FillWorksheet.
    /// </summary>
    private double[] customColumnWidths;
    /// <summary>
    /// Both constructors replace these empty values with the current culture's separators.
    /// FillWorksheet treats any character of these strings as part of a number.
    /// </summary>
    private string numberDecimalSeparator = string.Empty;
    private string numberGroupSeparator = string.Empty;
    private bool autoDetectNumbers = true;
    private bool richTextFormatting = true;
    private bool pageToWorksheet = true;

    internal override OutputFormat2 Layout
    {
        get { return OutputFormat2.Spreadsheet; }
    }

    /// <summary>
    /// Hidden from property browsers. The value is still used to choose XLS or the other write
    /// path, and it is exported by GetProfileSettings when it is not XLS.
    /// </summary>
    [Browsable(false)]
    public SpreadseetOutputFormat OutputFormat
    {
        get { return outputFormat; }
        set { outputFormat = value; }
    }

    [Description("Sets the number decimal separator.")]
    [Category("XLS(X) Format")]
    public string NumberDecimalSeparator
    {
        get { return numberDecimalSeparator; }
        set { numberDecimalSeparator = value; }
    }

    [Description("Sets the number group separator.")]
    [Category("XLS(X) Format")]
    public string NumberGroupSeparator
    {
        get { return numberGroupSeparator; }
        set { numberGroupSeparator = value; }
    }

    [DefaultValue(true)]
    [Description("Automatically detect numbers to represent properly (as numbers) in cells in XLS and XLSX output.")]
    [Category("XLS(X) Format")]
    public bool AutoDetectNumbers
    {
        get { return autoDetectNumbers; }
        set { autoDetectNumbers = value; }
    }

    [DefaultValue(true)]
    [Description("Enables rich text formatting inside cells.")]
    [Category("XLS(X) Format")]
    public bool RichTextFormatting
    {
        get { return richTextFormatting; }
        set { richTextFormatting = value; }
    }

    [DefaultValue(true)]
    [Description("Sets whether to create separate worksheet for each page of PDF document.")]
    [Category("XLS(X) Format")]
    public bool PageToWorksheet
    {
        get { return pageToWorksheet; }
        set { pageToWorksheet = value; }
    }

    [DefaultValue(false)]
    [Description("Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object.")]
    [Category("Text Extraction")]
    public bool AllowStandalonePunctuation
    {
        get { return allowStandalonePunctuation; }
        set { allowStandalonePunctuation = value; }
    }

    [Description("Sets the page separator. If not empty and 'PageToWorksheet' is 'False', the extractor will insert between pages in the generated Excel data a row that will contain specified text in the first column.")]
    [Category("XLS(X) Format")]
    [DefaultValue((string)null)]
    public string PageSeparator
    {
        get { return pageSeparator; }
        set { pageSeparator = value; }
    }

    [DefaultValue(false)]
    [Description("Sets whether to detect the 'underline' text style.")]
    [Category("Text Extraction")]
    public bool DetectUnderlineTextStyle
    {
        get { return detectUnderlineTextStyle; }
        set { detectUnderlineTextStyle = value; }
    }

    [DefaultValue(false)]
    [Description("Sets whether to detect the 'strikeout' text style.")]
    [Category("Text Extraction")]
    public bool DetectStrikeoutTextStyle
    {
        get { return detectStrikeoutTextStyle; }
        set { detectStrikeoutTextStyle = value; }
    }

    [Description("Sets custom column widths for generated Excel spreadsheet. You can specify any number of column widths. Remaining column will have default widths.")]
    [Category("XLS(X) Format")]
    public double[] CustomColumnWidths
    {
        get { return customColumnWidths; }
        set { customColumnWidths = value; }
    }

    public SpreadsheetExtractor()
    {
        InitializeSeparators();
    }

    public SpreadsheetExtractor(string registrationName, string registrationKey)
        : base(registrationName, registrationKey)
    {
        InitializeSeparators();
    }

    /// <summary>
    /// The separators are copied once, at construction, so a later change of the current culture
    /// does not change them. FillWorksheet compares them with the culture at write time and builds
    /// its own NumberFormatInfo when they differ.
    /// </summary>
    private void InitializeSeparators()
    {
        NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
        numberDecimalSeparator = format.NumberDecimalSeparator;
        numberGroupSeparator = format.NumberGroupSeparator;
    }

    public void SaveToFile(string fileName)
    {
        SaveToFile(0, -1, fileName);
    }

    /// <summary>
    /// The file is opened with FileMode.Create before any extraction, so an existing file is
    /// truncated even when extraction then fails. Cancellation passes through unchanged; any other
    /// exception is wrapped in an ExtractionException that keeps it as the inner exception.
    /// </summary>
    public void SaveToFile(int startPage, int endPage, string fileName)
    {
        try
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                WriteToStream(startPage, endPage, stream);
            }
        }
        catch (OperationCancelledException)
        {
            throw;
        }
        catch (System.Exception exception)
        {
            throw new ExtractionException(StringDecoder.Lookup("\u0098ÀœÈœ»ƒ¼ŠÃ©ŽÃÞ­››š¹¥­˜Ÿ‚¥čá‡Ї‘ů°Žƒø‹‡Ä¾‘ƒƒĆŃĹÔĐÙÓǬZĭxĮĮīµĴîĹîⳏA!Ą——–•–”ē‘ē”ē••“••””ēė’çĜì˜ĩě–Ö瞖蒗’ƒį’ė’ĊŒ“ €ĀānjœŒ{ŒÖø¤øõł±–¢¸‘īꊫł¯†" + "½¦½¾ÚŸž•„‡ŽøÏ¹ÈÊ’", 63248), exception);
        }
    }

    /// <summary>
    /// Wraps exceptions the same way as the page-number overload, but the pages come from a range
    /// string.
    /// </summary>
    public void SaveToFile(string pageRange, string fileName)
    {
        try
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                WriteToStream(pageRange, stream);
            }
        }
        catch (OperationCancelledException)
        {
            throw;
        }
        catch (System.Exception exception)
        {
            throw new ExtractionException(StringDecoder.Lookup("\u0098ÀœÈœ»ƒ¼ŠÃ©ŽÃÞ­››š¹¥­˜Ÿ‚¥čá‡Ї‘ů°Žƒø‹‡Ä¾‘ƒƒĆÅÉÈŇĬĭÓťZĭxĮĮīµĴîĹîⳏA!Ą——–•–”ē‘ē”ē••“••””ēė’çĜì˜ĩě–Ö瞖蒗’ƒį’ė’ĊŒ“ €ĀānjœŒ{ŒÖø¤øõł±–¢¸‘īꊫł¯†" + "½¦½¾ÚŸž•„‡ŽøÏ¹ÈÊ’", 57670), exception);
        }
    }

    /// <summary>
    /// Wraps exceptions the same way as the other file overloads. The page list is passed on
    /// unchanged and is validated in WriteToStream.
    /// </summary>
    [ComVisible(false)]
    public void SaveToFile(IList<int> pageIndexes, string fileName)
    {
        try
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                WriteToStream(pageIndexes, stream);
            }
        }
        catch (OperationCancelledException)
        {
            throw;
        }
        catch (System.Exception exception)
        {
            throw new ExtractionException(StringDecoder.Lookup("\u0098ÀœÈœ»ƒ¼ŠÃ©ŽÃÞ­››š¹¥­˜Ÿ‚¥čá‡ÉԕȓŐçș؈웊–Ŀť[ƒĩƉĨþĪǴĮųƣà還|!Ą——–•–”ē‘ē”ē••“••””ēė’çĜdž“ō›‚™Ζ閜ę›䘐–™—“ь–Œ‹Øŗne`mph˃xsƒĶĶÍͨĵîĹîⳏA!Ą——–•–”ē‘ē”ē••“••””ēė’çĜì˜ĩě–Ö瞖蒗’ƒį’ė’ĊŒ“ €¬Ó³õ“°®ppcqÓ°½ĵ¤³¼´²˜³r±żĹÆ" + "«° ¥ˆŒó", 62603), exception);
        }
    }

    [ComVisible(false)]
    public void WriteToStream(Stream stream)
    {
        WriteToStream(0, -1, stream);
    }

    /// <summary>
    /// Normalizes the bounds before listing pages: a negative start becomes 0, and a negative end,
    /// or one past the last page, becomes the last page. With 5 pages, (2, -1) gives 2, 3, 4 and
    /// (3, 1) throws. With no pages the end becomes -1, so even (0, -1) throws.
    /// </summary>
    [ComVisible(false)]
    public void WriteToStream(int startPage, int endPage, Stream stream)
    {
        if (SourceDocument == null)
        {
            throw new ExtractionException(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨáןȡþ¬ěŰêÛŰߢēė–˕”Ĕ˓Õ䓈č“Ð薛ƀěƉ΢Å҃֡dz‡ø뉾‘ĵ‘ů‡í狀×Ø׊ÔÎËÊĬé¦Ā$«¡////32%2¿.//>59<98¬0ÆÇſ&á»Ę΁ąŨ’", 61912));
        }

        List<int> list = new List<int>();
        if (startPage < 0)
        {
            startPage = 0;
        }

        if (endPage < 0 || endPage > TextObjects.Count - 1)
        {
            endPage = TextObjects.Count - 1;
        }

        if (startPage > endPage)
        {
            throw new ExtractionException(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°¡ʨ̡ƾȩǚǙǚɩ˯ĀáșʑȓȇɁþ¬ěŰίăæċĆćĈïàę", 57511));
        }

        for (int page = startPage; page <= endPage; page++)
        {
            list.Add(page);
        }

        WriteToStream(list, stream);
    }

    [ComVisible(false)]
    public void WriteToStream(string pageRange, Stream stream)
    {
        if (SourceDocument == null)
        {
            throw new ExtractionException(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨáןȡþ¬ěŰêÛŰߢēė–˕”Ĕ˓Õ䓈č“Ð薛ƀěƉ΢Å҃֡dz‡ø뉾‘ĵ‘ů‡í狀×Ø׊ÔÎËÊĬé¦Ò&­££>35 :::213­11ŀ1=0// ž›–͞Ǡŀࠈ࠘Ѡ", 58293));
        }

        // ParsePageRange receives the page count, and its result is used directly as indexes into
        // TextObjects.
        WriteToStream(ByteConverter.ParsePageRange(pageRange, TextObjects.Count), stream);
    }

    [ComVisible(false)]
    public void WriteToStream(IList<int> pageIndexes, Stream stream)
    {
        // The checks run in this order: licence limits, a loaded document, then a non-null page
        // list. An empty list passes them and produces output without any worksheet.
        if (((ExtractorBase)this).ConfigFlags.IsLimited && !((ExtractorBase)this).ConfigFlags.SpreadsheetAllowed)
        {
            throw new ExtractionException(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°£ƨɳʨʖʚ˖˙ˉʢ˙ˉ˙ˋˋʖ˕ʟˆ˖ˑáшԑƳء÷۬ԂƇՇԢՏԆьЅԌҰАѭĕܙܞܗĒŦݔñࢂ۶ڬڷI\\fjvJcbtnAa`rp†høŨ@fcšÊ˃њՏԟďĻ¨¬{", 62095));
        }

        if (SourceDocument == null)
        {
            throw new ExtractionException(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°£ƨɳʨʞʮʓӾќյюӽӪٸԡҳҏҵѯӾԶзדĞķߡøңùݝݶ۝܋ܬܴ܂غٛ", 62615));
        }

        if (pageIndexes == null)
        {
            throw new System.ArgumentException(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°Ų̈Ϊѡή¡ǡխ֡", 58119));
        }

        PrepareExtraction();
        // autoRepair is true only for AutoRepairFonts and is cleared before a retry, so the loop
        // runs at most twice. originalMode lets the caller's OCRMode be restored after the retry.
        bool autoRepair = OCRMode == OCRMode.AutoRepairFonts;
        OCRMode originalMode = OCRMode;
        while (true)
        {
            if (NormalizeFlag | autoRepair)
            {
                collectedText = new StringBuilder();
            }

            bool cancel = false;
            // Each pass gets a fresh writer, disposed before a retry, so the worksheets built in
            // the first pass are discarded.
            using (ChannelWriter writer = new ChannelWriter())
            {
                Worksheet worksheet = null;
                float totalScore = 0f;
                int scoredPages = 0;
                try
                {
                    for (int i = 0; i < pageIndexes.Count; i++)
                    {
                        // Each page gets its own reporter, which carries its page index and the
                        // list size. The reporter is detached from the page once the page is
                        // written.
                        ProgressReporter reporter = new ProgressReporter();
                        reporter.owner = this;
                        reporter.pageIndex = pageIndexes[i];
                        reporter.pageCount = pageIndexes.Count;
                        PageData pageData = (PageData)TextObjects[pageIndexes[i]];
                        pageData.CancelRequested = new LayoutEngine.CancelCallback(reporter.ReportProgress);
                        ApplySettings(pageData);
                        pageData.AllowStandalonePunctuation = AllowStandalonePunctuation;
                        // DetectUnderlineTextStyle and DetectStrikeoutTextStyle reach the page
                        // through trimLeading and trimTrailing respectively.
                        pageData.trimLeading = DetectUnderlineTextStyle;
                        pageData.trimTrailing = DetectStrikeoutTextStyle;
                        ApplyExtractionArea(pageData, ExtractionArea);
                        if (IsRebuildRequired())
                        {
                            pageData.RebuildRequested = true;
                        }

                        // With PageToWorksheet off, a single worksheet is created for the first
                        // page and reused, and FillWorksheet appends later pages below it.
                        // Otherwise each page gets a new worksheet named with its one-based
                        // number, so page index 0 gives 1.
                        if (!PageToWorksheet)
                        {
                            if (i == 0)
                            {
                                worksheet = writer.Worksheets.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡ĶˉݩᗄƇơǡǽǧǛȾ¡^Ç", 61021));
                            }
                        }
                        else
                        {
                            worksheet = writer.Worksheets.Add(string.Format(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķˉݩᗇż[żŽżž̛ȴüѡ̨ܹ݊½ϫ̻ƱЬëГԟåݖȂǄƙ", 63290), pageIndexes[i] + 1));
                        }

                        FillWorksheet(ref pageData, ref worksheet);
                        // The separator row is written in single-worksheet mode only, after every
                        // page but the last, in the row after the last one written.
                        if (!string.IsNullOrEmpty(PageSeparator) && !PageToWorksheet && i < pageIndexes.Count - 1)
                        {
                            worksheet[worksheet.LastRowIndex + 1, 0].Text = PageSeparator;
                        }

                        // Pages with a zero or negative OCR score are left out of the divisor.
                        // Scores 0.8, 0 and 0.6 give OcrIndex 2 and OcrScale 0.7.
                        totalScore += pageData.OcrScore;
                        scoredPages += (!(pageData.OcrScore > 0f)) ? 0 : 1;
                        pageData.CancelRequested = null;
                    }

                    OcrIndex = scoredPages;
                    OcrScale = ((scoredPages <= 0) ? 0f : (totalScore / (float)scoredPages));
                    // The final 100 percent notification can still cancel, and cancelling there
                    // aborts before anything is written to the stream.
                    NotifyProgress(ProgressStage.Processing, 100.0, ref cancel);
                    if (cancel)
                    {
                        AbortExtraction();
                    }

                    // The collected text is analysed before PageScanInfo is checked.
                    if (NormalizeFlag | autoRepair)
                    {
                        AnalyzeTextQuality(collectedText.ToString());
                    }

                    // A scanned document that needs repair is extracted again with repaired-font
                    // OCR. Text objects and the page cache are reset so the pages are rebuilt, and
                    // this pass's writer is dropped without being written.
                    if (autoRepair && PageScanInfo.Kind == DocumentKind.Scanned && PageScanInfo.NeedsRepair)
                    {
                        OCRMode = OCRMode.TextFromImagesAndVectorsAndRepairedFonts;
                        autoRepair = false;
                        TextObjects.Reset();
                        PageCache = null;
                        continue;
                    }

                    OCRMode = originalMode;
                    if (OutputFormat == SpreadseetOutputFormat.XLS)
                    {
                        writer.WriteXls(stream);
                    }
                    else
                    {
                        writer.Write(stream);
                    }

                    // The stream is flushed but not closed; it stays open for the caller.
                    stream.Flush();
                    return;
                }
                catch (CancelException)
                {
                    throw new OperationCancelledException();
                }
            }
        }
    }

    /// <summary>
    /// Clears the extraction state and then throws, so it never returns normally.
    /// </summary>
    private void AbortExtraction()
    {
        ResetExtractionState();
        throw new CancelException();
    }

    /// <summary>
    /// Writes one page's cell grid starting below the worksheet's last used row, so pages that
    /// share a worksheet stack downward.
    /// </summary>
    private void FillWorksheet(ref PageData pageData, ref Worksheet worksheet)
    {
        // Custom extraction columns replace the page's CachedLines before the grid is built. The
        // resulting column starts and regions are then published through CustomColumnsValues and
        // TableRegions.
        if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
        {
            List<double> list = pageData.CachedLines;
            if (list.Count > 0)
            {
                list.Clear();
            }

            list.AddRange(CustomExtractionColumns);
        }

        pageData.BuildCellGrid(false);
        CustomColumnsValues = pageData.ColumnStarts.ToArray();
        TableRegions = pageData.Regions;
        int rowCount = pageData.CellRowCount;
        // Keeps the widest cell seen for each column index on this page.
        Dictionary<int, double> dictionary = new Dictionary<int, double>();
        ByteConverter.TextHelper.ResetCache();
        // Rows before the first row with text do not advance row, so leading blank rows are
        // dropped. Blank rows after it still take a row, which keeps the vertical gaps.
        bool skipLeadingEmpty = true;
        int row = worksheet.LastUsedRow + 1;
        for (int i = 0; i < rowCount; i++)
        {
            bool rowHasText = false;
            int cellCount = pageData.GetRowCellCount(i);
            for (int j = 0; j < cellCount; j++)
            {
                CellEntry entry = pageData.GetCell(i, j);
                if (entry == null)
                {
                    continue;
                }

                string text = pageData.GetText(entry) ?? "";
                if (string.IsNullOrEmpty(text))
                {
                    continue;
                }

                // Transformed text marks the row as having text, whatever Transform returns.
                if (entry.TextInfo.IsTransformed)
                {
                    text = entry.TextInfo.Transform(text);
                    rowHasText = true;
                }
                else
                {
                    if ((!PreserveFormattingOnTextExtraction && text.Length == 0) || text.Length <= 0)
                    {
                        continue;
                    }

                    rowHasText = true;
                }

                collectedText?.Append(text).Append(' ');
                string fontName = "";
                int fontSize = -1;
                Color color = Color.Black;
                FontStyle fontStyle = FontStyle.Regular;
                if (RichTextFormatting)
                {
                    fontName = pageData.GetFontName(entry);
                    fontSize = pageData.GetFontSize(entry);
                    color = pageData.GetTextColor(entry);
                    fontStyle = pageData.GetFontStyle(entry);
                    // Light colors, with every channel above 170, and colors with alpha below 170
                    // become gray. RGB 200,200,200 is one example, and so is any color with alpha
                    // 100.
                    if (color.R > 170 && color.G > 170 && color.B > 170 || color.A < 170)
                    {
                        color = Color.Gray;
                    }
                }

                double width = pageData.GetCellWidth(entry);
                if (!dictionary.ContainsKey(j))
                {
                    dictionary[j] = width;
                }
                else if (width > dictionary[j])
                {
                    dictionary[j] = width;
                }

                Cell cell = worksheet.GetCell(row, j);
                bool isNumber = false;
                string numberText = "";
                // Normalized, trimmed text counts as a number when every character is a digit or a
                // character of either separator, except that the first may be '-'. Accounting
                // parentheses first become a leading minus, so "(1,234)" turns into "-1,234".
                // Empty text, or text such as "12a", stays text.
                if (AutoDetectNumbers)
                {
                    numberText = ByteConverter.Normalize(text.Trim());
                    if (!string.IsNullOrEmpty(numberText))
                    {
                        if (numberText[0] == '(' && numberText[numberText.Length - 1] == ')')
                        {
                            numberText = "-" + numberText.Substring(1, numberText.Length - 2);
                        }

                        for (int k = 0; k < numberText.Length; k++)
                        {
                            char c = numberText[k];
                            isNumber = (k == 0 && c == '-') || char.IsDigit(c) || NumberGroupSeparator.IndexOf(c) > -1 || NumberDecimalSeparator.IndexOf(c) > -1;
                            if (!isNumber)
                            {
                                break;
                            }
                        }
                    }
                }

                // Text without the decimal separator goes to int.Parse, any other number to
                // double.Parse. With ',' as the group separator, "-1,234" is stored as the int
                // -1234. A parse failure, such as a lone "-" or a value beyond int range, stores
                // the trimmed original text instead.
                if (isNumber)
                {
                    NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
                    // When the configured separators differ from the culture's, a new
                    // NumberFormatInfo is used, and all its other properties keep their defaults.
                    if (numberFormatInfo.NumberGroupSeparator != NumberGroupSeparator || numberFormatInfo.NumberDecimalSeparator != NumberDecimalSeparator)
                    {
                        numberFormatInfo = new NumberFormatInfo
                        {
                            NumberGroupSeparator = NumberGroupSeparator,
                            NumberDecimalSeparator = NumberDecimalSeparator
                        };
                    }

                    if (numberText.IndexOf(NumberDecimalSeparator, StringComparison.Ordinal) == -1)
                    {
                        try
                        {
                            cell.IntValue = int.Parse(numberText, NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands, numberFormatInfo);
                        }
                        catch
                        {
                            cell.Text = text.Trim();
                        }
                    }
                    else
                    {
                        try
                        {
                            cell.DoubleValue = double.Parse(numberText, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, numberFormatInfo);
                        }
                        catch
                        {
                            cell.Text = text.Trim();
                        }
                    }
                }
                else
                {
                    // Text that is not a number is trimmed and, with NormalizeText, normalized in
                    // the same way as number candidates.
                    string plainText = text.Trim();
                    if (NormalizeText)
                    {
                        plainText = ByteConverter.Normalize(plainText);
                    }

                    cell.Text = plainText;
                }

                if (RichTextFormatting)
                {
                    // System.Drawing.Font rejects sizes that are not positive, so a missing size
                    // of -1 is raised to 1.
                    if (fontSize < 1)
                    {
                        fontSize = 1;
                    }

                    Font font = new Font(fontName, fontSize, fontStyle);
                    cell.Font = font;
                    cell.FontColor = color;
                }
            }

            if (skipLeadingEmpty)
            {
                if (rowHasText)
                {
                    skipLeadingEmpty = false;
                }
            }

            if (skipLeadingEmpty)
            {
                continue;
            }

            row++;
        }

        // A non-negative custom width wins. Otherwise a positive measured width is scaled by 1.1
        // with rich text or by 1.3 without, so 100 becomes 110 or 130. Indexes run from 0 up to
        // the number of distinct columns seen, and TryGetValue skips an index that had no text.
        for (int column = 0; column < dictionary.Count; column++)
        {
            if (CustomColumnWidths != null && column < CustomColumnWidths.Length && !(CustomColumnWidths[column] < 0.0))
            {
                worksheet.Columns[column].Width = CustomColumnWidths[column];
            }
            else if (dictionary.TryGetValue(column, out var value) && value > 0.0)
            {
                value *= ((!RichTextFormatting) ? 1.3 : 1.1);
                worksheet.Columns[column].Width = value;
            }
        }
    }

    /// <summary>
    /// The document is checked before the file is opened, so a missing document throws without
    /// creating or truncating the file.
    /// </summary>
    public void SavePageToFile(int pageIndex, string fileName)
    {
        if (SourceDocument == null)
        {
            throw new ExtractionException(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķˉݩݯܦ֩ĕ༈ఔϤ", 59585));
        }

        try
        {
            using FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            WriteToStream(pageIndex, pageIndex, stream);
        }
        catch (OperationCancelledException)
        {
            throw;
        }
        catch (System.Exception exception)
        {
            throw new ExtractionException(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķˉݩݯܦ֩ĕ༈ఔϤ秚簘窧籪컐Ϣ쭾ݙࣿ᱊烐벑闁á", 58853), exception);
        }
    }

    [ComVisible(false)]
    public void WritePageToStream(int pageIndex, Stream stream)
    {
        WriteToStream(pageIndex, pageIndex, stream);
    }

    /// <summary>
    /// Builds the whole output in memory and passes its bytes to ByteConverter.ToObject; the range
    /// and page overloads below follow the same pattern.
    /// </summary>
    public object GetData()
    {
        using MemoryStream memoryStream = new MemoryStream();
        WriteToStream(memoryStream);
        return ByteConverter.ToObject(memoryStream.ToArray());
    }

    public object GetData(int startPage, int endPage)
    {
        using MemoryStream memoryStream = new MemoryStream();
        WriteToStream(startPage, endPage, memoryStream);
        return ByteConverter.ToObject(memoryStream.ToArray());
    }

    public object GetData(string pageRange)
    {
        using MemoryStream memoryStream = new MemoryStream();
        WriteToStream(pageRange, memoryStream);
        return ByteConverter.ToObject(memoryStream.ToArray());
    }

    public object GetPageData(int pageIndex)
    {
        using MemoryStream memoryStream = new MemoryStream();
        WritePageToStream(pageIndex, memoryStream);
        return ByteConverter.ToObject(memoryStream.ToArray());
    }

    /// <summary>
    /// Adds to the base settings only the options that differ from their defaults. Non-empty
    /// separators are added every time, and after construction they hold the culture's separators
    /// unless the caller cleared them.
    /// </summary>
    internal override JsonObject GetProfileSettings()
    {
        JsonObject settings = base.GetProfileSettings();
        if (OutputFormat != SpreadseetOutputFormat.XLS)
        {
            string key = StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°Ų̈ΪѡΩ뢟ȡפؠڡܡ", 58850);
            OptionValue value = (OptionValue)OutputFormat.ToString();
            settings.Add(key, value);
        }

        if (NumberDecimalSeparator != string.Empty)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨ̾ήܡ෠ ޠ࣠१", 58735), NumberDecimalSeparator);
        }

        if (NumberGroupSeparator != string.Empty)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨɬ֯଄ࢤڠܤݠޠ", 59417), NumberGroupSeparator);
        }

        if (!AutoDetectNumbers)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡ĶݨˮͯԠǠݤКᐠށݡࡢ߬", 60521), AutoDetectNumbers);
        }

        if (!RichTextFormatting)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨײۯѥϭ५ॠ", 62100), RichTextFormatting);
        }

        if (!PageToWorksheet)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡ĶݨݾȣޯΰЩĶȠˠۣ", 62572), PageToWorksheet);
        }

        if (AllowStandalonePunctuation)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡ĶݨćΡҥݦ౦஖բɧʠآ", 62621), AllowStandalonePunctuation);
        }

        if (PageSeparator != null)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨ͵ׯןܡݥ߬౨", 58857), PageSeparator);
        }

        if (DetectUnderlineTextStyle)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨա㙉梌ࣣكު۬कॠ", 62354), DetectUnderlineTextStyle);
        }

        if (DetectStrikeoutTextStyle)
        {
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨ᝜ݝѶᑤਤֵٹॠ", 62439), DetectStrikeoutTextStyle);
        }

        if (CustomColumnWidths != null)
        {
            // The width array is wrapped whole in a JsonArray.
            settings.Add(StringDecoder.Lookup("Ž¡š±š©Ÿ«Š¯–µ¦›¦›•ŸŦţ»­¦°ž¡Ķݨۦδ᏿࢙ૂ࡟਱ࡱʠ", 60066), new JsonArray((object)CustomColumnWidths));
        }

        return settings;
    }

    private sealed class ProgressReporter
    {
        public int pageIndex;
        public int pageCount;
        public SpreadsheetExtractor owner;

        /// <summary>
        /// Maps a page's own progress into the overall range as pageIndex*100/pageCount plus
        /// progress/pageCount. With pageIndex 1, pageCount 4 and progress 50 this gives 25 + 12.5 =
        /// 37.5. pageIndex is the document's page index, not the position in the list, and a cancel
        /// request aborts through AbortExtraction.
        /// </summary>
        internal void ReportProgress(double progress, ref bool cancel)
        {
            double total = (float)(pageIndex * 100) / (float)pageCount + progress / pageCount;
            owner.NotifyProgress(ProgressStage.Processing, total, ref cancel);
            if (cancel)
            {
                owner.AbortExtraction();
            }
        }
    }
}
