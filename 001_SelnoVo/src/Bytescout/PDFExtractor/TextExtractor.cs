using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Bytescout.PDFExtractor
{
    /// <summary>
    /// Class for text extraction from documents. It provides text extraction methods and methods to find text in documents.
    /// </summary>
    internal partial class TextExtractor : TableExtractorBase, ICOMTextExtractor
    {
        /// <summary>
        /// Together with _searchPageIndex, this is the state that FindNext continues from.
        /// </summary>
        private string _searchString = null;
        /// <summary>
        /// -1 means there is no single page to continue on, either because no search has run or
        /// because FindAll searched all pages.
        /// </summary>
        private int _searchPageIndex = -1;

        /// <summary>
        /// Sets or gets the number of permissible errors (mistypes) when searching within text using fuzzy search.
        /// </summary>
        [Browsable(false)]
        public int FuzzySearchPermissibleErrors { get; set; } = 1;

        /// <summary>
        /// This property returns a first found search result within the document. The "Find" method should be called one or more times to find the expected result of search within text.
        /// </summary>
        [Browsable(false)]
        public ExtractionArea FoundText { get; private set; }

        /// <summary>
        /// If true then a Regular Expression format is used for searching.
        /// </summary>
        [Browsable(false)]
        public bool RegexSearch
        {
            get { return _regexSearch; }
            set { _regexSearch = value; }
        }

        private bool _regexSearch = false;

        /// <summary>
        /// When this value is true then exact string occurrences are searched. When value is false then a general (fuzzy) text search is performed.
        /// </summary>
        [Browsable(false)]
        public bool FuzzySearch
        {
            get { return _fuzzySearch; }
            set { _fuzzySearch = value; }
        }

        private bool _fuzzySearch = false;

        /// <summary>
        /// Sets the word matching mode to either Include All Whole Words or Exact All Whole Words
        /// </summary>
        [Browsable(false)]
        public EWordMatchingMode WordMatchingMode
        {
            get { return _wordMatchingMode; }
            set { _wordMatchingMode = value; }
        }
        private EWordMatchingMode _wordMatchingMode = EWordMatchingMode.ExactAllWholeWords;

        /// <summary>
        /// A string consisting of word separators consists of punctuation marks or whitespaces that are allowed at the beginning and at the end of the search string when block word matching enabled
        /// </summary>
        [Browsable(false)]
        public string WordMatchingPunctuationMarks
        {
            get { return _wordMatchingPunctuationMarks; }
            set { _wordMatchingPunctuationMarks = value; }
        }
        private string _wordMatchingPunctuationMarks = fbp.bonr(339506);

        /// <summary>
        /// Page separator is a string that is added to extracted text for better page separation. Page separator used by default is a new line containing a form feed character.
        /// </summary>
        [Description("Sets the page separator character or string. Default is '\\f' (Form Feed).")]
        [DefaultValue("\u000C")]
        public string PageSeparator
        {
            get { return _pageSeparator; }
            set { _pageSeparator = value; }
        }
        private string _pageSeparator = fbp.bonr(339532);

        /// <summary>
        /// Specifies whether to discard spaces at the beginning and at the end of a table cell. When this option is enabled column alignment is improved in the result text.
        /// </summary>
        [Description("Sets whether to remove trailing and ending spaces from the text of table cells.")]
        [DefaultValue(false)]
        public override bool TrimSpaces
        {
            get
            {
                return base.TrimSpaces;
            }

            set
            {
                base.TrimSpaces = value;
            }
        }

        /// <summary>
        /// Sets the ratio between two consecutive characters (spaces) - how large the distance between words should be to consider that a new column begins (default value is 1.2 (20% distance between consecutive words).
        /// </summary>
        [Description("Space ratio between words. Large spacing is treated as column separator. Using this parameter you can control the column detection.")]
        [DefaultValue(1.2f)]
        public override float DetectNewColumnBySpacesRatio
        {
            get
            {
                return base.DetectNewColumnBySpacesRatio;
            }

            set
            {
                _detectNewColumnBySpacesRatio = value;
            }
        }

        /// <summary>
        /// Specifies whether to consider vertical borders between cells during calculations and recognition.
        /// </summary>
        [Description("Consider vertical borders between text objects when detecting table structure and merging objects.")]
        [DefaultValue(false)]
        public override bool ConsiderVerticalBorders
        {
            get
            {
                return base.ConsiderVerticalBorders;
            }

            set
            {
                base.ConsiderVerticalBorders = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextExtractor"/> class.
        /// </summary>
        public TextExtractor()
        {
            InitProperties();
        }

        /// <summary>
        /// These starting values match the DefaultValue attributes on the overridden properties.
        /// </summary>
        private void InitProperties()
        {
            _trimSpaces = false;
            _detectNewColumnBySpacesRatio = 1.2f;
            _considerVerticalBorders = false;
        }

        /// <summary>
        /// Resets the object to the initial state (releases all resources and restores all properties values initial values). 
        /// </summary>
        public override void Reset()
        {
            // Search state is cleared before the base reset.
            ResetLocals();
            base.Reset();
        }

        private void ResetLocals()
        {
            _searchString = null;
            _searchPageIndex = -1;
            FoundText = null;
        }

        /// <summary>
        /// Returns text of whole document.
        /// </summary>
        /// <returns></returns>
        public string GetText()
        {
            return GetText(0, -1);
        }

        /// <summary>
        /// Returns the text from the specified range of pages (from page index to page index).
        /// </summary>
        /// <param name="startPage">Zero-based index of the start page (if less than zero then the value 0 assumed, if greater than the number of pages in document then - last page assumed).</param>
        /// <param name="endPage">Zero-based index of the last page to be processed, if -1 then text from all pages starting from the start page will be processed.</param>
        /// <returns>Extracted text.</returns>
        /// <remarks> Either document or page must be set.
        ///</remarks>
        public string GetText(int startPage, int endPage)
        {
            if (Document == null)
            {
                throw new ExtractionException(fbp.bonr(339546));
            }

            var pages = new List<int>();
            // Negative start indices are treated as the first page.
            if (startPage < 0)
            {
                startPage = 0;
            }

            // A negative endPage or one past the last page is clamped to the last index. With 10
            // pages, endPage 50 becomes 9.
            if (endPage < 0 || endPage > Pages.Count - 1)
            {
                endPage = Pages.Count - 1;
            }

            // A startPage beyond the last page, or a document with no pages (endPage becomes -1),
            // reaches this check and throws. It is not clamped.
            if (startPage > endPage)
            {
                throw new ExtractionException(fbp.bonr(339554));
            }

            for (int i = startPage; i <= endPage; i++)
            {
                pages.Add(i);
            }

            return GetText(pages);
        }

        /// <summary>
        /// Extracts text from document from the specified page range string (for example: "2,3,7,10-15").
        /// </summary>
        /// <param name="ranges">Specific page ranges string - set of ranges (for example: "2,3,7,10-15").</param>
        /// <returns>Extracted text.</returns>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public string GetText(string ranges)
        {
            if (Document == null)
            {
                throw new ExtractionException(fbp.bonr(339853));
            }

            // The page count is passed so that ranges can be checked against the document. The
            // parsed indices then follow the same path as an explicit list.
            IList<int> pageIndices = ByteConverter.ParsePageRange(ranges, Pages.Count);
            return GetText(pageIndices);
        }

        /// <summary>
        /// Returns the text of the specified pages.
        /// </summary>
        /// <param name="pageIndices">Zero-based indices of pages to be extracted.</param>
        /// <returns>The extracted text as string value.</returns>
        [ComVisible(false)]
        public string GetText(IList<int> pageIndices)
        {
            // The licence restriction is checked before the document, so a restricted build throws
            // here even when no document is loaded.
            if (RegInfo.IsRestricted && !RegInfo.TextExtractionAllowed)
            {
                throw new ExtractionException(fbp.bonr(339861));
            }

            if (Document == null)
            {
                throw new ExtractionException(fbp.bonr(339739));
            }

            // Only null is rejected. An empty list passes and yields an empty string.
            if (pageIndices == null)
            {
                throw new ArgumentException(fbp.bonr(339747));
            }

            // Deferred profiles are applied before any page is configured, so their settings
            // affect this extraction.
            ProcessDeferredProfiles();

            // Only AutoRepairFonts allows a second pass. The mode is saved so it can be restored
            // after the second pass has changed it.
            bool repairFontsMode = OCRMode == OCRMode.AutoRepairFonts;
            OCRMode savedOcrMode = OCRMode;

            // The loop runs at most twice. The first pass extracts with the current OCRMode. If
            // that mode was AutoRepairFonts and text analysis finds junk symbols in fonts it can
            // repair, the mode switches and the pages are extracted once more. Because
            // repairFontsMode is then false, a third pass cannot happen.
            while (true)
            {
                bool interrupted = false;

                StringBuilder resultBuilder = new StringBuilder();
                float overallOCRConfidence = 0;
                int pagesWithOCRTextCount = 0;

                try
                {
                    for (int idx = 0; idx < pageIndices.Count; idx++)
                    {
                        // A for loop shares one variable across all iterations, so the lambda
                        // below would otherwise see the final value of idx. This copy fixes the
                        // value for the current page.
                        var x = idx;
                        var page = (PDFTextPage)Pages[pageIndices[idx]];
                        var totalPages = pageIndices.Count;

                        // The handler is attached for this page only and is removed after the page
                        // is done.
                        page.CancelRequested = (double progress, ref bool interrupt) =>
                        {
                            // Progress across all pages is each finished page's share plus the
                            // current page's fraction. With 4 pages, idx 2 and the page at 50%,
                            // this gives 200/4 + 50/4 = 62.5.
                            double globalProgress = (float) (x * 100) / (float) totalPages + progress / totalPages;
                            FireProgressChanged(OperationType.TextExtraction, globalProgress, ref interrupt);
                            if (interrupt)
                            {
                                // InterruptProcessing throws. The catch below turns that into
                                // CanceledOperationException.
                                InterruptProcessing();
                            }
                        };

                        SetupExtractor(page);

                        // Extraction boundaries are set only when an extraction area applies to
                        // this page.
                        if (ApplyExtractionArea(page, ExtractionAreaInternal))
                            page.rah();

                        // Column-by-column mode turns off table processing and original order. The
                        // other branch turns table processing on and leaves OriginalOrder
                        // unchanged.
                        if (ExtractColumnByColumn)
                        {
                            page.ProcessTable = false;
                            page.OriginalOrder = false;
                        }
                        else
                        {
                            page.ProcessTable = true;
                        }

                        // Custom columns replace whatever columns the page had, and only when at
                        // least one column is given.
                        if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
                        {
                            page.CachedLines.Clear();
                            page.CachedLines.AddRange(CustomExtractionColumns);
                        }

                        string pageText = page.GetPageText();

                        // Text is normalized per page, before the separator is added, so
                        // PageSeparator is never normalized.
                        if (NormalizeText)
                            pageText = ByteConverter.NormalizeText(pageText);

                        overallOCRConfidence += page.OCRConfidence;
                        pagesWithOCRTextCount += page.OCRConfidence > 0 ? 1 : 0;

                        resultBuilder.Append(pageText);
                        // The separator is added only when more than one page is requested. It
                        // goes after every page, including the last: a line break and then
                        // PageSeparator. A single page gets neither.
                        if (pageIndices.Count > 1)
                        {
                            resultBuilder.AppendLine();
                            resultBuilder.Append(PageSeparator);
                        }

                        // This is overwritten on each page, so after the loop it holds the last
                        // page's columns.
                        CustomColumnsValues = page.ColumnStarts.ToArray();

                        // The handler is detached so the page does not keep reporting to this
                        // extractor after the loop.
                        page.CancelRequested = null;
                    }

                    OCRPageCount = pagesWithOCRTextCount;
                    // The average counts only pages with a positive OCR confidence. For
                    // confidences 80, 0 and 90 the count is 2 and the result is 85. When no page
                    // has OCR text the result is 0, so there is no division by zero.
                    OCROverallConfidence = pagesWithOCRTextCount > 0
                        ? overallOCRConfidence / pagesWithOCRTextCount
                        : 0;

                    // The final 100% report gives listeners one last chance to cancel before text
                    // analysis runs.
                    FireProgressChanged(OperationType.TextExtraction, 100, ref interrupted);

                    if (interrupted)
                    {
                        InterruptProcessing();
                    }

                    string text = resultBuilder.ToString();

                    // Repair mode needs the analysis verdict, so analysis runs even when
                    // EnableTextAnalysis is false.
                    if (EnableTextAnalysis || repairFontsMode)
                        this.AnalyzeTextQuality(text);

                    // The text is extracted again only if all three hold: repair mode is still
                    // pending, junk symbols were detected and the fonts can be repaired. Otherwise
                    // the first result is returned.
                    if (repairFontsMode && PageScanInfo.IsVisible && !PageScanInfo.IsEnabled)
                    {
                        this.OCRMode = OCRMode.TextFromImagesAndVectorsAndRepairedFonts;
                        repairFontsMode = false;
                        // The pages cache the results of the first parse. If the cache is not
                        // cleared, the second pass returns the same garbled text even though the
                        // OCR mode has changed.
                        _textObjects.DisposeAll(); // need to clear page data to allow re-parse
                        // The cached text pages are dropped together with the page cache so that
                        // nothing from the first pass is reused.
                        _textObjects = null;
                        continue;
                    }

                    // The caller's OCRMode is restored, so the switch to repaired fonts lasts only
                    // for this call.
                    this.OCRMode = savedOcrMode;
                    return text;
                }
                catch (CancelException)
                {
                    throw new ExtractionCancelledException();
                }
            }
        }

        /// <summary>
        /// The search state and the base extraction data are reset before throwing, so a cancelled
        /// run does not leave half-set data behind for the next call.
        /// </summary>
        private void InterruptProcessing()
        {
            ResetLocals();
            ResetExtractionState();

            throw new CancelException();
        }

        /// <summary>
        /// Returns the text of page at the specified index.
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the page.</param>
        /// <returns>Extracted text.</returns>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public string GetTextFromPage(int pageIndex)
        {
            // A one-element list means no page separator is appended.
            return GetText(new[] {pageIndex});
        }

        /// <summary>
        /// Extracts text from document and saves it to the specified file.
        /// </summary>
        /// <param name="fileName">File name to save text to.</param>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public void SaveTextToFile(string fileName)
        {
            SaveTextToFile(fileName, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Extracts text from the document using the specified encoding when saving text to file.
        /// </summary>
        /// <param name="fileName">File name to save text to.</param>
        /// <param name="encoding">Output encoding that will be used when extracting the text. </param>
        [ComVisible(false)]
        public void SaveTextToFile(string fileName, System.Text.Encoding encoding)
        {
            // Extraction runs outside the try, so extraction errors reach the caller unwrapped.
            // Only file-writing errors are wrapped.
            string text = GetText();

            try
            {
                // Passing false for append overwrites any existing file.
                using (StreamWriter tw = new StreamWriter(fileName, false, encoding))
                {
                    tw.Write(text);
                }
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(339779), ex);
            }
        }

        /// <summary>
        /// Extracts text from the page range and saves it to the specified file.
        /// </summary>
        /// <param name="startPage">Zero-based index of the start page (if less than zero then the value 0 assumed, if greater than the number of pages in document then - last page assumed).</param>
        /// <param name="endPage">Zero-based index of the end page (if less than zero then all pages after the start page will be processed).</param>
        /// <param name="fileName">File name to save extracted text to.</param>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public void SaveTextToFile(int startPage, int endPage, string fileName)
        {
            SaveTextToFile(startPage, endPage, fileName, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Extracts text from the page range and saves it to the specified file using the specified encoding.
        /// </summary>
        /// <param name="startPage">Zero-based index of the start page (if less than zero then the value 0 assumed, if greater than the number of pages in document then - last page assumed).</param>
        /// <param name="endPage">If less than zero then all pages after the start page will be processed.</param>
        /// <param name="fileName">File name to save extracted text to.</param>
        /// <param name="encoding">Output encoding that will be used when extracting the text. </param>
        [ComVisible(false)]
        public void SaveTextToFile(int startPage, int endPage, string fileName, System.Text.Encoding encoding)
        {
            string text = GetText(startPage, endPage);
            try
            {
                using (StreamWriter tw = new StreamWriter(fileName, false, encoding))
                {
                    tw.Write(text);
                }
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(339832), ex);
            }
        }

        /// <summary>
        /// Extracts text from a set of pages and saves it to the specified file.
        /// </summary>
        /// <param name="ranges">Page ranges string - set of individual pages and page ranges in the string format (for example: "2,3,7,10-15,26,90-120")</param>
        /// <param name="fileName">File name to save text to.</param>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public void SaveTextToFile(string ranges, string fileName)
        {
            SaveTextToFile(ranges, fileName, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Extracts text from a set of pages and saves it to the specified file using specified encoding.
        /// </summary>
        /// <param name="ranges">Page ranges string - set of individual pages and page ranges in the string format (for example: "2,3,7,10-15,26,90-120")</param>
        /// <param name="fileName">File name to save text to.</param>
        /// <param name="encoding">Output encoding that will be used when extracting the text.</param>
        [ComVisible(false)]
        public void SaveTextToFile(string ranges, string fileName, System.Text.Encoding encoding)
        {
            string text = GetText(ranges);
            try
            {
                using (StreamWriter tw = new StreamWriter(fileName, false, encoding))
                {
                    tw.Write(text);
                }
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338065), ex);
            }
        }

        /// <summary>
        /// Extracts text from the specified page range and saves it to the specified file.
        /// </summary>
        /// <param name="pageIndices">Collection of zero-based page indices to extract from.</param>
        /// <param name="fileName">File name to save text to.</param>
        [ComVisible(false)]
        public void SaveTextToFile(IList<int> pageIndices, string fileName)
        {
            SaveTextToFile(pageIndices, fileName, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Extracts text from the specified page range and saves it to the specified file using specified encoding.
        /// </summary>
        /// <param name="pageIndices">Collection of zero-based page indices to extract</param>
        /// <param name="fileName">File name to save extracted text to.</param>
        /// <param name="encoding">Output encoding that will be used when extracting the text. </param>
        [ComVisible(false)]
        public void SaveTextToFile(IList<int> pageIndices, string fileName, System.Text.Encoding encoding)
        {
            string text = GetText(pageIndices);
            try
            {
                using (StreamWriter tw = new StreamWriter(fileName, false, encoding))
                {
                    tw.Write(text);
                }
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338102), ex);
            }
        }

        /// <summary>
        /// Extracts text from the document and writes it to a stream.
        /// </summary>
        /// <param name="stream">Stream to output extracted text to.</param>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public void SaveTextToStream(Stream stream)
        {
            string text = GetText();

            try
            {
                // The writer is not disposed, so the caller's stream stays open. Flush is needed
                // because otherwise the buffered text would never reach the stream. Without an
                // encoding, StreamWriter writes UTF-8.
                StreamWriter tw = new StreamWriter(stream);
                tw.Write(text);
                tw.Flush();
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338159), ex);
            }
        }

        /// <summary>
        /// Extracts text from the document and writes it to a stream using specified encoding.
        /// </summary>
        /// <param name="stream">Stream to output extracted text to.</param>
        /// <param name="encoding">Encoding for extracted text.</param>
        [ComVisible(false)]
        public void SaveTextToStream(Stream stream, System.Text.Encoding encoding)
        {
            string text = GetText();

            try
            {
                StreamWriter tw = new StreamWriter(stream, encoding);
                tw.Write(text);
                tw.Flush();
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(337932), ex);
            }
        }

        /// <summary>
        /// Extracts text from a range of pages and writes it to a stream
        /// </summary>
        /// <param name="startPage">Zero-based index of the start page (if less than zero then the value 0 assumed, if greater than the number of pages in document then - last page assumed).</param>
        /// <param name="endPage">Zero-based index of the end page (if -1 then all pages after start page will be processed).</param>
        /// <param name="stream">Stream to output text to.</param>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public void SaveTextToStream(int startPage, int endPage, Stream stream)
        {
            string text = GetText(startPage, endPage);

            try
            {
                StreamWriter tw = new StreamWriter(stream);
                tw.Write(text);
                tw.Flush();
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(337965), ex);
            }
        }

        /// <summary>
        /// Extracts text from a range of pages and writes it to a stream using the specified encoding.
        /// </summary>
        /// <param name="startPage">Zero-based index of the start page (if less than zero then the value 0 assumed, if greater than the number of pages in document then - last page assumed).</param>
        /// <param name="endPage">Zero-based index of the end page (if -1 then all pages after start page will be processed).</param>
        /// <param name="stream">Stream to output extracted text to.</param>
        /// <param name="encoding">Encoding for extracted text.</param>
        [ComVisible(false)]
        public void SaveTextToStream(int startPage, int endPage, Stream stream, System.Text.Encoding encoding)
        {
            string text = GetText(startPage, endPage);

            try
            {
                StreamWriter tw = new StreamWriter(stream, encoding);
                tw.Write(text);
                tw.Flush();
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(337994), ex);
            }
        }

        /// <summary>
        /// Extracts text from a set of page ranges extracted from the string and writes extracted text to the stream.
        /// </summary>
        /// <param name="ranges">Page ranges string - set of individual pages and page ranges in the string format (for example: "2,3,7,10-15,26,90-120")</param>
        /// <param name="stream">Stream to output extracted text to.</param>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public void SaveTextToStream(string ranges, Stream stream)
        {
            string text = GetText(ranges);

            try
            {
                StreamWriter tw = new StreamWriter(stream);
                tw.Write(text);
                tw.Flush();
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338027), ex);
            }
        }

        /// <summary>
        /// Extracts text from a set of pages extracted from a string and writes extracted text to a stream using specified encoding.
        /// </summary>
        /// <param name="ranges">Page ranges string - set of individual pages and page ranges in the string format (for example: "2,3,7,10-15,26,90-120")</param>
        /// <param name="stream">Stream to output extracted text to.</param>
        /// <param name="encoding">Encoding for extracted text.</param>
        [ComVisible(false)]
        public void SaveTextToStream(string ranges, Stream stream, System.Text.Encoding encoding)
        {
            string text = GetText(ranges);

            try
            {
                StreamWriter tw = new StreamWriter(stream, encoding);
                tw.Write(text);
                tw.Flush();
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338312), ex);
            }
        }

        /// <summary>
        /// Extracts text from a range of pages and write it to the stream.
        /// </summary>
        /// <param name="pageIndices">Zero-based indicies of pages to extract from.</param>
        /// <param name="stream">Stream to save extracted text to.</param>
        [ComVisible(false)]
        public void SaveTextToStream(IList<int> pageIndices, Stream stream)
        {
            string text = GetText(pageIndices);

            try
            {
                StreamWriter tw = new StreamWriter(stream);
                tw.Write(text);
                tw.Flush();
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338345), ex);
            }
        }

        /// <summary>
        /// Extracts text from a range of pages and writes it to the stream using the specified encoding.
        /// </summary>
        /// <param name="pageIndices">Zero-based indicies of pages to extract from.</param>
        /// <param name="stream">Stream to save extracted text to.</param>
        /// <param name="encoding">Encoding for extracted text.</param>
        [ComVisible(false)]
        public void SaveTextToStream(IList<int> pageIndices, Stream stream, System.Text.Encoding encoding)
        {
            string text = GetText(pageIndices);

            try
            {
                StreamWriter tw = new StreamWriter(stream, encoding);
                tw.Write(text);
                tw.Flush();
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338358), ex);
            }
        }

        /// <summary>
        /// Extracts text from the page at specified index and saves it to the file.
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the page.</param>
        /// <param name="fileName">File name to save text to.</param>
        /// <remarks> Either document or page must be set.
        /// </remarks>
        public void SavePageTextToFile(int pageIndex, string fileName)
        {
            SavePageTextToFile(pageIndex, fileName, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Extracts text from the page at specified index and saves it to the file using specified encoding.
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the of the page.</param>
        /// <param name="fileName">File name to save text to.</param>
        /// <param name="encoding">Output encoding that will be used when extracting the text. </param>
        [ComVisible(false)]
        public void SavePageTextToFile(int pageIndex, string fileName, System.Text.Encoding encoding)
        {
            string text = GetTextFromPage(pageIndex);

            try
            {
                using (StreamWriter tw = new StreamWriter(fileName, false, encoding))
                {
                    tw.Write(text);
                }
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338391), ex);
            }
        }

        /// <summary>
        /// Extracts text from the page at specified index and saves it to the stream.
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the page.</param>
        /// <param name="stream">Stream to save extracted text to.</param>
        public void SavePageTextToStream(int pageIndex, Stream stream)
        {
            string text = GetTextFromPage(pageIndex);
            try
            {
                // Disposing the writer also closes the caller's stream, unlike the
                // SaveTextToStream methods.
                using (StreamWriter tw = new StreamWriter(stream))
                {
                    tw.Write(text);
                }
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338188), ex);
            }
        }

        /// <summary>
        /// Extracts text from page at specified index and writes it to the stream using specified encoding.
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the page.</param>
        /// <param name="stream">Stream to save extracted text to.</param>
        /// <param name="encoding">Encoding for extracted text.</param>
        [ComVisible(false)]
        public void SavePageTextToStream(int pageIndex, Stream stream, System.Text.Encoding encoding)
        {
            string text = GetTextFromPage(pageIndex);
            try
            {
                // As with the overload above, the using block closes the caller's stream.
                using (StreamWriter tw = new StreamWriter(stream, encoding))
                {
                    tw.Write(text);
                }
            }
            catch (System.Exception ex)
            {
                throw new ExtractionException(fbp.bonr(338221), ex);
            }
        }

        /// <summary>
        /// Searches for the string occurrence (general text search by default) in the specified page. The result of a search can be accessed in the method return value or later via the FoundText and FoundTextRegionsInfo properties.
        /// FindAll, FindNext methods.
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the page.</param>
        /// <param name="text">Text to search for.</param>
        /// <param name="caseSensitive">If true - search for the text consideting specific cases, if false - case-insensitive search.</param>
        /// <returns>True if string is found on the page, false - otherwise.</returns>
        /// <remarks>If found then you can access search region information via the FoundTextRegionsInfo array.</remarks>
        public bool Find(int pageIndex, string text, bool caseSensitive)
        {
            // The previous result is cleared first, so a failed or throwing search leaves
            // FoundText null.
            FoundText = null;

            if (Document == null)
            {
                throw new ExtractionException(fbp.bonr(338250));
            }

            if (Document.PageEntries.Count == 0)
            {
                throw new ExtractionException(fbp.bonr(338258));
            }

            // This applies to every page index, including -1. Only FindAll accepts -1.
            if (!ByteConverter.IsValidIndex(Document.PageEntries, pageIndex))
            {
                throw new IndexOutOfRangeException(fbp.bonr(338302));
            }

            // The search string and page are stored so FindNext can continue on the same page.
            _searchString = text;
            _searchPageIndex = pageIndex;

            PDFPage page = Pages[pageIndex];

            page.PageIndex = pageIndex;

            SetupExtractor(page);

            page.CaseSensitive = caseSensitive;
            // Singleline lets '.' match line breaks in either case. Case-insensitive search adds
            // IgnoreCase.
            page.RegExpOptions = caseSensitive ? RegexOptions.Singleline : RegexOptions.IgnoreCase | RegexOptions.Singleline;
            page.WordMatchingMode = (PDFWordMatchingMode)WordMatchingMode;
            page.WordMatchingPunctuationMarks = WordMatchingPunctuationMarks;

            // The fuzzy settings are copied onto the page for every search, so changing them
            // affects the next Find.
            page.FuzzySearch = FuzzySearch;
            page.FuzzySearchPermissibleErrors = FuzzySearchPermissibleErrors;

            page.TextExtractionMode = false;
            page.CatchStructure = true;

            if (ApplyExtractionArea(page, ExtractionAreaInternal))
            {
                // Hidden-row correction is requested only together with an extraction area.
                page.CorrectIgnoringHiddenRows = true;
                page.rah();
            }

            if (ExtractColumnByColumn)
            {
                page.ProcessTable = false;
                page.OriginalOrder = false;
            }
            else
            {
                page.ProcessTable = true;
            }

            if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
            {
                page.CachedLines.Clear();
                page.CachedLines.AddRange(CustomExtractionColumns);
            }

            // RegexSearch decides whether the string is a pattern or literal text.
            PDFSearchResult searchResult = page.FindString(_searchString, false, RegexSearch);

            // The columns the page used for this search become visible through ExtractionColumns.
            CustomColumnsValues = page.ColumnStarts.ToArray();

            if (searchResult != null)
            {                
                FoundText = CopyCoreSearchResultToExtractor(pageIndex, searchResult);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the specified string on the specified page.
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the page.</param>
        /// <param name="text">Text to search for.</param>
        /// <param name="regexOptions">Regular expression search options.</param>
        /// <returns>True if string is found on the page, false - otherwise.</returns>
        /// <remarks>If found then you can access search region information via the FoundTextRegionsInfo array.</remarks>
        [ComVisible(false)]
        public bool Find(int pageIndex, string text, RegexOptions regexOptions)
        {
            FoundText = null;

            if (Document == null)
            {
                throw new ExtractionException(fbp.bonr(338562));
            }

            if (Document.PageEntries.Count == 0)
            {
                throw new ExtractionException(fbp.bonr(338602));
            }

            if (!ByteConverter.IsValidIndex(Document.PageEntries, pageIndex))
            {
                throw new IndexOutOfRangeException(fbp.bonr(338614));
            }

            _searchString = text;
            _searchPageIndex = pageIndex;

            PDFPage page = Pages[pageIndex];

            page.PageIndex = pageIndex;

            SetupExtractor(page);

            // Case handling here comes only from regexOptions. CaseSensitive is fixed at true.
            page.CaseSensitive = true;
            page.RegExpOptions = regexOptions;
            page.WordMatchingMode = (PDFWordMatchingMode)WordMatchingMode;
            page.WordMatchingPunctuationMarks = WordMatchingPunctuationMarks;

            page.TextExtractionMode = false;
            page.CatchStructure = true;

            if (ApplyExtractionArea(page, ExtractionAreaInternal))
            {
                page.CorrectIgnoringHiddenRows = true;
                page.rah();
            }

            if (ExtractColumnByColumn)
            {
                page.ProcessTable = false;
                page.OriginalOrder = false;
            }
            else
            {
                page.ProcessTable = true;
            }

            if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
            {
                page.CachedLines.Clear();
                page.CachedLines.AddRange(CustomExtractionColumns);
            }

            // This overload always searches by regular expression, whatever RegexSearch is set to.
            PDFSearchResult searchResult = page.FindString(_searchString, false, true);
            
            CustomColumnsValues = page.ColumnStarts.ToArray();

            if (searchResult != null)
            {
                FoundText = CopyCoreSearchResultToExtractor(pageIndex, searchResult);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the next occurrence of the same string on the same page.
        /// </summary>
        public bool FindNext()
        {
            // Unlike Find, missing state here returns false instead of throwing.
            FoundText = null;

            if (Document == null)
            {
                return false;
            }

            // FindAll with pageIndex -1 also stores -1, so FindNext after a whole-document FindAll
            // always returns false.
            if (_searchPageIndex == -1)
            {
                return false;
            }

            if (string.IsNullOrEmpty(_searchString))
            {
                return false;
            }

            PDFPage page = Pages[_searchPageIndex];

            // Case, regex, word-matching and fuzzy settings are not applied again. The page keeps
            // the ones set by the last Find or FindAll.
            SetupExtractor(page);

            page.CatchStructure = true;

            if (ApplyExtractionArea(page, ExtractionAreaInternal))
            {
                page.CorrectIgnoringHiddenRows = true;
                page.rah();
            }

            if (ExtractColumnByColumn)
            {
                page.ProcessTable = false;
                page.OriginalOrder = false;
            }
            else
            {
                page.ProcessTable = true;
            }

            // This continues from the page's own position after the previous match.
            PDFSearchResult searchResult = page.FindNextStringOccurence(false);

            if (searchResult != null)
            {
                FoundText = CopyCoreSearchResultToExtractor(_searchPageIndex, searchResult);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the page-level search result into the public FoundText type. Regions are numbered
        /// from 0 in the order the page returned them.
        /// </summary>
        private ExtractionArea CopyCoreSearchResultToExtractor(int pageIndex, PDFSearchResult foundResult)
        {
            ExtractionArea extractorResult = new ExtractionArea(
                foundResult.searchBaseLine, foundResult.searchLeftMargin, foundResult.searchRightMargin, foundResult.searchTopLine, foundResult.searchBottomLine, pageIndex);

            int searchIndex = 0;
            foreach (PDFSearchRegion r in foundResult._regions)
            {
                ObjectReference extractorRegion = new ObjectReference(
                    searchIndex++, r.page, r.position, r.length, r.searchLeftMargin, r.searchRightMargin,
                    r.left, r.right, r.top, r.bottom, r.shiftLeft, r.shiftRight, r.shiftBottom, r.shiftTop, r.rtl, r.angle, r.fontSize);

                extractorResult.bvfr.Add(extractorRegion);
            }

            return extractorResult;
        }

        /// <summary>
        /// Finds all strings occurrences with the same content within a page. Returns all results within an array. Access search details via methods and properties of each element of the returned array.
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the page. If -1 then all document is processed.</param>
        /// <param name="text">Text to search for.</param>
        /// <param name="caseSensitive">If true - search for the text consideting specific cases, if false - case-insensitive search.</param>
        /// <returns>An array of search results or null.</returns>
        public ExtractionArea[] FindAll(int pageIndex, string text, bool caseSensitive)
        {
            FoundText = null;

            if (Document == null)
            {
                throw new ExtractionException(fbp.bonr(338650));
            }

            // -1 means the whole document. Any other index must be valid.
            if (pageIndex != -1 && !ByteConverter.IsValidIndex(Document.PageEntries, pageIndex))
            {
                throw new IndexOutOfRangeException(fbp.bonr(338658));
            }

            _searchString = text;
            _searchPageIndex = pageIndex;
            int start = pageIndex == -1 ? 0 : pageIndex;
            // If -1 is passed for an empty document, end is -1, so the loop is skipped and an
            // empty array is returned.
            int end = pageIndex == -1 ? Document.PageEntries.Count - 1 : pageIndex;

            System.Collections.Generic.List<ExtractionArea> allResults = new System.Collections.Generic.List<ExtractionArea>();

            for (int pageNum = start; pageNum <= end; pageNum++)
            {
                PDFPage page = Pages[pageNum];

                page.PageIndex = pageNum;

                SetupExtractor(page);

                page.CaseSensitive = caseSensitive;
                page.RegExpOptions = caseSensitive ? RegexOptions.Singleline : RegexOptions.IgnoreCase | RegexOptions.Singleline;
                page.WordMatchingMode = (PDFWordMatchingMode)WordMatchingMode;
                page.WordMatchingPunctuationMarks = WordMatchingPunctuationMarks;

                page.FuzzySearch = FuzzySearch;
                page.FuzzySearchPermissibleErrors = FuzzySearchPermissibleErrors;

                page.TextExtractionMode = false;
                page.CatchStructure = true;

                if (ApplyExtractionArea(page, ExtractionAreaInternal))
                {
                    page.CorrectIgnoringHiddenRows = true;
                    page.rah();
                }

                if (ExtractColumnByColumn)
                {
                    page.ProcessTable = false;
                    page.OriginalOrder = false;
                }
                else
                {
                    page.ProcessTable = true;
                }

                if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
                {
                    page.CachedLines.Clear();
                    page.CachedLines.AddRange(CustomExtractionColumns);
                }

                // Unlike Find, the columns are read before the search runs.
                CustomColumnsValues = page.ColumnStarts.ToArray();

                PDFSearchResult searchResult = page.FindString(_searchString, false, RegexSearch);
                
                // Every occurrence on the page is collected until FindNextStringOccurence returns
                // null.
                while (searchResult != null)
                {
                    allResults.Add(CopyCoreSearchResultToExtractor(pageNum, searchResult));
                    searchResult = page.FindNextStringOccurence(false);
                }
            }

            // FoundText points at the first match overall, or null when nothing matched. An empty
            // array is returned, never null.
            FoundText = allResults.Count > 0 ? allResults[0] : null;

            return allResults.ToArray();
        }

        /// <summary>
        /// Similar to FindAll, but returns the result of operation as a JSON string
        /// </summary>
        /// <param name="pageIndex">Zero-based index of the page. If -1 then all document is processed.</param>
        /// <param name="text">Text to search for.</param>
        /// <param name="caseSensitive">If true - search for the text consideting specific cases, if false - case-insensitive search.</param>
        /// <returns>Results returned as a JSON string.</returns>
        public string FindAllToJSON(int pageIndex, string text, bool caseSensitive)
        {
            // The JSON is built from the same results as FindAll, so FoundText is updated in the
            // same way.
            return Newtonsoft.Json.JsonConvert.SerializeObject(FindAll(pageIndex, text, caseSensitive), Newtonsoft.Json.Formatting.None);
        }

        private void AddDemoNags(ref string pageText)
        {
            Random rnd = new Random();
            StringBuilder sb = new StringBuilder(pageText);

            string nag = fbp.bonr(338678);

            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(pageText, fbp.bonr(338446), System.Text.RegularExpressions.RegexOptions.Compiled);
            int count = mc.Count / 10;
            int multiplier = count == 0 && mc.Count > 0 ? 1 : count;
            while (multiplier > 0)
            {
                int index = mc[rnd.Next(mc.Count - 1)].Index;
                for (int i = 0; i < nag.Length; i++)
                {
                    sb[index + i] = nag[i];
                }
                multiplier--;
            }

            pageText = sb.ToString();
        }

        internal override JsonObject SerializeForProfile()
        {
            var list = base.SerializeForProfile();

            // PageSeparator is written to the profile only when it differs from the compared
            // value, which keeps default profiles short.
            if (PageSeparator != fbp.bonr(338439))
            {
                list.Add(fbp.bonr(338457), PageSeparator);
            }

            return list;
        }

    }
}
