/*
 * Turns a loaded PDF document into HTML, either formatted HTML with CSS or plain HTML, depending
 * on ExtractionMode. Each mode keeps its own lazily built list of page layout objects. The Extract
 * methods take pages from that list, copy the extractor's settings onto each page, render it to an
 * HTML fragment and join the fragments in page order. The Save and Write methods wrap that result
 * in a full document head and body chosen by mode, then send it to a file or stream. Changing the
 * image format or the mode disposes the cached pages through Reset, so they are rebuilt on next
 * use. Font-name mappings are carried between pages and calls through CustomAttributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Bytescout.PDF2HTML;
using Bytescout.PDFExtractor;
using System.IO;

/// <summary>
/// Relies on Document from ExtractorBase being loaded: the page-size methods and the Extract
/// methods throw ExtractionException while it is null, and Pages returns null.
/// </summary>
internal class HtmlExtractor : ExtractorBase, IExtractor3
{
	// FIELDS

	private DisposableList<LayoutEngine>	pPages;
	/// <summary>
	/// Page cache used by every other ExtractionMode, kept apart from pPages so each mode has its
	/// own page objects.
	/// </summary>
	private DisposableList<LayoutEngine>	pPagesAlt;

	/// <summary>
	/// Set by the Save methods before rendering and read by SetupExtractor. The Write methods leave
	/// it unchanged, so it keeps the last saved file name until another Save call replaces it.
	/// </summary>
	private string	pOutputFileName		= "";


	/// <summary>
	/// Default for LineSpacingFactor, which SetupExtractor passes to each page as
	/// AdditionalHeightSpacePlaceholderFactor.
	/// </summary>
	private const float pNewLineHeightFactor = 1.2f;


	// PROPERTIES

	internal override DisposableList<LayoutEngine> Pages
	{
		// Builds the list for the current mode on first use, then returns the same list until
		// Reset or RemovePage changes it.
		get
		{
			switch (ExtractionMode)
			{
				case HTMLExtractionMode.HTMLWithCSS:
					// Nothing is built without a Document, so the getter returns null in that
					// case.
					if (pPages == null && Document != null)
					{
						pPages = new DisposableList<LayoutEngine>(PageRenderer4.CreatePageRenderers(Document, (ImageUtils.ImageType)OutputImageFormat));
						// OwnsItems is turned on only when PageDataCaching is
						// ExtractionMode.Normal.
						pPages.OwnsItems = PageDataCaching == global::ExtractionMode.Normal;
					}
					return pPages;

				default:
					// Reached for every ExtractionMode except HTMLWithCSS, which all share
					// pPagesAlt.
					if (pPagesAlt == null && Document != null)
					{
						pPagesAlt = new DisposableList<LayoutEngine>(PageRenderer4.CreatePageRenderers(Document, (ImageUtils.ImageType)OutputImageFormat));
						pPagesAlt.OwnsItems = PageDataCaching == global::ExtractionMode.Normal;
					}
					return pPagesAlt;
			}
		}
	}


	[Description("Sets whether to reflow a text arranged in column layout (like a newspaper). Works only with 'Plain HTML' extraction mode.")]
	[Category("HTML Extraction")]
	[DefaultValue(false)]
	public bool ExtractColumnByColumn { get; set; } = false;


	[Description("Sets whether to extract shadow-like text from a PDF document (when the same text is drawn twice with small offset).")]
	[Category("Text Extraction")]
	[DefaultValue(true)]
	public bool ExtractShadowLikeText { get; set; } = true;


	[Description("Sets whether to extract text from annotation objects. Default is 'true'.")]
	[Category("Text Extraction")]
	[DefaultValue(true)]
	public bool ExtractAnnotations { get; set; } = true;


	[Browsable(false)]
	public bool KeepLayout { get; set; } = false;


	[Browsable(false)]
	public bool KeepLineBreaks { get; set; } = true;


	[Browsable(false)]
	public float LineSpacingFactor { get; set; } = pNewLineHeightFactor;


	[Description("Sets whether to extract invisible text from a PDF document.")]
	[Category("Text Extraction")]
	[DefaultValue(true)]
	public bool ExtractInvisibleText { get; set; } = true;


	[Browsable(false)]
	public bool ExtractClippedText { get; set; } = true;


	[Browsable(false)]
	public TextOrderMode TextOrder { get; set; }


	[Browsable(false)]
	public LineGroupingMode2 LineGrouping { get; set; }


	/// <summary>
	/// Marked obsolete with error set to true, so any compiled use fails. The property only maps
	/// true to KeepDetectedLines and false to DetectAutomatically on LineGrouping.
	/// </summary>
	[System.Obsolete("DetectLinesInsteadOfParagraphs property is deprecated, please use LineGroupingMode property instead.", true)]
	[Browsable(false)]
	public bool LegacyLineDetection
	{
		get { return LineGrouping == LineGroupingMode2.KeepDetectedLines; }
		set { LineGrouping = value ? LineGroupingMode2.KeepDetectedLines : LineGroupingMode2.DetectAutomatically; }
	}

	[Browsable(false)]
	public bool MergeTextRuns { get; set; } = true;


	[Description("Sets format of extracted images.")]
	[Category("HTML Extraction")]
	[DefaultValue(OutputImageFormat.PNG)]
	public OutputImageFormat OutputImageFormat
	{
		get { return _outputimageformat; }
		set
		{
			// Reset runs only on a real change, so assigning the current format again keeps the
			// already built pages.
			if (_outputimageformat != value)
			{
				_outputimageformat = value;
				Reset();
			}
		}
	}
	private OutputImageFormat _outputimageformat;


	[Description("Sets whether to keep original font names. By default HTMLExtractor replaces names of embedded fonts with standard (or 'descendant') fonts similar by metrics and typeface.")]
	[Category("HTML Extraction")]
	[DefaultValue(false)]
	public bool KeepOriginalFontNames { get; set; } = false;


	[Description("Set the extraction mode: formatted HTML with CSS or plain HTML with simplified layout.")]
	[Category("HTML Extraction")]
	[DefaultValue(HTMLExtractionMode.HTMLWithCSS)]
	public HTMLExtractionMode ExtractionMode
	{
		get { return _extractionmode; }
		set
		{
			// Switching mode disposes both page caches through Reset, so the next Pages access
			// builds pages for the new mode.
			if (_extractionmode != value)
			{
				_extractionmode = value;
				Reset();
			}
		}
	}
	private HTMLExtractionMode _extractionmode = HTMLExtractionMode.HTMLWithCSS;


	[Description("Sets whether to optimize images. If 'true', large images will be resampled to display resolution.")]
	[Category("HTML Extraction")]
	[DefaultValue(true)]
	public bool OptimizeImages { get; set; } = true;


	[Description("Sets how to save images (skip, embed, or save to outer file).")]
	[Category("HTML Extraction")]
	[DefaultValue(ImageHandling.OuterFile)]
	public ImageHandling SaveImages { get; set; } = ImageHandling.OuterFile;


	[Description("Set width (in pixels) of the output HTML pages.")]
	[Category("HTML Extraction")]
	[DefaultValue(1024)]
	public int OutputPageWidth { get; set; } = 1024;


	[Description("Sets whether to use the high precision text positioning. Every symbol will be positioned individually providing better look but reduce HTML parsing convenience.")]
	[Category("HTML Extraction")]
	[DefaultValue(false)]
	public bool HighPrecisionTextPositioning { get; set; } = false;


	[Description("Sets whether to add font style information to extracted text objects.")]
	[Category("HTML Extraction")]
	[DefaultValue(true)]
	public bool AddFontStyleHTMLTagsToText { get; set; } = true;


	[Browsable(false)]
	[System.Runtime.InteropServices.ComVisible(false)]
	public Dictionary<string, string> CustomAttributes { get; private set; } = new Dictionary<string, string>();


	[Description("Sets whether to extract form controls as plain text objects.")]
	[Category("HTML Extraction")]
	[DefaultValue(false)]
	public bool ControlsAsText { get; set; } = false;


	[Description("Sets whether to detect URLs and present them as clickable links.")]
	[Category("HTML Extraction")]
	[DefaultValue(true)]
	public bool DetectHyperLinks { get; set; } = true;


	[Description("Sets whether to detect the 'underline' text style.")]
	[Category("HTML Extraction")]
	[DefaultValue(false)]
	public bool DetectUnderlineTextStyle { get; set; } = false;


	[Description("Sets whether to detect the 'strikeout' text style.")]
	[Category("HTML Extraction")]
	[DefaultValue(false)]
	public bool DetectStrikeoutTextStyle { get; set; } = false;


	[Description("Sets additional CSS styles. Works only with 'HTMLWithCSS' extraction mode.")]
	[Category("HTML Extraction")]
	public string AdditionalCssStyles { get; set; }


	// the text settings of the other version's HTML extractor (the HTML panel sets them), handed to the pages' layout
	public float DetectNewColumnBySpacesRatio { get; set; } = 1f;

	public bool PreserveFormattingOnTextExtraction { get; set; }

	public bool TrimSpaces { get; set; } = true;

	public bool Unwrap { get; set; }

	public bool RemoveHyphenation { get; set; }


	// CONSTRUCTORS

	public HtmlExtractor() { }


	public HtmlExtractor(string Directory, string FileName)
		: base(Directory, FileName)
	{ }


	// METHODS

	public override void Reset()
	{
		// Disposes every page still held, skipping slots that RemovePage already set to null, then
		// drops the list so Pages rebuilds it.
		if (pPages != null)
		{
			foreach (CssPage page in pPages)
				if (page != null)
					page.Dispose();

			pPages = null;
		}

		if (pPagesAlt != null)
		{
			foreach (PageRenderer4 page in pPagesAlt)
				if (page != null)
					page.Dispose();

			pPagesAlt = null;
		}

		// Runs after the local caches are cleared, so the base class resets its own state last.
		base.Reset();
	}


	/// <summary>
	/// Disposes the specified page (use the only if you extracted partial result)
	/// </summary>
	/// <param name="PageNum"></param>
	public void RemovePage(int PageNum)
	{
		switch (ExtractionMode)
		{
			case HTMLExtractionMode.HTMLWithCSS:
				if (Document != null && pPages != null)
				{
					// Valid indexes run from 0 to Count - 1. With 5 pages, 5 or -1 is rejected.
					if (PageNum < 0 || PageNum > pPages.Count - 1)
						throw new ExtractionException("Incorrect PageNum!");

					// A page freed earlier by this method is null, so removing it a second time
					// throws instead of disposing twice.
					if (pPages[PageNum] == null)
						throw new ExtractionException("Page was not extracted! Nothing to dispose.");

					pPages[PageNum]?.Dispose();
					pPages[PageNum] = null;
				}
				else
					throw new ExtractionException("No pages extracted!");

				break;

			default:
				if (Document != null && pPagesAlt != null)
				{
					if (PageNum < 0 || PageNum > pPagesAlt.Count - 1)
						throw new ExtractionException("Incorrect PageNum!");

					if (pPagesAlt[PageNum] == null)
						throw new ExtractionException("Page was not extracted! Nothing to dispose.");

					pPagesAlt[PageNum]?.Dispose();
					pPagesAlt[PageNum] = null;
				}
				else
					throw new ExtractionException("No pages extracted!");

				break;
		}
	}



	/// <summary>
	/// Sets the basic settings to the page
	/// </summary>
	/// <param name="Page"></param>
	internal override void SetupExtractor(LayoutEngine layout)
	{
		// Copies the extractor settings onto one page. ExtractText calls it for every page, after
		// the mode-specific settings and just before rendering.
		PageRenderer4 Page = (PageRenderer4)layout;
		Page.RTLDetectionFractionSize = DetectNewColumnBySpacesRatio;
		Page.preserveSpacing = PreserveFormattingOnTextExtraction;
		Page.TrimSpaces = TrimSpaces;
		Page.Unwrap = Unwrap;
		Page.RemoveHyphenation = RemoveHyphenation;
		Page.mergeOverlaps = !ExtractInvisibleText;
		Page.AdditionalHeightSpacePlaceholderFactor = LineSpacingFactor;
		Page.UniformWidth = ExtractClippedText;
		Page.AddBoldItalicTags = AddFontStyleHTMLTagsToText;
		Page.AddFontTags = true;
		Page.ImportImages = SaveImages != ImageHandling.None;
		Page.ExportImages = SaveImages != ImageHandling.None;
		Page.skipLayout = false;

		// The default output path is set only after a Save method has recorded a file name. It is
		// made absolute against the current directory at call time.
		if (!string.IsNullOrEmpty(pOutputFileName))
			Page.SetDefaultOutputFilePath(Path.GetFullPath(pOutputFileName));

		Page.PageWidth = OutputPageWidth;
		Page.DetectHyperLinksAllowed = DetectHyperLinks;
		Page.trimLeading = DetectUnderlineTextStyle;
		Page.trimTrailing = DetectStrikeoutTextStyle;

		Page.DetectSuperAndSubScriptAllowed = true;
		Page.CompareBorders = true;
		Page.CompareShading = true;
		// Both casts convert by the enums' numeric values, so TextOrderMode must line up member
		// for member with DetectionMode, and LineGroupingMode2 with LayoutMode2.
		Page.CurrentState = (DetectionMode)TextOrder;
		Page.Output = (LayoutMode2)LineGrouping;
		Page.ExtractShadowLikeText = ExtractShadowLikeText;
		Page.ExtractAnnotations = ExtractAnnotations;
		Page.IncreaseTextBlockHeight = KeepLineBreaks;
		Page.MergePartiallyOverlappingColumns = KeepLayout;

		// Applied last so the page gets the extraction area after every other setting.
		ApplyExtractionArea(Page, ExtractionAreaInternal);
	}
	

	/// <summary>
	/// Gets width of a page by index
	/// </summary>
	/// <param name="PageNum"></param>
	/// <returns></returns>
	public int GetWidth(int PageNum)
	{
		if (Document == null)
			throw new ExtractionException("Results were not obtained from PDF by this class");

		// The page number is checked against the document's page count through
		// ByteConverter.BelongsTo before Pages is read, which may build the page list.
		if (!ByteConverter.BelongsTo(Document.PageCount, PageNum))
			throw new IndexOutOfRangeException("Page Number is incorrect!");

		switch (ExtractionMode)
		{
			case HTMLExtractionMode.HTMLWithCSS:
				return ImageUtils.DoubleToInt(((CssPage)Pages[PageNum]).Width);

			default:
				return ImageUtils.DoubleToInt(((PageRenderer4)Pages[PageNum]).Width);
		}			
	}


	public int GetHeight(int PageNum)
	{
		if (Document == null)
			throw new ExtractionException("Results were not obtained from PDF by this class");

		if (!ByteConverter.BelongsTo(Document.PageCount, PageNum))
			throw new IndexOutOfRangeException("Page Number is incorrect!");

		switch (ExtractionMode)
		{
			case HTMLExtractionMode.HTMLWithCSS:
				return ImageUtils.DoubleToInt(((CssPage)Pages[PageNum]).Height);

			default:
				return ImageUtils.DoubleToInt(((PageRenderer4)Pages[PageNum]).Height);
		}
	}


	public int GetScaledHeight(int PageNum)
	{
		if (Document == null)
			throw new ExtractionException("Results were not obtained from PDF by this class");

		if (!ByteConverter.BelongsTo(Document.PageCount, PageNum))
			throw new IndexOutOfRangeException("Page Number is incorrect!");

		switch (ExtractionMode)
		{
			case HTMLExtractionMode.HTMLWithCSS:
				CssPage csspage = (CssPage)Pages[PageNum];
				// Scales the height by the same factor that stretches the page to OutputPageWidth.
				// For example, a page 612 wide and 792 high with width 1024 gives 792 * (1024 /
				// 612) ≈ 1325.2 before ImageUtils.DoubleToInt converts it.
				return ImageUtils.DoubleToInt(csspage.Height * ((float)OutputPageWidth / csspage.Width));

			default:
				PageRenderer4 page = (PageRenderer4)Pages[PageNum];
				return ImageUtils.DoubleToInt(page.Height * ((float)OutputPageWidth / page.Width));
		}
	}


	#region ExtractText


	/// <summary>
	/// Returns string containing all extracted data on all pages
	/// </summary>
	/// <returns></returns>
	public string ExtractText()
	{
		// A LastPage of -1 means every page up to the last one.
		return ExtractText(0, -1);
	}


	/// <summary>
	/// Returns string containing all extracted data on the specified page
	/// </summary>
	/// <param name="PageNum"></param>
	/// <returns></returns>
	public string ExtractPageText(int PageNum)
	{
		return ExtractText(PageNum, PageNum);
	}


	/// <summary>
	/// Returns string containing transformed data of extracted pages. Data type depends on ExtractionMode value. In HTMLWithCSS mode (default)
	/// method returns formatted HTML result with CSS. In PlainHTML mode the method returns data converted to plain (X)HTML.
	/// </summary>
	/// <param name="FirstPage">Number of the first page to get</param>
	/// <param name="LastPage">Number of the last page to get. If the parameter is less than 0 then method will get all pages up to the last one</param>
	/// <returns></returns>
	public string ExtractText(int FirstPage, int LastPage)
	{
		if (Document == null)
			throw new ExtractionException("Results were not obtained from PDF by this class");

		List<int> pages = new List<int>();

		// Negative starts are clamped to 0.
		if (FirstPage < 0)
			FirstPage = 0;

		// Out-of-range ends are clamped to the last page. With 5 pages, (3, 10) becomes 3..4 and
		// (0, -1) becomes 0..4. (7, -1) becomes 7..4 and throws below. A document with 0 pages
		// makes LastPage -1, so (0, -1) also throws.
		if (LastPage < 0 || LastPage > Pages.Count - 1)
			LastPage = Pages.Count - 1;

		if (FirstPage > LastPage)
			throw new ExtractionException("Start page number is greater than end page number!");

		for (int npage = FirstPage; npage <= LastPage; npage++)
			pages.Add(npage);

		return ExtractText(pages);
	}


	/// <summary>
	/// Returns string containing all extracted data on pages specified by the page range string
	/// </summary>
	/// <returns></returns>
	public string ExtractText(string Pages)
	{
		if (Document == null)
			throw new ExtractionException("Results were not obtained from PDF by this class");

		// The parameter hides the Pages property, so this.Pages is needed to get the page count
		// that ParsePageRange checks against.
		return ExtractText(ByteConverter.ParsePageRange(Pages, this.Pages.Count));
	}


	/// <summary>
	/// Returns string containing all extracted data on pages specified in the parameter
	/// </summary>
	/// <param name="PageRange"></param>
	/// <returns></returns>
	public string ExtractText(IList<int> PageRange)
	{
		// Renders the pages in the order and count given by PageRange, so a page listed twice is
		// rendered twice.
		if (Document == null)
			throw new ExtractionException("Results were not obtained from PDF by this class");

		if (PageRange == null)
			throw new ExtractionException("PageRange instance should be valid!");

		try
		{
			// Any exception from rendering, including an ExtractionException thrown inside, is
			// rewrapped below as ExtractionException with the same message.
			switch (ExtractionMode)
			{
				case HTMLExtractionMode.HTMLWithCSS:
					StringBuilder sb = new StringBuilder();

					for (int numpage = 0; numpage < PageRange.Count; numpage++)
					{
						// Indexes Pages by the value in PageRange, not by the loop position.
						CssPage Page = (CssPage)Pages[PageRange[numpage]];

						Page.ExtractColumnByColumn = ExtractColumnByColumn;
						Page.InlineImages = SaveImages == ImageHandling.Embed;
						Page.ApplyRotation = OptimizeImages;
						Page.StripSubsetPrefix = KeepOriginalFontNames;

						Page.trimLeading = DetectUnderlineTextStyle;
						Page.trimTrailing = DetectStrikeoutTextStyle;

						// Cleared before SetupExtractor so every render starts from the same
						// value.
						Page.UseDescendantFonts = false;

						// SetupExtractor runs after the mode-specific properties. trimLeading and
						// trimTrailing are set here and again inside it, to the same values.
						SetupExtractor(Page);
						// The known font names go into the page's cache before rendering, so names
						// found on earlier pages are reused.
						AssignDescendantFonts(Page);

						string pagestr = Page.RenderPageHtml(PageRange[numpage], true);
						sb.AppendLine(pagestr);

						// Copies any names added during rendering back into CustomAttributes for
						// the following pages.
						ExtractDescendantFonts(Page);
					}

					// Each page's fragment ends with a line break; an empty PageRange yields an
					// empty string.
					return sb.ToString();

				default:
					StringBuilder sb2 = new StringBuilder();

					for (int numpage = 0; numpage < PageRange.Count; numpage++)
					{
						PageRenderer4 Page = (PageRenderer4)Pages[PageRange[numpage]];

						Page.RepeatHidingTextChunks = true;
						Page.ExportAsImages = HighPrecisionTextPositioning;
						Page.RenderFormsAsText = ControlsAsText;
						Page.InlineImages = SaveImages == ImageHandling.Embed;
						Page.ApplyRotation = OptimizeImages;
						Page.StripSubsetPrefix = KeepOriginalFontNames;
						Page.trimLeading = DetectUnderlineTextStyle;
						Page.trimTrailing = DetectStrikeoutTextStyle;

						Page.UseDescendantFonts = false;

						SetupExtractor(Page);
						AssignDescendantFonts(Page);
						// Unlike CSS mode, which passes true as a second argument, plain mode
						// calls RenderPageHtml with the page index only.
						string pagestr = Page.RenderPageHtml(PageRange[numpage]);
						sb2.AppendLine(pagestr);
						ExtractDescendantFonts(Page);
					}

					return sb2.ToString();
			}
		} catch (Exception e)
		{
			throw new ExtractionException(e.Message, e);
		}
	}
	#endregion


	public void SaveText(int FirstPage, int LastPage, string OutputFile)
	{
		if (string.IsNullOrEmpty(OutputFile))
			throw new ExtractionException("Specified file path is empty!");

		// Recorded before extraction so SetupExtractor can give each page the output path.
		pOutputFileName = OutputFile;
		// Extraction errors propagate from here as they are. Only failures while opening or
		// writing the file are wrapped by the catch below.
		var res = LoadPlainHTML(ExtractText(FirstPage, LastPage));
		
		try
		{
			// Passing false for append overwrites any existing file; the text is written as UTF-8.
			using (var sw = new StreamWriter(OutputFile, false, Encoding.UTF8))
				sw.Write(res);
		} catch (Exception e)
		{
			throw new ExtractionException("Error writing to file! Check whether filename is valid and a file is available to write.", e);
		}
	}

	public void SaveText(string OutputFile)
	{
		// Saves all pages, because -1 selects up to the last page.
		SaveText(0, -1, OutputFile);
	}

	public void SaveText(string Pages, string OutputFile)
	{
		if (string.IsNullOrEmpty(OutputFile))
			throw new ExtractionException("Specified file path is empty!");

		pOutputFileName = OutputFile;
		var res = LoadPlainHTML(ExtractText(Pages));

		try
		{
			using (var sw = new StreamWriter(OutputFile, false, Encoding.UTF8))
				sw.Write(res);
		}
		catch (Exception e)
		{
			throw new ExtractionException("Error writing to file! Check whether filename is valid and a file is available to write.", e);
		}
	}

	public void SaveText(IList<int> PageRange, string OutputFile)
	{
		if (string.IsNullOrEmpty(OutputFile))
			throw new ExtractionException("Specified file path is empty!");

		pOutputFileName = OutputFile;
		var res = LoadPlainHTML(ExtractText(PageRange));

		try
		{
			using (var sw = new StreamWriter(OutputFile, false, Encoding.UTF8))
				sw.Write(res);
		}
		catch (Exception e)
		{
			throw new ExtractionException("Error writing to file! Check whether filename is valid and a file is available to write.", e);
		}
	}


	private string LoadPlainHTML(string ExtractedHTML)
	{
		switch (ExtractionMode)
		{
			case HTMLExtractionMode.HTMLWithCSS:
				// HTMLWithCSS output goes into the XHTML wrapper with an XML declaration. Every
				// other mode gets the wrapper with the generated stylesheet.
				return LoadXHTML(ExtractedHTML);
			default:
				return LoadHTML(ExtractedHTML);
		}
	}


	public void SavePageToFile(int PageNum, string OutputFile)
	{
		if (string.IsNullOrEmpty(OutputFile))
			throw new ExtractionException("Specified file path is empty!");

		// The path is made absolute before the current directory changes, so a relative name still
		// points where the caller meant.
		OutputFile = Path.GetFullPath(OutputFile);
		string currentdir = Directory.GetCurrentDirectory();
		// The process current directory is the output file's folder while the page is rendered and
		// written.
		Directory.SetCurrentDirectory(Path.GetDirectoryName(Path.GetFullPath(OutputFile)));
		pOutputFileName = OutputFile;
		string res = null;

		try
		{
			// The catch filter wraps an exception only once res is set, that is, during file
			// writing. Extraction errors leave res null and propagate unwrapped.
			res = LoadPlainHTML(ExtractText(PageNum, PageNum));
			using (var sw = new StreamWriter(OutputFile, false, Encoding.UTF8))
				sw.Write(res);
		}
		catch (Exception e) when (res != null)
		{
			throw new ExtractionException("Error writing to file! Check whether filename is valid and a file is available to write.", e);
		}
		finally
		{
			// Restores the caller's current directory whether the call succeeds or throws.
			Directory.SetCurrentDirectory(currentdir);
		}
	}

	/// <summary>
	/// Used to form HTML code from extractor's answer in plain HTML mode
	/// </summary>
	/// <param name="ExtractedHTML"></param>
	/// <returns></returns>
	private string LoadHTML(string ExtractedHTML)
	{
		// The document title is HTML-encoded before it goes into the title element. The style
		// block comes from PageRenderer4.CreateStylesheet with AdditionalCssStyles, and the page
		// fragments are placed unchanged inside body.
		return new StringBuilder()
			.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.1//EN\"")
			.AppendLine("	\"http://www.w3.org/TR/xhtml11/DTD/xhtml11.dtd\">")
			.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"en\">")
			.AppendLine("  <head>")
			.AppendLine("    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />")
			.Append("    <title>")
			.Append(System.Net.WebUtility.HtmlEncode(Document.Pdf.Information.Title))
			.AppendLine("</title>")
			.AppendLine(PageRenderer4.CreateStylesheet(AdditionalCssStyles))
			.AppendLine("    <script type=\"text/javascript\"></script>")
			.AppendLine("  </head>")
			.AppendLine("  <body>")
			.AppendLine()
			.AppendLine(ExtractedHTML)
			.AppendLine("  </body>")
			.AppendLine("</html>")
			.ToString();
	}


	/// <summary>
	/// Used to form HTML code from extractor's answer in HTML with CSS mode
	/// </summary>
	/// <param name="ExtractedHTML"></param>
	/// <returns></returns>
	private string LoadXHTML(string ExtractedHTML)
	{
		// The style element is added only when AdditionalCssStyles is not empty. The title is
		// HTML-encoded, as in LoadHTML.
		return new StringBuilder()
			.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>")
			.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.1//EN\"")
			.AppendLine("    \"http://www.w3.org/TR/xhtml11/DTD/xhtml11.dtd\">")
			.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"en\">")
			.AppendLine("<head>")
			.Append("  <title>")
			.Append(System.Net.WebUtility.HtmlEncode(Document.Pdf.Information.Title))
			.AppendLine("</title>")
			.Append(string.IsNullOrEmpty(AdditionalCssStyles) ? "" : "  <style>" + AdditionalCssStyles + "</style>" + Environment.NewLine)
			.AppendLine("  <script type=\"text/javascript\"></script>")
			.AppendLine("</head>")
			.AppendLine("<body>")
			.AppendLine()
			.AppendLine(ExtractedHTML)
			.AppendLine("</body>")
			.AppendLine("</html>")
			.ToString();
	}


	/// <summary>
	/// Writes the HTML of the specified pages to the Stream.
	/// </summary>
	/// <returns></returns>
	public void WriteText(int FirstPage, int LastPage, Stream OutStream)
	{
		if (OutStream == null)
			throw new ExtractionException("Stream specified can not be equal to NULL!");

		var res = LoadPlainHTML(ExtractText(FirstPage, LastPage));
		
		try
		{
			// The writer is not disposed, because disposing it would also close OutStream.
			var sw = new StreamWriter(OutStream, Encoding.UTF8);
			sw.Write(res);
			// Flush is what pushes the buffered text into OutStream; without it the output could
			// stay in the writer.
			sw.Flush();
		}
		catch (Exception e)
		{
			throw new ExtractionException("Error writing to stream!", e);
		}
	}

	/// <summary>
	/// Writes the HTML of all pages to the Stream.
	/// </summary>
	/// <returns></returns>
	public void WriteText(Stream OutStream)
	{
		// Writes all pages, because -1 selects up to the last page.
		WriteText(0, -1, OutStream);
	}

	public void WriteText(string Pages, Stream OutStream)
	{
		if (OutStream == null)
			throw new ExtractionException("Stream specified can not be equal to NULL!");

		// The range string is parsed against the current page count by ExtractText(string).
		var res = LoadPlainHTML(ExtractText(Pages));
		
		try
		{
			var sw = new StreamWriter(OutStream, Encoding.UTF8);
			sw.Write(res);
			sw.Flush();
		}
		catch (Exception e)
		{
			throw new ExtractionException("Error writing to stream!", e);
		}
	}

	/// <summary>
	/// Writes the HTML of the pages specified in the parameter to the Stream.
	/// </summary>
	/// <returns></returns>
	public void WriteText(IList<int> PageRange, Stream OutStream)
	{
		if (OutStream == null)
			throw new ExtractionException("Stream specified can not be equal to NULL!");

		// Pages are written in PageRange order, and a null range throws from ExtractText.
		var res = LoadPlainHTML(ExtractText(PageRange));
		
		try
		{
			var sw = new StreamWriter(OutStream, Encoding.UTF8);
			sw.Write(res);
			sw.Flush();
		}
		catch (Exception e)
		{
			throw new ExtractionException("Error writing to stream!", e);
		}
	}

	/// <summary>
	/// Writes the HTML of the specified page to the Stream.
	/// </summary>
	/// <returns></returns>
	public void WritePageText(int PageNum, Stream OutStream)
	{
		if (OutStream == null)
			throw new ExtractionException("Stream specified can not be equal to NULL!");

		// Both page bounds are the same number, so exactly one page is rendered, subject to the
		// clamping in ExtractText.
		var res = LoadPlainHTML(ExtractText(PageNum, PageNum));
		
		try
		{
			var sw = new StreamWriter(OutStream, Encoding.UTF8);
			sw.Write(res);
			sw.Flush();
		}
		catch (Exception e)
		{
			throw new ExtractionException("Error writing to stream!", e);
		}
	}


	private void AssignDescendantFonts(LayoutEngine Page)
	{
		// Existing cache entries with the same key are overwritten by the values from
		// CustomAttributes.
		foreach (KeyValuePair<string, string> KeyValue in CustomAttributes)
			Page.FontNameCache[KeyValue.Key] = KeyValue.Value;
	}

	
	private void ExtractDescendantFonts(LayoutEngine Page)
	{
		// FontNameCache is enumerated as DictionaryEntry, so keys and values are cast to string. A
		// later page's value replaces an earlier one for the same key.
		foreach(DictionaryEntry dict in Page.FontNameCache)
			CustomAttributes[(string)dict.Key] = (string)dict.Value;
	}


	internal override JsonObject SerializeForProfile()
	{
		// Starts from the base settings and adds only values that differ from this class's
		// defaults, so a profile holding defaults stays short.
		JsonObject res = base.SerializeForProfile();
		
		if (ExtractColumnByColumn) res.Add("ExtractColumnByColumn", ExtractColumnByColumn);
		if (!ExtractAnnotations) res.Add("ExtractAnnotations", ExtractAnnotations);
		if (!ExtractShadowLikeText) res.Add("ExtractShadowLikeText", ExtractShadowLikeText);			
		if (!ExtractInvisibleText) res.Add("ExtractInvisibleText", ExtractInvisibleText);			
		
		// Enum settings are stored by their names through ToString, while booleans and numbers are
		// stored as values.
		if (OutputImageFormat != OutputImageFormat.PNG)
			res.Add("OutputImageFormat", OutputImageFormat.ToString());
		
		if (KeepOriginalFontNames) 
			res.Add("KeepOriginalFontNames", KeepOriginalFontNames);
		
		if (ExtractionMode != HTMLExtractionMode.HTMLWithCSS)
			res.Add("ExtractionMode", ExtractionMode.ToString());
		
		if (!OptimizeImages)
			res.Add("OptimizeImages", OptimizeImages);			
		
		if (SaveImages != ImageHandling.OuterFile)
			res.Add("SaveImages", SaveImages.ToString());			
		
		// 1024 is the declared default width, so only other widths are written.
		if (OutputPageWidth != 1024)
			res.Add("OutputPageWidth", OutputPageWidth);
		
		if (HighPrecisionTextPositioning)
			res.Add("HighPrecisionTextPositioning", HighPrecisionTextPositioning);			
		
		if (!AddFontStyleHTMLTagsToText)
			res.Add("AddFontStyleHTMLTagsToText", AddFontStyleHTMLTagsToText);			
		if (ControlsAsText)
			res.Add("ControlsAsText", ControlsAsText);			
		
		if (!DetectHyperLinks)
			res.Add("DetectHyperLinks", DetectHyperLinks);
		
		if (DetectUnderlineTextStyle) 
			res.Add("DetectUnderlineTextStyle", DetectUnderlineTextStyle);
		
		if (DetectStrikeoutTextStyle) 
			res.Add("DetectStrikeoutTextStyle", DetectStrikeoutTextStyle);

		return res;
	}
}
