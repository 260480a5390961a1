/*
 * Turns the cell grid that each TextPage builds for the selected pages into CSV text, and writes
 * that text to files or streams. Every GetCSV, SaveCSV and SavePage overload narrows its arguments
 * to a list of page indices and ends in GetCSV(IList<int>). That method configures each page from
 * the inherited extractor settings, builds its cell grid, collects the cell texts through
 * CollectCellsFromPage and formats the rows with CSVUtils. A per-page progress callback can abort
 * the run through InterruptProcessing. SerializeForProfile stores the non-default CSV settings
 * alongside the base profile.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Bytescout.PDFExtractor
{
	/// <summary>
	/// Converts PDF to CSV format
	/// </summary>
	internal class CSVExtractor : TableExtractorBase, ICSVExtractor
	{
		/// <summary>
		/// Accumulates the cell texts of a GetCSV pass for AnalyzeTextQuality; a new builder is
		/// created only when text analysis is on for that pass.
		/// </summary>
		private StringBuilder _plainTextForAnalysis;

		public CSVExtractor() { }
		public CSVExtractor(string registrationName, string registrationKey) : base(registrationName, registrationKey) { }

		/// <summary>
		/// Reports CSV as this extractor's output format to the base class.
		/// </summary>
		internal override OutputFormat2 Layout => OutputFormat2.Csv;


		#region Public Properties

		/// <summary>
		/// Starts as the current culture's list separator, so the default differs by machine, e.g.
		/// a comma under en-US and a semicolon under de-DE.
		/// </summary>
		private string _csvSeparatorSymbol = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

		/// <summary>
		/// Sets CSV separator. Default symbol is take from Windows regional settings ('List Separator').
		/// </summary>
		[Description("Sets the CSV separator symbol. Default symbol is taken from Windows regional settings ('List Separator').")]
		[Category("CSV Format")]
		public string CSVSeparatorSymbol
		{
			get => _csvSeparatorSymbol;
			set
			{
                // The two-character text backslash-t, in any letter case, is stored as a real tab;
                // null restores the culture default, and any other string, even an empty one, is
                // stored as given.
                if (string.Compare(value, "\\t", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    _csvSeparatorSymbol = "\t";
                    return;
                }
                _csvSeparatorSymbol = value == null ? CultureInfo.CurrentCulture.TextInfo.ListSeparator : value; 
			} 
		}

		private string _csvQuotationSymbol = "\"";

		/// <summary>
		/// Sets CSV quotation symbol. Default is double quote.
		/// </summary>
		[Description("Sets the CSV quotation symbol. Default is double quote.")]
		[Category("CSV Format")]
		[DefaultValue("\"")]
		public string CSVQuotaionSymbol
		{
			get => _csvQuotationSymbol;
			// Null falls back to the double quote; only the first character is used when rows are
			// formatted.
			set => _csvQuotationSymbol = (value == null) ? "\"" : value;
		}

		private bool _allowStandalonePunctuation;
		/// <summary>
		/// Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object.
		/// </summary>
		[DefaultValue(false)]
		[Description("Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object.")]
		[Category("Text Extraction")]
		public bool AllowStandalonePunctuation
		{
			get => _allowStandalonePunctuation;
			set => _allowStandalonePunctuation = value;
		}

		private bool _normalizeCsv;
        /// <summary>
        /// Makes CSV data produced from multiple pages contain the same number of columns. This may be required for data export tools that do not support CSV with variable number of columns per row. 
        /// </summary>
        [Description("Makes CSV data produced from multiple pages contain the same number of columns. This may be required for data export tools that do not support CSV with variable number of columns per row. ")]
        [Category("Text Extraction")]
        [DefaultValue(false)]
        public bool NormalizeCSV
        {
            get => _normalizeCsv;
            set => _normalizeCsv = value;
        }

		private string _pageSeparator;
		/// <summary>
		/// Sets the page separator. If not empty, the extractor will insert between pages in the generated CSV data a row that will contain specified text in the first column.
		/// </summary>
		[Description("Sets the page separator. If not empty, the extractor will insert between pages in the generated CSV data a row that will contain specified text in the first column.")]
		[Category("Text Extraction")]
		[DefaultValue((string)null)]
		public string PageSeparator
		{
			get => _pageSeparator;
			set => _pageSeparator = value;
		}

		private bool _detectUnderlineTextStyle;
		/// <summary>
		/// Sets whether to detect the 'underline' text style.
		/// </summary>
		[DefaultValue(false)]
		[Description("Sets whether to detect the 'underline' text style.")]
		[Category("Text Extraction")]
		public bool DetectUnderlineTextStyle
		{
			get => _detectUnderlineTextStyle;
			set => _detectUnderlineTextStyle = value;
		}

		private bool _detectStrikeoutTextStyle;
		/// <summary>
		/// Sets whether to detect the 'strikeout' text style.
		/// </summary>
		[DefaultValue(false)]
		[Description("Sets whether to detect the 'strikeout' text style.")]
		[Category("Text Extraction")]
		public bool DetectStrikeoutTextStyle
		{
			get => _detectStrikeoutTextStyle;
			set => _detectStrikeoutTextStyle = value;
		}

		#endregion

		#region CSV extractor

		public string GetCSV()
		{
			// Passes -1 as the end page, which GetCSV(int, int) widens to the last page, so the
			// whole document is converted.
			return GetCSV(0, -1);
		}

		public string GetCSV(int startPage, int endPage)
		{
			if (Document == null)
			{
				throw new ExtractionException("No document open");
			}

			List<int> pageIndices = new List<int>();
			// Out-of-range bounds are clamped rather than rejected: with 10 pages, GetCSV(-2, 50)
			// becomes pages 0 to 9. A document with no pages makes endPage -1, so the check below
			// throws.
			if (startPage < 0)
			{
				startPage = 0;
			}
			if (endPage < 0 || endPage > Pages.Count - 1)
			{
				endPage = Pages.Count - 1;
			}
			if (startPage > endPage)
			{
				throw new ExtractionException("Start page must be less than or equal to end page");
			}
			for (int i = startPage; i <= endPage; i++)
			{
				pageIndices.Add(i);
			}

			return GetCSV(pageIndices);
		}

		public string GetCSV(string ranges)
		{
			if (Document == null)
			{
				throw new ExtractionException("No document open");
			}

			// ParsePageRange turns the range text into page indices using the document's page
			// count; the result then goes through the list-based overload.
			return GetCSV(ByteConverter.ParsePageRange(ranges, Pages.Count));
		}

        [ComVisible(false)]
		public string GetCSV(IList<int> pageIndices)
		{
            // The registration restriction is checked before the document, so a restricted copy
            // fails even when no document is open.
            if (RegInfo.IsRestricted && !RegInfo.AllowCsv)
            {
                throw new ExtractionException("Evaluation version limitation");
            }
			if (Document == null)
			{
				throw new ExtractionException("No document open");
			}
            if (pageIndices == null)
            {
                throw new ArgumentException("pageIndices");
            }

			// Pending profile settings are applied before any page is configured, so they take
			// effect in SetupExtractor below.
			ProcessDeferredProfiles();

            // AutoRepairFonts makes this call analyse text quality even when EnableTextAnalysis is
            // off; the original mode is kept so it can be put back after a possible second pass.
            bool doTextAnalysis = OCRMode == OCRMode.AutoRepairFonts;
            OCRMode oldOcrMode = OCRMode;
            
            try
            {
                // Runs once in the normal case; it repeats only when the analysis below switches
                // the OCR mode, and that pass clears doTextAnalysis, so the loop cannot repeat a
                // third time.
                while (true)
                {
	                if (EnableTextAnalysis || doTextAnalysis)
	                {
	                    // A fresh builder on each pass keeps text from a discarded first pass out
	                    // of the analysis.
	                    _plainTextForAnalysis = new StringBuilder();
	                }

	                bool interrupt = false;
                    
	                // Collects the CSV for all selected pages and is recreated on each pass, so a
	                // repeated pass starts with empty output.
	                var page = new StringWriter();

                    float overallConfidence = 0;
                    int confidencedPages = 0;

	                // Used only with NormalizeCSV, where rows are held until every page has been
	                // read because the widest row is known only then.
	                var csvRowsInPages = new List<List<List<object>>>();

                    int maxNumberOfColumns = 0;

                    // Only the first character of each symbol is passed to CSVUtils, so an empty
                    // separator or quotation string fails here with an index error.
                    var csvOptions = new CSVOptions
                    {
                        QuotationSymbol = CSVQuotaionSymbol[0],
                        SeparatorSymbol = CSVSeparatorSymbol[0],
                        NewLineReplacement = "<unreadable>",
                        QuoteWhenNeeded = true
                    };

                    for (int x = 0; x < pageIndices.Count; x++)
	                {
		                var tp = (TextPage) Pages[pageIndices[x]];
		                // The page position and count are copied into locals so the progress
		                // callback captures this iteration's values.
		                int currentPage = x;
		                int totalPages = pageIndices.Count;
		                tp.CancelRequested = delegate(double progress, ref bool _interrupt)
		                {
			                // Scales the page's own progress into its share of the whole run: with
			                // 4 pages, the second page (x = 1) reporting 50 gives 25 + 12.5 =
			                // 37.5.
			                FireProgressChanged(OperationType.TextExtraction, ((float) (currentPage*100)/totalPages) + (progress/totalPages), ref _interrupt);
			                // A handler that sets the flag aborts the run through CancelException,
			                // which GetCSV turns into ExtractionCancelledException.
			                if (_interrupt)
			                {
				                InterruptProcessing();
			                }
		                };
		                // SetupExtractor applies the shared extractor settings first; the
		                // page-specific flags and the extraction area are set on the page
		                // afterwards.
		                SetupExtractor(tp);
		                tp.trimLeading = DetectUnderlineTextStyle;
		                tp.trimTrailing = DetectStrikeoutTextStyle;

		                ApplyExtractionArea(tp, ExtractionAreaInternal);

		                if (IsExtractionAreaDefined())
		                {
			                tp.RebuildRequested = true;
		                }

		                // User-specified column positions replace the page's cached lines, so
		                // BuildCellGrid works from those positions instead of the lines cached
		                // earlier.
		                if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0) // Use user-specified columns
		                {
			                tp.CachedLines.Clear();
			                tp.CachedLines.AddRange(this.CustomExtractionColumns);
		                }

		                tp.BuildCellGrid(false);
		                
		                // Both values are overwritten for every page, so after the call they
		                // describe the last page processed.
		                CustomColumnsValues = tp.ColumnStarts.ToArray();

		                TableRegions = tp.Regions;

		                // maxNumberOfColumns is shared across pages by ref, so it ends as the
		                // widest grid row among all selected pages.
		                List<List<object>> csvRows = CollectCellsFromPage(tp, ref maxNumberOfColumns);

		                // insert page separator
		                if (!string.IsNullOrEmpty(PageSeparator) && x < pageIndices.Count - 1)
		                {
			                // A separator row follows each page except the last. It is padded with
			                // empty cells to the width of the page's final row, or is one cell
			                // wide when the page produced no rows: if the last row has 3 cells,
			                // the separator row is the separator text plus two empty strings.
			                var separatorRow = new List<object> {PageSeparator};
			                int lastRowCountOnPageWithPageSeparator = csvRows.Count > 0 ? csvRows[csvRows.Count - 1].Count : 1;
			                for (int z = 1; z < lastRowCountOnPageWithPageSeparator; z++)
			                {
				                separatorRow.Add("");
			                }
			                csvRows.Add(separatorRow);
		                }

		                // With NormalizeCSV, rows are kept for padding after the loop; otherwise
		                // each row is written at once, followed by one extra separator symbol.
		                if (NormalizeCSV)
		                {
			                csvRowsInPages.Add(csvRows);
	                    }
	                    else
	                    {
                            foreach (List<object> csvRow in csvRows)
			                {
                                page.WriteLine(CSVUtils.MakeSeparatedStringFromRow(csvRow, csvOptions) + CSVSeparatorSymbol);
			                }
	                    }

		                // Pages without OCR report zero confidence and are left out of the average
		                // computed after the loop.
		                overallConfidence += tp.OCRConfidence;
		                confidencedPages += tp.OCRConfidence > 0 ? 1 : 0;

		                // Detaches the callback, so this page no longer reports progress to this
		                // run once its extraction is done.
		                tp.CancelRequested = null;
	                }

	                if (NormalizeCSV)
	                {
		                foreach (List<List<object>> multipageCsvRows in csvRowsInPages)
		                {
			                foreach (List<object> csvRow in multipageCsvRows)
			                {
				                // Short rows are padded with empty cells up to the widest grid row
				                // seen on any page; a 2-cell row becomes 5 cells when the widest
				                // is 5.
				                if (csvRow.Count < maxNumberOfColumns)
				                {
					                var more = maxNumberOfColumns - csvRow.Count;
					                for (int z = 0; z < more; z++)
					                {
						                csvRow.Add("");
					                }
				                }
				                page.WriteLine(CSVUtils.MakeSeparatedStringFromRow(csvRow, csvOptions));
			                }
		                }
	                }
	                
	                OCRPageCount = confidencedPages;
	                // Averages over OCR pages only: confidences 80 and 90 on two of three pages
	                // give 85, and with no OCR pages the result is 0.
	                OCROverallConfidence = confidencedPages > 0 ? overallConfidence/confidencedPages : 0;

	                // A final report at 100 gives the handler one more chance to cancel after all
	                // pages are read.
	                FireProgressChanged(OperationType.TextExtraction, 100, ref interrupt);
	                if (interrupt)
	                {
		                InterruptProcessing();
	                }

	                if (EnableTextAnalysis || doTextAnalysis)
	                {
	                    // Analyses the cell texts collected from all selected pages in this pass.
	                    AnalyzeTextQuality(_plainTextForAnalysis.ToString());
	                }

	                if (doTextAnalysis)
	                {
		                // If the analysis marks the scan info as visible but not enabled, the
		                // whole extraction is redone in the repair mode. The cached text objects
		                // are disposed and cleared so the next pass rebuilds them under the new
		                // mode.
		                if (PageScanInfo.IsVisible)
		                {
			                if (!PageScanInfo.IsEnabled)
			                {
				                OCRMode = OCRMode.TextFromImagesAndVectorsAndRepairedFonts;
				                doTextAnalysis = false;
				                _textObjects.DisposeAll();
				                _textObjects = null;
				                continue;
			                }
		                }
	                }
	                
	                // Restores the caller's OCR mode, undoing any switch made for the second pass.
	                OCRMode = oldOcrMode;

	                return page.ToString();
                }
            }
            catch (CancelException)
            {
                // Cancellation raised from any page or from the final progress report leaves the
                // method as ExtractionCancelledException.
                throw new ExtractionCancelledException();
            }
		}

        private void InterruptProcessing()
        {
            // Calls ResetExtractionState before throwing; the CancelException then unwinds out of
            // the page work and is translated in GetCSV.
            ResetExtractionState();
            throw new CancelException();
        }

        private List<List<object>> CollectCellsFromPage(TextPage textPage, ref int maxColumns)
        {
            // Reads the page's cell grid row by row into lists of cell strings and raises
            // maxColumns to the page's widest grid row.
            var csvRowsList = new List<List<object>>();
            int rowsCount = textPage.CellRowCount;
            // Tracked per call, so leading empty rows are dropped at the top of each page, and
            // only when TrimSpaces is on; once a row has text, every later row is kept, whether
            // empty or not.
            bool skipLeadingEmptyRows = true;
            for (int y = 0; y < rowsCount; y++)
            {
                int colsCount = textPage.GetRowCellCount(y);

                List<object> csvRow = new List<object>();
                bool hasText = false;
                
                for (int x = 0; x < colsCount; x++)
                {
                    // A null cell text is treated as empty before trimming and normalising.
                    string spotText = textPage.GetCellText(textPage.rdz(y, x)) ?? "";
                    if (TrimSpaces)
                    {
                        spotText = spotText.Trim();
                    }
                    
                    if (NormalizeText)
                    {
                        spotText = ByteConverter.NormalizeText(spotText);
                    }
                    
                    // Blank cells are dropped unless formatting is preserved, so the remaining
                    // cells shift left: cells 'A', ' ', 'B' give the two-cell row 'A', 'B'.
                    if (PreserveFormattingOnTextExtraction || spotText.Trim().Length > 0)
                    {
                        // Appends to the analysis builder if one exists, separating cells with a
                        // space.
                        _plainTextForAnalysis?.Append(spotText).Append(' ');

                        if (!hasText && spotText.Length > 0)
                        {
                            hasText = true;
                        }
                        csvRow.Add(spotText);
                    }
                }
                bool emitStringRow = true;
                if (TrimSpaces && skipLeadingEmptyRows)
                {
                    if (hasText)
                    {
                        skipLeadingEmptyRows = false;
                    }
                    else
                    {
                        emitStringRow = false;
                    }
                }
                if (emitStringRow)
                {
                    csvRowsList.Add(csvRow);
                }

                // Counts grid cells rather than kept cells, and includes skipped leading rows, so
                // the width used by NormalizeCSV can exceed every emitted row.
                if (colsCount > maxColumns)
                {
                    maxColumns = colsCount;
                }
            }
            return csvRowsList;
        }
        #endregion


        #region GetCSVFromPage SaveCSVToFile

        public string GetCSVFromPage(int pageIndex)
        {
            // Converts one page through the clamping in GetCSV(int, int). An index past the end
            // leaves the start beyond the clamped end, so the call throws.
            return GetCSV(pageIndex, pageIndex);
        }

		public void SaveCSVToFile(string fileName)
		{
			// Encoding.UTF8 writes a byte-order mark at the start of the file.
			SaveCSVToFile(fileName, Encoding.UTF8);
		}

        [ComVisible(false)]
        public void SaveCSVToFile(string fileName, Encoding encoding)
		{
			// The CSV is built before the file is opened, so extraction errors propagate unwrapped
			// and leave any existing file untouched; only write errors are wrapped in
			// ExtractionException.
			string data = GetCSV();
			try
			{
                // The false argument makes the writer overwrite an existing file rather than
                // append to it.
                using (StreamWriter s = new StreamWriter(fileName, false, encoding))
                {
                    s.Write(data);
                }
			}
			catch (Exception ex)
			{
				throw new ExtractionException("Can not write file", ex);
			}
		}

		public void SaveCSVToFile(int startPage, int endPage, string fileName)
		{
			SaveCSVToFile(startPage, endPage, fileName, Encoding.UTF8);
		}

        [ComVisible(false)]
        public void SaveCSVToFile(int startPage, int endPage, string fileName, Encoding encoding)
		{
			// Page bounds are resolved and extracted before the file is opened, so an invalid
			// range throws before the file is created.
			string data = GetCSV(startPage, endPage);
			try
			{
                using (StreamWriter s = new StreamWriter(fileName, false, encoding))
                {
                    s.Write(data);
                }
			}
			catch (Exception ex)
			{
				throw new ExtractionException("Can not write file", ex);
			}
		}


		public void SaveCSVToFile(string ranges, string fileName)
		{
			SaveCSVToFile(ranges, fileName, Encoding.UTF8);
		}

        [ComVisible(false)]
        public void SaveCSVToFile(string ranges, string fileName, Encoding encoding)
		{
			// An invalid range text fails during extraction, before any file is opened.
			string data = GetCSV(ranges);
			try
			{
                using (StreamWriter s = new StreamWriter(fileName, false, encoding))
                {
                    s.Write(data);
                }
			}
			catch (Exception ex)
			{
				throw new ExtractionException("Can not write file", ex);
			}
		}

        [ComVisible(false)]
        public void SaveCSVToFile(IList<int> pageIndices, string fileName)
        {
            SaveCSVToFile(pageIndices, fileName, Encoding.UTF8);
        }

        [ComVisible(false)]
        public void SaveCSVToFile(IList<int> pageIndices, string fileName, Encoding encoding)
        {
            // A null list throws ArgumentException from GetCSV before the file is opened.
            string data = GetCSV(pageIndices);
            try
            {
                using (StreamWriter s = new StreamWriter(fileName, false, encoding))
                {
                    s.Write(data);
                }
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }


        [ComVisible(false)]
        public void SaveCSVToStream(Stream stream)
        {
            // The writer is flushed but not disposed, so the caller's stream stays open and
            // positioned after the data; this overload uses StreamWriter's default UTF-8 encoding
            // without a byte-order mark.
            string data = GetCSV();
            try
            {
                StreamWriter s = new StreamWriter(stream);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }

        [ComVisible(false)]
        public void SaveCSVToStream(Stream stream, Encoding encoding)
        {
            string data = GetCSV();
            try
            {
                // Writes in the given encoding; the writer is only flushed, leaving ownership of
                // the stream with the caller.
                StreamWriter s = new StreamWriter(stream, encoding);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }

        [ComVisible(false)]
        public void SaveCSVToStream(int startPage, int endPage, Stream stream)
        {
            // Extraction runs before anything touches the stream, so a failed extraction writes
            // nothing.
            string data = GetCSV(startPage, endPage);
            try
            {
                StreamWriter s = new StreamWriter(stream);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }

        [ComVisible(false)]
        public void SaveCSVToStream(int startPage, int endPage, Stream stream, Encoding encoding)
        {
            string data = GetCSV(startPage, endPage);
            try
            {
                StreamWriter s = new StreamWriter(stream, encoding);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }


        [ComVisible(false)]
        public void SaveCSVToStream(string ranges, Stream stream)
        {
            // Range parsing and extraction finish before the stream is written.
            string data = GetCSV(ranges);
            try
            {
                StreamWriter s = new StreamWriter(stream);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }

        [ComVisible(false)]
        public void SaveCSVToStream(string ranges, Stream stream, Encoding encoding)
        {
            string data = GetCSV(ranges);
            try
            {
                StreamWriter s = new StreamWriter(stream, encoding);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }

        [ComVisible(false)]
        public void SaveCSVToStream(IList<int> pageIndices, Stream stream)
        {
            // The list overload is used directly; it is the point that every other overload
            // reaches.
            string data = GetCSV(pageIndices);
            try
            {
                StreamWriter s = new StreamWriter(stream);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }

        [ComVisible(false)]
        public void SaveCSVToStream(IList<int> pageIndices, Stream stream, Encoding encoding)
        {
            string data = GetCSV(pageIndices);
            try
            {
                StreamWriter s = new StreamWriter(stream, encoding);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }


        public void SavePageCSVToFile(int pageIndex, string fileName)
        {
            // Defaults to UTF-8 with a byte-order mark, like the other file overloads.
            SavePageCSVToFile(pageIndex, fileName, Encoding.UTF8);
        }

        [ComVisible(false)]
        public void SavePageCSVToFile(int pageIndex, string fileName, Encoding encoding)
        {
            // GetCSVFromPage runs before the file is opened, so an index past the last page throws
            // ExtractionException without touching the file.
            string data = GetCSVFromPage(pageIndex);
            try
            {
                using (StreamWriter s = new StreamWriter(fileName, false, encoding))
                {
                    s.Write(data);
                }
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }


        [ComVisible(false)]
        public void SavePageCSVToStream(int pageIndex, Stream stream)
        {
            // The stream receives the single page's CSV; it is flushed and left open.
            string data = GetCSVFromPage(pageIndex);
            try
            {
                StreamWriter s = new StreamWriter(stream);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }

        [ComVisible(false)]
        public void SavePageCSVToStream(int pageIndex, Stream stream, Encoding encoding)
        {
            string data = GetCSVFromPage(pageIndex);
            try
            {
                StreamWriter s = new StreamWriter(stream, encoding);
                s.Write(data);
                s.Flush();
            }
            catch (Exception ex)
            {
                throw new ExtractionException("Can not write file", ex);
            }
        }

        #endregion

        #region Internal methods

        internal override JsonObject SerializeForProfile()
        {
            // Adds the CSV settings to the base profile. The separator is always written, which
            // stores the culture-dependent default in the profile; the other settings are written
            // only when they differ from their defaults.
            JsonObject a = base.SerializeForProfile();
            a.Add("CSVSeparatorSymbol", CSVSeparatorSymbol);
            if (CSVQuotaionSymbol != "\"")
            {
                a.Add("CSVQuotaionSymbol", CSVQuotaionSymbol);
            }
            if (AllowStandalonePunctuation)
            {
                a.Add("AllowStandalonePunctuation", AllowStandalonePunctuation);
            }
            if (NormalizeCSV)
            {
                a.Add("NormalizeCSV", NormalizeCSV);
            }
            // Checked against null rather than against empty, so an empty page separator is still
            // stored in the profile.
            if (PageSeparator != null)
            {
                a.Add("PageSeparator", PageSeparator);
            }
            if (DetectUnderlineTextStyle)
            {
                a.Add("DetectUnderlineTextStyle", DetectUnderlineTextStyle);
            }
            if (DetectStrikeoutTextStyle)
            {
                a.Add("DetectStrikeoutTextStyle", DetectStrikeoutTextStyle);
            }
            return a;
        }
        #endregion
    }	
}
