/*
 * Turns a loaded PDF into a searchable PDF by running OCR on each page and writing the recognized
 * text lines to an output stream. Page objects are created lazily through Pages. GetPageOCRCells
 * configures each page with SetupExtractor, runs OCR and collects its non-empty lines as OCRCell
 * items. Every MakePDFSearchable and MakePDFSearchableToVariant overload ends in the
 * stream-and-range overload. That overload normalizes the range, then feeds each page's cells to a
 * writer chosen by the output PDF version, reporting progress and averaging page confidence. When
 * DiscardExistingDocumentText is set, it first zeroes the bytes of existing text in a copy of the
 * document, reloads that copy and calls itself with the flag temporarily off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Bytescout.PDFExtractor
{
	internal class SearchablePDFMaker : BaseExtractor, ISearchablePDFMaker
	{
		
		/// <summary>
		/// Built on first access to Pages. DisposePage sets entries to null, and ResetLocals
		/// disposes the whole list and sets it to null.
		/// </summary>
		private PageList<DocumentPage> _cachedTextPages;

		
		internal override PageList<DocumentPage> Pages
		{
			
			get
			{
				// Returns null while no document is loaded, so callers must load a document before
				// indexing pages.
				if (this._cachedTextPages == null && base.Document != null)
				{
					this._cachedTextPages = new PageList<DocumentPage>(DocumentPage.EnumeratePages(base.Document));
				}
				return this._cachedTextPages;
			}
		}

		
		private string _ocrLanguageDataFolder;

		
		[Browsable(false)]
		public string OCRLanguageDataFolder
		{
			
			get
			{
				return this._ocrLanguageDataFolder;
			}
			
			set
			{
				string text = value;
				// A null value restores the default folder next to the assembly instead of storing
				// null.
				if (text == null)
				{
					this._ocrLanguageDataFolder = this.GetDefaultTessdataLocation();
					return;
				}
				// Trailing separators are stripped, so "C:\data\" is stored as "C:\data" before
				// later Path.Combine calls.
				text = text.TrimEnd(new char[]
				{
					'\\',
					'/'
				});
				this._ocrLanguageDataFolder = text;
			}
		}

		
		private string GetDefaultTessdataLocation()
		{
			// The default is a "Tessdata" subfolder of the directory that holds the executing
			// assembly.
			return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Tessdata");
		}

		
		/// <summary>
		/// "eng" is also the value SerializeForProfile treats as default and leaves out of the
		/// profile.
		/// </summary>
		private string _ocrLanguage = "eng";

		
		[DefaultValue("eng")]
		[Category("Optical Character Recognition")]
		[Description("Language of OCR (Optical Character Recognition). You can combine languages using '+' symbol. This allows to process mixed-language documents.")]
		public string OCRLanguage
		{
			
			get
			{
				return this._ocrLanguage;
			}
			
			set
			{
				this._ocrLanguage = value;
			}
		}

		
		private float _ocrResolution = 300f;

		
		[DefaultValue(300f)]
		[Category("Optical Character Recognition")]
		[Description("Resolution of OCR (Optical Character Recognition).")]
		public float OCRResolution
		{
			
			get
			{
				return this._ocrResolution;
			}
			
			set
			{
				this._ocrResolution = value;
			}
		}

		
		/// <summary>
		/// Readonly, so the setter copies the items into this same instance instead of replacing
		/// it.
		/// </summary>
		private readonly ImagePreprocessingFiltersCollection _ocrImagePreprocessingFilters = new ImagePreprocessingFiltersCollection();

		
		[Category("Optical Character Recognition")]
		[Description("A set of image processing filters to apply to the document page before OCR. Combination of different filers may improve the recognition of low-quality scanned documents.")]
		public ImagePreprocessingFiltersCollection OCRImagePreprocessingFilters
		{
			
			get
			{
				return this._ocrImagePreprocessingFilters;
			}
			
			set
			{
				this._ocrImagePreprocessingFilters.Clear();
				// A null value leaves the collection empty.
				if (value != null)
				{
					this._ocrImagePreprocessingFilters.AddRange(value);
				}
			}
		}

		
		/// <summary>
		/// Converted into OCRTextCorrection entries on every SetupExtractor call.
		/// </summary>
		private TextCorrectionRuleCollection _ocrCorrections = new TextCorrectionRuleCollection();

		
		[Browsable(false)]
		public TextCorrectionRuleCollection OCRCorrections
		{
			
			get
			{
				return this._ocrCorrections;
			}
			
			set
			{
				this._ocrCorrections = value;
			}
		}

		
		private bool _ocrDetectPageRotation;

		
		[DefaultValue(false)]
		[Category("Optical Character Recognition")]
		[Description("Sets whether to detect scanned page rotation. Slightly slows down the processing.")]
		public bool OCRDetectPageRotation
		{
			
			get
			{
				return this._ocrDetectPageRotation;
			}
			
			set
			{
				this._ocrDetectPageRotation = value;
			}
		}

		/// <summary>
		/// Set only at the end of a successful ordinary run: the average page confidence over the
		/// processed range.
		/// </summary>
		[Browsable(false)]
		public float OCROverallConfidence
		{
			
			get;
			
			private protected set;
		}

		
		public SearchablePDFMaker()
		{
			this.Initialize();
		}

		
		public SearchablePDFMaker(string registrationName, string registrationKey) : base(registrationName, registrationKey)
		{
			this._ocrLanguage = "eng";
			this._ocrResolution = 300f;
			this._ocrImagePreprocessingFilters = new ImagePreprocessingFiltersCollection();
			this._ocrCorrections = new TextCorrectionRuleCollection();
			this.Initialize();
		}

		
		/// <summary>
		/// Both constructors end here, turning off page data caching and pointing the language data
		/// at the default Tessdata folder.
		/// </summary>
		private void Initialize()
		{
			base.PageDataCaching = PageCachingMode.DoNotCache;
			this._ocrLanguageDataFolder = this.GetDefaultTessdataLocation();
		}

		
		private bool _keepOriginalRotation;

		
		[DefaultValue(false)]
		[Description("Sets whether to keep the original rotation of the document after making it searchable.")]
		public bool KeepOriginalRotation
		{
			
			get
			{
				return this._keepOriginalRotation;
			}
			
			set
			{
				this._keepOriginalRotation = value;
			}
		}

		
		private bool _ocrMaximizeCPUUtilization;

		
		[Browsable(false)]
		public bool OCRMaximizeCPUUtilization
		{
			
			get
			{
				return this._ocrMaximizeCPUUtilization;
			}
			
			set
			{
				this._ocrMaximizeCPUUtilization = value;
			}
		}

		
		private string _labelingFont;

		
		[Description(" Font used to put invisible text. By default the 'Helvetica' is used, but this font does not contain Unicode character ranges. If you process document containing Chinese, Japanese, Korean characters (or any other Unicode charsets) you should set the font name containing required characters, for example, 'Arial Unicode MS', 'Microsoft JhengHei', etc.")]
		public string LabelingFont
		{
			
			get
			{
				return this._labelingFont;
			}
			
			set
			{
				this._labelingFont = value;
			}
		}

		
		private bool _discardExistingDocumentText;

		
		[DefaultValue(false)]
		[Description("Sets whether to discard any existing text in the document. Default is 'false' - combine the recognized text with existing content.")]
		public bool DiscardExistingDocumentText
		{
			
			get
			{
				return this._discardExistingDocumentText;
			}
			
			set
			{
				this._discardExistingDocumentText = value;
			}
		}

		
		private bool _ocrDisableAutoSegmentation;

		
		[DefaultValue(false)]
		[Category("Optical Character Recognition")]
		[Description("Sets whether to disable the automatic segmentation. All pages will be treated as containing sparse text (as a typical document such as an invoice).")]
		public bool OCRDisableAutoSegmentation
		{
			
			get
			{
				return this._ocrDisableAutoSegmentation;
			}
			
			set
			{
				this._ocrDisableAutoSegmentation = value;
			}
		}

		
		public override void Reset()
		{
			// Local pages are disposed before the base state is reset.
			this.ResetLocals();
			base.Reset();
		}

		
		private void ResetLocals()
		{
			// Disposed pages from DisposePage are null here and are skipped in this loop.
			if (this._cachedTextPages != null)
			{
				foreach (DocumentPage page in this._cachedTextPages)
				{
					if (page != null)
					{
						page.Dispose();
					}
				}
			}
			this._cachedTextPages = null;
		}

		
		/// <summary>
		/// Releases one cached page early. It throws if nothing is loaded, if the index is outside
		/// 0..Count-1, or if that slot was already released, and it leaves the slot null.
		/// </summary>
		internal void DisposePage(int pageIndex)
		{
			if (base.Document == null || this._cachedTextPages == null)
			{
				throw new SearchablePDFMakerException("_cachedTextPages");
			}
			if (pageIndex < 0 || pageIndex > this._cachedTextPages.Count - 1)
			{
				throw new SearchablePDFMakerException("_cachedTextPages[ pageIndex ] is null");
			}
			if (this._cachedTextPages[pageIndex] == null)
			{
				throw new SearchablePDFMakerException("_cachedTextPages[ pageIndex ] is null");
			}
			this._cachedTextPages[pageIndex].Dispose();
			this._cachedTextPages[pageIndex] = null;
		}

		
		/// <summary>
		/// Makes the page skip reading its own text, paths and images so that only OCR output is
		/// produced. Discarding existing text selects OCROnly, and otherwise OCR is merged with the
		/// text.
		/// </summary>
		internal override void SetupExtractor(DocumentPage obj)
		{
			obj.skipReadingText = true;
			obj.skipReadingPaths = true;
			obj.skipReadingImages = true;
			obj.skipInitialImageOptimization = false;
			obj.processingMode = (this.DiscardExistingDocumentText ? PageProcessingMode.OCROnly : PageProcessingMode.OCRMergedWithText);
			obj.ocrLanguageDataFolder = this.OCRLanguageDataFolder;
			obj.ocrLanguage = this.OCRLanguage;
			obj.ocrResolution = this.OCRResolution;
			obj.ocrDetectPageRotation = this.OCRDetectPageRotation;
			obj.ocrMaximizeCPUUtilization = this.OCRMaximizeCPUUtilization;
			obj.ocrOutputTextSeparately = true;
			obj.ocrDisableAutoSegmentation = this.OCRDisableAutoSegmentation;
			obj.ocrPreferredThread = OCREngineExecutionThreadPreference.AlternativeThread;
			obj.imagePreprocessingFilters.Clear();
			obj.imagePreprocessingFilters.AddRange(this.OCRImagePreprocessingFilters.GetCollection());
			// The page's correction rules are replaced only when there is at least one rule.
			if (this.OCRCorrections.Count > 0)
			{
				ArrayList arrayList = new ArrayList();
				foreach (TextCorrectionRule textCorrectionRule in this.OCRCorrections)
				{
					arrayList.Add(new OCRTextCorrection(textCorrectionRule.Search, textCorrectionRule.Replace, textCorrectionRule.Comparer, textCorrectionRule.SearchAsRegex));
				}
				obj.textCorrectionRules = arrayList;
			}
			// Validation runs after the page has been configured, so a bad folder or language
			// throws here on every page setup.
			this.CheckOCRComponents();
		}

		
		/// <summary>
		/// Checks run in this order: OCR licensing for registered instances, the folder's
		/// existence, a non-empty language, then one .traineddata file per '+'-separated language.
		/// For example, "eng+deu" requires both eng.traineddata and deu.traineddata.
		/// </summary>
		private void CheckOCRComponents()
		{
			if (this.RegInfo.Registered && !this.RegInfo.OCREnabled)
			{
				throw new SearchablePDFMakerException("OCR is not enabled for the current registration.");
			}
			if (string.IsNullOrEmpty(this.OCRLanguageDataFolder) || !Directory.Exists(this.OCRLanguageDataFolder))
			{
				throw new SearchablePDFMakerException("Tessdata folder is not found.");
			}
			if (string.IsNullOrEmpty(this.OCRLanguage))
			{
				throw new SearchablePDFMakerException("OCR language is not set.");
			}
			foreach (string text in this.OCRLanguage.Split(new char[]
			{
				'+'
			}, StringSplitOptions.RemoveEmptyEntries))
			{
				if (!File.Exists(Path.Combine(this.OCRLanguageDataFolder, text + ".traineddata")))
				{
					throw new SearchablePDFMakerException("OCR failed to find trained data file (.traineddata) specified by OCREngineExecutableDirectory property. Path: " + this.OCRLanguageDataFolder + Path.DirectorySeparatorChar + text + ".traineddata");
				}
			}
		}

		
		public void MakePDFSearchable(string outputFileName)
		{
			// Calls the range overload with 0 and -1, which covers every page.
			this.MakePDFSearchable(outputFileName, 0, -1);
		}

		
		public void MakePDFSearchable(string outputFileName, int pageIndex)
		{
			// Calls the range overload with the same index twice, which covers a single page.
			this.MakePDFSearchable(outputFileName, pageIndex, pageIndex);
		}

		
		public void MakePDFSearchable(string outputFileName, int startPage, int endPage)
		{
			try
			{
				// FileMode.Create truncates an existing file. Any IOException from the whole
				// conversion, not only from opening the file, is rewrapped as "Cannot create
				// output file".
				using (FileStream fileStream = new FileStream(outputFileName, FileMode.Create))
				{
					this.MakePDFSearchable(fileStream, startPage, endPage);
				}
			}
			catch (IOException innerException)
			{
				throw new SearchablePDFMakerException("Cannot create output file", innerException);
			}
		}

		
		[ComVisible(false)]
		public void MakePDFSearchable(Stream outputStream)
		{
			this.MakePDFSearchable(outputStream, 0, -1);
		}

		
		[ComVisible(false)]
		public void MakePDFSearchable(Stream outputStream, int pageIndex)
		{
			this.MakePDFSearchable(outputStream, pageIndex, pageIndex);
		}

		
		[ComVisible(false)]
		public void MakePDFSearchable(Stream outputStream, int startPage, int endPage)
		{
			if (base.Document == null)
			{
				throw new SearchablePDFMakerException("Document");
			}
			if (startPage < 0)
			{
				startPage = 0;
			}
			// Range normalization for 10 pages: (3, -1) becomes 3..9, (-5, 20) becomes 0..9, and
			// (5, 2) throws. A document with no pages gives endPage -1, which also throws.
			if (endPage < 0 || endPage > this.Pages.Count - 1)
			{
				endPage = this.Pages.Count - 1;
			}
			if (startPage > endPage)
			{
				throw new SearchablePDFMakerException("First page index should be less or equal to last page index or any of them should be set to -1");
			}
			if (outputStream == null || !outputStream.CanWrite)
			{
				throw new ArgumentException("Output stream is null", "outputStream");
			}
			// Pending profile settings are applied before any page is processed.
			base.ProcessDeferredProfiles();
			if (this.DiscardExistingDocumentText)
			{
				// Copies the whole source into memory and then restores the source stream's
				// position.
				MemoryStream memoryStream = new MemoryStream();
				long position = base.DocumentStream.Position;
				base.DocumentStream.Position = 0L;
				base.DocumentStream.CopyTo(memoryStream);
				base.DocumentStream.Position = position;
				MemoryStream memoryStream2 = new MemoryStream();
				// The extractor works on the in-memory copy. The regex "[\s\S]+" matches any
				// characters, and FindNext walks every match on the page.
				using (TextExtractor textExtractor = new TextExtractor(this.RegistrationName, this.RegistrationKey))
				{
					textExtractor.Password = this.Password;
					textExtractor.LoadDocumentFromStream(memoryStream);
					textExtractor.RegexSearch = true;
					textExtractor.WordMatchingMode = WordMatchingMode.WholeWordsOnly;
					textExtractor.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
					using (PdfDocumentEditor pdfEditor = new PdfDocumentEditor(memoryStream))
					{
						for (int i = startPage; i <= endPage; i++)
						{
							if (textExtractor.Find(i, "[\\s\\S]+", false) && textExtractor.FoundText.FoundRects.Count > 0)
							{
								do
								{
									foreach (FoundRect foundRect in textExtractor.FoundText.FoundRects)
									{
										foreach (TextPlacement placement in foundRect.TextPlacementsInternal)
										{
											// Each placement names a content stream and a byte
											// span. The text bytes are overwritten with zeros in
											// place, from beginPos up to endPos - 2, instead of
											// being removed.
											PdfObject pdfObject = pdfEditor.objectTable.ensureObject(placement.positionAddress);
											if (pdfObject is PdfStreamObject)
											{
												PdfStreamObject streamObject = pdfObject as PdfStreamObject;
												streamObject.tagCachedStreamForWriting();
												Stream stream = streamObject.tagStreamForWriting();
												stream.Seek((long)placement.beginPos, SeekOrigin.Begin);
												for (int j = placement.beginPos; j < placement.endPos - 1; j++)
												{
													stream.WriteByte(0);
												}
											}
										}
									}
								}
								while (textExtractor.FindNext());
							}
						}
						// The edited copy is written to memoryStream2, which becomes the document
						// to OCR.
						pdfEditor.tagPdfCachedBytes(memoryStream2);
					}
				}
				// After this step this instance holds the cleaned copy, not the original document.
				// The recursive call takes the ordinary OCR path, and the flag is set back to true
				// once that call returns.
				this.Reset();
				memoryStream.Dispose();
				this.LoadDocumentFromStream(memoryStream2);
				this.DiscardExistingDocumentText = false;
				this.MakePDFSearchable(outputStream, startPage, endPage);
				this.DiscardExistingDocumentText = true;
				memoryStream2.Dispose();
				return;
			}
			float num = 0f;
			// Output version PDF 1.4 uses the 1.4 writer, and every other version uses the 1.5
			// writer.
			SearchablePDFWriter writer = (base.Document.outputVersion != OutputVersion.PDF_1_4) ? (SearchablePDFWriter)new SearchablePDFWriterPdf15(base.DocumentStream, outputStream, this.LabelingFont, this.KeepOriginalRotation) : new SearchablePDFWriterPdf14(base.DocumentStream, outputStream, this.LabelingFont, this.KeepOriginalRotation);
			writer.beginWriting();
			try
			{
				for (int i = startPage; i <= endPage; i++)
				{
					DocumentPage page = this.Pages[i];
					// The loop variable is shared across iterations, so the closure captures this
					// per-page copy instead.
					int pageIndex = i;
					page.writingForSearchablePDF = delegate(double progress, ref bool interrupt)
					{
						int pageCount = endPage - startPage + 1;
						// Scales page progress into overall progress. For pages 2..5 (4 pages),
						// page 3 at progress 50 reports 100/4 + 50/4 = 37.5.
						this.FireProgressChanged(ProgressChangeType.SearchablePDF, (float)((pageIndex - startPage) * 100) / (float)pageCount + progress / (float)pageCount, ref interrupt);
						if (interrupt)
						{
							this.InterruptProcessing();
						}
					};
					int pageOrientation;
					// Runs SetupExtractor and OCR for the page, so pageConfidence is read only
					// after this call.
					List<OCRCell> pageOCRCells = this.GetPageOCRCells(pageIndex, out pageOrientation);
					num += page.pageConfidence;
					writer.writeForSearchablePDF(pageIndex, pageOCRCells, pageOrientation);
					page.writingForSearchablePDF = null;
					// The page is released right after its text is written.
					page.Dispose();
				}
				// Example: three pages with confidences 0.9, 0.8 and 0.7 give 0.8.
				this.OCROverallConfidence = num / (float)(endPage - startPage + 1);
				bool flag = false;
				// A listener can still request an interrupt on the final 100 report.
				base.FireProgressChanged(ProgressChangeType.SearchablePDF, 100.0, ref flag);
				if (flag)
				{
					this.InterruptProcessing();
				}
			}
			catch (ProcessingInterruptedException)
			{
				// The internal interruption signal raised by InterruptProcessing is surfaced to
				// callers as OperationInterruptedException.
				throw new OperationInterruptedException();
			}
			finally
			{
				// Runs even on interruption or error, so the writer is always compiled and closed.
				// The argument is true when the instance is unregistered.
				writer.compileAndClose(!this.RegInfo.Registered);
			}
		}

		
		/// <summary>
		/// Calls the range overload with 0 and -1 and returns the entire searchable PDF as a
		/// variant byte array.
		/// </summary>
		public object MakePDFSearchableToVariant()
		{
			return this.MakePDFSearchableToVariant(0, -1);
		}

		
		public object MakePDFSearchableToVariant(int pageIndex)
		{
			object result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				this.MakePDFSearchable(memoryStream, pageIndex);
				// The stream's bytes are copied out before the using block disposes the stream.
				result = VariantConverter.ByteArrayToVariant(memoryStream.ToArray());
			}
			return result;
		}

		
		public object MakePDFSearchableToVariant(int startPage, int endPage)
		{
			object result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				this.MakePDFSearchable(memoryStream, startPage, endPage);
				result = VariantConverter.ByteArrayToVariant(memoryStream.ToArray());
			}
			return result;
		}

		
		private void InterruptProcessing()
		{
			// Cached pages are dropped before throwing, so a later run rebuilds them from the
			// document.
			this.ResetLocals();
			throw new ProcessingInterruptedException();
		}

		
		[ComVisible(false)]
		public List<OCRCell> GetPageOCRCells(int pageIndex, out int detectedPageRotation)
		{
			List<OCRCell> list = new List<OCRCell>();
			DocumentPage page = this.Pages[pageIndex];
			this.SetupExtractor(page);
			this.ApplyExtractionArea(page, base.ExtractionAreaInternal);
			page.extractAndSaveImagesAndPathsIfIsScanned(false);
			detectedPageRotation = page.pageRotation;
			int cellsCount = page.ocrCellsCount;
			for (int cellIndex = 0; cellIndex < cellsCount; cellIndex++)
			{
				int linesCount = page.getOCRTextLinesCountForCell(cellIndex);
				for (int lineIndex = 0; lineIndex < linesCount; lineIndex++)
				{
					OCRTextLine textLine = page.getLineForOCRCell(cellIndex, lineIndex);
					string ocrLineText = page.getOCRLineText(textLine, false, false);
					if (!string.IsNullOrEmpty(ocrLineText))
					{
						float ocrLineConfidence = page.getOCRLineConfidence(textLine);
						Color ocrLineForegroundColor = page.getOCRLineForegroundColor(textLine);
						PdfRect bounds = textLine.boundsRect;
						OCRCell item = new OCRCell(ocrLineText, bounds.left, bounds.right, bounds.top, bounds.bottom, ocrLineConfidence, ocrLineForegroundColor);
						list.Add(item);
					}
				}
			}
			// The detected rotation is kept when there are at least two lines, or one line other
			// than "+" or "-". With no lines, or a lone "+" or "-" line, the rotation is reported
			// as 0.
			if (list.Count >= 2)
			{
				return list;
			}
			if (list.Count == 0)
			{
				detectedPageRotation = 0;
				return list;
			}
			if (list[0].Text == "+" || list[0].Text == "-")
			{
				detectedPageRotation = 0;
			}
			return list;
		}

		
		[ComVisible(false)]
		public List<OCRCell> GetPageOCRCells(int pageIndex)
		{
			// Calls the two-argument overload and discards the detected rotation.
			int num;
			return this.GetPageOCRCells(pageIndex, out num);
		}

		
		/// <summary>
		/// Adds to the base profile only the settings that differ from their defaults. For example,
		/// a resolution of 300 is omitted, while 150 is stored as OCRResolutionDpiX.
		/// </summary>
		internal override ProfileData SerializeForProfile()
		{
			ProfileData profile = base.SerializeForProfile();
			if (this.OCRLanguage != "eng")
			{
				profile.Add("OCRLanguage", (ProfileValue)this.OCRLanguage);
			}
			if (this.OCRResolution != 300f)
			{
				profile.Add("OCRResolutionDpiX", (ProfileValue)this.OCRResolution);
			}
			// Filters and corrections serialize themselves into the same profile.
			this.OCRImagePreprocessingFilters.SerializeForProfile(ref profile, false);
			this.OCRCorrections.SerializeForProfile(ref profile);
			if (this.OCRDetectPageRotation)
			{
				profile.Add("OCRDetectPageRotation", (ProfileValue)this.OCRDetectPageRotation);
			}
			if (this.KeepOriginalRotation)
			{
				profile.Add("KeepOriginalRotation", (ProfileValue)this.KeepOriginalRotation);
			}
			// A font is recorded only when one was set; null means the writer's default.
			if (this.LabelingFont != null)
			{
				profile.Add("LabelingFont", (ProfileValue)this.LabelingFont);
			}
			if (this.DiscardExistingDocumentText)
			{
				profile.Add("DiscardExistingDocumentText", (ProfileValue)this.DiscardExistingDocumentText);
			}
			if (this.OCRDisableAutoSegmentation)
			{
				profile.Add("OCRDisableAutoSegmentation", (ProfileValue)this.OCRDisableAutoSegmentation);
			}
			return profile;
		}
	}
}
