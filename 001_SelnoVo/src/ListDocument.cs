/*
 * Converts pages of a loaded PDF document into JSON text and returns or writes it as a string, a
 * file, a stream or a byte array. Every extraction entry point narrows its page selection to a
 * list of page indices and passes it to GetJSONString(IList<int>). That method builds either an
 * XmlDocument through XmlExtractor for the Legacy structure, or a JsonObject tree through
 * BuildPageJson and AddFieldInfo, and then serializes it. The outputPath field is shared state:
 * file-saving overloads set it first so that image files can be placed relative to the output
 * file, while stream overloads clear it. Cancellation raised from the progress callback unwinds as
 * CancelException and reaches callers as OperationCancelledException.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;
using Bytescout.PDFExtractor;

/// <summary>
/// Extractor that saves the structure and resources of input PDF documents to JSON data format.
/// </summary>
/// <filterpriority>1</filterpriority>
internal class ListDocument : TableExtractorBase, IExtractor
{
    /// <summary>
    /// Path of the output file for the current save, or null. File overloads of SaveJSON set it
    /// before extraction, and stream overloads, ClearCaches and AbortExtraction clear it. It
    /// decides where a relative ImageFolder is resolved when images are written as files. A direct
    /// GetJSONString call keeps whatever value an earlier call left.
    /// </summary>
    private string outputPath;
    /// <summary>
    /// Text of all processed cells, separated by spaces, collected for AnalyzeTextQuality. An
    /// extraction creates it only when NormalizeFlag is set, or in the Legacy path when font repair
    /// is requested. BuildPageJson appends through ?. so it tolerates a null buffer.
    /// </summary>
    private StringBuilder textBuffer;
    private ImageHandling saveImages;
    /// <summary>
    /// The default comes from StringDecoder.Lookup. GetProfileSettings records the folder only when
    /// it differs from a value obtained the same way.
    /// </summary>
    private string imageFolder = StringDecoder.Lookup("", 63345);
    private OutputImageFormat imageFormat;
    private bool keepOriginalFontNames;
    private bool allowStandalonePunctuation;
    private bool saveVectors;
    private bool detectUnderlineTextStyle;
    private bool detectStrikeoutTextStyle;
    /// <summary>
    /// When true, GetJSONString serializes through JsonSerializer and PrefixStrippingJsonWriter.
    /// When false it uses ConfigDeserializer.tuy, which does not pass through the prefix-stripping
    /// writer.
    /// </summary>
    private bool useStreamSerializer = true;
    private bool indentedJSON = true;
    private OutputStructure outputStructure;
    /// <summary>
    /// A non-empty value makes ExtractJsonDocument return jsonDocument.xtn(expression) instead of
    /// the whole tree. The Legacy structure path never reads it.
    /// </summary>
    private string outputTransformation;

    /// <summary>
    /// Reports this extractor's output format to the base class as JSON.
    /// </summary>
    internal override OutputFormat2 Layout => OutputFormat2.JSON;

    /// <summary>
    /// Sets the method for saving document images to the generated JSON.
    /// </summary>
    /// <value>Default is <see cref="ImageHandling.None"/></value>
    [DefaultValue(ImageHandling.None), Description("Sets the method for saving document images to the generated JSON."), Category("JSON Format")]
    public ImageHandling SaveImages
    {
        get => saveImages;
        set => saveImages = value;
    }

    /// <summary>
    /// Sets the folder to put extracted images when 'SaveImages' is set to 'OuterFile'.
    /// </summary>
    /// <value>Default is "<b>images</b>"</value>
    [DefaultValue("images"), Description("Sets the folder to put extracted images when 'SaveImages' is set to 'OuterFile'."), Category("JSON Format")]
    public string ImageFolder
    {
        get => imageFolder; set => imageFolder = value;
    }

    /// <summary>
    /// Sets the image format for extracted images. <br/>
    /// </summary>
    /// <value>Default is <b><see cref="OutputImageFormat.PNG"/></b></value>
    [DefaultValue(OutputImageFormat.PNG), Description("Sets the image format for extracted images. "), Category("JSON Format")]
    public OutputImageFormat ImageFormat
    {
        get => imageFormat;
        set => imageFormat = value;
    }

    /// <summary>
    /// By default JSONExtractor replaces names of embedded fonts with standard (or 'descendant') fonts similar by metrics and typeface. This is because embedded fonts differ from fonts installed into your system or absent there at all. Set this property to 'true' if you want to keep the original font names.
    /// </summary>
    /// <value>Default is <b>false</b></value>
    [DefaultValue(false), Description("By default JSONExtractor replaces names of embedded fonts with standard (or 'descendant') fonts similar by metrics and typeface. This is because embedded fonts differ from fonts installed into your system or absent there at all. Set this property to 'true' if you want to keep the original font names."), Category("JSON Format")]
    public bool KeepOriginalFontNames
    {
        get => keepOriginalFontNames;
        set => keepOriginalFontNames = value;
    }

    /// <summary>
    /// Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object.
    /// </summary>
    /// <value>Default is <b>false</b></value>
    [DefaultValue(false), Description("Sets whether to allow standalone punctuation characters. If 'false', they will be merged with nearest text object."), Category("Text Extraction")]
    public bool AllowStandalonePunctuation
    {
        get => allowStandalonePunctuation;
        set => allowStandalonePunctuation = value;
    }

    /// <summary>
    /// Sets whether to save vector objects to the generated JSON. 
    /// </summary>
    /// <value>Default is <b>false</b></value>
    [DefaultValue(false), Description("Sets whether to save vector objects to the generated JSON. "), Category("JSON Format")]
    public bool SaveVectors
    {
        get => saveVectors;
        set => saveVectors = value;
    }

    /// <summary>
    /// Sets whether to detect the 'underline' text style.
    /// </summary>
    /// <value>Default is <b>false</b></value>
    [DefaultValue(false), Description("Sets whether to detect the 'underline' text style."), Category("Text Extraction")]
    public bool DetectUnderlineTextStyle
    {
        get => detectUnderlineTextStyle;
        set => detectUnderlineTextStyle = value;
    }

    /// <summary>
    /// Sets whether to detect the 'strikeout' text style.
    /// </summary>
    /// <value>Default is <b>false</b></value>
    [DefaultValue(false), Description("Sets whether to detect the 'strikeout' text style."), Category("Text Extraction")]
    public bool DetectStrikeoutTextStyle
    {
        get => detectStrikeoutTextStyle;
        set => detectStrikeoutTextStyle = value;
    }

    /// <summary>
    /// Hidden from property browsers. GetProfileSettings stores it only when it is switched off,
    /// since true is the default.
    /// </summary>
    [Browsable(false)]
    public bool UseStreamSerializer
    {
        get => useStreamSerializer;
        set => useStreamSerializer = value;
    }

    /// <summary>
    /// Sets whether to generate indented JSON.
    /// </summary>
    /// <value>Default is <b>true</b></value>
    [DefaultValue(true), Description("Sets whether to generate indented JSON."), Category("JSON Format")]
    public bool IndentedJSON
    {
        get => indentedJSON;
        set => indentedJSON = value;
    }

    /// <summary>
    /// Sets the structure of output JSON data.
    /// </summary>
    /// <value>Default is <b><see cref="OutputStructure.Legacy"/></b></value>
    [DefaultValue(OutputStructure.Legacy), Description("Sets the structure of output JSON data."), Category("JSON Format")]
    public OutputStructure OutputStructure
    {
        get => outputStructure;
        set => outputStructure = value;
    }

    /// <summary>
    /// Sets JSONPath ('XPath for JSON') expression that you can use to transform the output JSON.
    /// </summary>
    [Description("Sets JSONPath ('XPath for JSON') expression that you can use to transform the output JSON."), Category("JSON Format")]
    public string OutputTransformation
    {
        get => outputTransformation;
        set => outputTransformation = value;
    }

    /// <summary>
    /// Ctor.
    /// </summary>
    public ListDocument() : base()
    { }

    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="registrationName">Registration name.</param>
    /// <param name="registrationKey">Registration Key.</param>
    public ListDocument(string registrationName, string registrationKey) : base(registrationName, registrationKey)
    { }

    /// <override/>
    /// <exclude/>
    public override void ClearCaches()
    {
        // Clears outputPath before the base caches, so that a later GetJSONString call does not
        // place images next to a file from an earlier save.
        ResetOutputPath();
        base.ClearCaches();
    }

    private void ResetOutputPath()
    {
        outputPath = null;
    }

    /// <summary>
    /// Extracts input PDF document to <b>JSON</b> data.
    /// </summary>
    /// <returns>Extracted JSON data as a <b>String</b></returns>
    public string GetJSONString()
    {
        // Passing -1 as the last index selects every page, through the clamping in the range
        // overload.
        return this.GetJSONString(0, -1);
    }

    /// <summary>
    /// Extracts input PDF document to <b>JSON</b> data.
    /// </summary>
    /// <param name="firstPageIndex">Index of the first page to be extracted. Index of first page is 0. A negative value is treated as 0.</param>
    /// <param name="lastPageIndex">Index of the last page to be extracted. If -1 is specified, processing end page will be the last page of the document.</param>
    /// <returns>Extracted JSON data as a <b>String</b></returns>
    public string GetJSONString(int firstPageIndex, int lastPageIndex)
    {
        // Fails with an ExtractionException when arae is null, before TextObjects.Count is read
        // below.
        if (arae == null)
            throw new ExtractionException(StringDecoder.Lookup("", 60703));

        if (firstPageIndex < 0)
            firstPageIndex = 0;

        // Clamping example with 10 pages: (-3, -1) becomes (0, 9), (2, 50) becomes (2, 9), and (5,
        // 2) stays inverted and throws below. An empty document gives lastPageIndex -1, so every
        // request on it throws as an inverted range.
        if (lastPageIndex < 0 || lastPageIndex > this.TextObjects.Count - 1)
            lastPageIndex = this.TextObjects.Count - 1;

        if (firstPageIndex > lastPageIndex)
            throw new ExtractionException(StringDecoder.Lookup("", 62774));

        // Expands the inclusive range into explicit indices, so (2, 4) becomes [2, 3, 4].
        List<int> pagesToProcess = new List<int>();
        for (int pageIndex = firstPageIndex; pageIndex <= lastPageIndex; pageIndex++)
            pagesToProcess.Add(pageIndex);

        return this.GetJSONString(pagesToProcess);
    }

    /// <summary>
    /// Extracts specified <b>page</b> of input PDF document to <b>JSON</b> data.
    /// </summary>
    /// <param name="pageIndex">Page index (starting from 0) to process.</param>
    /// <returns>Extracted JSON data as a <b>String</b></returns>
    public string GetJSONString(int pageIndex)
    {
        // pageIndex is used as both ends of the range. An index past the end therefore throws from
        // the inverted-range check. A negative index becomes the range from 0 to the last page,
        // because both ends are clamped.
        return this.GetJSONString(pageIndex, pageIndex);
    }

    /// <summary>
    /// Allows to specify the pages to process using number sequence similar to LaTeX <b>enumerate</b> environment.
    /// </summary>
    /// <param name="pageNumberExpression">Page number expression. Example: "<b>1,3-</b>"</param>
    /// <returns>Extracted JSON data as a <b>String</b></returns>
    public string GetJSONString(string pageNumberExpression)
    {
        if (arae == null)
            throw new ExtractionException(StringDecoder.Lookup("", 58984));

        // ByteConverter.aqix receives the expression together with the page count and returns the
        // index list passed on. The arae check must come first because TextObjects.Count is read
        // here.
        return this.GetJSONString(ByteConverter.aqix(pageNumberExpression, TextObjects.Count));
    }

    /// <summary>
    /// Allows to specify list of pages to process. If you need process all pages from first till last - just do not use this method, as it will do redundant work.
    /// </summary>
    /// <param name="pagesToProcess">List of page indices (starting from 0) to process.</param>
    /// <returns>Extracted JSON data as a <b>String</b></returns>
    [ComVisible(false)]
    public string GetJSONString(IList<int> pagesToProcess)
    {
        object jsonObject;
        // Legacy output is built as an XmlDocument. Every other OutputStructure is built as a
        // JsonObject tree, which the OutputTransformation result may replace.
        if (OutputStructure == OutputStructure.Legacy)
            jsonObject = this.ExtractXmlDocument(pagesToProcess);
        else
            jsonObject = this.ExtractJsonDocument(pagesToProcess);

        // Indented output is the default; IndentedJSON false selects FieldFormat.None.
        FieldFormat format = IndentedJSON ? FieldFormat.Indented : FieldFormat.None;

        if (UseStreamSerializer)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // The serializer writes through PrefixStrippingJsonWriter into a StringWriter over the
            // StringBuilder. String values that begin with either of that writer's two prefixes
            // lose their first character in the output.
            var serializer = JsonSerializer.Create(new JsonSettings { brnh = format, brmx = new JsonConverterList() });
            serializer.uha(new ListDocument.PrefixStrippingJsonWriter(new StringWriter(stringBuilder)), jsonObject);
            return stringBuilder.ToString();
        }
        else
        {
            // Uses the same formatting choice, but the result does not pass through the
            // prefix-stripping writer.
            return ConfigDeserializer.tuy(jsonObject, format);
        }
    }

    /// <summary>
    /// Extracts input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified file.
    /// </summary>
    /// <param name="outputFileName">Output JSON file name.</param>
    public void SaveJSON(string outputFileName)
    {
        // Set before extraction because image files written during extraction resolve a relative
        // ImageFolder against this file's directory.
        outputPath = outputFileName;

        // Extraction runs outside the try block, so its ExtractionException or
        // OperationCancelledException reaches the caller unwrapped. Only failures while writing
        // the file are wrapped below.
        string json = this.GetJSONString();

        try
        {
            // Overwrites any existing file. Encoding.UTF8 makes StreamWriter write a byte order
            // mark at the start of the file.
            using (var stream = new StreamWriter(outputFileName, false, System.Text.Encoding.UTF8))
            {
                stream.Write(json);
            }
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 59308), error);
        }
    }

    /// <summary>
    /// Extracts specified pages of input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified file.
    /// </summary>
    /// <param name="firstPageIndex">Index of the first page to be extracted. Index of first page is 0. A negative value is treated as 0.</param>
    /// <param name="lastPageIndex">Index of the last page to be extracted. If -1 is specified, processing end page will be the last page of the document.</param>
    /// <param name="outputFileName">Output JSON file name.</param>
    public void SaveJSON(int firstPageIndex, int lastPageIndex, string outputFileName)
    {
        // Same order as SaveJSON(string): record the target file first so file images land beside
        // it, then extract the page range.
        outputPath = outputFileName;

        // Range clamping and the inverted-range exception come from GetJSONString(int, int) and
        // are not wrapped.
        string json = this.GetJSONString(firstPageIndex, lastPageIndex);

        try
        {
            using (var stream = new StreamWriter(outputFileName, false, System.Text.Encoding.UTF8))
            {
                stream.Write(json);
            }
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 59969), error);
        }
    }

    /// <summary>
    /// Extracts specified page of input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified file.
    /// </summary>
    /// <param name="pageIndex">Page index (starting from 0) to process.</param>
    /// <param name="outputFileName">Output JSON file name.</param>
    public void SaveJSON(int pageIndex, string outputFileName)
    {
        // Records the target file before the single-page extraction, for the same image placement
        // reason.
        outputPath = outputFileName;

        string json = this.GetJSONString(pageIndex);

        try
        {
            using (var stream = new StreamWriter(outputFileName, false, System.Text.Encoding.UTF8))
            {
                stream.Write(json);
            }
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 63062), error);
        }
    }

    /// <summary>
    /// Extracts specified pages of input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified file.
    /// </summary>
    /// <param name="pageNumberExpression">Page number expression. Example: "<b>1,3-</b>"</param>
    /// <param name="outputFileName">Output JSON file name.</param>
    public void SaveJSON(string pageNumberExpression, string outputFileName)
    {
        // The expression is parsed only after outputPath is set, so images from the selected pages
        // are resolved against this file.
        outputPath = outputFileName;

        string json = this.GetJSONString(pageNumberExpression);

        try
        {
            using (var stream = new StreamWriter(outputFileName, false, System.Text.Encoding.UTF8))
            {
                stream.Write(json);
            }
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 57723), error);
        }
    }

    /// <summary>
    /// Extracts specified pages of input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified file.
    /// </summary>
    /// <param name="pagesToProcess">List of page indices (starting from 0) to process.</param>
    /// <param name="outputFileName">Output JSON file name.</param>
    [ComVisible(false)]
    public void SaveJSON(IList<int> pagesToProcess, string outputFileName)
    {
        // The explicit page list is used as given, including its order and any repeated indices.
        outputPath = outputFileName;

        string json = this.GetJSONString(pagesToProcess);

        try
        {
            using (var stream = new StreamWriter(outputFileName, false, System.Text.Encoding.UTF8))
            {
                stream.Write(json);
            }
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 58545), error);
        }
    }

    /// <summary>
    /// Extracts input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified stream.
    /// </summary>
    /// <param name="outputJSONStream">Output JSON stream.</param>
    [ComVisible(false)]
    public void SaveJSON(Stream outputJSONStream)
    {
        // Stream output has no file location, so a relative ImageFolder resolves under the
        // temporary folder instead.
        outputPath = null;

        string json = this.GetJSONString();

        try
        {
            // The writer is flushed but not disposed, because disposing a StreamWriter also closes
            // the caller's stream. It uses StreamWriter's default UTF-8 encoding, which writes no
            // byte order mark.
            StreamWriter secondaryStream = new StreamWriter(outputJSONStream);
            secondaryStream.Write(json);
            secondaryStream.Flush();
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 61136), error);
        }
    }

    /// <summary>
    /// Extracts specified pages of input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified stream.
    /// </summary>
    /// <param name="firstPageIndex">Index of the first page to be extracted. Index of first page is 0. A negative value is treated as 0.</param>
    /// <param name="lastPageIndex">Index of the last page to be extracted. If -1 is specified, processing end page will be the last page of the document.</param>
    /// <param name="outputJSONStream">Output JSON stream.</param>
    [ComVisible(false)]
    public void SaveJSON(int firstPageIndex, int lastPageIndex, Stream outputJSONStream)
    {
        // Clears outputPath for the same reason as SaveJSON(Stream), then extracts the clamped
        // page range.
        outputPath = null;

        string json = this.GetJSONString(firstPageIndex, lastPageIndex);

        try
        {
            StreamWriter secondaryStream = new StreamWriter(outputJSONStream);
            secondaryStream.Write(json);
            secondaryStream.Flush();
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 60756), error);
        }
    }

    /// <summary>
    /// Extracts specified page of input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified stream.
    /// </summary>
    /// <param name="pageIndex">Page index (starting from 0) to process.</param>
    /// <param name="outputJSONStream">Output JSON stream.</param>
    [ComVisible(false)]
    public void SaveJSON(int pageIndex, Stream outputJSONStream)
    {
        // Clears outputPath before the single-page extraction; relative image folders therefore
        // resolve under the temporary folder.
        outputPath = null;

        string json = this.GetJSONString(pageIndex);

        try
        {
            StreamWriter secondaryStream = new StreamWriter(outputJSONStream);
            secondaryStream.Write(json);
            secondaryStream.Flush();
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 62397), error);
        }
    }

    /// <summary>
    /// Extracts specified pages of input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified stream.
    /// </summary>
    /// <param name="pageNumberExpression">Page number expression. Example: "<b>1,3-</b>"</param>
    /// <param name="outputJSONStream">Output JSON stream.</param>
    [ComVisible(false)]
    public void SaveJSON(string pageNumberExpression, Stream outputJSONStream)
    {
        // Stream target with a page expression; outputPath is cleared before the expression is
        // parsed and extracted.
        outputPath = null;

        string json = this.GetJSONString(pageNumberExpression);

        try
        {
            StreamWriter secondaryStream = new StreamWriter(outputJSONStream);
            secondaryStream.Write(json);
            secondaryStream.Flush();
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 60408), error);
        }
    }

    /// <summary>
    /// Extracts specified pages of input PDF document to <b>JSON</b> data and saves the <b>JSON</b> to the specified stream.
    /// </summary>
    /// <param name="pagesToProcess">List of page indices (starting from 0) to process.</param>
    /// <param name="outputJSONStream">Output JSON stream.</param>
    [ComVisible(false)]
    public void SaveJSON(IList<int> pagesToProcess, Stream outputJSONStream)
    {
        // Stream target with an explicit page list; image placement follows the same rule as the
        // other stream overloads.
        outputPath = null;

        string json = this.GetJSONString(pagesToProcess);

        try
        {
            StreamWriter secondaryStream = new StreamWriter(outputJSONStream);
            secondaryStream.Write(json);
            secondaryStream.Flush();
        }
        catch (Exception error)
        {
            throw new ExtractionException(StringDecoder.Lookup("", 59797), error);
        }
    }

    /// <summary>
    /// Extracts input PDF document to <b>JSON</b> data and returns it as a byte array.
    /// </summary>
    /// <returns>The JSON data as the byte array.</returns>
    public object GetJSONData()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            // Goes through the stream overload, so outputPath is cleared and file images land
            // under the temporary folder. ByteConverter.aqjb converts the buffered bytes into the
            // returned object.
            this.SaveJSON(stream);
            return ByteConverter.aqjb(stream.ToArray());
        }
    }

    /// <summary>
    /// Extracts specified pages of input PDF document to <b>JSON</b> data and returns it as a byte array.
    /// </summary>
    /// <param name="firstPageIndex">Index of the first page to be extracted. Index of first page is 0. A negative value is treated as 0.</param>
    /// <param name="lastPageIndex">Index of the last page to be extracted. If -1 is specified, processing end page will be the last page of the document.</param>
    /// <returns>The JSON data as the byte array.</returns>
    public object GetJSONData(int firstPageIndex, int lastPageIndex)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            this.SaveJSON(firstPageIndex, lastPageIndex, stream);
            return ByteConverter.aqjb(stream.ToArray());
        }
    }

    /// <summary>
    /// Extracts specified pages of input pdf document to <b>JSON</b> data and returns it as a byte array.
    /// </summary>
    /// <param name="pageNumberExpression">Page number expression. Example: "<b>1,3-</b>"</param>
    /// <returns>The JSON data as the byte array.</returns>
    public object GetJSONData(string pageNumberExpression)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            this.SaveJSON(pageNumberExpression, stream);
            return ByteConverter.aqjb(stream.ToArray());
        }
    }

    /// <summary>
    /// Builds the Legacy XML tree page by page through XmlExtractor.BuildPageElement. The loop runs
    /// at most twice. A second pass happens only when AutoRepairFonts was requested and
    /// PageScanInfo reports a PDF with butb set.
    /// </summary>
    private XmlDocument ExtractXmlDocument(IList<int> pagesToProcess)
    {
        // An extraction with busf.bvhj set and busf.bvhl not set is rejected before any page work.
        if (busf.bvhj && !busf.bvhl)
            throw new ExtractionException(StringDecoder.Lookup("", 57602));

        if (arae == null)
            throw new ExtractionException(StringDecoder.Lookup("", 63385));

        if (pagesToProcess == null)
            throw new ArgumentException(StringDecoder.Lookup("", 62591));

        // arcs() runs once, before the pass loop, and not again on a repair pass.
        arcs();
        // The original OCRMode is saved because a repair pass changes it. It is restored just
        // before the result is returned.
        bool repairFontMode = OCRMode == OCRMode.AutoRepairFonts;
        var previousOCRMode = OCRMode;

        while (true)
        {
            XmlDocument result = new XmlDocument();
            XmlElement documentElement = result.CreateElement(StringDecoder.Lookup("", 62393));

            result.AppendChild(documentElement);

            bool progressNotDone = false;
            float overallConfidence = 0;
            int amountOfConfidenceInfoByPage = 0;

            // A text buffer is needed when normalization is on or when a font repair pass may
            // follow. Each pass starts with a new buffer.
            if (NormalizeFlag || repairFontMode)
                textBuffer = new StringBuilder();

            // Renderers are created only when images are saved. They are indexed by absolute page
            // index, not by position in pagesToProcess.
            PageRenderer4[] imagebuilders = SaveImages == ImageHandling.None ? null : PageRenderer4.CreatePageRenderers(arae, ImageUtils.ImageType.png);

            try
            {
                for (int counter = 0; counter < pagesToProcess.Count; counter++)
                {
                    XmlExtractor.PageImageInfo processOptions = null;
                    PageRenderer4 bitmapBuilder = null;
                    if (SaveImages != ImageHandling.None)
                    {
                        bitmapBuilder = imagebuilders[pagesToProcess[counter]];

                        // PageImageInfo carries outputPath, the page renderer, whether images are
                        // embedded rather than written to files, the format and the folder. It
                        // stays null when images are off.
                        processOptions = new XmlExtractor.PageImageInfo()
                        {
                            athi = outputPath,
                            athj = bitmapBuilder,
                            athk = SaveImages == ImageHandling.Embed,
                            athl = ImageFormat,
                            athm = ImageFolder
                        };
                    }

                    PageData page = (PageData)TextObjects[pagesToProcess[counter]];

                    // Copied into per-iteration locals because a C# for-loop variable is shared
                    // across iterations. Capturing counter directly would make every callback see
                    // its final value.
                    int pageNumber = counter;
                    int pageCount = pagesToProcess.Count;
                    page.CancelRequested = (double pageProgress, ref bool cancel) =>
                    {
                        // Maps page-local progress onto the whole run. With 4 pages, the third
                        // page (pageNumber 2) at 50 percent reports 2 * 100 / 4 + 50 / 4 = 62.5.
                        double progress = pageNumber * 100f / pageCount + pageProgress / pageCount;
                        arcu(ProgressStage.Processed, progress, ref cancel);
                        // A handler that sets cancel makes AbortExtraction throw CancelException
                        // from inside page processing.
                        if (cancel)
                        {
                            AbortExtraction();
                        }
                    };

                    // User-defined column positions replace the page's cached ones before the page
                    // element is built.
                    if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
                    {
                        page.CachedLines.Clear();
                        page.CachedLines.AddRange(CustomExtractionColumns);
                    }

                    XmlElement pageElement = XmlExtractor.BuildPageElement(this, page, processOptions, result, pagesToProcess[counter], KeepOriginalFontNames, AllowStandalonePunctuation, SaveVectors, DetectUnderlineTextStyle, DetectStrikeoutTextStyle, textBuffer);

                    // Sums confidence over all pages but counts only pages with a positive value,
                    // so pages without OCR do not lower the average.
                    overallConfidence += page.qop;
                    amountOfConfidenceInfoByPage += page.qop > 0f ? 1 : 0;

                    // CustomColumnsValues and arep are overwritten for each page, so after the
                    // loop they hold the values of the last processed page.
                    CustomColumnsValues = page.ColumnStarts.ToArray();
                    arep = page.Regions;

                    documentElement.AppendChild(pageElement);

                    // Detaches the progress callback and disposes this page's renderer once the
                    // page is done, so later work on the page does not report into this run.
                    page.CancelRequested = null;
                    if (bitmapBuilder != null) bitmapBuilder.Dispose();
                }

                // Example: confidences 80, 0 and 90 give OcrIndex 2 and OcrScale (80 + 0 + 90) / 2
                // = 85. With no OCR on any page, OcrScale is 0 and the scale attribute below is
                // omitted.
                OcrIndex = amountOfConfidenceInfoByPage;
                OcrScale = amountOfConfidenceInfoByPage > 0 ? overallConfidence / amountOfConfidenceInfoByPage : 0;

                documentElement.SetAttribute(StringDecoder.Lookup("", 59868), pagesToProcess.Count.ToString());
                documentElement.SetAttribute(StringDecoder.Lookup("", 59984), OcrIndex.ToString());
                if (OcrScale > 0) documentElement.SetAttribute(StringDecoder.Lookup("", 60277), OcrScale.ToString(StringDecoder.Lookup("", 62830), CultureInfo.InvariantCulture));

                // A final 100 percent report gives the progress handler one more chance to cancel
                // after all pages are built.
                arcu(ProgressStage.Processed, 100, ref progressNotDone);
                if (progressNotDone == true)
                {
                    AbortExtraction();
                }

                // Runs once on the text of the whole selection, after all pages and before the
                // repair decision below.
                if (NormalizeFlag || repairFontMode)
                {
                    AnalyzeTextQuality(textBuffer.ToString());
                }
                // Repair pass: switches OCRMode and clears repairFontMode so that no third pass
                // can happen. It then resets TextObjects through arid, clears ardo and rebuilds
                // the whole XmlDocument from scratch.
                if (repairFontMode && PageScanInfo.busz == DocumentKind.PDF && PageScanInfo.butb)
                {
                    OCRMode = OCRMode.TextFromImagesAndVectorsAndRepairedFonts;
                    repairFontMode = false;
                    TextObjects.arid();
                    ardo = null;
                    continue;
                }
                // Restores the caller's OCRMode on the normal return path.
                OCRMode = previousOCRMode;
                return result;
            }
            catch (CancelException)
            {
                // The internal CancelException is turned into the public
                // OperationCancelledException.
                throw new OperationCancelledException();
            }
        }
    }

    /// <summary>
    /// Builds the non-Legacy JSON tree in a single pass with no font-repair retry. It calls
    /// BuildPageJson for each selected page, then wraps the page array in a document root.
    /// </summary>
    private object ExtractJsonDocument(IList<int> pagesToProcess)
    {
        if (busf.bvhj && !busf.bvhl)
            throw new ExtractionException(StringDecoder.Lookup("", 62517));

        if (arae == null)
            throw new ExtractionException(StringDecoder.Lookup("", 58659));

        if (pagesToProcess == null)
            throw new ArgumentException(StringDecoder.Lookup("", 60922));

        arcs();
        JsonObject jsonDocument = new JsonObject();
        List<JsonObject> pages = new List<JsonObject>();

        bool progressNotDone = false;
        float overallConfidence = 0;
        int amountOfConfidenceInfoByPage = 0;

        // Unlike the Legacy path, only NormalizeFlag creates the text buffer here.
        if (NormalizeFlag)
            textBuffer = new StringBuilder();

        PageRenderer4[] imagebuilders = SaveImages == ImageHandling.None ? null : PageRenderer4.CreatePageRenderers(arae, ImageUtils.ImageType.png);

        try
        {
            for (int counter = 0; counter < pagesToProcess.Count; counter++)
            {
                // Looked up by absolute page index. It is null when images are off, and
                // BuildPageJson reads it only when SaveImages is not None.
                PageRenderer4 bitmapBuilder = SaveImages == ImageHandling.None ? null : imagebuilders[pagesToProcess[counter]];

                PageData page = (PageData)TextObjects[pagesToProcess[counter]];

                int pageNumber = counter;
                int pageCount = pagesToProcess.Count;
                page.CancelRequested = (double pageProgress, ref bool cancel) =>
                {
                    double progress = pageNumber * 100f / pageCount + pageProgress / pageCount;
                    arcu(ProgressStage.Processed, progress, ref cancel);
                    if (cancel)
                    {
                        AbortExtraction();
                    }
                };

                if (CustomExtractionColumns != null && CustomExtractionColumns.Length > 0)
                {
                    page.CachedLines.Clear();
                    page.CachedLines.AddRange(CustomExtractionColumns);
                }

                // Pages keep the order of pagesToProcess; a repeated index produces a repeated
                // page object.
                JsonObject pageJSON = BuildPageJson(page, bitmapBuilder, pagesToProcess[counter]);
                pages.Add(pageJSON);

                overallConfidence += page.qop;
                amountOfConfidenceInfoByPage += page.qop > 0f ? 1 : 0;

                CustomColumnsValues = page.ColumnStarts.ToArray();
                arep = page.Regions;

                page.CancelRequested = null;
                if (bitmapBuilder != null) bitmapBuilder.Dispose();
            }

            // Same averaging as the Legacy path: only pages with a positive confidence are
            // counted.
            OcrIndex = amountOfConfidenceInfoByPage;
            OcrScale = amountOfConfidenceInfoByPage > 0 ? overallConfidence / amountOfConfidenceInfoByPage : 0;

            // As in the Legacy path, the final 100 percent report can still cancel the run.
            arcu(ProgressStage.Processed, 100, ref progressNotDone);
            if (progressNotDone == true)
            {
                AbortExtraction();
            }

            if (NormalizeFlag)
            {
                AnalyzeTextQuality(textBuffer.ToString());
            }

            // Resulting shape: an outer object holding one property whose value is documentRoot.
            // documentRoot carries the page count and OCR summary only for LegacyFixed, followed
            // by the page array.
            JsonObject documentRoot = new JsonObject();
            if (OutputStructure == OutputStructure.LegacyFixed)
            {
                documentRoot.Add(new JsonProperty(StringDecoder.Lookup("", 62607), pagesToProcess.Count.ToString()));
                documentRoot.Add(new JsonProperty(StringDecoder.Lookup("", 63453), OcrIndex.ToString()));
                if (OcrScale > 0) documentRoot.Add(new JsonProperty(StringDecoder.Lookup("", 60689), OcrScale.ToString(StringDecoder.Lookup("", 57856), CultureInfo.InvariantCulture)));
            }
            documentRoot.Add(new JsonProperty(StringDecoder.Lookup("", 62354), new JsonArray(pages)));
            jsonDocument.Add(new JsonProperty(StringDecoder.Lookup("", 61956), documentRoot));

            // A non-empty OutputTransformation replaces the document with the xtn result for that
            // expression. Null or empty returns the full tree.
            if (!string.IsNullOrEmpty(OutputTransformation))
                return jsonDocument.xtn(OutputTransformation);
            else
                return jsonDocument;
        }
        catch (CancelException)
        {
            throw new OperationCancelledException();
        }
    }

    /// <summary>
    /// Builds one page's JSON object; which sections appear depends on OutputStructure. Rows appear
    /// for LegacyFixed, OnlyText, FieldValue and OnlyFormFields, and annotations for LegacyFixed,
    /// OnlyAnnotations and OnlyLinks when ExtractAnnotations is on. Images and vectors appear only
    /// for LegacyFixed. pagePreview is null when SaveImages is None.
    /// </summary>
    internal JsonObject BuildPageJson(PageData page, PageRenderer4 pagePreview, int pageIndex)
    {
        ApplySettings(page);

        // With no arah rectangle, the whole content area is used. For ContentWidth 612,
        // ContentLeft 12, ContentHeight 792 and BottomMargin 0, the rectangle is (0, 0, 600, 792).
        if (arah == RectangleF.Empty)
        {
            float left = 0;
            float top = 0;
            float width = (float)(page.ContentWidth - page.ContentLeft);
            float height = (float)(page.ContentHeight - page.BottomMargin);

            arcm(page, new RectangleF(left, top, width, height));
        }
        else
            arcm(page, arah);

        // When arcl() returns true, the page is flagged for rebuilding before its cell grid is
        // built below.
        if (arcl())
            page.RebuildRequested = true;

        JsonObject pageInfo = new JsonObject();
        // Numeric values in this object are written as strings, formatted with the invariant
        // culture so decimal separators do not depend on the machine's locale.
        pageInfo.Add(new JsonProperty("index", pageIndex.ToString()));

        if (OutputStructure == OutputStructure.LegacyFixed)
        {
            // brgu and brgv are written as the page width and height, and only in LegacyFixed.
            pageInfo.Add(new JsonProperty("width", page.brgu.ToString(CultureInfo.InvariantCulture)));
            pageInfo.Add(new JsonProperty("height", page.brgv.ToString(CultureInfo.InvariantCulture)));
        }

        List<JsonObject> pageText = new List<JsonObject>();

        double[] columns = CustomExtractionColumns;
        if (columns != null && columns.Length > 0)
        {
            page.CachedLines.Clear();
            page.CachedLines.AddRange(CustomExtractionColumns);
        }

        // Settings are copied onto the page before BuildCellGrid so that the grid is built with
        // them. KeepOriginalFontNames goes to StripSubsetPrefix, AllowStandalonePunctuation to
        // quh, DetectUnderlineTextStyle to trimLeading and DetectStrikeoutTextStyle to
        // trimTrailing.
        page.StripSubsetPrefix = KeepOriginalFontNames;
        page.quh = AllowStandalonePunctuation;
        page.trimLeading = DetectUnderlineTextStyle;
        page.trimTrailing = DetectStrikeoutTextStyle;

        // Builds the row and cell grid that CellRowCount, GetRowCellCount and rdz read below.
        page.BuildCellGrid(false);

        CustomColumnsValues = page.ColumnStarts.ToArray();
        arep = page.Regions;

        if (OutputStructure == OutputStructure.LegacyFixed)
        {
            // The OCR flag is written with Boolean.ToString, giving "True" or "False". The
            // confidence value is added only when it is positive.
            pageInfo.Add(new JsonProperty("OCRWasPerformed", (page.qop > 0f).ToString()));
            if (page.qop > 0f)
                pageInfo.Add(new JsonProperty("OCROverallConfidence", page.qop.ToString("F", CultureInfo.InvariantCulture)));
        }

        int countLines = page.CellRowCount;

        // With TrimSpaces, this stays true until the first row that has content, so only leading
        // empty rows are dropped. Later empty rows are kept: rows [empty, empty, "A", empty] give
        // two rows, "A" and the trailing empty one.
        bool isEmptyStringsSkipped = true;

        if (
            OutputStructure == OutputStructure.LegacyFixed ||
            OutputStructure == OutputStructure.OnlyText ||
            OutputStructure == OutputStructure.FieldValue ||
            OutputStructure == OutputStructure.OnlyFormFields)
        {
            for (int j = 0; j < countLines; j++)
            {
                JsonObject line = new JsonObject();
                List<JsonObject> columnText = new List<JsonObject>();

                // Cells are addressed as (row j, cell k) through rdz. A null result is treated as
                // a position without a cell entry.
                int countColumns = page.GetRowCellCount(j);

                // Despite its name, this becomes true once a kept cell in the row has text or is a
                // form field. The leading-row trimming below reads it.
                bool isFieldEmpty = false;

                for (int k = 0; k < countColumns; k++)
                {
                    CellEntry textInfo = page.rdz(j, k);

                    bool isForm = false;
                    // Because this runs before the skip checks below, the quality buffer also
                    // receives the text of cells that are skipped afterwards.
                    var text = page.rap(textInfo, false, false) ?? "";
                    if (TrimSpaces)
                        text = text.Trim();
                    if (NormalizeText)
                        text = ByteConverter.aqiy(text);
                    textBuffer?.Append(text).Append(' ');
                    text = ProcessValue(text, busf.bvhj);

                    // Positions without a cell entry are kept only with
                    // PreserveFormattingOnTextExtraction. They then produce an empty entry and
                    // never field details, since isForm stays false.
                    if (textInfo == null)
                    {
                        if (!PreserveFormattingOnTextExtraction)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Non-form cells with empty text are dropped unless formatting is
                        // preserved. Form fields are kept even when their text is empty.
                        if (!textInfo.pwk.bref && !PreserveFormattingOnTextExtraction && text.Length == 0)
                        {
                            continue;
                        }

                        isForm = textInfo.pwk.bref;
                    }

                    // In OnlyFormFields, plain text cells are ignored entirely. Every other
                    // structure keeps all cells that passed the checks above.
                    if (OutputStructure != OutputStructure.OnlyFormFields || isForm)
                    {
                        if (text.Length > 0 || isForm) isFieldEmpty = true;

                        if (OutputStructure == OutputStructure.LegacyFixed)
                        {
                            JsonObject columnInfo = new JsonObject();

                            // LegacyFixed wraps each cell as {"text": details} for text or
                            // {"control": details} for a form field. An empty preserved position
                            // becomes {"text": ""}. The details come from AddFieldInfo plus the
                            // text.
                            if (text.Length > 0 || isForm)
                            {
                                AddFieldInfo(page, textInfo, ref columnInfo);
                                columnInfo.Add(new JsonProperty("text", text));
                                columnText.Add(!isForm ? new JsonObject { new JsonProperty("text", columnInfo) } : new JsonObject { new JsonProperty("control", columnInfo) });
                            }

                            else
                            {
                                columnText.Add(new JsonObject { new JsonProperty("text", string.Empty) });
                            }
                        }

                        if (OutputStructure == OutputStructure.OnlyFormFields)
                        {
                            JsonObject columnInfo = new JsonObject();

                            // A cell reaches this branch only when it is a form field, so
                            // AddFieldInfo always runs here.
                            if (text.Length > 0 || isForm) AddFieldInfo(page, textInfo, ref columnInfo);
                            columnInfo.Add(new JsonProperty("text", text));
                            columnText.Add(columnInfo);
                        }
                        else if (OutputStructure == OutputStructure.OnlyText)
                        {
                            JsonObject columnInfo = new JsonObject { new JsonProperty("text", text) };
                            columnText.Add(columnInfo);
                        }
                        else if (OutputStructure == OutputStructure.FieldValue)
                        {
                            // Keys use the cell's grid index, so skipped cells leave gaps: text in
                            // cells 0 and 2 yields column0 and column2.
                            line.Add(new JsonProperty(string.Format("column{0}", k), text));
                        }
                    }
                }

                bool lineValidation = true;
                if (TrimSpaces)
                {
                    if (isEmptyStringsSkipped)
                    {
                        if (isFieldEmpty)
                            isEmptyStringsSkipped = false;
                        else
                            lineValidation = false;
                    }
                }

                // An OnlyFormFields row without any form field is not written.
                if (OutputStructure == OutputStructure.OnlyFormFields && columnText.Count == 0)
                    lineValidation = false;

                if (lineValidation)
                {
                    // FieldValue rows already hold their columnN properties on the line object
                    // itself, so only the other structures get a column array.
                    if (
                        OutputStructure == OutputStructure.LegacyFixed ||
                        OutputStructure == OutputStructure.OnlyText ||
                        OutputStructure == OutputStructure.OnlyFormFields)
                        line.Add(new JsonProperty("column", new JsonArray(columnText)));

                    pageText.Add(line);
                }
            }

            // The row array is added even when every row was dropped, giving an empty array.
            pageInfo.Add(new JsonProperty("row", new JsonArray(pageText)));
        }

        if (ExtractAnnotations)
        {
            if (
                OutputStructure == OutputStructure.LegacyFixed ||
                OutputStructure == OutputStructure.OnlyAnnotations ||
                OutputStructure == OutputStructure.OnlyLinks)
            {
                List<JsonObject> annotations = new List<JsonObject>();

                // OnlyLinks keeps only annotations whose Type is exactly "Link". The other two
                // structures keep every annotation returned by qye().
                foreach (LayoutEngine.Annotation annotation in page.qye())
                {
                    if (OutputStructure == OutputStructure.OnlyLinks && annotation.Type != "Link") continue;

                    JsonObject annotationInfo = new JsonObject();
                    annotationInfo.Add(new JsonProperty("type", annotation.Type));
                    annotationInfo.Add(new JsonProperty("id", annotation.Name));
                    annotationInfo.Add(new JsonProperty("title", annotation.brhj));
                    annotationInfo.Add(new JsonProperty("text", annotation.brhk));
                    // Position and size are written only when the annotation rectangle brhl is not
                    // empty.
                    if (!annotation.brhl.IsEmpty)
                    {
                        annotationInfo.Add(new JsonProperty("x", annotation.brhl.X.ToString("F", CultureInfo.InvariantCulture)));
                        annotationInfo.Add(new JsonProperty("y", annotation.brhl.Y.ToString("F", CultureInfo.InvariantCulture)));
                        annotationInfo.Add(new JsonProperty("width", annotation.brhl.Width.ToString("F", CultureInfo.InvariantCulture)));
                        annotationInfo.Add(new JsonProperty("height", annotation.brhl.Height.ToString("F", CultureInfo.InvariantCulture)));
                    }
                    annotations.Add(annotationInfo);
                }

                // A page without matching annotations gets no annotations property at all.
                if (annotations.Count > 0)
                    pageInfo.Add(new JsonProperty("annotations", new JsonArray(annotations)));
            }
        }

        // Images are written only in LegacyFixed. pagePreview is not null here because SaveImages
        // is not None.
        if (SaveImages != ImageHandling.None && OutputStructure == OutputStructure.LegacyFixed)
        {
            // With an arah rectangle, qyo receives its left, top, width and height; otherwise qyq
            // is called without bounds.
            if (!arah.IsEmpty)
            {
                var boundingRectangle = arah;
                pagePreview.qyo(boundingRectangle.Left, boundingRectangle.Top, boundingRectangle.Width, boundingRectangle.Height);
            }
            else
            {
                pagePreview.qyq();
            }
            int countPicture = pagePreview.GetAnnotationCount();
            List<JsonObject> picturesData = new List<JsonObject>();
            for (int index = 0; index < countPicture; index++)
            {
                // The renderer's GetAnnotationCount, GetAnnotationImage and GetAnnotationBounds
                // supply this page's images and their rectangles.
                Bitmap bitmap = pagePreview.GetAnnotationImage(index, false);
                RectangleF boundRectangle = pagePreview.GetAnnotationBounds(index, false);

                JsonObject pictureInfo = new JsonObject();
                // Embed stores the encoded image as base64 in the data property. Otherwise the
                // image is saved to disk and data holds its path.
                if (SaveImages == ImageHandling.Embed)
                {
                    using (MemoryStream outputStream = new MemoryStream())
                    {
                        // The bitmap is encoded into the memory stream in ImageFormat. ToArray
                        // below returns the whole buffer regardless of the stream position.
                        bitmap.Save(outputStream, XmlExtractor.ToImageFormat(ImageFormat));
                        outputStream.Flush();

                        pictureInfo.Add(new JsonProperty("x", boundRectangle.X.ToString("F", CultureInfo.InvariantCulture)));
                        pictureInfo.Add(new JsonProperty("y", boundRectangle.Y.ToString("F", CultureInfo.InvariantCulture)));
                        pictureInfo.Add(new JsonProperty("width", boundRectangle.Width.ToString("F", CultureInfo.InvariantCulture)));
                        pictureInfo.Add(new JsonProperty("height", boundRectangle.Height.ToString("F", CultureInfo.InvariantCulture)));
                        pictureInfo.Add(new JsonProperty("type", "base64encoded"));
                        pictureInfo.Add(new JsonProperty("format", XmlExtractor.GetImageExtension(ImageFormat).ToLower()));
                        pictureInfo.Add(new JsonProperty("data", Convert.ToBase64String(outputStream.ToArray())));
                    }
                }
                else
                {
                    // File names combine the absolute page index and the image index. Page 3,
                    // image 0 gives img-3-0 with the format's extension, so files from different
                    // pages do not collide.
                    string fileName = string.Format("img-{0}-{1}.{2}", pageIndex, index, XmlExtractor.GetImageExtension(ImageFormat));
                    string folderPath;
                    string fullFileName;
                    string pictureUri;

                    if (!string.IsNullOrEmpty(ImageFolder))
                    {
                        Uri uri;
                        // ImageFolder is parsed as a URI only to classify it: a relative folder,
                        // an absolute file path, or anything else, which is rejected.
                        if (Uri.TryCreate(ImageFolder, UriKind.RelativeOrAbsolute, out uri))
                        {
                            if (!uri.IsAbsoluteUri)
                            {
                                // A relative folder is placed under the directory of outputPath's
                                // full path when outputPath is set, and under the temporary folder
                                // otherwise. The JSON keeps only ImageFolder combined with the
                                // file name, not the full path.
                                folderPath = Path.Combine(!string.IsNullOrEmpty(outputPath) ? Path.GetDirectoryName(Path.GetFullPath(outputPath)) : Path.GetTempPath(), ImageFolder);
                                fullFileName = Path.Combine(folderPath, fileName);
                                pictureUri = Path.Combine(ImageFolder, fileName);
                            }
                            else if (uri.IsFile)
                            {
                                // An absolute local path is used as given, and the JSON stores the
                                // full file path.
                                folderPath = ImageFolder;
                                fullFileName = Path.Combine(ImageFolder, fileName);
                                pictureUri = fullFileName;
                            }
                            else
                            {
                                // Absolute URIs that are not file URIs, such as http addresses,
                                // are refused.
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
                        // A null or empty ImageFolder writes to the process's current directory
                        // and records only the bare file name.
                        folderPath = Directory.GetCurrentDirectory();
                        fullFileName = Path.Combine(folderPath, fileName);
                        pictureUri = fileName;
                    }

                    // Creates the folder on demand. A failure is wrapped, with the original
                    // exception kept as the inner exception.
                    if (!Directory.Exists(folderPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(folderPath);
                        }
                        catch (Exception error)
                        {
                            throw new ExtractionException("Could not create folder for images.", error);
                        }
                    }

                    bitmap.Save(fullFileName, XmlExtractor.ToImageFormat(ImageFormat));
                    pictureInfo.Add(new JsonProperty("x", boundRectangle.X.ToString("F", CultureInfo.InvariantCulture)));
                    pictureInfo.Add(new JsonProperty("y", boundRectangle.Y.ToString("F", CultureInfo.InvariantCulture)));
                    pictureInfo.Add(new JsonProperty("width", boundRectangle.Width.ToString("F", CultureInfo.InvariantCulture)));
                    pictureInfo.Add(new JsonProperty("height", boundRectangle.Height.ToString("F", CultureInfo.InvariantCulture)));
                    pictureInfo.Add(new JsonProperty("type", "file"));
                    pictureInfo.Add(new JsonProperty("format", XmlExtractor.GetImageExtension(ImageFormat).ToLower()));
                    pictureInfo.Add(new JsonProperty("data", pictureUri));
                }
                picturesData.Add(pictureInfo);
            }
            pageInfo.Add(new JsonProperty("image", new JsonArray(picturesData)));
        }

        // Vector boxes come from page.CollectCellRects. They are written with the boxes' raw
        // values, without the position shift that AddFieldInfo applies to text cells.
        if (SaveVectors && OutputStructure == OutputStructure.LegacyFixed)
        {
            List<JsonObject> vectorInfo = new List<JsonObject>();
            foreach (LayoutBox vectorBox in page.CollectCellRects())
            {
                JsonObject vector = new JsonObject();
                vector.Add(new JsonProperty("x", vectorBox.bqzf.ToString("F", CultureInfo.InvariantCulture)));
                vector.Add(new JsonProperty("y", vectorBox.bqzi.ToString("F", CultureInfo.InvariantCulture)));
                vector.Add(new JsonProperty("width", vectorBox.bqzj.ToString("F", CultureInfo.InvariantCulture)));
                vector.Add(new JsonProperty("height", vectorBox.bqzk.ToString("F", CultureInfo.InvariantCulture)));
                vectorInfo.Add(vector);
            }
            pageInfo.Add(new JsonProperty("vector", new JsonArray(vectorInfo)));
        }

        return pageInfo;
    }

    /// <summary>
    /// Adds form-field details, font, colors, OCR confidence and the cell rectangle to info. The
    /// form part is written only when cell.pwk.bref is set. Each FieldKind writes type and id;
    /// check boxes and radio buttons add state, radio buttons also add value, and combo and list
    /// boxes add an option array.
    /// </summary>
    private void AddFieldInfo(PageData page, CellEntry cell, ref JsonObject info)
    {
        if (cell.pwk.bref)
        {
            FieldKind kind = cell.pwk.pyc;
            if (kind == FieldKind.EditBox)
            {
                info.Add(new JsonProperty("type", "editbox"));
                info.Add(new JsonProperty("id", cell.pwk.pyd));
            }
            else if (kind == FieldKind.CheckBox)
            {
                info.Add(new JsonProperty("type", "checkbox"));
                info.Add(new JsonProperty("id", cell.pwk.pyd));
                info.Add(new JsonProperty("state", cell.pwk.pyf.ToString()));
            }
            else if (kind == FieldKind.RadioButton)
            {
                info.Add(new JsonProperty("type", "radiobutton"));
                info.Add(new JsonProperty("id", cell.pwk.pyd));
                info.Add(new JsonProperty("state", cell.pwk.pyf.ToString()));
                info.Add(new JsonProperty("value", cell.pwk.pyg));
            }
            else if (kind == FieldKind.ComboBox)
            {
                info.Add(new JsonProperty("type", "combobox"));
                info.Add(new JsonProperty("id", cell.pwk.pyd));
                info.Add(new JsonProperty("values", new JsonArray(BuildFieldOptions(cell))));
            }
            else if (kind == FieldKind.ListBox)
            {
                info.Add(new JsonProperty("type", "listbox"));
                info.Add(new JsonProperty("id", cell.pwk.pyd));
                info.Add(new JsonProperty("values", new JsonArray(BuildFieldOptions(cell))));
            }
            else if (kind == FieldKind.Button)
            {
                info.Add(new JsonProperty("type", "button"));
                info.Add(new JsonProperty("id", cell.pwk.pyd));
            }
        }

        // Font data is read for every cell, whether or not it is a form field.
        string fontName = page.qzy(cell);
        int fontSize = page.qzz(cell);
        Color textColor = page.rbp(cell);
        Color backColor = page.rbq(cell);
        FontStyle fontStyle = page.raa(cell);

        LayoutBox box = cell.pwl;
        double x = box.bqzf;
        double y = box.bqzi;
        // Shifts the cell's box from grid coordinates to output coordinates. Without arah, OriginX
        // 10 and ContentLeft 4 move x 100 to 106. OriginY -20 with brgv 792 and BottomMargin 0
        // moves y 50 to 50 + 792 - 20 = 822, while OriginY 30 would give 50 + 30 = 80.
        if (arah != RectangleF.Empty)
        {
            x += arah.X + page.OriginX - page.ContentLeft;
            // With an arah rectangle, y is shifted only when OriginY is non-negative; a negative
            // OriginY leaves y unchanged.
            if (page.OriginY >= 0d)
                y += arah.Y - page.OriginY + page.ContentHeight - page.brgv;
        }
        else
        {
            x += page.OriginX - page.ContentLeft;
            if (page.OriginY < 0d)
                y += page.brgv + page.OriginY - page.BottomMargin;
            else
                y += page.OriginY - page.BottomMargin;
        }
        // Width and height are taken as they are; only the position is shifted.
        double width = box.bqzj;
        double height = box.bqzk;

        // Font, size, style and color are written only when qzy returns a font name.
        if (fontName != null)
        {
            info.Add(new JsonProperty("fontName", fontName));
            // fontSize is an integer, so F1 always ends in .0: 12 is written as "12.0".
            info.Add(new JsonProperty("fontSize", fontSize.ToString("F1", CultureInfo.InvariantCulture)));
            if (fontStyle != FontStyle.Regular)
                info.Add(new JsonProperty("fontStyle", fontStyle.ToString("g")));

            // Opaque black is omitted. Opaque colors become #RRGGBB, so (255, 128, 0) gives
            // #FF8000. Translucent colors become rgba with alpha scaled to 0..1 at one decimal, so
            // red with A 128 gives rgba(255,0,0,0.5).
            if (textColor.R != 0 || textColor.G != 0 || textColor.B != 0 || textColor.A != 255)
            {
                string color;
                if (textColor.A == 255)
                    color = string.Format("#{0:X2}{1:X2}{2:X2}", textColor.R, textColor.G, textColor.B);
                else
                    color = string.Format("rgba({0},{1},{2},{3})", textColor.R, textColor.G, textColor.B, (textColor.A / 255f).ToString("F1", CultureInfo.InvariantCulture));
                info.Add(new JsonProperty("color", color));
            }
        }

        if (ConsiderBackgroundColors)
        {
            // A black background is omitted. Alpha is not checked here, so only RGB decides.
            if (backColor.R != 0 || backColor.G != 0 || backColor.B != 0)
                info.Add(new JsonProperty("backColor", string.Format("#{0:X2}{1:X2}{2:X2}", backColor.R, backColor.G, backColor.B)));
        }

        if (OCRMode != OCRMode.Off)
        {
            // Confidence is written only when OCR is enabled and the value exceeds float.Epsilon,
            // so a zero value means no entry.
            float confidence = page.rab(cell);
            if (confidence > float.Epsilon)
                info.Add(new JsonProperty("OCRConfidence", confidence.ToString("F", CultureInfo.InvariantCulture)));
        }

        // "F" gives two decimals in the invariant culture, so 12.5 is written as "12.50".
        info.Add(new JsonProperty("x", x.ToString("F", CultureInfo.InvariantCulture)));
        info.Add(new JsonProperty("y", y.ToString("F", CultureInfo.InvariantCulture)));
        info.Add(new JsonProperty("width", width.ToString("F", CultureInfo.InvariantCulture)));
        info.Add(new JsonProperty("height", height.ToString("F", CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Turns cell.pwk.pyh into option objects. Element 0 is the value and element 1 the optional
    /// label, and pzt(optionIndex) marks selected entries with a Boolean true. A null pyh gives an
    /// empty list.
    /// </summary>
    private List<JsonObject> BuildFieldOptions(CellEntry cell)
    {
        List<JsonObject> values = new List<JsonObject>();
        int optionIndex = 0;
        if (cell.pwk.pyh != null)
        {
            foreach (string[] option in cell.pwk.pyh)
            {
                JsonObject optionInfo = new JsonObject();
                optionInfo.Add(new JsonProperty("value", ProcessValue(option[0], busf.bvhj)));
                if (option.Length > 1 && option[1] != null)
                    optionInfo.Add(new JsonProperty("label", ProcessValue(option[1], busf.bvhj)));
                if (cell.pwk.pzt(optionIndex))
                    optionInfo.Add(new JsonProperty("selected", true));
                values.Add(optionInfo);
                // optionIndex follows the position in pyh and is the index that pzt is asked
                // about.
                optionIndex++;
            }
        }
        return values;
    }

    private string ProcessValue(string value, bool flag)
    {
        return value;
    }

    /// <summary>
    /// Clears outputPath and the extraction state, then throws CancelException, which the page
    /// loops turn into OperationCancelledException. The method never returns normally.
    /// </summary>
    private void AbortExtraction()
    {
        ResetOutputPath();
        ResetExtractionState();
        throw new CancelException();
    }

    /// <summary>
    /// Extends the base profile with only those JSON settings that differ from their defaults, so a
    /// default-configured extractor adds nothing here. Keys come from StringDecoder.Lookup.
    /// </summary>
    internal override JsonObject GetProfileSettings()
    {
        JsonObject infoNode = base.GetProfileSettings();

        if (SaveImages != ImageHandling.None)
            infoNode.Add(StringDecoder.Lookup("", 61540), (OptionValue)SaveImages.ToString());
        // ImageFolder is recorded when it differs from the string this lookup returns.
        if (ImageFolder != StringDecoder.Lookup("", 63502))
            infoNode.Add(StringDecoder.Lookup("", 60848), (OptionValue)ImageFolder);
        if (ImageFormat != OutputImageFormat.PNG)
            infoNode.Add(StringDecoder.Lookup("", 58541), (OptionValue)ImageFormat.ToString());
        if (KeepOriginalFontNames != false)
            infoNode.Add(StringDecoder.Lookup("", 60741), (OptionValue)KeepOriginalFontNames);
        if (AllowStandalonePunctuation != false)
            infoNode.Add(StringDecoder.Lookup("", 62967), (OptionValue)AllowStandalonePunctuation);
        if (SaveVectors != false)
            infoNode.Add(StringDecoder.Lookup("", 61614), (OptionValue)SaveVectors);
        if (DetectUnderlineTextStyle != false)
            infoNode.Add(StringDecoder.Lookup("", 60555), (OptionValue)DetectUnderlineTextStyle);
        if (DetectStrikeoutTextStyle != false)
            infoNode.Add(StringDecoder.Lookup("", 60658), (OptionValue)DetectStrikeoutTextStyle);
        // UseStreamSerializer defaults to true, so it is recorded only when it is false.
        if (UseStreamSerializer != true)
            infoNode.Add(StringDecoder.Lookup("", 61196), (OptionValue)UseStreamSerializer);
        if (OutputStructure != OutputStructure.Legacy)
            infoNode.Add(StringDecoder.Lookup("", 61136), (OptionValue)OutputStructure.ToString());
        // Any non-null transformation is recorded, including an empty string.
        if (OutputTransformation != null)
            infoNode.Add(StringDecoder.Lookup("", 61309), (OptionValue)OutputTransformation);

        return infoNode;
    }

    /// <summary>
    /// JsonTextWriter used on the stream-serializer path of GetJSONString. Only strings passed
    /// through upk are changed.
    /// </summary>
    internal class PrefixStrippingJsonWriter : JsonTextWriter
    {
        public PrefixStrippingJsonWriter(TextWriter writer) : base(writer)
        {
        }

        public override void upk(string value)
        {
            // When the value starts with either looked-up prefix, exactly one leading character is
            // removed and the rest is written. All other values pass through unchanged.
            if (value.StartsWith(StringDecoder.Lookup("", 61502)) || value.StartsWith(StringDecoder.Lookup("", 57596)))
            {
                base.upk(value.Substring(1));
                return;
            }

            base.upk(value);
        }
    }
}
