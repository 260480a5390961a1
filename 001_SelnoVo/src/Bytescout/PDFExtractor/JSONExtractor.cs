/*
 * Turns pages of a loaded document into a JSON string, a UTF-8 file or a caller's stream. Every
 * page-selection overload of GetJSONData ends in the list overload, which picks one of two
 * builders. For the Legacy structure, GetXMLDocument builds an XmlDocument page by page through
 * XmlExtractor. For every other structure, GeneratePageData asks SerializePageObjects for one
 * JObject per page and wraps them under a "document" property. The result is serialized with
 * Newtonsoft.Json, through CustomJsonWriter when CleanJSON is on. File saves store the target path
 * in _targetFileName before building, and stream saves clear it, because external image files are
 * placed relative to that path. Progress and cancellation run through a callback attached to each
 * TextPage while it is processed; cancelling throws CancelException, which both builders turn into
 * ExtractionCancelledException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace Bytescout.PDFExtractor
{
	internal class JSONExtractor : TableExtractorBase, IJSONExtractor
	{
		/// <summary>
		/// Gets or sets the way of saving images to the generated JSON.
		/// </summary>
		/// <value>
		/// <para>A value specifying the way of saving images to the generated JSON.
		/// This option is required if the original document was scanned and no text was found in it.
		/// Default value is <see cref="Bytescout.PDFExtractor.ImageHandling.None"/>, which means that no images will be saved to JSON.
		/// If you choose to extract text from images, set this option to any value except <see cref="Bytescout.PDFExtractor.ImageHandling.None"/>.</para>
		/// </value>
		[DefaultValue(ImageHandling.None)]
		[Description("Sets the method for saving document images to the generated JSON.")]
		[Category("JSON Format")]
		public ImageHandling SaveImages
		{
			get { return _saveImages; }
			set { _saveImages = value; }
		}
		private ImageHandling _saveImages;

		/// <summary>
		/// Gets or sets the image format of extracted images. 
		/// </summary>
		/// <value>Value indicating the image format for extracted images. Default value is <see cref="Bytescout.PDFExtractor.OutputImageFormat.PNG"/>.</value>
		[DefaultValue(OutputImageFormat.PNG)]
		[Description("Sets the image format for extracted images. ")]
		[Category("JSON Format")]
		public OutputImageFormat ImageFormat { get; set; }

		/// <summary>
		/// <para>Gets or sets whether to keep original font names when generating the output JSON.</para>
		/// </summary>
		/// <value>Value indicating whether to keep original font names or not. Default value is <c>False</c>.</value>
		[DefaultValue(false)]
		[Description("By default JSONExtractor replaces names of embedded fonts with standard (or 'descendant') fonts similar by metrics and typeface. " +
					 "This is because embedded fonts differ from fonts installed into your system or absent there at all. Set this property to 'true' " +
					 "if you want to keep the original font names.")]
		[Category("JSON Format")]
		public bool KeepOriginalFontNames
		{
			get { return _keepOriginalFontNames; }
			set { _keepOriginalFontNames = value; }
		}
		private bool _keepOriginalFontNames;

		/// <summary>
		/// Gets or sets whether text extractor should extract standalone punctuation (and not merge punctuation symbols with nearest text).
		/// </summary>
		/// <value><c>True</c> means that extractor allows standalone punctuation, <c>False</c> means the opposite.
		/// Default value is <c>False</c>.</value>
		[DefaultValue(false)]
		[Description("Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object.")]
		[Category("Text Extraction")]
		public bool AllowStandalonePunctuation
		{
			get { return _allowStandalonePunctuation; }
			set { _allowStandalonePunctuation = value; }
		}
		private bool _allowStandalonePunctuation;

		/// <summary>
		/// Gets or sets whether to save vector graphics to the generated JSON.
		/// </summary>
		/// <value>Value indicating whether to save vector graphics to the generated JSON. Default value is <c>False</c>.</value>
		[DefaultValue(false)]
		[Description("Sets whether to save vector objects to the generated JSON. ")]
		[Category("JSON Format")]
		public bool SaveVectors
		{
			get { return _saveVectors; }
			set { _saveVectors = value; }
		}
		private bool _saveVectors;

		/// <summary>
		/// Gets or sets whether text extraction must recognize the text style 'underline' or not.
		/// </summary>
		/// <value>Value indicating whether or not to recognize text style 'underline' in text extraction. Default value is <c>False</c>.</value>
		[DefaultValue(false)]
		[Description("Sets whether to detect the 'underline' text style.")]
		[Category("Text Extraction")]
		public bool DetectUnderlineTextStyle
		{
			get { return _detectUnderlineTextStyle; }
			set { _detectUnderlineTextStyle = value; }
		}
		private bool _detectUnderlineTextStyle;

		/// <summary>
		/// Gets or sets whether text extraction must recognize the text style 'strikeout' or not.
		/// </summary>
		/// <value>Value indicating whether or not to recognize text style 'strikeout' in text extraction. Default value is <c>False</c>.</value>
		[DefaultValue(false)]
		[Description("Sets whether to detect the 'strikeout' text style.")]
		[Category("Text Extraction")]
		public bool DetectStrikeoutTextStyle
		{
			get { return _detectStrikeoutTextStyle; }
			set { _detectStrikeoutTextStyle = value; }
		}
		private bool _detectStrikeoutTextStyle;

		/// <summary>
		/// Migration support.
		/// </summary>
		[Browsable(false)]
		public bool CleanJSON
		{
			get { return _cleanJson; }
			set { _cleanJson = value; }
		}
		/// <summary>
		/// Defaults to true, so GetJSONData normally serializes through CustomJsonWriter, which
		/// trims the leading marker from property names. When false, it falls back to
		/// JsonConvert.SerializeObject and keeps names exactly as produced.
		/// </summary>
		private bool _cleanJson = true;

		/// <summary>
		/// Gets or sets whether the JSON result will be indented.
		/// </summary>
		/// <value>Value indicating whether or not to output indented JSON. Default value is <c>True</c>.</value>
		[DefaultValue(true)]
		[Description("Sets whether to generate indented JSON.")]
		[Category("JSON Format")]
		public bool IndentedJSON
		{
			get { return _indentedJson; }
			set { _indentedJson = value; }
		}
		/// <summary>
		/// Defaults to true and is read by both serialization branches of GetJSONData to choose
		/// Indented or None formatting.
		/// </summary>
		private bool _indentedJson = true;

		/// <summary>
		/// Gets or sets the type of JSON structured result.
		/// </summary>
		/// <value>Value indicating whether the JSON should be as structured as possible.
		/// Default value is <see cref="Bytescout.PDFExtractor.OutputStructure.Legacy"/>.</value>
		[DefaultValue(OutputStructure.Legacy)]
		[Description("Sets the structure of output JSON data.")]
		[Category("JSON Format")]
		public OutputStructure OutputStructure { get; set; }

		/// <summary>
		/// Gets or sets string with XPath modification expression which layered above the generated JSON document.
		/// </summary>
		/// <value>
		/// String with XPath expression for output result transformation. More info about the XPath expressions can be found
		/// in the MSDN 'XPath Expression Syntax' article: <a href="https://docs.microsoft.com/en-us/dotnet/standard/data/xml/xpath-expression-syntax">https://docs.microsoft.com/en-us/dotnet/standard/data/xml/xpath-expression-syntax</a>.
		/// Default value is <c>null</c> which means that no transformations will be applied to the generated JSON.</value>
		[Description("Sets JSONPath ('XPath for JSON') expression that you can use to transform the output JSON.")]
		[Category("JSON Format")]
		public string OutputTransformation
		{
			get { return _outputTransformation; }
			set { _outputTransformation = value; }
		}
		/// <summary>
		/// Applied with JObject.SelectToken only in GeneratePageData, so it has no effect on the
		/// Legacy structure. When set, the selected token replaces the whole document as the
		/// result. A path that matches nothing makes SelectToken return null, which is then
		/// serialized.
		/// </summary>
		private string _outputTransformation;

		/// <summary>
		/// Gets or sets the value indicating where extracted images should be saved.
		/// </summary>
		/// <value>Value indicating where extracted images should be saved.
		/// Default value is <c>images</c>.</value>
		[DefaultValue("images")]
		[Description("Sets the folder to put extracted images when 'SaveImages' is set to 'OuterFile'.")]
		[Category("JSON Format")]
		public string ImageFolder { get; set; } = string.Empty;

		private readonly Random _random = new Random();
		/// <summary>
		/// Path of the file being written. It is set by every SaveJSONToFile overload before the
		/// build and cleared by the stream overloads and ResetLocals. Relative ImageFolder values
		/// resolve next to this file, or under the temp path when it is null.
		/// </summary>
		private string _targetFileName;
		/// <summary>
		/// Collects cell text separated by spaces for AnalyzeTextQuality. A builder creates a new
		/// one only when analysis is on, or, in the Legacy builder, when the OCR lookup is on.
		/// SerializePageObjects appends through a null-conditional, so a null builder means nothing
		/// is collected.
		/// </summary>
		private StringBuilder _plainTextForAnalysis;

		/// <summary>
		/// Initializes a new instance of <see cref="JSONExtractor">JSONExtractor</see> class.
		/// </summary>
		public JSONExtractor()
		{
		}

		public JSONExtractor(string registrationName, string registrationKey) : base(registrationName, registrationKey)
		{
		}

		/// <summary>
		/// Tells the base class which output format this extractor produces.
		/// </summary>
		internal override OutputFormat2 Layout => OutputFormat2.JSON;

		/// <summary>
		/// <para>Resets all internal instances and already extracted data to the initial state.</para>
		/// </summary>
		public override void Reset()
		{
			// Clears the stored target path first, then lets the base class reset its own state.
			ResetLocals();

			base.Reset();
		}

		/// <summary>
		/// <para>Resets internal variables to the initial state</para>
		/// </summary>
		private void ResetLocals()
		{
			_targetFileName = null;
		}

		public string GetJSONData()
		{
			// An endPage of -1 is clamped to the last page by the range overload, so this covers
			// the whole document.
			return GetJSONData(0, -1);
		}

		public string GetJSONData(int startPage, int endPage)
		{
			if (Document == null)
				throw new ExtractionException(JsonApiReferenceStrings.GetJSONData);

			List<int> pageIndices = new List<int>();

			// Out-of-range bounds are clamped rather than rejected. With 10 pages, (-3, 99)
			// becomes 0..9 and (2, -1) becomes 2..9. Only a start past the clamped end throws,
			// such as (5, 2) or (12, 99), where 12 > 9.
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
				throw new ExtractionException(JsonApiReferenceStrings.GetJSONData2);
			}

			// Builds an inclusive list, so 2..4 gives [2, 3, 4].
			for (int pageIndex = startPage; pageIndex <= endPage; pageIndex++)
			{
				pageIndices.Add(pageIndex);
			}

			return GetJSONData(pageIndices);
		}

		public string GetJSONData(int pageIndex)
		{
			// A single page is the range from that page to itself. A negative index therefore
			// becomes 0..last and returns every page, while an index past the last page throws.
			return GetJSONData(pageIndex, pageIndex);
		}

		public string GetJSONData(string ranges)
		{
			if (Document == null)
				throw new ExtractionException(JsonApiReferenceStrings.GetJSONData);

			// The document check comes first because parsing the range string needs the page
			// count.
			return GetJSONData(ByteConverter.ParsePageRange(ranges, Pages.Count));
		}

		[ComVisible(false)]
		public string GetJSONData(IList<int> pageIndices)
		{
			object jsonDocument;

			// Legacy goes through the XML builder. Every other structure goes through the JObject
			// builder, which is also the only path that applies OutputTransformation.
			if (OutputStructure == OutputStructure.Legacy)
				jsonDocument = GetXMLDocument(pageIndices);
			else
				jsonDocument = GeneratePageData(pageIndices);

			object result = jsonDocument;

			if (CleanJSON)
			{
				StringBuilder sb = new StringBuilder();

				// The serializer writes into a StringBuilder through CustomJsonWriter, so the
				// prefix trimming happens while writing rather than on the built object.
				Newtonsoft.Json.JsonSerializer serializer = Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings()
					{
						Formatting = IndentedJSON ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None,
						ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver(),
					});

				serializer.Serialize(new CustomJsonWriter(new StringWriter(sb)), result);
				return sb.ToString();
			}

			// Without clean mode, property names are written unchanged, including the prefixes the
			// custom writer would strip.
			return Newtonsoft.Json.JsonConvert.SerializeObject(result, IndentedJSON ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None);
		}

		/// <summary>
		/// Newtonsoft writer that drops the first character of any property name beginning with
		/// JsonNaming.AttributePrefix or "#". For example, "#text" is written as "text"; every
		/// other name passes through untouched.
		/// </summary>
		internal class CustomJsonWriter : Newtonsoft.Json.JsonTextWriter
		{
			public CustomJsonWriter(TextWriter writer) : base(writer)
			{
			}

			public override void WritePropertyName(string name)
			{
				if (name.StartsWith(JsonNaming.AttributePrefix) || name.StartsWith("#")) // we used # symbol for protection against serializing weird xml attribute naming.
					base.WritePropertyName(name.Substring(1));
				else
					base.WritePropertyName(name);
			}
		}

		/// <summary>
		/// The whole document is built before the file is opened, so extraction errors surface as
		/// they are. Only the write is wrapped, turning I/O failures into ExtractionException with
		/// the inner error kept. An existing file is overwritten, not appended to.
		/// </summary>
		public void SaveJSONToFile(string fileName)
		{
			_targetFileName = fileName;

			string json = GetJSONData();

			try
			{
				using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
				{
					sw.Write(json);
				}
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToFile, ex);
			}
		}

		/// <summary>
		/// Same as the whole-document save, but over the clamped range from GetJSONData(startPage,
		/// endPage); a reversed range throws before the file is touched.
		/// </summary>
		public void SaveJSONToFile(int startPage, int endPage, string fileName)
		{
			_targetFileName = fileName;

			string json = GetJSONData(startPage, endPage);

			try
			{
				using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
				{
					sw.Write(json);
				}
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToFile2, ex);
			}
		}

		/// <summary>
		/// A negative pageIndex saves every page, following the single-page GetJSONData rule.
		/// </summary>
		public void SaveJSONToFile(int pageIndex, string fileName)
		{
			_targetFileName = fileName;

			string json = GetJSONData(pageIndex);

			try
			{
				using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
				{
					sw.Write(json);
				}
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToFile3, ex);
			}
		}

		/// <summary>
		/// The range string is parsed against the page count before the file is opened, so a bad
		/// range leaves any existing file unchanged.
		/// </summary>
		public void SaveJSONToFile(string ranges, string fileName)
		{
			_targetFileName = fileName;

			string json = GetJSONData(ranges);

			try
			{
				using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
				{
					sw.Write(json);
				}
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToFile4, ex);
			}
		}

		/// <summary>
		/// Indices are used as given; the builders index Pages and the renderer array with them
		/// directly.
		/// </summary>
		[ComVisible(false)]
		public void SaveJSONToFile(IList<int> pageIndices, string fileName)
		{
			_targetFileName = fileName;

			string json = GetJSONData(pageIndices);

			try
			{
				using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8))
				{
					sw.Write(json);
				}
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToFile5, ex);
			}
		}

		[ComVisible(false)]
		public void SaveJSONToStream(Stream stream)
		{
			// Stream saves have no file location, so relative image folders resolve under the temp
			// path.
			_targetFileName = null;

			string json = GetJSONData();

			try
			{
				// The writer is flushed but not disposed, because disposing it would close the
				// caller's stream. The stream is left positioned after the written text.
				StreamWriter sw = new StreamWriter(stream);
				sw.Write(json);
				sw.Flush();
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToStream, ex);
			}
		}

		[ComVisible(false)]
		public void SaveJSONToStream(int startPage, int endPage, Stream stream)
		{
			// Clears the target path like the other stream saves, then writes the clamped range.
			_targetFileName = null;

			string json = GetJSONData(startPage, endPage);

			try
			{
				StreamWriter sw = new StreamWriter(stream);
				sw.Write(json);
				sw.Flush();
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToStream2, ex);
			}
		}

		[ComVisible(false)]
		public void SaveJSONToStream(int pageIndex, Stream stream)
		{
			// A negative pageIndex writes every page, as in GetJSONData(int).
			_targetFileName = null;

			string json = GetJSONData(pageIndex);

			try
			{
				StreamWriter sw = new StreamWriter(stream);
				sw.Write(json);
				sw.Flush();
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToStream3, ex);
			}
		}

		[ComVisible(false)]
		public void SaveJSONToStream(string ranges, Stream stream)
		{
			// Only the write is wrapped; range parsing errors from GetJSONData(string) propagate
			// unwrapped.
			_targetFileName = null;

			string json = GetJSONData(ranges);

			try
			{
				StreamWriter sw = new StreamWriter(stream);
				sw.Write(json);
				sw.Flush();
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToStream4, ex);
			}
		}

		[ComVisible(false)]
		public void SaveJSONToStream(IList<int> pageIndices, Stream stream)
		{
			// The list is passed straight to the selected builder, which rejects null with
			// ArgumentException.
			_targetFileName = null;

			string json = GetJSONData(pageIndices);

			try
			{
				StreamWriter sw = new StreamWriter(stream);
				sw.Write(json);
				sw.Flush();
			}
			catch (Exception ex)
			{
				throw new ExtractionException(JsonApiReferenceStrings.SaveJSONToStream5, ex);
			}
		}

		/// <summary>
		/// Builds the Legacy XmlDocument: a "document" root with one child per requested page from
		/// XmlExtractor.BuildPageElement, plus page-count and OCR attributes. In AutoRepairFonts
		/// mode the whole pass may run a second time with OCR switched on.
		/// </summary>
		private XmlDocument GetXMLDocument(IList<int> pageIndices)
		{
			// Blocks only registered copies whose registration lacks the JSON extractor;
			// unregistered use continues.
			if (RegInfo.IsRegistered && !RegInfo.IncludesJSONExtractor)
				throw new ExtractionException(DocRefStrings.JSON_EXTRACTOR_NOT_LICENSED);

			if (Document == null)
				throw new ExtractionException(DocRefStrings.NOT_INITIALIZED);

			if (pageIndices == null)
				throw new ArgumentException("The value cannot be null");

			ProcessDeferredProfiles();

			// we need to run OCR just if we were instructed to use it and it's applicable
			bool lookupOCR = OCRMode == OCRMode.AutoRepairFonts;

			// save state of OCR
			OCRMode ocrMode = OCRMode;

			// Usually runs once. A second pass happens only after an AutoRepairFonts pass triggers
			// the OCR switch below, and lookupOCR is cleared before continuing, so there are at
			// most two passes.
			while (true)
			{
				// create a new XML document
				XmlDocument doc = new XmlDocument();
				// Each pass starts a fresh document, so a repeated pass keeps no pages from the
				// first.
				XmlElement rootNode = doc.CreateElement("document");
				doc.AppendChild(rootNode);
				// initialize helpers for OCR
				bool interruptFlag = false;
				float overallConfidence = 0;
				int countedOCRPages = 0;

				if (EnableTextAnalysis || lookupOCR)
				{
					_plainTextForAnalysis = new StringBuilder();
				}

				// unpack full-page images only when images are to be saved
				CssPage[] cssPages;

				// Page renderers for the whole document are created only when images are wanted;
				// otherwise the array stays null and is never indexed.
				if (SaveImages == ImageHandling.None)
				{
					cssPages = null;
				}
				else
				{
					cssPages = PageRenderer4.CreatePageRenderers(Document, ImageUtils.ImageType.png);
				}

				try
				{
					// iterate through the list of pages
					for (int index = 0; index < pageIndices.Count; index++)
					{
						XmlExtractor.PageImageInfo imageOptions = null;
						CssPage page = null;

						// Embed sets the helper's SaveImages flag to true; any other non-None
						// value leaves it false. outDir receives the target file path.
						if (SaveImages != ImageHandling.None)
						{
							// markup for current page
							page = cssPages[pageIndices[index]];

							// fill a helper for saving images
							imageOptions = new XmlExtractor.PageImageInfo()
							{
								outDir = _targetFileName,
								renderer = page,
								SaveImages = SaveImages == ImageHandling.Embed,
								ImageFormat = ImageFormat,
								ImageFolder = ImageFolder
							};
						}

						// obtain intermediate data
						TextPage textPage = (TextPage)Pages[pageIndices[index]];

						int page_index = index;
						int page_total = pageIndices.Count;
						// Maps the page's own progress into the whole run. For page 1 of 4
						// reporting 50, this gives 1 * 100 / 4 + 50 / 4 = 25 + 12.5 = 37.5. A
						// handler that sets interrupt aborts through InterruptProcessing.
						textPage.CancelRequested = (double progress, ref bool interrupt) =>
						{
							FireProgressChanged(OperationType.TextExtraction, (float)(page_index * 100f) / page_total + (progress / (float)page_total), ref interrupt);
							if (interrupt)
								InterruptProcessing();
						};

						// Custom columns replace the page's cached lines before the page element
						// is built.
						if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
						{
							textPage.CachedLines.Clear();
							textPage.CachedLines.AddRange(CustomExtractionColumns);
						}
						// convert page into the XML node
						XmlElement pageElement = XmlExtractor.BuildPageElement(this, textPage, imageOptions, doc, pageIndices[index],
							KeepOriginalFontNames, AllowStandalonePunctuation, SaveVectors, DetectUnderlineTextStyle, DetectStrikeoutTextStyle, _plainTextForAnalysis);

						// aggregate OCR confidence
						overallConfidence += textPage.OCRConfidence;
						// Only pages with positive confidence are counted. Confidences 80, 0 and
						// 90 give a sum of 170 over 2 pages, and the average below is 85.
						countedOCRPages += (textPage.OCRConfidence > 0) ? 1 : 0;

						// Overwritten for every page, so after the loop these hold the values of
						// the last page processed.
						CustomColumnsValues = textPage.ColumnStarts.ToArray();
						TableRegions = textPage.Regions;

						// append new element
						rootNode.AppendChild(pageElement);

						// Detaches the callback so later work on this page does not report
						// progress into this call.
						textPage.CancelRequested = null;

						// free memory
						if (page != null)
						{
							// Each renderer is disposed right after its page is built, keeping
							// only one page's images alive at a time.
							page.Dispose();
						}
					}

					// count OCR confidence
					OCRPageCount = countedOCRPages;
					// With no OCR pages, the average is 0 instead of dividing by zero, and the
					// confidence attribute below is omitted.
					OCROverallConfidence = (countedOCRPages > 0 ? overallConfidence / countedOCRPages : 0.0f);

					// write information about number of pages
					rootNode.SetAttribute("PTECET_PageCount", pageIndices.Count.ToString());
					rootNode.SetAttribute("PTECET_OCRPageCount", OCRPageCount.ToString());

					if (OCROverallConfidence > 0.0f)
					{
						// Invariant culture keeps a dot as the decimal separator whatever the
						// current locale.
						rootNode.SetAttribute("PTECET_OCROverallConfidence", OCROverallConfidence.ToString(CultureInfo.InvariantCulture));
					}

					// notify about progress
					FireProgressChanged(OperationType.TextExtraction, 100.0f, ref interruptFlag);

					// The final 100% event can still cancel: a handler that sets the flag discards
					// a fully built result.
					if (interruptFlag)
					{
						InterruptProcessing();
					}

					if (EnableTextAnalysis || lookupOCR)
					{
						// Text quality is analysed before the check below, which reads
						// PageScanInfo.
						AnalyzeTextQuality(_plainTextForAnalysis.ToString());
					}
					// we need to repeat the extraction if necessary
					if (lookupOCR && PageScanInfo.IsVisible && !PageScanInfo.IsEnabled)
					{
						// switch to OCR
						OCRMode = OCRMode.TextFromImagesAndVectorsAndRepairedFonts;
						// Clearing lookupOCR guarantees the retry happens only once.
						lookupOCR = false;

						// free the extracted data
						_textObjects.DisposeAll();
						// Extracted text objects are disposed and dropped so the next pass
						// extracts again under the new OCR mode.
						_textObjects = null;

						continue;
					}

					// restore OCR mode
					OCRMode = ocrMode;

					// The caller's OCR mode is restored just before returning, including after the
					// OCR retry.
					return doc;
				}
				catch (CancelException)
				{
					// CancelException from the progress callback or InterruptProcessing is
					// surfaced as the public ExtractionCancelledException.
					throw new ExtractionCancelledException();
				}
			}
		}

		/// <summary>
		/// JObject counterpart of GetXMLDocument with the same licence, document and null checks,
		/// but without the OCR retry loop. The text-analysis builder is created only when
		/// EnableTextAnalysis is on.
		/// </summary>
		private object GeneratePageData(IList<int> pageIndices)
		{
			if (RegInfo.IsRegistered && !RegInfo.IncludesJSONExtractor)
				throw new ExtractionException(DocRefStrings.JSON_EXTRACTOR_NOT_LICENSED);

			if (Document == null)
				throw new ExtractionException(DocRefStrings.NOT_INITIALIZED);

			if (pageIndices == null)
				throw new ArgumentException("The value cannot be null");

			ProcessDeferredProfiles();

			JObject doc = new JObject();
			List<JObject> pages = new List<JObject>();

			// initialize helpers for OCR
			bool interruptFlag = false;
			float overallConfidence = 0;
			int countedOCRPages = 0;

			if (EnableTextAnalysis)
			{
				_plainTextForAnalysis = new StringBuilder();
			}

			// unpack full-page images only when images are to be saved
			CssPage[] cssPages;

			if (SaveImages == ImageHandling.None)
			{
				cssPages = null;
			}
			else
			{
				cssPages = PageRenderer4.CreatePageRenderers(Document, ImageUtils.ImageType.png);
			}

			try
			{
				// iterate through the list of pages
				for (int index = 0; index < pageIndices.Count; index++)
				{
					// A renderer is picked only when images are saved; otherwise
					// SerializePageObjects receives null.
					CssPage cssPage = (SaveImages != ImageHandling.None) ? cssPages[pageIndices[index]] : null;

					// obtain intermediate data
					TextPage textPage = (TextPage)Pages[pageIndices[index]];


					int page_index = index;
					int page_total = pageIndices.Count;
					textPage.CancelRequested = (double progress, ref bool interrupt) =>
					{
						FireProgressChanged(OperationType.TextExtraction, (float)(page_index * 100f) / page_total + (progress / (float)page_total), ref interrupt);
						if (interrupt)
							InterruptProcessing();
					};
					if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
					{
						textPage.CachedLines.Clear();
						textPage.CachedLines.AddRange(CustomExtractionColumns);
					}

					// Builds the page node; SerializePageObjects applies the custom columns again
					// itself and reassigns the column and region values.
					JObject pageData = SerializePageObjects(textPage, cssPage, pageIndices[index]);

					pages.Add(pageData);

					// aggregate OCR confidence
					overallConfidence += textPage.OCRConfidence;
					countedOCRPages += (textPage.OCRConfidence > 0) ? 1 : 0;

					CustomColumnsValues = textPage.ColumnStarts.ToArray();
					TableRegions = textPage.Regions;

					textPage.CancelRequested = null;

					// free memory
					if (cssPage != null)
					{
						cssPage.Dispose();
					}
				}

				// count OCR confidence
				OCRPageCount = countedOCRPages;
				// Same averaging as the Legacy builder: only pages with positive confidence count,
				// and zero pages give 0.
				OCROverallConfidence = (countedOCRPages > 0 ? overallConfidence / countedOCRPages : 0.0f);

				// notify about progress
				FireProgressChanged(OperationType.TextExtraction, 100.0f, ref interruptFlag);

				if (interruptFlag)
				{
					InterruptProcessing();
				}

				if (EnableTextAnalysis)
				{
					AnalyzeTextQuality(_plainTextForAnalysis.ToString());
				}

				// write information about number of pages
				JObject documentHeader = new JObject();
				// Page and OCR counts are written only for the Full structure. The "pages" array
				// is always present, and empty when no pages were requested.
				if (OutputStructure == OutputStructure.Full)
				{
					documentHeader.Add(new JProperty("pageCount", pageIndices.Count));
					documentHeader.Add(new JProperty("ocrPageCount", OCRPageCount));

					if (OCROverallConfidence > 0.0f)
					{
						documentHeader.Add(new JProperty("ocrOverallConfidence", OCROverallConfidence));
					}
				}
				documentHeader.Add(new JProperty("pages", new JArray(pages)));

				doc.Add(new JProperty("document", documentHeader));

				// A null or empty transformation returns the whole document; otherwise only the
				// token it selects is returned.
				if (string.IsNullOrEmpty(OutputTransformation))
					return doc;
				else
					return doc.SelectToken(OutputTransformation);
			}
			catch (CancelException)
			{
				throw new ExtractionCancelledException();
			}
		}

		/// <summary>
		/// Builds one page node in a fixed order: apply the extraction area, set page options,
		/// build the cell grid, then emit rows, annotations, images and vectors, each gated by
		/// OutputStructure and its own option.
		/// </summary>
		internal JObject SerializePageObjects(TextPage textPage, CssPage cssPage, int pageIndex)
		{
			SetupExtractor(textPage);

			// apply extraction area rectangle to the text page
			if (ExtractionAreaInternal != Rectangle.Empty)
			{
				// Without an explicit area, the page's content box is used: width ContentWidth -
				// ContentLeft and height ContentHeight - BottomMargin.
				ApplyExtractionArea(textPage, ExtractionAreaInternal);
			}
			else
			{
				ApplyExtractionArea(textPage, new RectangleF(0f, 0f,
					(float)(textPage.ContentWidth - textPage.ContentLeft),
					(float)(textPage.ContentHeight - textPage.BottomMargin)));
			}

			if (IsExtractionAreaDefined())
			{
				// A defined area marks the page for rebuild so the grid reflects the area rather
				// than earlier cached results.
				textPage.RebuildRequested = true;
			}

			// create a JSON object describing this page
			JObject pageNode = new JObject();

			// page metadata
			// - index
			pageNode.Add(new JProperty("pageIndex", pageIndex));
			// textPage.brgu and textPage.brgv are written as pageWidth and pageHeight, only for
			// the Full structure.
			if (OutputStructure == OutputStructure.Full)
			{
				// - width
				pageNode.Add(new JProperty("pageWidth", textPage.brgu));
				// - height
				pageNode.Add(new JProperty("pageHeight", textPage.brgv));
			}

			// document content extraction
			List<JObject> rowNodes = new List<JObject>();
			if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
			{
				textPage.CachedLines.Clear();
				textPage.CachedLines.AddRange(CustomExtractionColumns);
			}

			// set options for text operator
			textPage.StripSubsetPrefix = KeepOriginalFontNames;
			// DetectUnderlineTextStyle and DetectStrikeoutTextStyle are passed into trimLeading
			// and trimTrailing as they stand, ahead of the grid build.
			textPage.trimLeading = DetectUnderlineTextStyle;
			textPage.trimTrailing = DetectStrikeoutTextStyle;

			// extract text and layout
			textPage.BuildCellGrid(false);

			// Reflect this build; GeneratePageData reassigns them from the same page afterwards.
			CustomColumnsValues = textPage.ColumnStarts.ToArray();
			TableRegions = textPage.Regions;

			if (OutputStructure == OutputStructure.Full)
			{
				// ocrWasPerformed is true exactly when the page confidence is positive, and only
				// then is the confidence value added.
				pageNode.Add(new JProperty("ocrWasPerformed", textPage.OCRConfidence > 0));
				if (textPage.OCRConfidence > 0)
				{
					pageNode.Add(new JProperty("ocrOverallConfidence", textPage.OCRConfidence));
				}
			}

			int rowCount = textPage.CellRowCount;
			// Stays true until the first row with a value, and is used only when TrimSpaces drops
			// leading empty rows.
			bool first_trimed_row = true;

			// Rows are produced only for these four structures, so OnlyAnnotations and OnlyLinks
			// pages carry no "rows" property.
			if (OutputStructure == OutputStructure.Full || OutputStructure == OutputStructure.OnlyText ||
				OutputStructure == OutputStructure.FieldValue || OutputStructure == OutputStructure.OnlyFormFields)
			{
				for (int row = 0; row < rowCount; row++)
				{
					JObject rowNode = new JObject();

					List<JObject> cellNodes = new List<JObject>();
					// add building cell nodes into row
					int columnCount = textPage.GetRowCellCount(row);
					bool hasValues = false;
					for (int column = 0; column < columnCount; column++)
					{
						// The entry can be null for an empty slot, which is handled below; its
						// text falls back to an empty string.
						CellEntry group = textPage.rdz(row, column);
						bool isFormField = false;
						string value = textPage.GetCellText(group) ?? "";
						// Trimming and normalization happen before the text is collected for
						// analysis, so the analysis sees the same text that is emitted.
						if (TrimSpaces) value = value.Trim();
						if (NormalizeText) value = ByteConverter.NormalizeText(value);
						_plainTextForAnalysis?.Append(value).Append(' ');

						value = PreprocessValue(value, RegInfo.IsRegistered);

						if (group == null)
						{
							// A null entry is kept only when preserving formatting, producing a
							// cell with an empty value and no extra details.
							if (PreserveFormattingOnTextExtraction)
							{
								// allow everything if we need to save formatting
							}
							else
							{
								// serialization is off, just skip empty groups
								continue;
							}
						}
						else
						{
							// Empty plain text is skipped unless formatting is preserved. Form
							// fields are kept even when empty, so a blank edit box still appears.
							if (group.Field.Name.Length == 0 && !PreserveFormattingOnTextExtraction && value.Length == 0)
							{
								continue;
							}

							isFormField = group.Field.Name.Length > 0; // indicator that group is form field.
						}

						if (OutputStructure == OutputStructure.OnlyFormFields && !isFormField)
						{
							continue; // skip non-form field values if "OnlyFormFields" is turned on.
						}

						// hasValues drives the leading-row trimming below; an empty cell kept for
						// formatting does not count.
						if (value.Length > 0 || isFormField)
							hasValues = true;

						if (OutputStructure == OutputStructure.Full || OutputStructure == OutputStructure.OnlyText ||
							OutputStructure == OutputStructure.OnlyFormFields)
						{

							// Font, position and field details are added only for cells with text
							// or a form field, and only in Full or OnlyFormFields.
							var cellNode = new JObject() { new JProperty("value", value) };
							if (value.Length > 0 || isFormField)
							{
								if (OutputStructure == OutputStructure.Full || OutputStructure == OutputStructure.OnlyFormFields)
									FillAdditionalNodeInfo(textPage, group, ref cellNode);
							}

							cellNodes.Add(cellNode);
						}
						else if (OutputStructure == OutputStructure.FieldValue)
						{
							// Keys use the original column index, so skipped cells leave gaps. If
							// column 1 is empty, the row gets column0 and column2 only.
							rowNode.Add(new JProperty(string.Format("column{0}", column), value));
						}
					}

					bool add_row = true;
					// Only rows before the first row with values are dropped. Rows 0 and 1 empty
					// and row 2 filled gives output starting at row 2, while later empty rows are
					// kept.
					if (TrimSpaces)
					{
						// omit leading empty rows
						if (first_trimed_row)
						{
							if (hasValues)
								first_trimed_row = false;
							else
								add_row = false;
						}
					}

					if (OutputStructure == OutputStructure.OnlyFormFields)
					{
						// In OnlyFormFields, a row whose cells were all filtered out is left out
						// entirely.
						if (cellNodes.Count == 0)
							add_row = false;
					}

					if (add_row)
					{
						if (OutputStructure == OutputStructure.Full || OutputStructure == OutputStructure.OnlyText ||
							OutputStructure == OutputStructure.OnlyFormFields)
						{
							rowNode.Add(new JProperty("columns", new JArray(cellNodes)));
						}
						// add row into document node
						rowNodes.Add(rowNode);
					}

				}
				// The rows array is always added for these structures, even when every row was
				// skipped.
				pageNode.Add(new JProperty("rows", new JArray(rowNodes)));
			}

			// document annotations extraction
			if (ExtractAnnotations)
			{
				// Annotations need both ExtractAnnotations and one of these structures. OnlyLinks
				// keeps only those whose Type is exactly "Link".
				if (OutputStructure == OutputStructure.Full || OutputStructure == OutputStructure.OnlyAnnotations || OutputStructure == OutputStructure.OnlyLinks)
				{
					var annotationNodes = new List<JObject>();
					var annotations = textPage.GetAnnotations();
					foreach (LayoutEngine.Annotation annotation in annotations)
					{
						if (OutputStructure == OutputStructure.OnlyLinks && annotation.Type != "Link")
							continue;

						var annotationNode = new JObject();
						annotationNode.Add(new JProperty("type", annotation.Type));
						annotationNode.Add(new JProperty("id", annotation.Name));
						annotationNode.Add(new JProperty("title", annotation.Title));
						annotationNode.Add(new JProperty("text", annotation.Contents));
						if (!annotation.Boundaries.IsEmpty)
						{
							// Coordinates are strings with two decimals in invariant culture, so
							// 12.3 becomes "12.30". They are added only when the bounds are not
							// empty.
							annotationNode.Add(new JProperty("x", annotation.Boundaries.X.ToString("F", CultureInfo.InvariantCulture)));
							annotationNode.Add(new JProperty("y", annotation.Boundaries.Y.ToString("F", CultureInfo.InvariantCulture)));
							annotationNode.Add(new JProperty("width", annotation.Boundaries.Width.ToString("F", CultureInfo.InvariantCulture)));
							annotationNode.Add(new JProperty("height", annotation.Boundaries.Height.ToString("F", CultureInfo.InvariantCulture)));
						}
						annotationNodes.Add(annotationNode);
					}
					// The annotations property is omitted when nothing passed the filter.
					if (annotationNodes.Count > 0)
						pageNode.Add(new JProperty("annotations", new JArray(annotationNodes)));
				}
			}
			// document images extraction
			if (SaveImages != ImageHandling.None && OutputStructure == OutputStructure.Full)
			{
				// apply modified extraction area to the CSS profile
				if (ExtractionAreaInternal.IsEmpty) // need to set full-size
				{
					// The renderer region mirrors the extraction area: an empty area resets it,
					// otherwise the area's left, top, width and height are copied.
					cssPage.ResetExtractionRegion();
				}
				else  // set the extraction area
				{
					RectangleF rect = ExtractionAreaInternal;
					cssPage.SetExtractionRegion(rect.Left, rect.Top, rect.Width, rect.Height);
				}

				// Each index i addresses both an image and its bounds on the renderer.
				int imageCount = cssPage.GetAnnotationCount();
				List<JObject> imageNodes = new List<JObject>();

				for (int i = 0; i < imageCount; i++)
				{
					Bitmap image = cssPage.GetAnnotationImage(i, false);
					RectangleF rect = cssPage.GetAnnotationBounds(i, false);

					// serialize image to a node
					JObject imageNode = new JObject();
					if (SaveImages == ImageHandling.Embed)
					{
						// save image to the memory stream
						using (MemoryStream stream = new MemoryStream())
						{
							// Embedded images are encoded in the chosen format and stored inline
							// as Base64, together with the lower-cased extension as "format".
							image.Save(stream, XmlExtractor.ToImageFormat(ImageFormat));
							stream.Flush();

							imageNode.Add(new JProperty("type", "base64encoded"));
							imageNode.Add(new JProperty("format", XmlExtractor.GetImageExtension(ImageFormat).ToLower()));
							imageNode.Add(new JProperty("data", Convert.ToBase64String(stream.ToArray())));
						}
					}
					else
					{
						string file;

						// File names combine page index and image index; the second image on page
						// 3 becomes "img-3-1." followed by the format's extension.
						file = String.Format(@"img-{0}-{1}.{2}", pageIndex, i, XmlExtractor.GetImageExtension(ImageFormat));

						string fullPath;
						string resultFilePath;
						if (!string.IsNullOrEmpty(ImageFolder))
						{
							Uri imageFolderUri;

							// A value that parses as neither a relative nor an absolute URI
							// throws, as does an absolute URI that is not a file path.
							if (Uri.TryCreate(ImageFolder, UriKind.RelativeOrAbsolute, out imageFolderUri))
							{
								if (!imageFolderUri.IsAbsoluteUri)
								{
									// A relative folder is placed next to the target file, or
									// under the temp path for stream output. With a target of
									// C:\out\doc.json and ImageFolder "images", files go to
									// C:\out\images, and the JSON records "images" joined with the
									// file name.
									fullPath = Path.Combine(!string.IsNullOrEmpty(_targetFileName) ? Path.GetDirectoryName(Path.GetFullPath(_targetFileName)) : Path.GetTempPath(), ImageFolder);
									file = Path.Combine(fullPath, file);
									resultFilePath = Path.Combine(ImageFolder, Path.GetFileName(file));
								}
								else if (imageFolderUri.IsFile)
								{
									// An absolute file path is used directly, and the JSON records
									// the full file path.
									fullPath = ImageFolder;
									file = Path.Combine(ImageFolder, file);
									resultFilePath = file;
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
							// With no folder set, images go to the current directory and the JSON
							// records only the file name.
							fullPath = Directory.GetCurrentDirectory();
							file = Path.Combine(fullPath, file);
							resultFilePath = Path.GetFileName(file);
						}

						// The folder is created on demand; a failure is wrapped in
						// ExtractionException with the cause kept.
						if (!Directory.Exists(fullPath))
							try
							{
								Directory.CreateDirectory(fullPath);
							}
							catch (Exception e)
							{
								throw new ExtractionException("Could not create folder for images.", e);
							}

						image.Save(file, XmlExtractor.ToImageFormat(ImageFormat));

						imageNode.Add(new JProperty("type", "file"));
						imageNode.Add(new JProperty("format", XmlExtractor.GetImageExtension(ImageFormat).ToLower()));
						imageNode.Add(new JProperty("data", resultFilePath));
					}
					// Image bounds use the same two-decimal invariant strings as the text cells.
					imageNode.Add(new JProperty("x", rect.X.ToString("F", CultureInfo.InvariantCulture)));
					imageNode.Add(new JProperty("y", rect.Y.ToString("F", CultureInfo.InvariantCulture)));
					imageNode.Add(new JProperty("width", rect.Width.ToString("F", CultureInfo.InvariantCulture)));
					imageNode.Add(new JProperty("height", rect.Height.ToString("F", CultureInfo.InvariantCulture)));
					imageNodes.Add(imageNode);
				}

				pageNode.Add(new JProperty("images", new JArray(imageNodes)));
			}

			// document vectors extraction
			if (SaveVectors)
			{
				// serialize extracted vector rectangles
				if (OutputStructure == OutputStructure.Full)
				{
					List<JObject> vectorNodes = new List<JObject>();
					// Rectangles from CollectCellRects are written as x, y, width and height
					// strings, only for the Full structure. An empty array is still added when
					// there are none.
					foreach (LayoutBox vector in textPage.CollectCellRects())
					{
						JObject vectorNode = new JObject();
						vectorNode.Add(new JProperty("x", vector.bqzf.ToString("F", CultureInfo.InvariantCulture)));
						vectorNode.Add(new JProperty("y", vector.bqzi.ToString("F", CultureInfo.InvariantCulture)));
						vectorNode.Add(new JProperty("width", vector.bqzj.ToString("F", CultureInfo.InvariantCulture)));
						vectorNode.Add(new JProperty("height", vector.bqzk.ToString("F", CultureInfo.InvariantCulture)));
						vectorNodes.Add(vectorNode);
					}

					pageNode.Add(new JProperty("vectors", new JArray(vectorNodes)));
				}
			}

			return pageNode;
		}

		/// <summary>
		/// Adds form-field details, then font, colour, OCR and position properties to a cell node.
		/// It is called only for cells with text or a form field, and only in Full or
		/// OnlyFormFields.
		/// </summary>
		private void FillAdditionalNodeInfo(TextPage textPage, CellEntry group, ref JObject cellNode)
		{
			if (group.Field.Name.Length > 0)
			{
				cellNode.Add(new JProperty("objectType", "FormField"));
				// Field kinds not listed here get only "objectType" and no field type or id.
				switch (group.Field.Kind)
				{
					case FieldKind.Text:
						cellNode.Add(new JProperty("fieldType", "EditBox"));
						cellNode.Add(new JProperty("fieldId", group.Field.Name));
						break;
					case FieldKind.CheckBox:
						cellNode.Add(new JProperty("fieldType", "CheckBox"));
						cellNode.Add(new JProperty("fieldId", group.Field.Name));
						// IsChecked.ToString() yields "True" or "False" as a string, not a JSON
						// boolean.
						cellNode.Add(new JProperty("fieldState", group.Field.IsChecked.ToString()));
						break;
					case FieldKind.RadioButton:
						cellNode.Add(new JProperty("fieldType", "RadioButton"));
						cellNode.Add(new JProperty("fieldId", group.Field.Name));
						cellNode.Add(new JProperty("fieldState", group.Field.IsChecked.ToString()));
						// Convert.ToString turns a null value into an empty string.
						cellNode.Add(new JProperty("fieldValue", Convert.ToString(group.Field.Value)));
						break;
					case FieldKind.ComboBox:
						cellNode.Add(new JProperty("fieldType", "ComboBox"));
						cellNode.Add(new JProperty("fieldId", group.Field.Name));
						List<JObject> itemNodes1 = new List<JObject>();
						var selectedItems = 0;
						// A null item list still yields an empty "items" array.
						if (group.Field.Items != null)
						{
							foreach (string[] item in group.Field.Items)
							{
								JObject itemNode = new JObject();
								itemNode.Add(new JProperty("value", PreprocessValue(item[0], RegInfo.IsRegistered)));
								if (item.Length > 1 && item[1] != null)
								{
									itemNode.Add(new JProperty("label", PreprocessValue(item[1], RegInfo.IsRegistered)));
								}
								// The running counter is the item's position. Three items with
								// SelectedIndices {1} mark only the second item as selected.
								if (Array.IndexOf(group.Field.SelectedIndices, selectedItems) >= 0)
								{
									itemNode.Add(new JProperty("selected", true));
								}

								itemNodes1.Add(itemNode);

								selectedItems++;
							}
						}
						cellNode.Add(new JProperty("items", new JArray(itemNodes1)));
						break;
					case FieldKind.ListBox:
						cellNode.Add(new JProperty("fieldType", "ListBox"));
						cellNode.Add(new JProperty("fieldId", group.Field.Name));
						List<JObject> itemNodes2 = new List<JObject>();
						var selectedItems2 = 0;
						if (group.Field.Items != null)
						{
							foreach (string[] item in group.Field.Items)
							{
								JObject itemNode = new JObject();
								itemNode.Add(new JProperty("value", PreprocessValue(item[0], RegInfo.IsRegistered)));
								if (item.Length > 1 && item[1] != null)
								{
									itemNode.Add(new JProperty("label", PreprocessValue(item[1], RegInfo.IsRegistered)));
								}
								if (Array.IndexOf(group.Field.SelectedIndices, selectedItems2) >= 0)
								{
									itemNode.Add(new JProperty("selected", true));
								}

								itemNodes2.Add(itemNode);

								selectedItems2++;
							}
						}
						cellNode.Add(new JProperty("items", new JArray(itemNodes2)));
						break;
					case FieldKind.Button:
						cellNode.Add(new JProperty("fieldType", "Button"));
						cellNode.Add(new JProperty("fieldId", group.Field.Name));
						break;
				}
			}
			// add fonts and colors.
			string fontNameStr = textPage.ResolveFontName(group.pwk.brea);
			// Math.Round rounds half to even, so 10.5 gives 10 and 11.6 gives 12. The size is then
			// written as "12.0", always ending in .0.
			int fontSize = (int)Math.Round(group.pwk.Size);
			Color fontColor = group.pwk.brdz.prd;
			Color backColor = group.pwk.pzq;
			FontStyle fontStyle = group.pwk.brea.Style;
			LayoutBox rect = group.pwl;
			double x = rect.bqzf;
			double y = rect.bqzi;

			// With an extraction area, x is shifted by the area's X plus OriginX - ContentLeft. y
			// is shifted only when OriginY is not negative; otherwise it stays as built.
			if (ExtractionAreaInternal != Rectangle.Empty)
			{
				// recount rectangle with regard of ExtractionArea
				x = x + ExtractionAreaInternal.X +
						textPage.OriginX - textPage.ContentLeft;

				if (textPage.OriginY >= 0)
				{
					y = y + ExtractionAreaInternal.Y -
							textPage.OriginY +
							textPage.ContentHeight - textPage.brgv;
				}
			}
			else
			{
				// Without an area, a negative OriginY adds the page height term brgv so y stays
				// measured from the same edge.
				x = x + textPage.OriginX - textPage.ContentLeft;
				if (textPage.OriginY < 0)
					y = y + textPage.brgv + textPage.OriginY - textPage.BottomMargin;
				else
					y = y + textPage.OriginY - textPage.BottomMargin;
			}
			double w = rect.bqzj;
			double h = rect.bqzk;

			if (fontNameStr != null)
			{
				cellNode.Add(new JProperty("fontName", fontNameStr));
				cellNode.Add(new JProperty("fontSize", fontSize.ToString("F1", CultureInfo.InvariantCulture)));
				// ToString("g") lists combined styles, for example "Bold, Italic"; Regular is
				// never written.
				if (fontStyle != FontStyle.Regular)
					cellNode.Add(new JProperty("fontStyle", fontStyle.ToString("g")));
				// Opaque black is the implied default and is omitted. Opaque colours become hex,
				// so red is "#FF0000".
				if (fontColor.R != 0 || fontColor.G != 0 || fontColor.B != 0 || fontColor.A != 255)
				{
					string str;
					if (fontColor.A == 255)
					{
						str = string.Format("#{0:X2}{1:X2}{2:X2}", fontColor.R, fontColor.G, fontColor.B);
					}
					else
					{
						// Alpha is scaled to one decimal: A = 128 gives 128 / 255 ≈ 0.502, written
						// as "rgba(255,0,0,0.5)".
						str = string.Format("rgba({0},{1},{2},{3})", fontColor.R, fontColor.G, fontColor.B, (fontColor.A / 255f).ToString("F1", CultureInfo.InvariantCulture));
					}
					cellNode.Add(new JProperty("color", str));
				}
			}

			if (ConsiderBackgroundColors)
			{
				// Alpha is ignored here, and a pure black background is never written.
				if (backColor.R != 0 || backColor.G != 0 || backColor.B != 0)
				{
					string str = string.Format("#{0:X2}{1:X2}{2:X2}", backColor.R, backColor.G, backColor.B);
					cellNode.Add(new JProperty("backColor", str));
				}
			}

			// OCR confidence score
			if (OCRMode != OCRMode.TextFromVectorsOnly)
			{
				// The score is the page-level confidence, so every cell on an OCR page carries the
				// same value.
				float score = textPage.OCRConfidence;
				if (score > Single.Epsilon)
				{
					cellNode.Add(new JProperty("ocrConfidence", score.ToString("F", CultureInfo.InvariantCulture)));
				}
			}
			// Positions are written last, after the optional font, colour and OCR properties.
			cellNode.Add(new JProperty("x", x.ToString("F", CultureInfo.InvariantCulture)));
			cellNode.Add(new JProperty("y", y.ToString("F", CultureInfo.InvariantCulture)));
			cellNode.Add(new JProperty("width", w.ToString("F", CultureInfo.InvariantCulture)));
			cellNode.Add(new JProperty("height", h.ToString("F", CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// Returns value unchanged whatever isRegistered is, so cell and item text reach the JSON
		/// exactly as extracted.
		/// </summary>
		private string PreprocessValue(string value, bool isRegistered)
		{
			return value;
		}

		/// <summary>
		/// Clears the target path and extraction state before throwing, so the next call starts
		/// clean. It never returns normally; the builders catch the exception and rethrow it as
		/// ExtractionCancelledException.
		/// </summary>
		private void InterruptProcessing()
		{
			ResetLocals();
			ResetExtractionState();
			throw new CancelException();
		}

		/// <summary>
		/// Adds only settings that differ from their defaults to the base profile. CleanJSON is
		/// written only when false, and OutputTransformation whenever it is non-null, even when
		/// empty.
		/// </summary>
		internal override JsonObject SerializeForProfile()
		{
			var json = base.SerializeForProfile();

			if (SaveImages != ImageHandling.None)
				json.Add("save-images", SaveImages.ToString());
			if (ImageFolder != Constants.DefaultImageFolder)
				json.Add("image-folder", ImageFolder);
			if (ImageFormat != OutputImageFormat.PNG)
				json.Add("image-format", ImageFormat.ToString());
			if (KeepOriginalFontNames)
				json.Add("keep-original-font-names", KeepOriginalFontNames);
			if (AllowStandalonePunctuation)
				json.Add("allow-standalone-punctuation-characters", AllowStandalonePunctuation);
			if (SaveVectors)
				json.Add("save-vectors", SaveVectors);
			if (DetectUnderlineTextStyle)
				json.Add("detect-underline-text-style", DetectUnderlineTextStyle);
			if (DetectStrikeoutTextStyle)
				json.Add("detect-strikeout-text-style", DetectStrikeoutTextStyle);
			if (!CleanJSON)
				json.Add("clean-json", CleanJSON);
			if (OutputStructure != OutputStructure.Legacy)
				json.Add("output-structure", OutputStructure.ToString());
			if (OutputTransformation != null)
				json.Add("output-transformation", OutputTransformation);

			return json;
		}


	}
}
