/*
 * Builds an XML tree from the pages of a loaded PDF and hands it back as an XmlDocument, a string,
 * a file or a stream. The root holds one "page" element per selected page. Each page element holds
 * rows of columns with text or form-control elements, then optional annotations, images and vector
 * rectangles. Every public overload turns its page selection into a list of indices and calls the
 * list overload of GetXMLDocument, which calls the static ConvertPageToXML once per page. That
 * overload may run the whole pass a second time with OCR turned on when text analysis finds no
 * usable text. The file-saving overloads store the output path in _targetFileName before building,
 * so relative image folders resolve next to the output file. The stream overloads clear it, so
 * those folders resolve under the temp path.
 */
namespace Bytescout.PDFExtractor
{
    using global::System;
    using global::System.IO;
    using global::System.Xml;
    using Bytescout.PDFExtractor.Annotations;
    using global::System.Collections.Generic;
    using global::System.Globalization;
    using global::System.Drawing.Imaging;
    using Bytescout.PDFExtractor.Tables;
    using global::System.ComponentModel;
    using global::System.Runtime.InteropServices;
    using Bytescout.PDFExtractor.General;
    using global::System.Drawing;
    using global::System.Text;
    using global::Core.Regions;
    using global::Core.Tables;
    using global::Core.OCR;
    using global::System.Linq;

    /// <summary>
    /// Adds XML output options on top of BaseTextExtractor, which supplies the loaded document, the
    /// page list, the OCR mode, the extraction area, text analysis and progress events used below.
    /// </summary>
    internal class XMLExtractor : BaseTextExtractor, IXMLExtractor
    {
        /// <summary>
        /// Output path of the save call in progress, or null. It reaches ConvertPageToXML as
        /// ImageOptions.OutputFile, where a relative ImageFolder is combined with this file's
        /// directory; when it is null, the temp path is used instead. Reset and InterruptProcessing
        /// clear it.
        /// </summary>
        private string _targetFileName;

        /// <summary>
        /// None skips creating page renderers, so no "image" elements are written. Embed stores
        /// base64 data in the "data" attribute. Any other value writes image files and stores their
        /// paths.
        /// </summary>
        [DefaultValue(ImageHandling.None)]
        [Description("Sets the method for saving document images to the generated XML.")]
        [Category("XML Format")]
        public ImageHandling SaveImages { get; set; } = ImageHandling.None;

        /// <summary>
        /// Mapped to a System.Drawing format by ConvertImageFormat and to a file extension by
        /// GetFileExtension; any value outside the four handled cases falls back to PNG in both.
        /// </summary>
        [DefaultValue(OutputImageFormat.PNG)]
        [Description("Sets the image format for extracted images. ")]
        [Category("XML Format")]
        public OutputImageFormat ImageFormat { get; set; } = OutputImageFormat.PNG;

        /// <summary>
        /// A relative value is placed under the output file's directory, or under the temp
        /// directory when there is no output file. An absolute file URI is used as given. Null or
        /// empty means the current working directory. Any other absolute URI, or text that cannot
        /// be parsed as a URI, makes ConvertPageToXML throw.
        /// </summary>
        [DefaultValue("images")]
        [Description("Sets the folder to put extracted images when 'SaveImages' is set to 'OuterFile'.")]
        [Category("XML Format")]
        public string ImageFolder { get; set; } = Cloak.XMLExtractor_ImageFolder;

        /// <summary>
        /// Copied onto each PdfTextPage as KeepOriginalFontNames before its columns are calculated,
        /// so it decides which names GetLineTextFont returns for the "fontName" attribute.
        /// </summary>
        [DefaultValue(false)]
        [Description(
            "By default XMLExtractor replaces names of embedded fonts with standard (or 'descendant') fonts similar by metrics and typeface. This is because embedded fonts differ from fonts installed into your system or absent there at all. Set this property to 'true' if you want to keep the original font names.")]
        [Category("XML Format")]
        public bool KeepOriginalFontNames
        {
            get { return _keepOriginalFontNames; }
            set { _keepOriginalFontNames = value; }
        }

        /// <summary>
        /// Copied onto each PdfTextPage before CalculateRaggedColumns runs, so it affects how cells
        /// are split into text objects.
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
        /// When true, ConvertPageToXML appends one "vector" element per rectangle from
        /// GetVectorsOnPage, after any images.
        /// </summary>
        [DefaultValue(false)]
        [Description("Sets whether to save vector objects to the generated XML. ")]
        [Category("XML Format")]
        public bool SaveVectors
        {
            get { return _saveVectors; }
            set { _saveVectors = value; }
        }

        /// <summary>
        /// Passed to PdfTextPage.DetectUnderlineStyles; a detected style can then show up in the
        /// "fontStyle" attribute.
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
        /// Passed to PdfTextPage.DetectStrikeoutStyles, in the same way as the underline setting.
        /// </summary>
        [DefaultValue(false)]
        [Description("Sets whether to detect the 'strikeout' text style.")]
        [Category("Text Extraction")]
        public bool DetectStrikeoutTextStyle
        {
            get { return _detectStrikeoutTextStyle; }
            set { _detectStrikeoutTextStyle = value; }
        }

        /// <summary>
        /// Affects only the serialising methods (GetXML, SaveXMLToFile, SaveXMLToStream and the
        /// page variants); the XmlDocument returned by GetXMLDocument has no formatting. The
        /// backing field starts as true.
        /// </summary>
        [DefaultValue(true)]
        [Description("Sets whether to generate indented XML.")]
        [Category("XML Format")]
        public bool IndentedXML
        {
            get { return _indentedXml; }
            set { _indentedXml = value; }
        }

        public XMLExtractor()
        {
        }

        /// <summary>
        /// Clears this class's own state first, then lets the base class reset the document and its
        /// extraction data.
        /// </summary>
        public override void Reset()
        {
            ResetLocals();
            base.Reset();
        }

        private void ResetLocals()
        {
            _targetFileName = null;
        }

        public XmlDocument GetXMLDocument()
        {
            // An end page of -1 is clamped to the last page, so this covers the whole document.
            return GetXMLDocument(0, -1);
        }

        /// <summary>
        /// Clamps the range and expands it into an index list. With 10 pages, (3, 50) gives indices
        /// 3..9, and (-2, -1) gives 0..9. With (5, 2), the start is past the end and the method
        /// throws. With no pages, the end becomes -1, which is less than the start of 0, so it also
        /// throws.
        /// </summary>
        public XmlDocument GetXMLDocument(int startPage, int endPage)
        {
            if (Document == null)
                throw new EPDFDictionaryException(Cloak.XMLExtractor_GetXMLDocument_4733);

            List<int> pageIndices = new List<int>();

            if (startPage < 0)
                startPage = 0;

            // A negative end or one past the last page both mean "up to the last page".
            if (endPage < 0 || endPage > Pages.Count - 1)
                endPage = Pages.Count - 1;


            if (startPage > endPage)
            {
                throw new EPDFDictionaryException(Cloak.XMLExtractor_GetXMLDocument_4437);
            }

            for (int i = startPage; i <= endPage; i++)
            {
                pageIndices.Add(i);
            }


            return GetXMLDocument(pageIndices);
        }

        public XmlDocument GetXMLDocument(string ranges)
        {
            if (Document == null)
                throw new EPDFDictionaryException(Cloak.XMLExtractor_GetXMLDocument_4419);

            // SplitterEx.Split turns the range text into page indices, using the page count as the
            // upper bound.
            return GetXMLDocument(SplitterEx.Split(ranges, Pages.Count));
        }

        /// <summary>
        /// Central building method that every other overload goes through. The registration check
        /// runs before the document check, and deferred profiles are applied before any page is
        /// read, so their settings affect this run.
        /// </summary>
        [ComVisible(false)]
        public XmlDocument GetXMLDocument(IList<int> pageIndices)
        {
            if (RegInfo.IsRestricted && !RegInfo.IsRegistered)
                throw new EPDFDictionaryException(Cloak.XMLExtractor_GetXMLDocument_5172);

            if (Document == null)
                throw new EPDFDictionaryException(Cloak.XMLExtractor_GetXMLDocument_5158);

            ProcessDeferredProfiles();


            // In AutoRepairFonts mode, page text is gathered and analysed even when
            // EnableTextAnalysis is off, because the analysis result decides whether to run a
            // second pass with fuller OCR.
            bool isOnlyTextOcr = OCRMode == OCRMode.AutoRepairFonts;
            // Saved so the caller's OCR mode can be restored after the pass in which no rerun is
            // needed.
            OCRMode originalOcrMode = OCRMode;
            XmlDocument resultDoc;
            bool repeatExtraction;

            do
            {
                repeatExtraction = false;
                // A new document is built on each pass, so a rerun does not append pages to the
                // tree from the first pass.
                resultDoc = new XmlDocument();
                XmlProcessingInstruction procInstruction =
                    resultDoc.CreateProcessingInstruction(Cloak.XMLExtractor_GetXMLDocument_5186, Cloak.XMLExtractor_GetXMLDocument_5191);
                resultDoc.AppendChild(procInstruction);
                XmlElement resultNode = resultDoc.CreateElement(Cloak.XMLExtractor_GetXMLDocument_5456);
                resultDoc.AppendChild(resultNode);

                bool interrupt = false;
                float overallConfidence = 0;
                int confidenceCount = 0;
                
                // A new builder on each pass throws away text gathered in the previous pass.
                // ConvertPageToXML appends one space-separated value per cell to it.
                if (EnableTextAnalysis || isOnlyTextOcr) _plainTextForAnalysis = new StringBuilder();


                // Renderers are created for the whole document once per pass, and only when images
                // are requested. They are indexed by absolute page index, not by loop position.
                HtmlPageRenderer[] cssPages =
                    (SaveImages == ImageHandling.None) ? null : HtmlPageRenderer.CreateFromDocument(Document, PageImage.ImageType.png);

                try
                {
                    for (int i = 0; i < pageIndices.Count; i++)
                    {
                        ImageOptions imageOptions = null;
                        HtmlPageRenderer page = null;
                        if (SaveImages != ImageHandling.None)
                        {
                            // Uses the page index, not i, because cssPages covers every page while
                            // pageIndices may be a subset or out of order.
                            page = cssPages[pageIndices[i]];

                            imageOptions = new ImageOptions
                            {
                                OutputFile = _targetFileName,
                                CssPage = page,
                                EmbedImages = SaveImages == ImageHandling.Embed,
                                ImageFormat = ImageFormat,
                                ImageFolder = ImageFolder
                            };
                        }

                        PdfTextPage textPage = (PdfTextPage) Pages[pageIndices[i]];
                        // A copy is needed because the lambda would otherwise capture the single
                        // loop variable, whose value keeps changing. Overall progress is positions
                        // done times 100 divided by the page count, plus this page's progress
                        // divided by the count. For 4 pages, at position 1 with page progress 50,
                        // that is 25 + 12.5 = 37.5.
                        int tempI = i;
                        textPage.ProgressCallback = 
                            delegate(double progress, ref bool interruptLocal)
                            {
                                FireProgressChanged(BaseTextExtractor.ProgressStep.TextProcessing,
                                    (float) (tempI*100)/(float) pageIndices.Count + progress/pageIndices.Count, ref interruptLocal);

                                // A listener can stop the run from inside page processing.
                                // InterruptProcessing throws, the exception unwinds through
                                // ConvertPageToXML, and the catch below rethrows it.
                                if (interruptLocal)
                                    InterruptProcessing();
                            };

                        XmlElement pageNode = ConvertPageToXML(this, textPage, imageOptions, resultDoc, pageIndices[i],
                            KeepOriginalFontNames, AllowStandalonePunctuation,
                            SaveVectors, DetectUnderlineTextStyle, DetectStrikeoutTextStyle,
                            _plainTextForAnalysis);
                        
                        // Pages without OCR report 0, so they add nothing to the sum and are left
                        // out of the count. Confidences 80, 0 and 90 give a sum of 170 over 2
                        // pages, for an average of 85.
                        overallConfidence += textPage.OCRConfidence;
                        confidenceCount += textPage.OCRConfidence > 0 ? 1 : 0;
                        resultNode.AppendChild(pageNode);

                        // Detached so the cached page object does not call into this extractor's
                        // progress reporting after its turn.
                        textPage.ProgressCallback = null;

                        if (page != null)
                            page.Dispose();
                    }

                    // OCRPageCount and OCROverallConfidence are left on the extractor for the
                    // caller to read after the call.
                    OCRPageCount = confidenceCount;
                    OCROverallConfidence = confidenceCount > 0 ? overallConfidence/confidenceCount : 0;

                    // Root attributes record how many pages were requested and how many of them
                    // had OCR results; the attribute names come from constants.
                    resultNode.SetAttribute(Cloak.XMLExtractor_GetXMLDocument_4693, pageIndices.Count.ToString());
                    resultNode.SetAttribute(Cloak.XMLExtractor_GetXMLDocument_5593, OCRPageCount.ToString());

                    // The average is written only when some page had OCR, using a constant format
                    // string and the invariant culture so the decimal separator does not depend on
                    // the machine.
                    if (OCROverallConfidence > 0)
                        resultNode.SetAttribute(Cloak.XMLExtractor_GetXMLDocument_5523,
                            OCROverallConfidence.ToString(Cloak.XMLExtractor_GetXMLDocument_5576,
                                CultureInfo.InvariantCulture));

                    // The final 100 % report still lets a listener interrupt the run. Any
                    // interrupt happens before text analysis and before the OCR mode is switched
                    // or restored.
                    FireProgressChanged(ProgressStep.ExtractionComplete, 100, ref interrupt);

                    if (interrupt)
                    {
                        InterruptProcessing();
                    }

                    if (EnableTextAnalysis || isOnlyTextOcr) PerformTextAnalysis(_plainTextForAnalysis.ToString());

                    // A rerun happens only in AutoRepairFonts mode, when analysis classifies the
                    // document as having no text and its Unicode check is confident. The next pass
                    // uses OCR that also covers images and vectors. Setting isOnlyTextOcr to false
                    // makes this condition fail on the second pass, which then takes the else
                    // branch and restores the caller's mode, so there is at most one repeat.
                    if (isOnlyTextOcr &&
                        TextAnalysisResults.TextType == TextType.NewDocumentWithoutText &&
                        TextAnalysisResults.UnicodeConfidence)
                    {
                        OCRMode = OCRMode.TextFromImagesAndVectorsAndRepairedFonts;
                        isOnlyTextOcr = false;
                        // Clearing the page list and the cached text pages makes the next pass
                        // parse the pages again under the new OCR mode, instead of reusing text
                        // built under the old one.
                        Pages.Clear();
                        _cachedTextPages = null;
                        repeatExtraction = true;
                    }
                    else
                        OCRMode = originalOcrMode;
                }
                catch (InterruptProcessingException)
                {
                    throw new GenericApplicationException();
                }
            } while (repeatExtraction);
            return resultDoc;
        }

        /// <summary>
        /// Clears the target file and the base extraction data, then throws. Every interrupt path,
        /// both the per-page callback and the final progress report, ends the run here.
        /// </summary>
        private void InterruptProcessing()
        {
            ResetLocals();
            ResetBaseExtractionData();
            throw new InterruptProcessingException();
        }


        public XmlDocument GetXMLDocumentFromPage(int pageIndex)
        {
            // A one-page range: an index past the last page is clamped to the last page, which is
            // then below the start, so the range check throws.
            return GetXMLDocument(pageIndex, pageIndex);
        }

        /// <summary>
        /// Serialises the whole document with the IndentedXML setting.
        /// </summary>
        public string GetXML()
        {
            return GetXML(0, -1);
        }

        public string GetXML(int startPage, int endPage)
        {
            // Builds the tree before creating the writer, so extraction errors reach the caller as
            // thrown and are not wrapped.
            XmlDocument doc = GetXMLDocument(startPage, endPage);

            StringBuilder builder = new StringBuilder();

            // The writer goes to an in-memory StringWriter, so the result is returned as a string
            // and no file or stream is involved.
            XmlTextWriter writer = new XmlTextWriter(new StringWriter(builder));
            writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

            doc.WriteTo(writer);

            return builder.ToString();
        }

        /// <summary>
        /// Same serialisation as the range overload, for a range string parsed by SplitterEx.Split.
        /// </summary>
        public string GetXML(string ranges)
        {
            XmlDocument doc = GetXMLDocument(ranges);

            StringBuilder builder = new StringBuilder();

            XmlTextWriter writer = new XmlTextWriter(new StringWriter(builder));
            writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

            doc.WriteTo(writer);

            return builder.ToString();
        }

        /// <summary>
        /// Same serialisation for an explicit list of page indices, passed on unchanged.
        /// </summary>
        [ComVisible(false)]
        public string GetXML(IList<int> pageIndices)
        {
            XmlDocument doc = GetXMLDocument(pageIndices);

            StringBuilder builder = new StringBuilder();

            XmlTextWriter writer = new XmlTextWriter(new StringWriter(builder));
            writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

            doc.WriteTo(writer);

            return builder.ToString();
        }

        /// <summary>
        /// Serialises one page chosen through GetXMLDocumentFromPage, so the same range checks
        /// apply.
        /// </summary>
        public string GetXMLFromPage(int pageIndex)
        {
            XmlDocument doc = GetXMLDocumentFromPage(pageIndex);

            StringBuilder builder = new StringBuilder();

            XmlTextWriter writer = new XmlTextWriter(new StringWriter(builder));
            writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

            doc.WriteTo(writer);

            return builder.ToString();
        }

        /// <summary>
        /// Whole document to a file; an end page of -1 means the last page.
        /// </summary>
        public void SaveXMLToFile(string fileName)
        {
            SaveXMLToFile(0, -1, fileName);
        }

        /// <summary>
        /// The file name is stored before building, because ConvertPageToXML needs it to place
        /// outer image files under the output file's directory. Only write errors are wrapped in
        /// EPDFDictionaryException with the original as the inner exception; extraction errors
        /// propagate as thrown.
        /// </summary>
        public void SaveXMLToFile(int startPage, int endPage, string fileName)
        {
            _targetFileName = fileName;

            XmlDocument doc = GetXMLDocument(startPage, endPage);

            try
            {
                // XmlTextWriter creates or overwrites the file and writes UTF-8 text.
                XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
                writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

                doc.WriteTo(writer);

                writer.Close();
            } catch (Exception e)
            {
                throw new EPDFDictionaryException(Cloak.GenericExtractor_ErrorSavingFile_4877, e);
            }
        }

        /// <summary>
        /// Same as the page-range overload, with pages taken from a range string.
        /// </summary>
        public void SaveXMLToFile(string ranges, string fileName)
        {
            _targetFileName = fileName;

            XmlDocument doc = GetXMLDocument(ranges);

            try
            {
                XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
                writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

                doc.WriteTo(writer);

                writer.Close();
            }
            catch (Exception e)
            {
                throw new EPDFDictionaryException(Cloak.GenericExtractor_ErrorSavingFile_3832, e);
            }
        }

        /// <summary>
        /// Same as the page-range overload, with an explicit index list.
        /// </summary>
        [ComVisible(false)]
        public void SaveXMLToFile(IList<int> pageIndices, string fileName)
        {
            _targetFileName = fileName;

            XmlDocument doc = GetXMLDocument(pageIndices);

            try
            {
                XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
                writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

                doc.WriteTo(writer);

                writer.Close();
            }
            catch (Exception e)
            {
                throw new EPDFDictionaryException(Cloak.GenericExtractor_ErrorSavingFile_1792, e);
            }
        }

        /// <summary>
        /// Whole document to a caller-supplied stream.
        /// </summary>
        [ComVisible(false)]
        public void SaveXMLToStream(Stream stream)
        {
            SaveXMLToStream(0, -1, stream);
        }

        [ComVisible(false)]
        public void SaveXMLToStream(int startPage, int endPage, Stream stream)
        {
            // No output file, so a relative ImageFolder resolves under the temp path and not next
            // to any output file.
            _targetFileName = null;

            XmlDocument doc = GetXMLDocument(startPage, endPage);

            try
            {
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

                doc.WriteTo(writer);

                // Flush is used instead of Close because XmlTextWriter.Close would also close the
                // underlying stream, which belongs to the caller.
                writer.Flush();
            }
            catch (Exception e)
            {
                throw new EPDFDictionaryException(Cloak.GenericExtractor_ErrorSavingFile_1707, e);
            }
        }

        /// <summary>
        /// Stream variant for a range string; the target file is cleared for the same reason.
        /// </summary>
        [ComVisible(false)]
        public void SaveXMLToStream(string ranges, Stream stream)
        {
            _targetFileName = null;

            XmlDocument doc = GetXMLDocument(ranges);

            try
            {
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

                doc.WriteTo(writer);

                writer.Flush();
            }
            catch (Exception e)
            {
                throw new EPDFDictionaryException(Cloak.GenericExtractor_ErrorSavingFile_1358, e);
            }
        }

        /// <summary>
        /// Stream variant for an explicit index list.
        /// </summary>
        [ComVisible(false)]
        public void SaveXMLToStream(IList<int> pageIndices, Stream stream)
        {
            _targetFileName = null;

            XmlDocument doc = GetXMLDocument(pageIndices);

            try
            {
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

                doc.WriteTo(writer);

                writer.Flush();
            }
            catch (Exception e)
            {
                throw new EPDFDictionaryException(Cloak.GenericExtractor_ErrorSavingFile_2308, e);
            }
        }

        /// <summary>
        /// One page to a file; the file name is stored first so image paths resolve next to it.
        /// </summary>
        public void SavePageXMLToFile(int pageIndex, string fileName)
        {
            _targetFileName = fileName;

            XmlDocument doc = GetXMLDocumentFromPage(pageIndex);

            try
            {
                XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
                writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

                doc.WriteTo(writer);

                writer.Close();
            } catch (Exception e)
            {
                throw new EPDFDictionaryException(Cloak.GenericExtractor_ErrorSavingFile_4035, e);
            }
        }

        /// <summary>
        /// One page to a stream; the writer is flushed and the caller's stream is left open.
        /// </summary>
        [ComVisible(false)]
        public void SavePageXMLToStream(int pageIndex, Stream stream)
        {
            _targetFileName = null;

            XmlDocument doc = GetXMLDocumentFromPage(pageIndex);

            try
            {
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.Formatting = IndentedXML ? Formatting.Indented : Formatting.None;

                doc.WriteTo(writer);

                writer.Flush();
            }
            catch (Exception e)
            {
                throw new EPDFDictionaryException(Cloak.GenericExtractor_ErrorSavingFile_4941, e);
            }
        }

        /// <summary>
        /// Per-page image settings. GetXMLDocument passes null when SaveImages is None, and
        /// ConvertPageToXML then writes no "image" elements. CssPage is the renderer for this page,
        /// and OutputFile is the save target or null.
        /// </summary>
        internal class ImageOptions
        {
            public string OutputFile;
            public HtmlPageRenderer CssPage;
            public bool EmbedImages;
            public OutputImageFormat ImageFormat;
            public string ImageFolder;
        }

        private bool _keepOriginalFontNames;
        private bool _allowStandalonePunctuation;
        private bool _saveVectors;
        private bool _detectUnderlineTextStyle;
        private bool _detectStrikeoutTextStyle;
        private bool _indentedXml = true;
        /// <summary>
        /// Gathered page text used for text analysis; it is replaced with a new builder at the
        /// start of each pass that needs analysis.
        /// </summary>
        private StringBuilder _plainTextForAnalysis;

        /// <summary>
        /// Prepares the extractor and page, then appends elements in a fixed order: rows of cells,
        /// then annotations, then images, then vectors. It returns the page element without
        /// attaching it. As a side effect, it overwrites the extractor's ExtractionColumns and
        /// AIModeDetectedTables with this page's results, so after a multi-page run they hold the
        /// last page's values. plainTextForAnalysis may be null, and then no text is gathered.
        /// </summary>
        internal static XmlElement ConvertPageToXML(BaseTextExtractor extractor, PdfTextPage textPage, ImageOptions imageOptions,
            XmlDocument xmlDocument, int pageIndex, bool keepOriginalFontNames, bool allowStandalonePunctuation, bool saveVectors, bool detectUnderline, bool detectStrikeout, 
            StringBuilder plainTextForAnalysis = null)
        {

            Random rnd = Core.RandomNumberGenerator.GenerateIVRandomSeed();
                    
            // Returns its input unchanged, so cell text and list values pass through it as they
            // are.
            Func<string, string> preprocessValue = (value) => value;

            // SetupExtractor must run before the extraction area is applied, because the area is
            // applied to the page that was just set up.
            extractor.SetupExtractor(textPage);

            // With no area set, a rectangle covering the page is applied. Its width is PageRight
            // minus PageGlobalLeft, and its height is the page bounding box top minus
            // PageOriginalTop.
            if (extractor.ExtractionAreaInternal == Rectangle.Empty)
            {
                RectangleF wholePageRect = new RectangleF(0, 0,
                    (float)(textPage.PageRight - textPage.PageGlobalLeft),
                    (float)(textPage.BoundingBox.Top - textPage.PageOriginalTop));
                extractor.ApplyExtractionArea(textPage, wholePageRect);
            }
            else
                extractor.ApplyExtractionArea(textPage, extractor.ExtractionAreaInternal);

            if (extractor.IsExtractionAreaDefined())
                textPage.IgnoreOverlos = true;

            XmlElement pageNode = xmlDocument.CreateElement("page");

            pageNode.SetAttribute("index", pageIndex.ToString(CultureInfo.InvariantCulture));
            pageNode.SetAttribute("width", textPage.PageWidth.ToString(CultureInfo.InvariantCulture));
            pageNode.SetAttribute("height", textPage.PageHeight.ToString(CultureInfo.InvariantCulture));

            // Custom columns replace the page's own column list before columns are calculated, so
            // the calculation starts from them.
            if (extractor.CustomExtractionColumns != null && extractor.CustomExtractionColumns.Length>0)
            {
                textPage.GColumns.Clear();
                textPage.GColumns.AddRange(extractor.CustomExtractionColumns);
            }

            // These flags must be set before CalculateRaggedColumns, which builds the cells that
            // the row loop reads.
            textPage.KeepOriginalFontNames = keepOriginalFontNames;
            textPage.AllowStandalonePunctuation = allowStandalonePunctuation;
            textPage.DetectUnderlineStyles = detectUnderline;
            textPage.DetectStrikeoutStyles = detectStrikeout;
            textPage.CalculateRaggedColumns(false);
            extractor.ExtractionColumns = textPage.OutputColumns.ToArray();
            extractor.AIModeDetectedTables = textPage.AIDetectedTablesOnPage;

            // bool.ToString writes "True" or "False". The "F" format gives two decimals in the
            // invariant culture, so 87.456 becomes "87.46".
            pageNode.SetAttribute("OCRWasPerformed", (textPage.OCRConfidence > 0).ToString());
            if (textPage.OCRConfidence > 0)
                pageNode.SetAttribute("OCROverallConfidence", textPage.OCRConfidence.ToString(
                    "F", CultureInfo.InvariantCulture));


            int rows = textPage.LinesCountForDocument;

            // With TrimSpaces, leading rows that have no non-empty cell are dropped until the
            // first row with content. After that, every row is kept. Rows empty, empty, "A", empty
            // give output rows "A" and empty.
            bool firstRowTrimmed = true;
            for (int i = 0; i < rows; i++)
            {
                XmlElement rowNode = xmlDocument.CreateElement("row");

                int columns = textPage.GetColumnsCountForLine(i);
                bool notEmpty = false;
                for (int j = 0; j < columns; j++)
                {
                    LineTextInfo textInfo = textPage.GetLineTextInfo(i, j);

                    // A null line text becomes "", so the trimming, normalising and length checks
                    // below always get a string.
                    string textValue = textPage.GetLineText(textInfo, false, false) ?? "";

                    if (extractor.TrimSpaces)
                        textValue = textValue.Trim();
                    
                    if (extractor.NormalizeText)
                        textValue = Core.TextRecognition.MainConversionProcedure.ConvertTLIG(textValue);

                    // Text is gathered before the skip checks, so empty cells still add a
                    // separating space to the analysis text.
                    if (plainTextForAnalysis != null)
                    {
                        plainTextForAnalysis.Append(textValue).Append(' ');
                    }

                    textValue = preprocessValue(textValue);
                    

                    // Unless PreserveFormattingOnTextExtraction is on, cells with no text info are
                    // skipped. Empty cells are skipped too, except for widgets, which are always
                    // kept so that empty form fields still appear.
                    if (textInfo == null && !extractor.PreserveFormattingOnTextExtraction)
                        continue;

                    if (!(textInfo != null && textInfo.WidgetInfo.IsWidget) &&
                        !extractor.PreserveFormattingOnTextExtraction && textValue.Length == 0)
                        continue;

                    XmlElement columnNode = xmlDocument.CreateElement("column");
                    XmlElement textNode = null;

                    // Form widgets become "control" elements and all other cells become "text"
                    // elements; both sit inside a "column" element.
                    if (textInfo != null && textInfo.WidgetInfo.IsWidget)
                        textNode = xmlDocument.CreateElement("control");
                    else
                        textNode = xmlDocument.CreateElement("text");

                    textNode.InnerText = textValue;

                    // Attributes are added only for non-empty text or widgets. An empty non-widget
                    // cell kept because formatting is preserved gets a bare element. Any non-empty
                    // cell marks the row as having content.
                    if (!string.IsNullOrEmpty(textValue) || (textInfo != null && textInfo.WidgetInfo.IsWidget))
                    {
                        notEmpty = true;

                        // Each widget type writes a "type" attribute and the widget id. Check
                        // boxes and radio buttons also write the selection state, and list types
                        // write their options.
                        if (textInfo.WidgetInfo.Type == WidgetType.Text)
                        {
                            XmlAttribute encAttr = xmlDocument.CreateAttribute("type");
                            encAttr.Value = "editbox";
                            textNode.Attributes.Append(encAttr);

                            XmlAttribute idAttr = xmlDocument.CreateAttribute("id");
                            idAttr.Value = textInfo.WidgetInfo.Id;
                            textNode.Attributes.Append(idAttr);
                        }
                        else if (textInfo.WidgetInfo.Type == WidgetType.CheckBox)
                        {
                            XmlAttribute typeAttr = xmlDocument.CreateAttribute("type");
                            typeAttr.Value = "checkbox";
                            textNode.Attributes.Append(typeAttr);

                            XmlAttribute idAttr = xmlDocument.CreateAttribute("id");
                            idAttr.Value = textInfo.WidgetInfo.Id;
                            textNode.Attributes.Append(idAttr);

                            XmlAttribute stateAttr = xmlDocument.CreateAttribute("state");
                            stateAttr.Value = textInfo.WidgetInfo.Selected.ToString();
                            textNode.Attributes.Append(stateAttr);
                        }
                        else if (textInfo.WidgetInfo.Type == WidgetType.Radiobutton)
                        {
                            // For radio buttons, the cell text is replaced by the widget's Value.
                            textNode.InnerText = textInfo.WidgetInfo.Value;

                            XmlAttribute typeAttr = xmlDocument.CreateAttribute("type");
                            typeAttr.Value = "radiobutton";
                            textNode.Attributes.Append(typeAttr);

                            XmlAttribute idAttr = xmlDocument.CreateAttribute("id");
                            idAttr.Value = textInfo.WidgetInfo.Id;
                            textNode.Attributes.Append(idAttr);

                            XmlAttribute stateAttr = xmlDocument.CreateAttribute("state");
                            stateAttr.Value = textInfo.WidgetInfo.Selected.ToString();
                            textNode.Attributes.Append(stateAttr);
                        }
                        else if (textInfo.WidgetInfo.Type == WidgetType.Combobox)
                        {
                            XmlAttribute typeAttr = xmlDocument.CreateAttribute("type");
                            typeAttr.Value = "combobox";
                            textNode.Attributes.Append(typeAttr);

                            XmlAttribute idAttr = xmlDocument.CreateAttribute("id");
                            idAttr.Value = textInfo.WidgetInfo.Id;
                            textNode.Attributes.Append(idAttr);

                            XmlElement valuesNode = xmlDocument.CreateElement("values");

                            // i1 tracks the position of each option so IsValueSelected can mark
                            // it. value[0] is the option value and value[1], when present and not
                            // null, is its label.
                            int i1 = 0;
                            if (textInfo.WidgetInfo.Values != null)
                                foreach (var value in textInfo.WidgetInfo.Values)
                                {
                                    XmlElement valueEl = xmlDocument.CreateElement("value");
                                    valueEl.InnerText = preprocessValue(value[0]);

                                    if (value.Length > 1 && value[1] != null)
                                    {
                                        XmlAttribute att =
                                            xmlDocument.CreateAttribute("label");
                                        att.Value = preprocessValue(value[1]);
                                        valueEl.Attributes.Append(att);
                                    }

                                    if (textInfo.WidgetInfo.IsValueSelected(i1))
                                    {
                                        XmlAttribute att =
                                            xmlDocument.CreateAttribute("selected");
                                        att.Value = "true";

                                        valueEl.Attributes.Append(att);
                                    }

                                    valuesNode.AppendChild(valueEl);
                                    i1++;
                                }

                            textNode.AppendChild(valuesNode);
                        }
                        else if (textInfo.WidgetInfo.Type == WidgetType.Listbox)
                        {
                            XmlAttribute typeAttr = xmlDocument.CreateAttribute("type");
                            typeAttr.Value = "listbox";
                            textNode.Attributes.Append(typeAttr);

                            XmlAttribute idAttr = xmlDocument.CreateAttribute("id");
                            idAttr.Value = textInfo.WidgetInfo.Id;
                            textNode.Attributes.Append(idAttr);

                            XmlElement valuesNode = xmlDocument.CreateElement("values");

                            // Same layout as the combo box branch: each option becomes a "value"
                            // element with an optional "label" and "selected" attribute.
                            int i1 = 0;
                            if (textInfo.WidgetInfo.Values != null)
                                foreach (var value in textInfo.WidgetInfo.Values)
                                {
                                    XmlElement valueEl = xmlDocument.CreateElement("value");
                                    valueEl.InnerText = preprocessValue(value[0]);

                                    if (value.Length > 1 && value[1] != null)
                                    {
                                        XmlAttribute att =
                                            xmlDocument.CreateAttribute("label");
                                        att.Value = preprocessValue(value[1]);
                                        valueEl.Attributes.Append(att);
                                    }

                                    if (textInfo.WidgetInfo.IsValueSelected(i1))
                                    {
                                        XmlAttribute att =
                                            xmlDocument.CreateAttribute("selected");
                                        att.Value = "true";

                                        valueEl.Attributes.Append(att);
                                    }

                                    valuesNode.AppendChild(valueEl);
                                    i1++;
                                }

                            textNode.AppendChild(valuesNode);
                        }
                        else if (textInfo.WidgetInfo.Type == WidgetType.Button)
                        {
                            XmlAttribute typeAttr = xmlDocument.CreateAttribute("type");
                            typeAttr.Value = "button";
                            textNode.Attributes.Append(typeAttr);

                            XmlAttribute idAttr = xmlDocument.CreateAttribute("id");
                            idAttr.Value = textInfo.WidgetInfo.Id;
                            textNode.Attributes.Append(idAttr);
                        }

                        // Font, colours and style are read for the cell before its position, and
                        // are written only under the conditions below.
                        string fontName = textPage.GetLineTextFont(textInfo);
                        int fontSize = textPage.GetLineTextFontSize(textInfo);
                        Color fontColor = textPage.GetLineTextForeColor(textInfo);
                        Color fontBackColor = textPage.GetLineTextBackColor(textInfo);
                        FontStyle fontStyle = textPage.GetLineTextFontStyle(textInfo);
                        
                        RectangleD rect = textInfo.BoundingBox;

                        double left = rect.Left;
                        double top = rect.Top;

                        // Moves the cell box from page coordinates to output coordinates. With no
                        // extraction area, the x value is shifted by the bounding box left minus
                        // PageGlobalLeft. For example, rect.Left 50 with a box left of 10 and a
                        // global left of 0 gives 60. With an extraction area, the area's X is
                        // added as well, and y is adjusted only when PageGlobalTop is not
                        // negative.
                        if (extractor.ExtractionAreaInternal != RectangleF.Empty)
                        {
                            left += extractor.ExtractionAreaInternal.X + textPage.BoundingBox.Left - textPage.PageGlobalLeft;

                            if (textPage.PageGlobalTop >=0)
                                top += extractor.ExtractionAreaInternal.Y - textPage.PageGlobalTop + textPage.BoundingBox.Top - textPage.PageHeight;
                        }
                        else
                        {
                            left += textPage.BoundingBox.Left - textPage.PageGlobalLeft;

                            // A negative PageGlobalTop adds the page height when shifting y;
                            // otherwise only the global and original tops are used.
                            if (textPage.PageGlobalTop < 0)
                                top += textPage.PageHeight + textPage.PageGlobalTop - textPage.PageOriginalTop;
                            else
                                top += textPage.PageGlobalTop - textPage.PageOriginalTop;
                        }

                        double width = rect.Width;
                        double height = rect.Height;

                        // Font attributes need a known font name. The size is an integer shown
                        // with one decimal, so 12 becomes "12.0". The "g" format writes combined
                        // styles as a comma-separated list such as "Bold, Italic".
                        if (fontName != null)
                        {
                            XmlAttribute fontNameAttr = xmlDocument.CreateAttribute("fontName");
                            fontNameAttr.Value = fontName;
                            textNode.Attributes.Append(fontNameAttr);

                            XmlAttribute fontSizeAttr = xmlDocument.CreateAttribute("fontSize");
                            fontSizeAttr.Value = fontSize.ToString("F1", CultureInfo.InvariantCulture);
                            textNode.Attributes.Append(fontSizeAttr);

                            if (fontStyle != FontStyle.Regular)
                            {
                                XmlAttribute fontStyleAttr = xmlDocument.CreateAttribute("fontStyle");
                                fontStyleAttr.Value = fontStyle.ToString("g");
                                textNode.Attributes.Append(fontStyleAttr);
                            }
                        }

                        // Opaque black is omitted. Other opaque colours become hex, so (255,0,0)
                        // gives "#FF0000". Any colour with alpha other than 255 becomes rgba, with
                        // alpha scaled to 0..1 and shown with one decimal: alpha 128 gives
                        // "rgba(255,0,0,0.5)".
                        if (fontColor.R != 0 || fontColor.G != 0 || fontColor.B != 0 || fontColor.A != 255)
                        {
                            XmlAttribute fontColorAttr = xmlDocument.CreateAttribute("color");

                            if (fontColor.A != 255)
                            {
                                fontColorAttr.Value = "rgba(" + fontColor.R + "," + fontColor.G + "," + fontColor.B + "," + ((float)fontColor.A / 255f).ToString("F1", CultureInfo.InvariantCulture) + ")";
                            }
                            else
                                fontColorAttr.Value = "#" + fontColor.R.ToString("X2") + fontColor.G.ToString("X2") + fontColor.B.ToString("X2");


                            textNode.Attributes.Append(fontColorAttr);
                        }

                        // The background colour is written only when the page's
                        // OverallLowergraphicalTextStatus flag is set and the colour is not black;
                        // its alpha is ignored.
                        if(textPage.OverallLowergraphicalTextStatus)
                        {
                            if (fontBackColor.R != 0 || fontBackColor.G != 0 || fontBackColor.B != 0)
                            {
                                XmlAttribute fontBackColorAttr = xmlDocument.CreateAttribute("backColor");
                                fontBackColorAttr.Value = string.Format("#{0:X2}{1:X2}{2:X2}", fontBackColor.R, fontBackColor.G, fontBackColor.B);
                                textNode.Attributes.Append(fontBackColorAttr);
                            }
                        }

                        // A per-cell confidence is written only when OCR is enabled and the value
                        // is above float.Epsilon, which in practice means positive.
                        if(extractor.OCRMode != OCRMode.Disabled)
                        {
                            float ocrConfidence = textPage.GetLineOCRConfidence(textInfo);
                            if(ocrConfidence > float.Epsilon)
                            {
                                XmlAttribute ocrConfidenceAttr = xmlDocument.CreateAttribute("OCRConfidence");
                                ocrConfidenceAttr.Value = ocrConfidence.ToString("F", CultureInfo.InvariantCulture);
                                textNode.Attributes.Append(ocrConfidenceAttr);
                            }
                        }

                        // Positions and sizes use two decimals in the invariant culture, so they
                        // can be read back in any locale.
                        XmlAttribute xAttr = xmlDocument.CreateAttribute("x");
                        xAttr.Value = left.ToString("F", CultureInfo.InvariantCulture);
                        textNode.Attributes.Append(xAttr);
                        XmlAttribute yAttr = xmlDocument.CreateAttribute("y");
                        yAttr.Value = top.ToString("F", CultureInfo.InvariantCulture);

                        textNode.Attributes.Append(yAttr);
                        XmlAttribute widthAttr = xmlDocument.CreateAttribute("width");
                        widthAttr.Value = width.ToString("F", CultureInfo.InvariantCulture);
                        textNode.Attributes.Append(widthAttr);
                        XmlAttribute heightAttr = xmlDocument.CreateAttribute("height");
                        heightAttr.Value = height.ToString("F", CultureInfo.InvariantCulture);
                        textNode.Attributes.Append(heightAttr);
                    }

                    columnNode.AppendChild(textNode);

                    rowNode.AppendChild(columnNode);
                }

                // trimRow stays true unless TrimSpaces is on and no row with content has been seen
                // yet on this page.
                bool trimRow = true;
                if (extractor.TrimSpaces)
                {
                    if (firstRowTrimmed)
                    {
                        if (notEmpty)
                        {
                            firstRowTrimmed = false;
                        }
                        else
                        {
                            trimRow = false;
                        }
                    }
                }

                if (trimRow)
                {
                    pageNode.AppendChild(rowNode);
                }
            }

            // Annotation bounds are written only when not empty, with the default float formatting
            // and not "F". The annotation content becomes the element text.
            if (extractor.ExtractAnnotations)
            {
                List<Annotation> annotations = textPage.GetPageAnnotations();

                foreach (Annotation annotation in annotations)
                {
                    XmlElement annotationNode = xmlDocument.CreateElement("annotation");

                    XmlAttribute typeAttr = xmlDocument.CreateAttribute("type");
                    typeAttr.Value = annotation.Type;
                    annotationNode.Attributes.Append(typeAttr);

                    XmlAttribute nameAttr = xmlDocument.CreateAttribute("name");
                    nameAttr.Value = annotation.Name;
                    annotationNode.Attributes.Append(nameAttr);

                    XmlAttribute titleAttr = xmlDocument.CreateAttribute("title");
                    titleAttr.Value = annotation.Title;
                    annotationNode.Attributes.Append(titleAttr);

                    RectangleF rect = annotation.BoundsVirtual;

                    if (!rect.IsEmpty)
                    {
                        XmlAttribute xAttr = xmlDocument.CreateAttribute("x");
                        xAttr.Value = rect.X.ToString(CultureInfo.InvariantCulture);
                        XmlAttribute yAttr = xmlDocument.CreateAttribute("y");
                        yAttr.Value = rect.Y.ToString(CultureInfo.InvariantCulture);
                        XmlAttribute widthAttr = xmlDocument.CreateAttribute("width");
                        widthAttr.Value = rect.Width.ToString(CultureInfo.InvariantCulture);
                        XmlAttribute heightAttr = xmlDocument.CreateAttribute("height");
                        heightAttr.Value = rect.Height.ToString(CultureInfo.InvariantCulture);

                        annotationNode.Attributes.Append(xAttr);
                        annotationNode.Attributes.Append(yAttr);
                        annotationNode.Attributes.Append(widthAttr);
                        annotationNode.Attributes.Append(heightAttr);
                    }

                    annotationNode.InnerText = annotation.Content;

                    pageNode.AppendChild(annotationNode);
                }
            }

            // The page renderer is either cropped to the extraction area or clipped to the page,
            // before its images are counted. This affects which images are listed and their
            // rectangles.
            if (imageOptions != null)
            {
                if (!extractor.ExtractionAreaInternal.IsEmpty)
                    imageOptions.CssPage.CreateCroppedPage(
                        extractor.ExtractionAreaInternal.Left, 
                        extractor.ExtractionAreaInternal.Top, 
                        extractor.ExtractionAreaInternal.Width,
                        extractor.ExtractionAreaInternal.Height);
                else
                    imageOptions.CssPage.CreateClippedPage();

                int imagesCount = imageOptions.CssPage.GetImagesCountInPage();
                    
                for (int i = 0; i < imagesCount; i++)
                {
                    Bitmap image = imageOptions.CssPage.GetImageInPage(i, false);
                    RectangleF rect = imageOptions.CssPage.GetImageOnPageRect(i, false);

                    XmlElement imageNode = xmlDocument.CreateElement("image");

                    XmlAttribute typeAttr = xmlDocument.CreateAttribute("type");
                    XmlAttribute formatAttr = xmlDocument.CreateAttribute("format");
                    XmlAttribute dataAttr = xmlDocument.CreateAttribute("data");

                    // Embedded images are encoded in the chosen format into memory, and the bytes
                    // are written as base64 in "data"; "format" holds the lower-cased extension.
                    if (imageOptions.EmbedImages)
                    {
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            image.Save(memStream,
                                ConvertImageFormat(imageOptions.ImageFormat));
                            memStream.Flush();

                            typeAttr.Value = "base64encoded";

                            formatAttr.Value = GetFileExtension(imageOptions.ImageFormat).ToLower();

                            dataAttr.Value = Convert.ToBase64String(memStream.ToArray());
                        }
                    }
                    else
                    {
                        // File names combine the page index and the image's position on the page,
                        // so the second image on page 2 is "img-2-1" plus the extension. A name
                        // repeats only when the same page is saved again to the same folder.
                        string imageName =
                            $"img-{pageIndex}-{i}.{GetFileExtension(imageOptions.ImageFormat)}";

                        string imageFolder;
                        string targetFileName;
                        string internalTargetFileName;
                        
                        // A relative folder goes under the output file's directory, or the temp
                        // path when writing to a string or stream, and "data" keeps the relative
                        // path. For example, output "C:\out\doc.xml" with folder "images" writes
                        // to "C:\out\images", and "data" holds "images\img-0-0" plus the
                        // extension. An absolute file URI stores the full path in "data".
                        if (!string.IsNullOrEmpty(imageOptions.ImageFolder))
                        {
                            Uri target;
                            if (Uri.TryCreate(imageOptions.ImageFolder, UriKind.RelativeOrAbsolute, out target))
                            {
                                if (!target.IsAbsoluteUri)
                                {
                                    imageFolder = Path.Combine(
                                        !string.IsNullOrEmpty(imageOptions.OutputFile)
                                            ? Path.GetDirectoryName(Path.GetFullPath(imageOptions.OutputFile))
                                            : Path.GetTempPath(), imageOptions.ImageFolder);
                                    targetFileName = Path.Combine(imageFolder, imageName);
                                    internalTargetFileName = Path.Combine(imageOptions.ImageFolder, imageName);
                                }
                                else if (target.IsFile)
                                {
                                    imageFolder = imageOptions.ImageFolder;
                                    targetFileName = Path.Combine(imageOptions.ImageFolder, imageName);
                                    internalTargetFileName = targetFileName;
                                }
                                else
                                    throw new EPDFDictionaryException("Invalid ImageFolder specified.");
                            }
                            else
                                throw new EPDFDictionaryException("Invalid ImageFolder specified.");

                        }
                        else
                        {
                            // With no folder set, files go to the process's current directory, and
                            // "data" holds only the bare file name.
                            imageFolder = Directory.GetCurrentDirectory();

                            targetFileName = Path.Combine(imageFolder, imageName);
                            internalTargetFileName = imageName;
                        }

                        // A missing folder is created; any failure is rethrown as
                        // EPDFDictionaryException with the original as the inner exception.
                        if (!Directory.Exists(imageFolder))
                        {
                            try
                            {
                                Directory.CreateDirectory(imageFolder);
                            }
                            catch (Exception e)
                            {
                                throw new EPDFDictionaryException("Could not create folder for images.", e);
                            }
                        }


                        image.Save(targetFileName,
                            ConvertImageFormat(imageOptions.ImageFormat));

                        // The "file" type tells readers that "data" holds a path and not encoded
                        // bytes.
                        typeAttr.Value = "file";
                        formatAttr.Value = GetFileExtension(imageOptions.ImageFormat).ToLower();
                        dataAttr.Value = internalTargetFileName;

                    }
                    
                    // The image rectangle comes from the cropped or clipped renderer and uses two
                    // decimals in the invariant culture.
                    XmlAttribute imageXAttr = xmlDocument.CreateAttribute("x");
                    imageXAttr.Value = rect.X.ToString("F", CultureInfo.InvariantCulture);
                    XmlAttribute imageYAttr = xmlDocument.CreateAttribute("y");
                    imageYAttr.Value = rect.Y.ToString("F", CultureInfo.InvariantCulture);
                    XmlAttribute imageWidthAttr = xmlDocument.CreateAttribute("width");
                    imageWidthAttr.Value = rect.Width.ToString("F", CultureInfo.InvariantCulture);
                    XmlAttribute imageHeightAttr = xmlDocument.CreateAttribute("height");
                    imageHeightAttr.Value = rect.Height.ToString("F", CultureInfo.InvariantCulture);

                    imageNode.Attributes.Append(imageXAttr);
                    imageNode.Attributes.Append(imageYAttr);
                    imageNode.Attributes.Append(imageWidthAttr);
                    imageNode.Attributes.Append(imageHeightAttr);
                    imageNode.Attributes.Append(typeAttr);
                    imageNode.Attributes.Append(formatAttr);
                    imageNode.Attributes.Append(dataAttr);

                    pageNode.AppendChild(imageNode);
                }
            }


            // Each vector's bounding rectangle is written with the same "F" formatting as cells.
            if (saveVectors)
            {
                IEnumerable<RectangleD> vectors = textPage.GetVectorsOnPage();

                foreach (RectangleD rect in vectors)
                {
                    XmlElement vectorNode = xmlDocument.CreateElement("vector");

                    XmlAttribute xAttr = xmlDocument.CreateAttribute("x");
                    xAttr.Value = rect.Left.ToString("F", CultureInfo.InvariantCulture);
                    XmlAttribute yAttr = xmlDocument.CreateAttribute("y");
                    yAttr.Value = rect.Top.ToString("F", CultureInfo.InvariantCulture);
                    XmlAttribute widthAttr = xmlDocument.CreateAttribute("width");
                    widthAttr.Value = rect.Width.ToString("F", CultureInfo.InvariantCulture);
                    XmlAttribute heightAttr = xmlDocument.CreateAttribute("height");
                    heightAttr.Value = rect.Height.ToString("F", CultureInfo.InvariantCulture);

                    vectorNode.Attributes.Append(xAttr);
                    vectorNode.Attributes.Append(yAttr);
                    vectorNode.Attributes.Append(widthAttr);
                    vectorNode.Attributes.Append(heightAttr);

                    pageNode.AppendChild(vectorNode);
                }
            }

            return pageNode;
        }

        /// <summary>
        /// Values outside the four handled cases fall back to PNG, matching the default in
        /// GetFileExtension.
        /// </summary>
        internal static ImageFormat ConvertImageFormat(OutputImageFormat outputImageFormat)
        {
            switch (outputImageFormat)
            {
                case OutputImageFormat.PNG:
                    return global::System.Drawing.Imaging.ImageFormat.Png;
                case OutputImageFormat.JPEG:
                    return global::System.Drawing.Imaging.ImageFormat.Jpeg;
                case OutputImageFormat.GIF:
                    return global::System.Drawing.Imaging.ImageFormat.Gif;
                case OutputImageFormat.BMP:
                    return global::System.Drawing.Imaging.ImageFormat.Bmp;
                default:
                    return global::System.Drawing.Imaging.ImageFormat.Png;
            }
        }

        /// <summary>
        /// Callers use the result as-is in file names and lower-case it for the "format" attribute.
        /// </summary>
        internal static string GetFileExtension(OutputImageFormat outputImageFormat)
        {
            switch (outputImageFormat)
            {
                case OutputImageFormat.PNG:
                    return Cloak.XMLExtractor_GetFileExtension_5137;
                case OutputImageFormat.JPEG:
                    return Cloak.XMLExtractor_GetFileExtension_4970;
                case OutputImageFormat.GIF:
                    return Cloak.XMLExtractor_GetFileExtension_4946;
                case OutputImageFormat.BMP:
                    return Cloak.XMLExtractor_GetFileExtension_4965;
                default:
                    return Cloak.XMLExtractor_GetFileExtension_5137;
            }
        }

        /// <summary>
        /// Adds to the base profile only the settings that differ from their defaults, so a saved
        /// profile lists just the changes; all keys come from constants. The image folder is
        /// compared against a fixed constant, and each boolean is written only when true.
        /// </summary>
        internal override Json SerializeForProfile()
        {
            Json json = base.SerializeForProfile();

            if (SaveImages != ImageHandling.None)
            {
                json.Add(Cloak.BaseTextExtractor_SerializeForProfile_5978, SaveImages.ToString());
            }

            if (ImageFolder != Cloak.GenericExtractor_ConvertMetadataToJSON_6075)
            {
                json.Add(Cloak.GenericExtractor_ConvertMetadataToJSON_5634, ImageFolder);
            }

            if (ImageFormat != OutputImageFormat.PNG)
            {
                json.Add(Cloak.GenericExtractor_ConvertMetadataToJSON_5690, ImageFormat.ToString());
            }

            if (KeepOriginalFontNames)
            {
                json.Add(Cloak.GenericExtractor_ConvertMetadataToJSON_6060, KeepOriginalFontNames);
            }
            if (AllowStandalonePunctuation)
            {
                json.Add(Cloak.GenericExtractor_ConvertMetadataToJSON_5349, AllowStandalonePunctuation);
            }
            if (SaveVectors)
            {
                json.Add(Cloak.GenericExtractor_ConvertMetadataToJSON_6418, SaveVectors);
            }
            if (DetectUnderlineTextStyle)
            {
                json.Add(Cloak.GenericExtractor_ConvertMetadataToJSON_5079, DetectUnderlineTextStyle);
            }
            if (DetectStrikeoutTextStyle)
            {
                json.Add(Cloak.GenericExtractor_ConvertMetadataToJSON_5821, DetectStrikeoutTextStyle);
            }

            return json;
        }
    }
}
