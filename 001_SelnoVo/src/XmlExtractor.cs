/*
 * Turns the pages of a loaded document into an XML tree and hands it back as an XmlDocument, a
 * string, a file, a stream or a byte result. The tree holds rows, columns, text and form-field
 * elements, plus optional annotations, images and vector rectangles. Every public entry point
 * narrows its input to a list of page indices and ends in BuildXmlDocument(IList<int>), which
 * creates the root "document" element and calls the static BuildPageElement once per page. The
 * fileName field is shared state: the SaveXml and SavePageXml overloads set it to the output path
 * before building so image files can be placed beside the XML, while the stream writers set it to
 * null. Progress and cancellation flow from the layout engine through a per-page ProgressContext
 * to FireProgressChanged. In AutoRepairFonts mode the whole document may be built a second time
 * under a different OCR mode.
 */
using Bytescout.PDFExtractor;
using SelnoVo.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

internal class XmlExtractor : TableExtractorBase, IExtractor2
{
	/// <summary>
	/// Carries one page's image settings into the static BuildPageElement, which has no access to
	/// the extractor's own properties for them.
	/// </summary>
	internal class PageImageInfo
	{
		/// <summary>
		/// The XML output path copied from fileName; its directory is the base for a relative
		/// ImageFolder, and when it is null or empty the temp folder is used instead.
		/// </summary>
		public string outDir;

		public PageRenderer4 renderer;

		/// <summary>
		/// True only for ImageHandling.Embed, where images become base64 attributes; false means
		/// each image is written to a file and referenced by path.
		/// </summary>
		public bool SaveImages;

		public OutputImageFormat ImageFormat;

		public string ImageFolder;
	}

	/// <summary>
	/// Links the layout engine's cancel callback for one page to the overall progress, turning a
	/// progress value for that page into a share of the whole run.
	/// </summary>
	private sealed class ProgressContext
	{
		/// <summary>
		/// The position within the requested page list, not the document page number;
		/// BuildXmlDocument sets it to the loop counter.
		/// </summary>
		public int pageIndex;

		public int pageCount;

		public XmlExtractor owner;

		internal void ReportProgress(double value, ref bool cancel)
		{
			// Each page owns an equal slice of 0..100. Example: position 1 of 4 pages with value
			// 50 gives 1*100/4 + 50/4 = 25 + 12.5 = 37.5, and value 100 on the last page gives
			// exactly 100.
			double progress = (float)(pageIndex * 100) / (float)pageCount + value / pageCount;
			owner.FireProgressChanged(OperationType.Processing, progress, ref cancel);
			if (cancel)
			{
				// ThrowCancellation raises CancelException, which BuildXmlDocument turns into
				// ExtractionCancelledException for the caller.
				owner.ThrowCancellation();
			}
		}
	}

	/// <summary>
	/// Path of the current save, read as the image base directory; it is null after a stream write,
	/// a Reset or a cancellation.
	/// </summary>
	private string fileName;

	/// <summary>
	/// Collects the text of every cell in one build when NormalizeFlag or auto-repair mode is on,
	/// and is handed to AnalyzeTextQuality after the last page.
	/// </summary>
	private StringBuilder ocrLog;

	[DefaultValue(ImageHandling.None), Description("Sets the method for saving document images to the generated XML."), Category("XML Format")]
	public ImageHandling SaveImages
	{
		get;
		set;
	}

	/// <summary>
	/// SerializeForProfile treats "images" as the default and leaves it out of the profile.
	/// </summary>
	[DefaultValue("images"), Description("Sets the folder to put extracted images when 'SaveImages' is set to 'OuterFile'."), Category("XML Format")]
	public string ImageFolder
	{
		get; set;
	} = "images";

	[DefaultValue(OutputImageFormat.PNG), Description("Sets the image format for extracted images. "), Category("XML Format")]
	public OutputImageFormat ImageFormat
	{
		get;
		set;
	}

	[DefaultValue(false), Description("By default XMLExtractor replaces names of embedded fonts with standard (or 'descendant') fonts similar by metrics and typeface. This is because embedded fonts differ from fonts installed into your system or absent there at all. Set this property to 'true' if you want to keep the original font names."), Category("XML Format")]
	public bool KeepOriginalFontNames
	{
		get;
		set;
	}

	[DefaultValue(false), Description("Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object."), Category("Text Extraction")]
	public bool AllowStandalonePunctuation
	{
		get;
		set;
	}

	[DefaultValue(false), Description("Sets whether to save vector objects to the generated XML. "), Category("XML Format")]
	public bool SaveVectors
	{
		get;
		set;
	}

	[DefaultValue(false), Description("Sets whether to detect the 'underline' text style."), Category("Text Extraction")]
	public bool DetectUnderlineTextStyle
	{
		get;
		set;
	}

	[DefaultValue(false), Description("Sets whether to detect the 'strikeout' text style."), Category("Text Extraction")]
	public bool DetectStrikeoutTextStyle
	{
		get;
		set;
	}

	[DefaultValue(true), Description("Sets whether to generate indented XML."), Category("XML Format")]
	public bool IndentedXML
	{
		get;
		set;
	} = true;

	/// <summary>
	/// Tells the base class which output layout this extractor produces.
	/// </summary>
	internal override OutputFormat2 Layout => OutputFormat2.XmlExtraction;

	/// <summary>
	/// Relies on the property initializers for ImageFolder ("images") and IndentedXML (true).
	/// </summary>
	public XmlExtractor()
	{
	}

	/// <summary>
	/// Sets ImageFolder and IndentedXML to the same values the initializers give, after the base
	/// constructor has run.
	/// </summary>
	public XmlExtractor(string licenseKey, string serialNumber) : base(licenseKey, serialNumber)
	{
		ImageFolder = "images";
		IndentedXML = true;
	}

	/// <summary>
	/// Clears fileName first, so a later direct BuildXmlDocument call does not place images
	/// relative to an earlier save path.
	/// </summary>
	public override void Reset()
	{
		ResetImageExtractionLock();
		base.Reset();
	}

	private void ResetImageExtractionLock()
	{
		fileName = null;
	}

	public XmlDocument BuildXmlDocument()
	{
		return BuildXmlDocument(0, -1);
	}

	/// <summary>
	/// Clamps the range before listing indices: a negative start becomes 0, and a negative or too
	/// large end becomes the last page. With 5 pages, (0,-1) gives 0..4 and (2,10) gives 2..4,
	/// while (3,1) throws the wrong-range error. The null check on Document must come first because
	/// Pages.Count is read below.
	/// </summary>
	public XmlDocument BuildXmlDocument(int pageIndex1, int pageIndex2)
	{
		if (Document == null)
		{
			throw new ExtractionException(Resources.MSG_ERR_SOURCE_NOT_SPECIFIED);
		}
		List<int> list = new List<int>();
		if (pageIndex1 < 0)
		{
			pageIndex1 = 0;
		}
		if (pageIndex2 < 0 || pageIndex2 > Pages.Count - 1)
		{
			pageIndex2 = Pages.Count - 1;
		}
		if (pageIndex1 > pageIndex2)
		{
			throw new ExtractionException(Resources.MSG_ERR_WRONG_PAGE_RANGE);
		}
		for (int i = pageIndex1; i <= pageIndex2; i++)
		{
			list.Add(i);
		}
		return BuildXmlDocument(list);
	}

	/// <summary>
	/// ParsePageRange turns the range text into page indices, using the page count as the limit.
	/// </summary>
	public XmlDocument BuildXmlDocument(string pageRange)
	{
		if (Document == null)
		{
			throw new ExtractionException(Resources.MSG_ERR_SOURCE_NOT_SPECIFIED);
		}
		return BuildXmlDocument(ByteConverter.ParsePageRange(pageRange, Pages.Count));
	}

	[ComVisible(false)]
	public XmlDocument BuildXmlDocument(IList<int> pageIndices)
	{
		if (RegInfo.RequiresActivation && !RegInfo.IsActivated)
		{
			throw new ExtractionException(Resources.MSG_ERR_COMPONENT_NOT_ACTIVATED);
		}
		if (Document == null)
		{
			throw new ExtractionException(Resources.MSG_ERR_SOURCE_NOT_SPECIFIED);
		}
		ProcessDeferredProfiles();
		// Set only when the caller asked for AutoRepairFonts; it allows at most one extra pass,
		// because it is cleared before that pass starts.
		bool flag = OCRMode == OCRMode.AutoRepairFonts;
		OCRMode oCRMode = OCRMode;
		// Each pass starts a fresh XmlDocument; only the repair branch below continues the loop,
		// and every other path returns or throws.
		while (true)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// The declaration is added as an "xml" processing-instruction node ahead of the root
			// element.
			XmlNode newChild = xmlDocument.CreateProcessingInstruction("xml", "version='1.0' encoding='utf-8'");
			xmlDocument.AppendChild(newChild);
			XmlElement xmlElement = xmlDocument.CreateElement("document");
			xmlDocument.AppendChild(xmlElement);
			bool flag3 = false;
			float num = 0f;
			int num2 = 0;
			// A new log for each pass keeps text from an earlier pass out of the quality analysis.
			if (NormalizeFlag | flag)
			{
				ocrLog = new StringBuilder();
			}
			// Renderers are created for the whole document and indexed by document page number,
			// not by list position.
			PageRenderer4[] pageRenderers = null;
			if (SaveImages != ImageHandling.None)
			{
				pageRenderers = PageRenderer4.CreatePageRenderers(Document, ImageUtils.ImageType.png);
			}
			try
			{
				for (int i = 0; i < pageIndices.Count; i++)
				{
					ProgressContext progressContext = new ProgressContext();
					progressContext.owner = this;
					PageImageInfo pageImageInfo = null;
					PageRenderer4 renderer = null;
					if (SaveImages != ImageHandling.None)
					{
						// Each page's renderer is disposed right after that page's element is
						// built.
						renderer = pageRenderers[pageIndices[i]];
						pageImageInfo = new PageImageInfo
						{
							outDir = fileName,
							renderer = renderer,
							SaveImages = (SaveImages == ImageHandling.Embed),
							ImageFormat = ImageFormat,
							ImageFolder = ImageFolder
						};
					}
					PageData pageData = (PageData)Pages[pageIndices[i]];
					progressContext.pageIndex = i;
					progressContext.pageCount = pageIndices.Count;
					// The callback is installed only while this page is built and cleared
					// afterwards, so later work on the page does not report into this run.
					pageData.CancelRequested = new LayoutEngine.CancelCallback(progressContext.ReportProgress);
					XmlElement newChild2 = BuildPageElement(this, pageData, pageImageInfo, xmlDocument, pageIndices[i], KeepOriginalFontNames, AllowStandalonePunctuation, SaveVectors, DetectUnderlineTextStyle, DetectStrikeoutTextStyle, ocrLog);
					// Only pages with a positive confidence are counted. Example: confidences 80,
					// 0 and 90 give a sum of 170 over 2 OCR'd pages, so OcrScale is 85 and the
					// attribute reads "85.00".
					num += pageData.OCRConfidence;
					num2 += ((pageData.OCRConfidence > 0f) ? 1 : 0);
					xmlElement.AppendChild(newChild2);
					pageData.CancelRequested = null;
					if (renderer != null)
					{
						renderer.Dispose();
					}
				}
				// OcrIndex and OcrScale stay on the extractor after the build, in addition to
				// being written as root attributes.
				OcrIndex = num2;
				OcrScale = ((num2 > 0) ? (num / (float)num2) : 0f);
				xmlElement.SetAttribute("pagesCount", pageIndices.Count.ToString());
				xmlElement.SetAttribute("OCRedPagesCount", OcrIndex.ToString());
				if (OcrScale > 0f)
				{
					xmlElement.SetAttribute("AverageOCRConfidence", OcrScale.ToString("F", CultureInfo.InvariantCulture));
				}
				// Final 100% report; a cancel request at this point also goes through
				// ThrowCancellation.
				FireProgressChanged(OperationType.Processing, 100.0, ref flag3);
				if (flag3)
				{
					ThrowCancellation();
				}
				if (NormalizeFlag | flag)
				{
					AnalyzeTextQuality(ocrLog.ToString());
				}
				// In auto-repair mode, when PageScanInfo is visible but not enabled, the OCR mode
				// is switched and the cached text objects are disposed and dropped so the next
				// pass extracts them again. Clearing flag makes that second pass return.
				if (flag && PageScanInfo.IsVisible && !PageScanInfo.IsEnabled)
				{
					OCRMode = OCRMode.TextFromImagesAndVectorsAndRepairedFonts;
					flag = false;
					_textObjects.DisposeAll();
					_textObjects = null;
					continue;
				}
				OCRMode = oCRMode;
				return xmlDocument;
			}
			catch (CancelException)
			{
				throw new ExtractionCancelledException();
			}
		}
	}

	/// <summary>
	/// Clears the save path and the extraction state before throwing, so the extractor can be used
	/// again after a cancel.
	/// </summary>
	private void ThrowCancellation()
	{
		ResetImageExtractionLock();
		ResetExtractionState();
		throw new CancelException();
	}

	/// <summary>
	/// Goes through the range clamping. A negative index makes the start 0 and the end the last
	/// page, while an index past the end makes the start greater than the end and throws.
	/// </summary>
	public XmlDocument BuildPageXml(int pageIndex)
	{
		return BuildXmlDocument(pageIndex, pageIndex);
	}

	public string GetXmlString()
	{
		return GetXmlString(0, -1);
	}

	/// <summary>
	/// Indentation follows IndentedXML. Nothing is written to disk and fileName is left unchanged,
	/// so any image files go wherever its current value points.
	/// </summary>
	public string GetXmlString(int pageIndex1, int pageIndex2)
	{
		XmlDocument xmlDocument = BuildXmlDocument(pageIndex1, pageIndex2);
		StringBuilder stringBuilder = new StringBuilder();
		XmlTextWriter xmlTextWriter = new XmlTextWriter(new StringWriter(stringBuilder));
		xmlTextWriter.Formatting = (IndentedXML ? Formatting.Indented : Formatting.None);
		xmlDocument.WriteTo(xmlTextWriter);
		return stringBuilder.ToString();
	}

	public string GetXmlString(string pageRange)
	{
		XmlDocument xmlDocument = BuildXmlDocument(pageRange);
		StringBuilder stringBuilder = new StringBuilder();
		XmlTextWriter xmlTextWriter = new XmlTextWriter(new StringWriter(stringBuilder));
		xmlTextWriter.Formatting = (IndentedXML ? Formatting.Indented : Formatting.None);
		xmlDocument.WriteTo(xmlTextWriter);
		return stringBuilder.ToString();
	}

	[ComVisible(false)]
	public string GetXmlString(IList<int> pageIndices)
	{
		XmlDocument xmlDocument = BuildXmlDocument(pageIndices);
		StringBuilder stringBuilder = new StringBuilder();
		XmlTextWriter xmlTextWriter = new XmlTextWriter(new StringWriter(stringBuilder));
		xmlTextWriter.Formatting = (IndentedXML ? Formatting.Indented : Formatting.None);
		xmlDocument.WriteTo(xmlTextWriter);
		return stringBuilder.ToString();
	}

	public string GetPageXmlString(int pageIndex)
	{
		XmlDocument xmlDocument = BuildPageXml(pageIndex);
		StringBuilder stringBuilder = new StringBuilder();
		XmlTextWriter xmlTextWriter = new XmlTextWriter(new StringWriter(stringBuilder));
		xmlTextWriter.Formatting = (IndentedXML ? Formatting.Indented : Formatting.None);
		xmlDocument.WriteTo(xmlTextWriter);
		return stringBuilder.ToString();
	}

	public void SaveXml(string path)
	{
		SaveXml(0, -1, path);
	}

	/// <summary>
	/// fileName is set before building so that a relative ImageFolder resolves against the XML
	/// file's folder. Example: path C:\out\doc.xml with ImageFolder "images" saves the first image
	/// of page 0 as C:\out\images\img-0-0.PNG, and its data attribute reads images\img-0-0.PNG.
	/// Errors raised while building propagate as they are; only write failures are wrapped in
	/// ExtractionException.
	/// </summary>
	public void SaveXml(int pageIndex1, int pageIndex2, string path)
	{
		fileName = path;
		XmlDocument xMLDocument = BuildXmlDocument(pageIndex1, pageIndex2);
		try
		{
			XmlTextWriter xmlTextWriter = new XmlTextWriter(path, Encoding.UTF8)
			{
				Formatting = (IndentedXML ? Formatting.Indented : Formatting.None)
			};
			xMLDocument.WriteTo(xmlTextWriter);
			xmlTextWriter.Close();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(Resources.MSG_ERR_CANT_SAVE_FILE, innerException);
		}
	}

	/// <summary>
	/// Same as the index-range overload, with the pages taken from range text.
	/// </summary>
	public void SaveXml(string pageRange, string path)
	{
		fileName = path;
		XmlDocument xMLDocument = BuildXmlDocument(pageRange);
		try
		{
			XmlTextWriter xmlTextWriter = new XmlTextWriter(path, Encoding.UTF8)
			{
				Formatting = (IndentedXML ? Formatting.Indented : Formatting.None)
			};
			xMLDocument.WriteTo(xmlTextWriter);
			xmlTextWriter.Close();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(Resources.MSG_ERR_CANT_SAVE_FILE, innerException);
		}
	}

	[ComVisible(false)]
	public void SaveXml(IList<int> pageIndices, string path)
	{
		fileName = path;
		XmlDocument xMLDocument = BuildXmlDocument(pageIndices);
		try
		{
			XmlTextWriter xmlTextWriter = new XmlTextWriter(path, Encoding.UTF8)
			{
				Formatting = (IndentedXML ? Formatting.Indented : Formatting.None)
			};
			xMLDocument.WriteTo(xmlTextWriter);
			xmlTextWriter.Close();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(Resources.MSG_ERR_CANT_SAVE_FILE, innerException);
		}
	}

	[ComVisible(false)]
	public void WriteXml(Stream stream)
	{
		WriteXml(0, -1, stream);
	}

	[ComVisible(false)]
	public void WriteXml(int pageIndex1, int pageIndex2, Stream stream)
	{
		// Clearing fileName makes a relative image folder resolve under the temp path. The stream
		// is only flushed and stays open for the caller.
		fileName = null;
		XmlDocument xMLDocument = BuildXmlDocument(pageIndex1, pageIndex2);
		try
		{
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8)
			{
				Formatting = (IndentedXML ? Formatting.Indented : Formatting.None)
			};
			xMLDocument.WriteTo(xmlTextWriter);
			xmlTextWriter.Flush();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(Resources.MSG_ERR_CANT_SAVE_FILE, innerException);
		}
	}

	[ComVisible(false)]
	public void WriteXml(string pageRange, Stream stream)
	{
		fileName = null;
		XmlDocument xMLDocument = BuildXmlDocument(pageRange);
		try
		{
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8)
			{
				Formatting = (IndentedXML ? Formatting.Indented : Formatting.None)
			};
			xMLDocument.WriteTo(xmlTextWriter);
			xmlTextWriter.Flush();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(Resources.MSG_ERR_CANT_SAVE_FILE, innerException);
		}
	}

	[ComVisible(false)]
	public void WriteXml(IList<int> pageIndices, Stream stream)
	{
		fileName = null;
		XmlDocument xMLDocument = BuildXmlDocument(pageIndices);
		try
		{
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8)
			{
				Formatting = (IndentedXML ? Formatting.Indented : Formatting.None)
			};
			xMLDocument.WriteTo(xmlTextWriter);
			xmlTextWriter.Flush();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(Resources.MSG_ERR_CANT_SAVE_FILE, innerException);
		}
	}

	/// <summary>
	/// Sets fileName like SaveXml, so images for this single page land beside the file.
	/// </summary>
	public void SavePageXml(int pageIndex, string path)
	{
		fileName = path;
		XmlDocument xMLPage = BuildPageXml(pageIndex);
		try
		{
			XmlTextWriter xmlTextWriter = new XmlTextWriter(path, Encoding.UTF8)
			{
				Formatting = (IndentedXML ? Formatting.Indented : Formatting.None)
			};
			xMLPage.WriteTo(xmlTextWriter);
			xmlTextWriter.Close();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(Resources.MSG_ERR_CANT_SAVE_FILE, innerException);
		}
	}

	[ComVisible(false)]
	public void WritePageXml(int pageIndex, Stream stream)
	{
		// Clears fileName as the other stream writers do, and leaves the stream open after
		// flushing.
		fileName = null;
		XmlDocument xMLPage = BuildPageXml(pageIndex);
		try
		{
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8)
			{
				Formatting = (IndentedXML ? Formatting.Indented : Formatting.None)
			};
			xMLPage.WriteTo(xmlTextWriter);
			xmlTextWriter.Flush();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(Resources.MSG_ERR_CANT_SAVE_FILE, innerException);
		}
	}

	/// <summary>
	/// The XML is written as UTF-8 into a memory stream, and the resulting byte array is passed to
	/// ByteConverter.aqjb, whose result is returned as object.
	/// </summary>
	public object GetXmlBytes()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			WriteXml(memoryStream);
			return ByteConverter.aqjb(memoryStream.ToArray());
		}
	}

	public object GetXmlBytes(int pageIndex1, int pageIndex2)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			WriteXml(pageIndex1, pageIndex2, memoryStream);
			return ByteConverter.aqjb(memoryStream.ToArray());
		}
	}

	public object GetXmlBytes(string pageRange)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			WriteXml(pageRange, memoryStream);
			return ByteConverter.aqjb(memoryStream.ToArray());
		}
	}

	public object GetPageXmlBytes(int pageIndex)
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			WritePageXml(pageIndex, memoryStream);
			return ByteConverter.aqjb(memoryStream.ToArray());
		}
	}

	/// <summary>
	/// Builds one "page" element in a fixed order: extraction area and page flags first, then the
	/// cell grid, then rows, annotations, images and vectors. It is static and reads every option
	/// through the component or its parameters. KeepOriginalFontNames, DetectUnderlineTextStyle and
	/// DetectStrikeoutTextStyle arrive as properlyNamedFonts, detectUnderlined and detectStriked.
	/// </summary>
	internal static XmlElement BuildPageElement(TableExtractorBase component, PageData pg, PageImageInfo imageInfo, XmlDocument xDoc, int pageIndex, bool properlyNamedFonts, bool allowStandalonePunctuation, bool saveVectors, bool detectUnderlined, bool detectStriked, StringBuilder ocrLog = null)
	{
		component.SetupExtractor(pg);
		// With no extraction area set, the full content box is applied. Example: ContentLeft 10,
		// ContentWidth 600, ContentHeight 800 and BottomMargin 20 give the rectangle 0,0,590,780.
		bool flag = component.ExtractionAreaInternal == RectangleF.Empty;
		if (flag)
		{
			RectangleF boundaries = new RectangleF(0f, 0f, (float)(pg.ContentWidth - pg.ContentLeft), (float)(pg.ContentHeight - pg.BottomMargin));
			component.ApplyExtractionArea(pg, boundaries);
		}
		else
		{
			component.ApplyExtractionArea(pg, component.ExtractionAreaInternal);
		}
		// A defined area marks the page for rebuilding, so the layout is redone for the new
		// bounds.
		if (component.IsExtractionAreaDefined())
		{
			pg.RebuildRequested = true;
		}
		XmlElement xmlElement = xDoc.CreateElement("page");
		xmlElement.SetAttribute("index", pageIndex.ToString(CultureInfo.InvariantCulture));
		xmlElement.SetAttribute("width", pg.brgu.ToString(CultureInfo.InvariantCulture));
		xmlElement.SetAttribute("height", pg.brgv.ToString(CultureInfo.InvariantCulture));
		// Custom columns replace the page's cached lines before the grid is built; a null or empty
		// array leaves the cache as it is.
		if (component.CustomExtractionColumns != null && component.CustomExtractionColumns.Length != 0)
		{
			pg.CachedLines.Clear();
			pg.CachedLines.AddRange(component.CustomExtractionColumns);
		}
		// The three options are stored on the page before BuildCellGrid runs below.
		pg.StripSubsetPrefix = properlyNamedFonts;
		pg.trimLeading = detectUnderlined;
		pg.trimTrailing = detectStriked;
		pg.BuildCellGrid(false);
		// The column starts and regions are copied back to the component, so after a multi-page
		// build they hold the values of the last page.
		component.CustomColumnsValues = pg.ColumnStarts.ToArray();
		component.TableRegions = pg.Regions;
		// bool.ToString writes "True" or "False".
		xmlElement.SetAttribute("OCRWasPerformed", (pg.OCRConfidence > 0f).ToString());
		if (pg.OCRConfidence > 0f)
		{
			xmlElement.SetAttribute("OCROverallConfidence", pg.OCRConfidence.ToString("F", CultureInfo.InvariantCulture));
		}
		int rows = pg.CellRowCount;
		// Stays true until the first row with content is seen, and is used with TrimSpaces to drop
		// leading empty rows.
		bool flag2 = true;
		for (int i = 0; i < rows; i++)
		{
			XmlElement xmlElement2 = xDoc.CreateElement("row");
			int cols = pg.GetRowCellCount(i);
			// Becomes true when any cell in this row has text or a named field.
			bool flag3 = false;
			for (int j = 0; j < cols; j++)
			{
				CellEntry textWord = pg.rdz(i, j);
				// A null result becomes "", so the length checks below never see null.
				string text = pg.GetCellText(textWord) ?? "";
				if (component.TrimSpaces)
				{
					text = text.Trim();
				}
				if (component.NormalizeText)
				{
					text = ByteConverter.NormalizeText(text);
				}
				// The log receives the trimmed and normalized text, and empty cells still add a
				// separating space.
				ocrLog?.Append(text).Append(' ');
				text = PassThroughText(text);
				// Without PreserveFormattingOnTextExtraction, empty grid slots and unnamed cells
				// with no text are skipped. With it, they produce empty column and text elements,
				// which keeps column positions.
				if (textWord == null && !component.PreserveFormattingOnTextExtraction)
				{
					continue;
				}
				if (textWord != null && textWord.Field.Name.Length == 0 && !component.PreserveFormattingOnTextExtraction && text.Length == 0)
				{
					continue;
				}
				XmlElement xmlElement3 = xDoc.CreateElement("column");
				XmlElement xmlElement4 = null;
				// A cell whose field has a name becomes a "control" element; every other cell
				// becomes a "text" element.
				if (textWord != null && textWord.Field.Name.Length > 0)
				{
					xmlElement4 = xDoc.CreateElement("control");
				}
				else
				{
					xmlElement4 = xDoc.CreateElement("text");
				}
				xmlElement4.InnerText = text;
				// Only cells with text or a named field get type, font, color and position
				// attributes; preserved empty cells stay bare.
				if (!string.IsNullOrEmpty(text) || (textWord != null && textWord.Field.Name.Length > 0))
				{
					flag3 = true;
					// The field kind decides the type and id attributes. The editbox case also
					// requires a non-empty name, while the other kinds are matched by kind alone.
					if (textWord.Field.Name.Length > 0 && textWord.Field.Kind == FieldKind.Text)
					{
						XmlAttribute xmlAttribute = xDoc.CreateAttribute("type");
						xmlAttribute.Value = "editbox";
						xmlElement4.Attributes.Append(xmlAttribute);
						XmlAttribute xmlAttribute2 = xDoc.CreateAttribute("id");
						xmlAttribute2.Value = textWord.Field.Name;
						xmlElement4.Attributes.Append(xmlAttribute2);
					}
					else if (textWord.Field.Kind == FieldKind.CheckBox)
					{
						XmlAttribute xmlAttribute3 = xDoc.CreateAttribute("type");
						xmlAttribute3.Value = "checkbox";
						xmlElement4.Attributes.Append(xmlAttribute3);
						XmlAttribute xmlAttribute4 = xDoc.CreateAttribute("id");
						xmlAttribute4.Value = textWord.Field.Name;
						xmlElement4.Attributes.Append(xmlAttribute4);
						XmlAttribute xmlAttribute5 = xDoc.CreateAttribute("state");
						xmlAttribute5.Value = textWord.Field.IsChecked.ToString();
						xmlElement4.Attributes.Append(xmlAttribute5);
					}
					else if (textWord.Field.Kind == FieldKind.RadioButton)
					{
						// For radio buttons, the cell text is replaced by the field's StateValue
						// as a string.
						xmlElement4.InnerText = Convert.ToString(textWord.Field.StateValue);
						XmlAttribute xmlAttribute6 = xDoc.CreateAttribute("type");
						xmlAttribute6.Value = "radiobutton";
						xmlElement4.Attributes.Append(xmlAttribute6);
						XmlAttribute xmlAttribute7 = xDoc.CreateAttribute("id");
						xmlAttribute7.Value = textWord.Field.Name;
						xmlElement4.Attributes.Append(xmlAttribute7);
						XmlAttribute xmlAttribute8 = xDoc.CreateAttribute("state");
						xmlAttribute8.Value = textWord.Field.IsChecked.ToString();
						xmlElement4.Attributes.Append(xmlAttribute8);
					}
					else if (textWord.Field.Kind == FieldKind.ComboBox)
					{
						XmlAttribute xmlAttribute9 = xDoc.CreateAttribute("type");
						xmlAttribute9.Value = "combobox";
						xmlElement4.Attributes.Append(xmlAttribute9);
						XmlAttribute xmlAttribute10 = xDoc.CreateAttribute("id");
						xmlAttribute10.Value = textWord.Field.Name;
						xmlElement4.Attributes.Append(xmlAttribute10);
						XmlElement xmlElement5 = xDoc.CreateElement("values");
						// The counter tracks item positions so they can be matched against
						// SelectedIndices. Example: Items {{"a"},{"b","Bee"}} with SelectedIndices
						// {1} gives <value>a</value> and <value label="Bee"
						// selected="true">b</value>.
						int num = 0;
						if (textWord.Field.Items != null)
						{
							string[][] array = textWord.Field.Items;
							foreach (string[] array2 in array)
							{
								XmlElement xmlElement6 = xDoc.CreateElement("value");
								xmlElement6.InnerText = PassThroughText(array2[0]);
								if (array2.Length > 1 && array2[1] != null)
								{
									XmlAttribute xmlAttribute11 = xDoc.CreateAttribute("label");
									xmlAttribute11.Value = PassThroughText(array2[1]);
									xmlElement6.Attributes.Append(xmlAttribute11);
								}
								// The first entry of each item is the value and an optional
								// non-null second entry is its label.
								if (Array.IndexOf(textWord.Field.SelectedIndices, num) >= 0)
								{
									XmlAttribute xmlAttribute12 = xDoc.CreateAttribute("selected");
									xmlAttribute12.Value = "true";
									xmlElement6.Attributes.Append(xmlAttribute12);
								}
								xmlElement5.AppendChild(xmlElement6);
								num++;
							}
						}
						xmlElement4.AppendChild(xmlElement5);
					}
					else if (textWord.Field.Kind == FieldKind.ListBox)
					{
						XmlAttribute xmlAttribute13 = xDoc.CreateAttribute("type");
						xmlAttribute13.Value = "listbox";
						xmlElement4.Attributes.Append(xmlAttribute13);
						XmlAttribute xmlAttribute14 = xDoc.CreateAttribute("id");
						xmlAttribute14.Value = textWord.Field.Name;
						xmlElement4.Attributes.Append(xmlAttribute14);
						XmlElement xmlElement7 = xDoc.CreateElement("values");
						// Same layout as the combobox values, with its own position counter.
						int num2 = 0;
						if (textWord.Field.Items != null)
						{
							string[][] array = textWord.Field.Items;
							foreach (string[] array2 in array)
							{
								XmlElement xmlElement6 = xDoc.CreateElement("value");
								xmlElement6.InnerText = PassThroughText(array2[0]);
								if (array2.Length > 1 && array2[1] != null)
								{
									XmlAttribute xmlAttribute15 = xDoc.CreateAttribute("label");
									xmlAttribute15.Value = PassThroughText(array2[1]);
									xmlElement6.Attributes.Append(xmlAttribute15);
								}
								if (Array.IndexOf(textWord.Field.SelectedIndices, num2) >= 0)
								{
									XmlAttribute xmlAttribute16 = xDoc.CreateAttribute("selected");
									xmlAttribute16.Value = "true";
									xmlElement6.Attributes.Append(xmlAttribute16);
								}
								xmlElement7.AppendChild(xmlElement6);
								num2++;
							}
						}
						xmlElement4.AppendChild(xmlElement7);
					}
					else if (textWord.Field.Kind == FieldKind.Button)
					{
						XmlAttribute xmlAttribute17 = xDoc.CreateAttribute("type");
						xmlAttribute17.Value = "button";
						xmlElement4.Attributes.Append(xmlAttribute17);
						XmlAttribute xmlAttribute18 = xDoc.CreateAttribute("id");
						xmlAttribute18.Value = textWord.Field.Name;
						xmlElement4.Attributes.Append(xmlAttribute18);
					}
					// Font, color and bounds come from the cell's pwk and pwl members.
					string text2 = pg.ResolveFontName(textWord.pwk.brea);
					// The size is rounded to an integer before "F1" formatting, so 11.6 is written
					// as "12.0".
					int fSize = (int)Math.Round(textWord.pwk.Size);
					Color textColor = textWord.pwk.brdz.prd;
					Color textBGColor = textWord.pwk.pzq;
					FontStyle fontStyle = textWord.pwk.brea.Style;
					LayoutBox charsBounds = textWord.pwl;
					double x = charsBounds.bqzf;
					double y = charsBounds.bqzi;
					// Cell bounds are moved into output coordinates. With an extraction area, x is
					// shifted by the area's X plus OriginX minus ContentLeft, and y is shifted
					// only when OriginY is not negative. Without an area: OriginX 0, ContentLeft
					// 10 and a cell x of 100 give x 90; OriginY 0, BottomMargin 20 and a cell y of
					// 50 give y 30.
					if (component.ExtractionAreaInternal != RectangleF.Empty)
					{
						x += component.ExtractionAreaInternal.X + pg.OriginX - pg.ContentLeft;
						if (pg.OriginY >= 0.0)
						{
							y += component.ExtractionAreaInternal.Y - pg.OriginY + pg.ContentHeight - pg.brgv;
						}
					}
					else
					{
						x += pg.OriginX - pg.ContentLeft;
						if (pg.OriginY < 0.0)
						{
							y += pg.brgv + pg.OriginY - pg.BottomMargin;
						}
						else
						{
							y += pg.OriginY - pg.BottomMargin;
						}
					}
					double width = charsBounds.bqzj;
					double height = charsBounds.bqzk;
					// Font attributes are written only when ResolveFontName returns a name.
					// Regular style is left out, and "g" formatting writes combined styles as
					// names such as "Bold, Italic".
					if (text2 != null)
					{
						XmlAttribute xmlAttribute19 = xDoc.CreateAttribute("fontName");
						xmlAttribute19.Value = text2;
						xmlElement4.Attributes.Append(xmlAttribute19);
						XmlAttribute xmlAttribute20 = xDoc.CreateAttribute("fontSize");
						xmlAttribute20.Value = fSize.ToString("F1", CultureInfo.InvariantCulture);
						xmlElement4.Attributes.Append(xmlAttribute20);
						if (fontStyle != FontStyle.Regular)
						{
							XmlAttribute xmlAttribute21 = xDoc.CreateAttribute("fontStyle");
							xmlAttribute21.Value = fontStyle.ToString("g");
							xmlElement4.Attributes.Append(xmlAttribute21);
						}
					}
					// Opaque black writes no color attribute. Other opaque colors become #RRGGBB,
					// and translucent ones become rgba with alpha to one decimal: A=128 gives
					// 128/255 ≈ 0.502, so red at that alpha is "rgba(255,0,0,0.5)".
					if (textColor.R != 0 || textColor.G != 0 || textColor.B != 0 || textColor.A != byte.MaxValue)
					{
						XmlAttribute xmlAttribute22 = xDoc.CreateAttribute("color");
						if (textColor.A != byte.MaxValue)
						{
							xmlAttribute22.Value = "rgba(" + textColor.R + "," + textColor.G + "," + textColor.B + "," + ((float)(int)textColor.A / 255f).ToString("F1", CultureInfo.InvariantCulture) + ")";
						}
						else
						{
							xmlAttribute22.Value = $"#{textColor.R:X2}{textColor.G:X2}{textColor.B:X2}";
						}
						xmlElement4.Attributes.Append(xmlAttribute22);
					}
					// Background color is written only when the page has CompareColors set and the
					// RGB is not black; alpha is not considered.
					if (pg.CompareColors && (textBGColor.R != 0 || textBGColor.G != 0 || textBGColor.B != 0))
					{
						XmlAttribute xmlAttribute23 = xDoc.CreateAttribute("backColor");
						xmlAttribute23.Value = $"#{textBGColor.R:X2}{textBGColor.G:X2}{textBGColor.B:X2}";
						xmlElement4.Attributes.Append(xmlAttribute23);
					}
					// The value is the page-level confidence, so every element on an OCR'd page
					// carries the same number.
					if (component.OCRMode != OCRMode.Off)
					{
						float textOCRWord = pg.OCRConfidence;
						if (textOCRWord > float.Epsilon)
						{
							XmlAttribute xmlAttribute24 = xDoc.CreateAttribute("OCRConfidence");
							xmlAttribute24.Value = textOCRWord.ToString("F", CultureInfo.InvariantCulture);
							xmlElement4.Attributes.Append(xmlAttribute24);
						}
					}
					// Position and size use "F", which gives two decimals in the invariant
					// culture, for example "90.00".
					XmlAttribute xmlAttribute25 = xDoc.CreateAttribute("x");
					xmlAttribute25.Value = x.ToString("F", CultureInfo.InvariantCulture);
					xmlElement4.Attributes.Append(xmlAttribute25);
					XmlAttribute xmlAttribute26 = xDoc.CreateAttribute("y");
					xmlAttribute26.Value = y.ToString("F", CultureInfo.InvariantCulture);
					xmlElement4.Attributes.Append(xmlAttribute26);
					XmlAttribute xmlAttribute27 = xDoc.CreateAttribute("width");
					xmlAttribute27.Value = width.ToString("F", CultureInfo.InvariantCulture);
					xmlElement4.Attributes.Append(xmlAttribute27);
					XmlAttribute xmlAttribute28 = xDoc.CreateAttribute("height");
					xmlAttribute28.Value = height.ToString("F", CultureInfo.InvariantCulture);
					xmlElement4.Attributes.Append(xmlAttribute28);
				}
				xmlElement3.AppendChild(xmlElement4);
				xmlElement2.AppendChild(xmlElement3);
			}
			// Without TrimSpaces every row is kept. With it, rows before the first row with
			// content are dropped, and all later rows are kept even when empty: the sequence
			// empty, empty, content, empty keeps the last two.
			bool flag4 = true;
			if (component.TrimSpaces && flag2)
			{
				if (flag3)
				{
					flag2 = false;
				}
				else
				{
					flag4 = false;
				}
			}
			if (flag4)
			{
				xmlElement.AppendChild(xmlElement2);
			}
		}
		// Annotations follow all rows. Their position attributes appear only for a non-empty
		// boundary and use the default float format rather than "F".
		if (component.ExtractAnnotations)
		{
			foreach (LayoutEngine.Annotation annotation in pg.GetAnnotations())
			{
				XmlElement xmlElement8 = xDoc.CreateElement("annotation");
				XmlAttribute xmlAttribute29 = xDoc.CreateAttribute("type");
				xmlAttribute29.Value = annotation.Type;
				xmlElement8.Attributes.Append(xmlAttribute29);
				XmlAttribute xmlAttribute30 = xDoc.CreateAttribute("name");
				xmlAttribute30.Value = annotation.Name;
				xmlElement8.Attributes.Append(xmlAttribute30);
				XmlAttribute xmlAttribute31 = xDoc.CreateAttribute("title");
				xmlAttribute31.Value = annotation.Title;
				xmlElement8.Attributes.Append(xmlAttribute31);
				RectangleF boundaries2 = annotation.Boundaries;
				if (!boundaries2.IsEmpty)
				{
					XmlAttribute xmlAttribute32 = xDoc.CreateAttribute("x");
					xmlAttribute32.Value = annotation.Boundaries.X.ToString(CultureInfo.InvariantCulture);
					XmlAttribute xmlAttribute34 = xDoc.CreateAttribute("y");
					xmlAttribute34.Value = annotation.Boundaries.Y.ToString(CultureInfo.InvariantCulture);
					XmlAttribute xmlAttribute36 = xDoc.CreateAttribute("width");
					xmlAttribute36.Value = annotation.Boundaries.Width.ToString(CultureInfo.InvariantCulture);
					XmlAttribute xmlAttribute38 = xDoc.CreateAttribute("height");
					xmlAttribute38.Value = annotation.Boundaries.Height.ToString(CultureInfo.InvariantCulture);
					xmlElement8.Attributes.Append(xmlAttribute32);
					xmlElement8.Attributes.Append(xmlAttribute34);
					xmlElement8.Attributes.Append(xmlAttribute36);
					xmlElement8.Attributes.Append(xmlAttribute38);
				}
				xmlElement8.InnerText = annotation.Contents;
				xmlElement.AppendChild(xmlElement8);
			}
		}
		// An imageInfo is present only when SaveImages is not None. The renderer is limited to the
		// extraction area when one is set, and reset to the whole page otherwise.
		if (imageInfo != null)
		{
			if (!component.ExtractionAreaInternal.IsEmpty)
			{
				RectangleF ocrZoneBounds = component.ExtractionAreaInternal;
				imageInfo.renderer.SetExtractionRegion(ocrZoneBounds.Left, ocrZoneBounds.Top, ocrZoneBounds.Width, ocrZoneBounds.Height);
			}
			else
			{
				imageInfo.renderer.ResetExtractionRegion();
			}
			int imageCount = imageInfo.renderer.GetAnnotationCount();
			for (int num3 = 0; num3 < imageCount; num3++)
			{
				Bitmap bitmap = imageInfo.renderer.GetAnnotationImage(num3, false);
				RectangleF bitmapBounds = imageInfo.renderer.GetAnnotationBounds(num3, false);
				XmlElement xmlElement9 = xDoc.CreateElement("image");
				XmlAttribute xmlAttribute40 = xDoc.CreateAttribute("type");
				XmlAttribute xmlAttribute41 = xDoc.CreateAttribute("format");
				XmlAttribute xmlAttribute42 = xDoc.CreateAttribute("data");
				// Embedded images are encoded in the chosen format and stored as base64 in "data",
				// with the lower-case extension such as "png" or "jpg" in "format".
				if (imageInfo.SaveImages)
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						bitmap.Save(memoryStream, ToImageFormat(imageInfo.ImageFormat));
						memoryStream.Flush();
						xmlAttribute40.Value = "base64encoded";
						xmlAttribute41.Value = GetImageExtension(imageInfo.ImageFormat).ToLower();
						xmlAttribute42.Value = Convert.ToBase64String(memoryStream.ToArray());
					}
				}
				else
				{
					// The file name uses the document page index, the image position and the
					// upper-case extension: the second PNG image on page 2 becomes "img-2-1.PNG".
					string tag = string.Format("img-{0}-{1}.{2}", pageIndex, num3, GetImageExtension(imageInfo.ImageFormat));
					string folderPath;
					string filePath;
					string dataValue;
					if (!string.IsNullOrEmpty(imageInfo.ImageFolder))
					{
						// A relative folder is placed under the XML's directory, or under the temp
						// path when there is no output path, and "data" keeps the relative form.
						// An absolute file URI is used as given, and "data" holds the full path. A
						// non-file absolute URI or an unparseable value throws.
						if (Uri.TryCreate(imageInfo.ImageFolder, UriKind.RelativeOrAbsolute, out Uri result))
						{
							if (!result.IsAbsoluteUri)
							{
								string basePath;
								if (!string.IsNullOrEmpty(imageInfo.outDir))
								{
									basePath = Path.GetDirectoryName(Path.GetFullPath(imageInfo.outDir));
								}
								else
								{
									basePath = Path.GetTempPath();
								}
								folderPath = Path.Combine(basePath, imageInfo.ImageFolder);
								filePath = Path.Combine(folderPath, tag);
								dataValue = Path.Combine(imageInfo.ImageFolder, tag);
							}
							else if (result.IsFile)
							{
								folderPath = imageInfo.ImageFolder;
								filePath = Path.Combine(imageInfo.ImageFolder, tag);
								dataValue = filePath;
							}
							else
							{
								throw new ExtractionException("Invalid ImageFolder specified.");
							}
						}
						else
						{
							throw new ExtractionException("Invalid ImageFolder specified.");
						}
					}
					else
					{
						// With no folder set, images go into the current directory and "data" is
						// the bare file name.
						folderPath = Directory.GetCurrentDirectory();
						filePath = Path.Combine(folderPath, tag);
						dataValue = tag;
					}
					// A missing folder is created, and a failure to create it is wrapped in
					// ExtractionException.
					if (!Directory.Exists(folderPath))
					{
						try
						{
							Directory.CreateDirectory(folderPath);
						}
						catch (Exception innerException)
						{
							throw new ExtractionException("Could not create folder for images.", innerException);
						}
					}
					bitmap.Save(filePath, ToImageFormat(imageInfo.ImageFormat));
					xmlAttribute40.Value = "file";
					xmlAttribute41.Value = GetImageExtension(imageInfo.ImageFormat).ToLower();
					xmlAttribute42.Value = dataValue;
				}
				// Image bounds are written as the renderer reports them, without the offsets
				// applied to text.
				XmlAttribute xmlAttribute43 = xDoc.CreateAttribute("x");
				xmlAttribute43.Value = bitmapBounds.X.ToString("F", CultureInfo.InvariantCulture);
				XmlAttribute xmlAttribute45 = xDoc.CreateAttribute("y");
				xmlAttribute45.Value = bitmapBounds.Y.ToString("F", CultureInfo.InvariantCulture);
				XmlAttribute xmlAttribute47 = xDoc.CreateAttribute("width");
				xmlAttribute47.Value = bitmapBounds.Width.ToString("F", CultureInfo.InvariantCulture);
				XmlAttribute xmlAttribute49 = xDoc.CreateAttribute("height");
				xmlAttribute49.Value = bitmapBounds.Height.ToString("F", CultureInfo.InvariantCulture);
				xmlElement9.Attributes.Append(xmlAttribute43);
				xmlElement9.Attributes.Append(xmlAttribute45);
				xmlElement9.Attributes.Append(xmlAttribute47);
				xmlElement9.Attributes.Append(xmlAttribute49);
				// Attributes are written in the order x, y, width, height, type, format, data.
				xmlElement9.Attributes.Append(xmlAttribute40);
				xmlElement9.Attributes.Append(xmlAttribute41);
				xmlElement9.Attributes.Append(xmlAttribute42);
				xmlElement.AppendChild(xmlElement9);
			}
		}
		// Rectangles from CollectCellRects are written with their raw coordinates, without the
		// origin and margin shifts used for text.
		if (saveVectors)
		{
			foreach (LayoutBox item in pg.CollectCellRects())
			{
				XmlElement xmlElement10 = xDoc.CreateElement("vector");
				XmlAttribute xmlAttribute51 = xDoc.CreateAttribute("x");
				xmlAttribute51.Value = item.bqzf.ToString("F", CultureInfo.InvariantCulture);
				XmlAttribute xmlAttribute53 = xDoc.CreateAttribute("y");
				xmlAttribute53.Value = item.bqzi.ToString("F", CultureInfo.InvariantCulture);
				XmlAttribute xmlAttribute55 = xDoc.CreateAttribute("width");
				xmlAttribute55.Value = item.bqzj.ToString("F", CultureInfo.InvariantCulture);
				XmlAttribute xmlAttribute57 = xDoc.CreateAttribute("height");
				xmlAttribute57.Value = item.bqzk.ToString("F", CultureInfo.InvariantCulture);
				xmlElement10.Attributes.Append(xmlAttribute51);
				xmlElement10.Attributes.Append(xmlAttribute53);
				xmlElement10.Attributes.Append(xmlAttribute55);
				xmlElement10.Attributes.Append(xmlAttribute57);
				xmlElement.AppendChild(xmlElement10);
			}
		}
		return xmlElement;
	}

	/// <summary>
	/// Unknown values fall back to PNG, matching the GetImageExtension fallback so the encoding and
	/// the file extension agree.
	/// </summary>
	internal static System.Drawing.Imaging.ImageFormat ToImageFormat(OutputImageFormat ifrm)
	{
		switch (ifrm)
		{
		case OutputImageFormat.PNG:
			return System.Drawing.Imaging.ImageFormat.Png;
		case OutputImageFormat.JPEG:
			return System.Drawing.Imaging.ImageFormat.Jpeg;
		case OutputImageFormat.GIF:
			return System.Drawing.Imaging.ImageFormat.Gif;
		case OutputImageFormat.BMP:
			return System.Drawing.Imaging.ImageFormat.Bmp;
		default:
			return System.Drawing.Imaging.ImageFormat.Png;
		}
	}

	/// <summary>
	/// Returns upper case. The "format" attribute lower-cases it, but generated file names keep it
	/// as is.
	/// </summary>
	internal static string GetImageExtension(OutputImageFormat ifrm)
	{
		switch (ifrm)
		{
		case OutputImageFormat.PNG:
			return "PNG";
		case OutputImageFormat.JPEG:
			return "JPG";
		case OutputImageFormat.GIF:
			return "GIF";
		case OutputImageFormat.BMP:
			return "BMP";
		default:
			return "PNG";
		}
	}

	/// <summary>
	/// Only values that differ from the defaults (None, "images", PNG, false) are added, under
	/// "xml/" keys. Enums are stored by name, and KeepOriginalFontNames is stored as
	/// "xml/properlyNamedFonts".
	/// </summary>
	internal override JsonObject SerializeForProfile()
	{
		JsonObject settings = base.SerializeForProfile();
		if (SaveImages != ImageHandling.None)
		{
			settings.Add("xml/saveImages", (OptionValue)SaveImages.ToString());
		}
		if (ImageFolder != "images")
		{
			settings.Add("xml/imageFolder", (OptionValue)ImageFolder);
		}
		if (ImageFormat != OutputImageFormat.PNG)
		{
			settings.Add("xml/imageFormat", (OptionValue)ImageFormat.ToString());
		}
		if (KeepOriginalFontNames)
		{
			settings.Add("xml/properlyNamedFonts", (OptionValue)KeepOriginalFontNames);
		}
		if (AllowStandalonePunctuation)
		{
			settings.Add("xml/allowStandalonePunctuation", (OptionValue)AllowStandalonePunctuation);
		}
		if (SaveVectors)
		{
			settings.Add("xml/saveVectors", (OptionValue)SaveVectors);
		}
		if (DetectUnderlineTextStyle)
		{
			settings.Add("xml/detectUnderline", (OptionValue)DetectUnderlineTextStyle);
		}
		if (DetectStrikeoutTextStyle)
		{
			settings.Add("xml/detectStriked", (OptionValue)DetectStrikeoutTextStyle);
		}
		return settings;
	}

	/// <summary>
	/// Returns its input unchanged; cell text, item values and labels all pass through it.
	/// </summary>
	internal static string PassThroughText(string input)
	{
		return input;
	}
}
