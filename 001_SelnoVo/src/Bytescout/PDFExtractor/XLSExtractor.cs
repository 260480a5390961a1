using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Bytescout.PDFExtractor
{
	#region XLS(X) Extractor

	/// <summary>
	/// Extractio to XLS(X) (Microsoft Excel).
	/// </summary>
	internal class XLSExtractor : TableExtractorBase, IXLSExtractor
	{
		#region Class data
		// for copy/paste:
		private const string SDKRegistrationName = "registration@company.example"; // your registration name
		private const string SDKRegistrationKey = "YOUR_REGISTRATION_KEY"; // your registration key
		private string _numberDecimalSeparator = string.Empty;
		private string _numberGroupSeparator = string.Empty;
		private bool _autoDetectNumbers = true;
		private bool _richTextFormatting = true;
		private bool _pageToWorksheet = true;
		private StringBuilder _plainTextForAnalysis;
		private bool _allowStandalonePunctuation;
		private string _pageSeparator;
		private bool _detectUnderlineTextStyle;
		private bool _detectStrikeoutTextStyle;
		#endregion

		[Browsable(false)]
		public SpreadseetOutputFormat OutputFormat { get; set; }

		#region Public Properties

		/// <summary>
		/// Gets or sets the number decimal separator.
		/// </summary>
		[Description("Sets the number decimal separator.")]
		[Category("XLS(X) Format")]
		public string NumberDecimalSeparator
		{
			get { return _numberDecimalSeparator; }
			set { _numberDecimalSeparator = value; }
		}

		/// <summary>
		/// Gets or sets the number group separator.
		/// </summary>
		[Description("Sets the number group separator.")]
		[Category("XLS(X) Format")]
		public string NumberGroupSeparator
		{
			get { return _numberGroupSeparator; }
			set { _numberGroupSeparator = value; }
		}

		/// <summary>
		/// Gets or sets whether to automatically detect numbers to represent properly (as numbers) in cells in XLS and XLSX output.
		/// </summary>
		[DefaultValue(true)]
		[Description("Automatically detect numbers to represent properly (as numbers) in cells in XLS and XLSX output.")]
		[Category("XLS(X) Format")]
		public bool AutoDetectNumbers
		{
			get { return _autoDetectNumbers; }
			set { _autoDetectNumbers = value; }
		}

		/// <summary>
		/// Gets or sets whether to enable rich text formatting inside cells.
		/// </summary>
		[DefaultValue(true)]
		[Description("Enables rich text formatting inside cells.")]
		[Category("XLS(X) Format")]
		public bool RichTextFormatting
		{
			get { return _richTextFormatting; }
			set { _richTextFormatting = value; }
		}

		/// <summary>
		/// Gets or sets whether to create separate worksheet for each page of PDF document.
		/// </summary>
		[DefaultValue(true)]
		[Description("Sets whether to create separate worksheet for each page of PDF document.")]
		[Category("XLS(X) Format")]
		public bool PageToWorksheet
		{
			get { return _pageToWorksheet; }
			set { _pageToWorksheet = value; }
		}

		/// <summary>
		/// Gets or sets whether to allow standalone punctuation characters. 
		///	If 'false', they will be merged with nearest text object.
		/// </summary>
		[DefaultValue(false)]
		[Description("Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object.")]
		[Category("Text Extraction")]
		public bool AllowStandalonePunctuation
		{
			get { return _allowStandalonePunctuation; }
			set { _allowStandalonePunctuation = value; }
		}

		/// <summary>
		/// Gets or sets the page separator. If not empty and 'PageToWorksheet' is 'False',
		/// the extractor will insert between pages in the generated Excel data a row
		/// that will contain specified text in the first column. 
		/// </summary>
		[DefaultValue(null)]
		[Description("Sets the page separator. If not empty and 'PageToWorksheet' is 'False', the extractor will insert between pages in the generated Excel data a row that will contain specified text in the first column.")]
		[Category("XLS(X) Format")]
		public string PageSeparator
		{
			get { return _pageSeparator; }
			set { _pageSeparator = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to detect the 'underline' text style. 
		/// </summary>
		[DefaultValue(false)]
		[Description("Sets whether to detect the 'underline' text style.")]
		[Category("Text Extraction")]
		public bool DetectUnderlineTextStyle
		{
			get { return _detectUnderlineTextStyle; }
			set { _detectUnderlineTextStyle = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to detect the 'strikeout' text style. 
		/// </summary>
		[DefaultValue(false)]
		[Description("Sets whether to detect the 'strikeout' text style.")]
		[Category("Text Extraction")]
		public bool DetectStrikeoutTextStyle
		{
			get { return _detectStrikeoutTextStyle; }
			set { _detectStrikeoutTextStyle = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="XLSExtractor"/> class.
		/// </summary>
		public XLSExtractor()
		{
			InitProperties();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XLSExtractor"/> class.
		/// </summary>
		/// <param name="registrationName">The registration name.</param>
		/// <param name="registrationKey">The registration key.</param>
		public XLSExtractor(string registrationName, string registrationKey)
			: base(registrationName, registrationKey)
		{
			InitProperties();
		}

		internal override OutputFormat2 Layout => OutputFormat2.Spreadsheet;

		/// <summary>
		/// The default separators come from the current culture when the object is constructed.
		/// Later culture changes do not update them.
		/// </summary>
		private void InitProperties()
		{
			// init globalization options
			NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
			_numberDecimalSeparator = numberFormat.NumberDecimalSeparator;
			_numberGroupSeparator = numberFormat.NumberGroupSeparator;
		}

		#endregion

		#region  Public Methods

		/// <summary>
		/// savs as XLS and write the converted data to the specified file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public void SaveToXLSFile(string fileName)
		{
			SaveToXLSFile(0, -1, fileName);
		}

		/// <summary>
		/// Saves the specified page(s) as XLS and write the converted data to the specified file.
		/// Note that parameters 'startPage' and 'endPage' must specify page numbers in the
		/// range [0, PageCount-1]. Also note that 'startPage' must be not greater than 'endPage'.
		/// </summary>
		/// <param name="startPage">The start page.</param>
		/// <param name="endPage">The end page.</param>
		/// <param name="fileName">Name of the file.</param>
		public void SaveToXLSFile(int startPage, int endPage, string fileName)
		{
			try
			{
				using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					SaveToXLSStream(startPage, endPage, fileStream);
				}
			}
			catch (ExtractionCancelledException)
			{
				throw;
			}
			catch (Exception saveFileError)
			{
				throw new ExtractionException("Save to XLS file failed.", saveFileError);
			}
		}

		/// <summary>
		/// Saves the specified page(s) as XLS and write the converted data to the specified file.
		/// 
		/// Examples of page ranges:
		/// 
		///		"1-3, 5-8, 10-15": pages 2 to 3, pages 5 to 8 and pages 10 to 15
		///		"1-10/odd": odd pages of page range 1 to 10
		///		"3,4,5/even": even pages with page numbers 3, 4, 5
		///		"odd": all odd pages of the PDF document
		/// 
		/// Notes:
		/// 
		/// - Page numbers start from 1
		/// - Page ranges must be ordered from lowest to highest page number
		/// - Multiple page ranges and page numbers must be comma separated
		/// </summary>
		/// <param name="ranges">String expression specifying the pagea(s) to be converted.</param>
		/// <param name="fileName">Name of the file.</param>
		public void SaveToXLSFile(string ranges, string fileName)
		{
			try
			{
				using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					SaveToXLSStream(ranges, fileStream);
				}
			}
			catch (ExtractionCancelledException)
			{
				throw;
			}
			catch (Exception saveFileError)
			{
				throw new ExtractionException("Save to XLS file failed.", saveFileError);
			}
		}

		/// <summary>
		/// Saves the specified page(s) as XLS and write the converted data to the specified file.
		///
		/// Note that all items of the parameter 'pageIndices' must specify page indices
		/// in the range [0, PageCount-1].
		/// </summary>
		/// <param name="pageIndices">List of the pages indices to be converted.</param>
		/// <param name="fileName">Name of the file.</param>
		[ComVisible(false)]
		public void SaveToXLSFile(IList<int> pageIndices, string fileName)
		{
			try
			{
				using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					SaveToXLSStream(pageIndices, fileStream);
				}
			}
			catch (ExtractionCancelledException)
			{
				throw;
			}
			catch (Exception saveFileError)
			{
				throw new ExtractionException("Save to XLS file failed.", saveFileError);
			}
		}

		/// <summary>
		/// Saves as XLS and write the converted data to the stream.
		/// </summary>
		/// <param name="stream">The XLS data stream.</param>
		[ComVisible(false)]
		public void SaveToXLSStream(Stream stream)
		{
			SaveToXLSStream(0, -1, stream);
		}

		/// <summary>
		/// Saves the specified page(s) as XLS and write the converted data to the stream.
		/// Note that parameters 'startPage' and 'endPage' must specify page numbers in the
		/// range [0, PageCount-1]. Also note that 'startPage' must be not greater than 'endPage'.
		/// </summary>
		/// <param name="startPage">The start page.</param>
		/// <param name="endPage">The end page.</param>
		/// <param name="stream">The XLS data stream.</param>
		[ComVisible(false)]
		public void SaveToXLSStream(int startPage, int endPage, Stream stream)
		{
			if (Document == null)
				throw new ExtractionException("No PDF document loaded.");

			List<int> pageIndices = new List<int>();
			// A negative start is clamped to the first page. A negative or too large end means the
			// last page.
			if (startPage < 0)
				startPage = 0;
			
			if (endPage < 0 || endPage > Pages.Count - 1)
				endPage = Pages.Count - 1;

			// An empty document leaves endPage at -1. Start 0 is then greater than the end, so
			// this throws.
			if (startPage > endPage)
				throw new ExtractionException("Specified start page is greater than specified end page.");

			for (int page = startPage; page <= endPage; ++page)
			{
				pageIndices.Add(page);
			}

			SaveToXLSStream(pageIndices, stream);
		}

		/// <summary>
		/// Saves the page(s) specified by the 'ranges' parameter as XLS and write the converted data to the stream.
		/// 
		/// Examples of page ranges:
		/// 
		///		"1-3, 5-8, 10-15": pages 2 to 3, pages 5 to 8 and pages 10 to 15
		///		"1-10/odd": odd pages of page range 1 to 10
		///		"3,4,5/even": even pages with page numbers 3, 4, 5
		///		"odd": all odd pages of the PDF document
		/// 
		/// Notes:
		/// 
		/// - Page numbers start from 1
		/// - Page ranges must be ordered from lowest to highest page number
		/// - Multiple page ranges and page numbers must be comma separated
		/// </summary>
		/// <param name="ranges">String expression specifying the pagea(s) to be converted.</param>
		/// <param name="stream">The XLS data stream.</param>
		[ComVisible(false)]
		public void SaveToXLSStream(string ranges, Stream stream)
		{
			if (Document == null)
				throw new ExtractionException("No PDF document loaded.");

			SaveToXLSStream(ByteConverter.ParsePageRange(ranges, Pages.Count), stream);
		}

		/// <summary>
		/// Saves the specified pages as XLS and write the converted data to the stream.
		/// Note that all items of the parameter 'pageIndices' must specify page indices
		/// in the range [0, PageCount-1].
		/// </summary>
		/// <param name="pageIndices">The list of the pages indices.</param>
		/// <param name="stream">The XLS data stream.</param>
		[ComVisible(false)]
		public void SaveToXLSStream(IList<int> pageIndices, Stream stream)
		{
			if (RegInfo.IsLimited)
			{
				if (!RegInfo.SpreadsheetAllowed)
				{
					throw new ExtractionException("Free use quota of the SDK exhausted.");
				}
			}

			if (Document == null)
				throw new ExtractionException("No PDF document loaded.");

			if (pageIndices == null)
				throw new ArgumentException("Invalid argument page indices.");

			// Pending profile settings are applied before any option below is read.
			ProcessDeferredProfiles();

			// AutoRepair mode swaps original fonts 
			// strings and don't give proper AutoAnalyze results.
			// so must use another algorithm that checks bad fonts manually
			bool useOCRAnalysis = OCRMode == OCRMode.AutoRepairFonts;
			// Kept so the mode switched for the repair pass can be put back afterwards.
			OCRMode originalOCR = OCRMode;

			bool restartConversion;
			// Runs the conversion at most twice. The second pass happens only when the font check
			// below asks for it. That pass has useOCRAnalysis cleared, so it cannot restart again.
			do
			{
				restartConversion = false;
				if (EnableTextAnalysis || useOCRAnalysis)
				{
					_plainTextForAnalysis = new StringBuilder();
				}

				bool interrupt = false;
				using (XLSXWorkbook workbook = new XLSXWorkbook("Sheet 1", "Sheet 1"))
				{
					XLSXWorksheet worksheet = null;
					float meanConfidence = 0;
					int successfulPagesCount = 0;
					try
					{
						for (int i = 0; i < pageIndices.Count; i++)
						{
							int pageIndex = i;
							int totalPages = pageIndices.Count;
							PageData page = (PageData)Pages[pageIndices[i]];

							page.CancelRequested =
								delegate(double progress, ref bool interruptOperation)
								{
									// Maps one page's 0..100 progress onto the whole job. For
									// example, pageIndex 2 of 4 pages at 50% gives 2*100/4 + 50/4
									// = 62.5.
									FireProgressChanged(OperationType.Processing, pageIndex * 100f / totalPages + progress / totalPages, ref interruptOperation);
									if (interruptOperation)
									{
										InterruptProcessing();
									}
								};

							SetupExtractor(page);
							page.trimLeading = DetectUnderlineTextStyle;
							page.trimTrailing = DetectStrikeoutTextStyle;

							ApplyExtractionArea(page, ExtractionAreaInternal);
							if (IsExtractionAreaDefined())
							{
								page.RebuildRequested = true;
							}

							if (PageToWorksheet == false)
							{
								// In single-sheet mode, one sheet is created on the first page and
								// reused for all later pages.
								if (i == 0)
									worksheet = workbook.Worksheets.Add("Sheet 1");
							}
							else
							{
								// Sheet names use 1-based page numbers, so page index 0 gives
								// "Sheet 1".
								worksheet = workbook.Worksheets.Add(string.Format("Sheet {0}", pageIndices[i] + 1));
							}

							ConvertPageToWorksheet(ref page, ref worksheet);
							// The separator goes only between pages, never after the last one, and
							// only in single-sheet mode.
							if (!(string.IsNullOrEmpty(PageSeparator)) && PageToWorksheet == false && i < pageIndices.Count - 1)
							{
								worksheet[worksheet.LastRowIndex + 1, 0].TextCellValue = PageSeparator;
							}

							meanConfidence += page.OCRConfidence;
							// Pages with zero confidence are left out of the average. For example,
							// confidences 80, 0 and 60 give 140 / 2 = 70 rather than 140 / 3.
							successfulPagesCount += page.OCRConfidence > 0 ? 1 : 0;
							// Detaches the progress callback so a later operation on this page
							// does not report into this conversion.
							page.CancelRequested = null;
						}

						OCRPageCount = successfulPagesCount;
						OCROverallConfidence = successfulPagesCount > 0 ? meanConfidence / successfulPagesCount : 0;

						FireProgressChanged(OperationType.Processing, 100.0, ref interrupt);
						if (interrupt)
						{
							InterruptProcessing();
						}

						if (EnableTextAnalysis || useOCRAnalysis)
						{
							AnalyzeTextQuality(_plainTextForAnalysis.ToString());
						}

						if (useOCRAnalysis && PageScanInfo.IsVisible && !PageScanInfo.IsEnabled)
						{
							// Convert text objects with bad fonts into recognized text as image 
							// objects and replace the image inside pages
							OCRMode = OCRMode.TextFromImagesAndVectorsAndRepairedFonts;
							useOCRAnalysis = false;
							_textObjects.DisposeAll();
							// Drops cached page text so the restarted pass extracts again under
							// the new OCR mode instead of reusing the first pass's results.
							_textObjects = null;
							restartConversion = true;
							// Jumps to the loop condition before anything is saved. The first
							// workbook is disposed unsaved and nothing is written to the stream. A
							// fresh workbook is then built with the OCR mode that was just
							// switched.
							continue;
						}

						// Restores the caller's OCR mode once no restart is needed. The object is
						// then left as it was configured, even after a repair pass.
						OCRMode = originalOCR;

						if (OutputFormat == SpreadseetOutputFormat.XLS)
						{
							workbook.SaveAsXLS(stream);
						}
						else
						{
							workbook.SaveAsXLSX(stream);
						}
						stream.Flush();
					}
					catch (CancelException)
					{
						throw new ExtractionCancelledException();
					}
				}
			}
			while (restartConversion);
		}

		#endregion

		#region Private processing Methods
		/// <summary>
		/// Clears extraction state before unwinding. The exception is turned into CanceledException
		/// by the catch in SaveToXLSStream.
		/// </summary>
		private void InterruptProcessing()
		{
			ResetExtractionState();
			throw new CancelException();
		}

		private void ConvertPageToWorksheet(ref PageData page, ref XLSXWorksheet worksheet)
		{
			if (CustomExtractionColumns != null)
			{
				int pageEnd = CustomExtractionColumns.Length;
				if (pageEnd != 0)
				{
					page.CachedLines.Clear();
					page.CachedLines.AddRange(this.CustomExtractionColumns);
				}
			}
			page.BuildCellGrid(false);

			// Exposes this page's detected columns and tables to the caller. With several pages,
			// the last page's values remain.
			this.CustomColumnsValues = page.ColumnStarts.ToArray();
			this.TableRegions = page.Regions;

			int pageRowCount = page.CellRowCount;
			Dictionary<int, double> columnToMaxWidthMap = new Dictionary<int, double>();
			// The font cache is cleared per page, so fonts from one page are not reused for the
			// next.
			page.FontNameCache.Clear();

			bool firstRow = true;
			// Starts after the last filled row, so in single-sheet mode each page is appended
			// below the previous one and its separator row.
			int wsRow = worksheet.LastFilledRowIndex + 1;

			for (int row = 0; row < pageRowCount; row++)
			{
				bool hasData = false;
				int colCount = page.GetRowCellCount(row);
				for (int wsCol = 0; wsCol < colCount; wsCol++)
				{
					CellEntry extractionObject = page.rdz(row, wsCol);
					if (extractionObject == null)
					{
						continue;
					}

					// A null inner text is treated as empty, and the cell is skipped.
					string innerText = page.GetCellText(extractionObject) ?? "";
					if (string.IsNullOrEmpty(innerText))
					{
						continue;
					}

					if (extractionObject.pwk.brdv)
					{
						// a graphic cell (the layout's cells are text runs) keeps its text
						hasData = true;
					}
					else
					{
						if (this.PreserveFormattingOnTextExtraction || innerText.Length > 0)
						{
							if (innerText.Length <= 0)
								continue;
							hasData = true;
						}
						else
							continue;
					}
					
					// Text is collected only when the builder was created for text or font
					// analysis.
					if (this._plainTextForAnalysis != null)
						this._plainTextForAnalysis.Append(innerText).Append(' ');

					// apply text formatting
					string fontName = "";
					int fontSize = -1;
					Color fontForeColor = Color.Black;
					FontStyle fontStyle = FontStyle.Regular;
					if (this.RichTextFormatting)
					{
						// text formatting
						fontName = page.ResolveFontName(extractionObject.pwk.brea);
						fontSize = (int)Math.Round(extractionObject.pwk.Size);
						fontForeColor = extractionObject.pwk.brdz.prd;
						fontStyle = extractionObject.pwk.brea.Style;
						// Very light or mostly transparent colors become gray so the text stays
						// visible on a white cell. For example, (200,200,200) or an alpha of 100
						// both become gray.
						if (fontForeColor.R > 170 && fontForeColor.G > 170 && fontForeColor.B > 170 || fontForeColor.A < 170)
						{
							fontForeColor = Color.Gray;
						}
					}

					// column widths
					double cellWidth = extractionObject.pwl.bqzg - extractionObject.pwl.bqzf;
					// Tracks the widest text per column across all rows of this page only. The map
					// is rebuilt for every page.
					if (!columnToMaxWidthMap.ContainsKey(wsCol))
					{
						columnToMaxWidthMap[wsCol] = cellWidth;
					}
					else if (cellWidth > columnToMaxWidthMap[wsCol])
					{
						columnToMaxWidthMap[wsCol] = cellWidth;
					}

					// putting value to a cell
					IXLSXRangeCell xlsxCell = worksheet.CreateCellFromXY(wsRow, wsCol);
					bool isNumeric = false;
					string innerTextTrimmed = "";
					if (this.AutoDetectNumbers)
					{
						innerTextTrimmed = ByteConverter.Normalize(innerText.Trim());
						if (!string.IsNullOrEmpty(innerTextTrimmed))
						{
							// An accounting-style negative such as "(1,234)" becomes "-1,234"
							// before the digit check.
							if (innerTextTrimmed[0] == '(' && innerTextTrimmed[innerTextTrimmed.Length - 1] == ')')
							{
								innerTextTrimmed = "-" + innerTextTrimmed.Substring(1, innerTextTrimmed.Length - 2);
							}

							// A minus is accepted only as the first character, and the loop stops
							// at the first other character. An empty string leaves isNumeric
							// false. A string made only of separators passes this check, then
							// fails parsing and falls back to text.
							for (int i = 0; i < innerTextTrimmed.Length; i++)
							{
								char ch = innerTextTrimmed[i];
								isNumeric = (i == 0 && ch == '-') || Char.IsDigit(ch) || this.NumberGroupSeparator.IndexOf(ch) > -1 || this.NumberDecimalSeparator.IndexOf(ch) > -1;
								if (!isNumeric)
									break;
							}
						}
					}

					if (isNumeric)
					{
						// number formatting
						var numberFormat = CultureInfo.CurrentCulture.NumberFormat;
						// Reuses the culture's format when the configured separators match it.
						// Otherwise it builds one with only the configured separators.
						if (numberFormat.NumberGroupSeparator != this.NumberGroupSeparator ||
							numberFormat.NumberDecimalSeparator != this.NumberDecimalSeparator)
						{
							numberFormat = new NumberFormatInfo()
							               {
								               NumberGroupSeparator = this.NumberGroupSeparator,
											   NumberDecimalSeparator = this.NumberDecimalSeparator
											   
							               };
						}

						// Text without a decimal separator is parsed as int. A value beyond the
						// int range throws and is stored as text instead.
						if (innerTextTrimmed.IndexOf(this.NumberDecimalSeparator, StringComparison.Ordinal) == -1)
						{
							try
							{
								xlsxCell.NumberCellValue = int.Parse(innerTextTrimmed, NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands, numberFormat);
							}
							catch
							{
								// A parse failure keeps the original trimmed text, not the
								// normalized or sign-converted form.
								xlsxCell.TextCellValue = innerText.Trim();
							}
						}
						else
						{
							try
							{
								xlsxCell.NumberDoubleCellValue = double.Parse(innerTextTrimmed, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, numberFormat);
							}
							catch
							{
								xlsxCell.TextCellValue = innerText.Trim();
							}
						}
					}
					else
					{
						var temp = innerText.Trim();
						// Space normalization is applied to non-numeric text only when
						// NormalizeText is set. Numeric candidates are always normalized above.
						if (NormalizeText)
							temp = ByteConverter.Normalize(temp);
						xlsxCell.TextCellValue = temp;
					}

					// apply text formatting
					if (this.RichTextFormatting)
					{
						if (fontSize < 1)
						{
							// font size, if less than 1, may make Excel to crash on opening file
							fontSize = 1;
						}
						Font xlsFont = new Font(fontName, fontSize, fontStyle);
						xlsxCell.FontRef = xlsFont;
						xlsxCell.FontForeColor = fontForeColor;
					}
				}

				// Leading rows without data are skipped by not advancing wsRow. After the first
				// row with data, every row advances, including empty ones, so blank lines inside
				// the page are kept.
				if (firstRow)
				{
					if (hasData)
					{
						firstRow = false;
					}
				}

				if (firstRow == false)
				{
					wsRow++;
				}
			}

			// calculate column widths (approximately)
			for (int col = 0; col < columnToMaxWidthMap.Count; col++)
			{
				double width;
				if(!columnToMaxWidthMap.TryGetValue(col, out width))
					continue;
				if(width <= 0)
					continue;

				// Widths are scaled by 1.5 to convert text width to an approximate column width.
				// For example, 40 becomes 60 points. Columns with no positive width keep the
				// default width.
				worksheet.Columns[col].WidthInPoints = width*1.5;
			}
		}
		#endregion

		#region Page-only mode
		/// <summary>
		/// Saves the specified page as XLS and write the converted data to the specified file.
		/// </summary>
		/// <param name="pageIndex">Index of the page to save.</param>
		/// <param name="fileName">Name of the file.</param>
		public void SavePageToXLSFile(int pageIndex, string fileName)
		{
			if (Document == null)
				throw new ExtractionException("No PDF document loaded.");

			try
			{
				using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					SaveToXLSStream(pageIndex, pageIndex, fileStream);
				}
			}
			catch (ExtractionCancelledException)
			{
				throw;
			}
			catch (Exception saveFileError)
			{
				throw new ExtractionException("Save to XLS file failed.", saveFileError);
			}
		}

		/// <summary>
		/// Saves as XLS and write the converted data to the stream.
		/// </summary>
		/// <param name="pageIndex">Index of the page to save.</param>
		/// <param name="stream">The XLS data stream.</param>
		[ComVisible(false)]
		public void SavePageToXLSStream(int pageIndex, Stream stream)
		{
			SaveToXLSStream(pageIndex, pageIndex, stream);
		}
		#endregion

		/// <summary>
		/// Only values that differ from the defaults are written, which keeps saved profiles short.
		/// </summary>
		internal override JsonObject SerializeForProfile()
		{
			var jsonOptions = base.SerializeForProfile();
			if (OutputFormat != SpreadseetOutputFormat.XLS)
				jsonOptions.Add("OutputFormat", OutputFormat.ToString());
			if (this.NumberDecimalSeparator != string.Empty)
				jsonOptions.Add("NumberDecimalSeparator", this.NumberDecimalSeparator);
			if (this.NumberGroupSeparator != string.Empty)
				jsonOptions.Add("NumberGroupSeparator", this.NumberGroupSeparator);
			if (this.AutoDetectNumbers != true)
				jsonOptions.Add("AutoDetectNumbers", this.AutoDetectNumbers);
			if (this.RichTextFormatting != true)
				jsonOptions.Add("RichTextFormatting", this.RichTextFormatting);
			if (this.PageToWorksheet != true)
				jsonOptions.Add("PageToWorksheet", this.PageToWorksheet);
			if (this.AllowStandalonePunctuation == true)
				jsonOptions.Add("AllowStandalonePunctuation", this.AllowStandalonePunctuation);
			if (this.PageSeparator != null)
				jsonOptions.Add("PageSeparator", this.PageSeparator);
			if (this.DetectUnderlineTextStyle == true)
				jsonOptions.Add("DetectUnderlineTextStyle", this.DetectUnderlineTextStyle);
			if (this.DetectStrikeoutTextStyle == true)
				jsonOptions.Add("DetectStrikeoutTextStyle", this.DetectStrikeoutTextStyle);

			return jsonOptions;
		}
	}
	#endregion
}
