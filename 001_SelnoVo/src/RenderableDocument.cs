/*
 * Abstract base for a PDF document that opens a file or stream, gets past encryption, reports
 * pages and their sizes, and exports render options. OpenFile and LoadStream build the internal
 * Document reader. When the reader reports encryption, the content is decrypted with
 * DocumentPassword, rewritten into memory and reopened, so later calls only see an unencrypted
 * reader. GetPageCount and GetPageSize need a loaded reader and throw otherwise. Font calls go to
 * a ResourceManager owned by this object. BuildOptionList and ExportXml turn ImageRenderOptions
 * into a JSON object holding only the settings that differ from their baseline values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Text;

using RectangleF = System.Drawing.RectangleF;

using Bytescout.PDFRenderer;
using RotateFlipType = Bytescout.PDFRenderer.RotateFlipType;

internal abstract class RenderableDocument : DocumentBase, IDisposable, IDocument
{
    #region Events

    /// <summary>
    /// Handlers may set cancel to true; the reader's parsing-error callback raises this event.
    /// </summary>
    public delegate void PasswordRequestHandler(object sender, string message, ref bool cancel);

    /// <summary>
    /// Raised through the reader's ParsingErrorCallback, which is set only on the first reader
    /// built in LoadStream, not on the reader reopened after decryption.
    /// </summary>
    public event PasswordRequestHandler PasswordRequested;

    /// <summary>
    /// Percentages arrive rounded to two decimals. A handler that sets cancel to true on the first
    /// report of a load makes LoadStream throw DocumentLockedException.
    /// </summary>
    public delegate void ProgressHandler(object sender, ProcessStage step, double percentsComplete, ref bool cancel);

    public event ProgressHandler ProgressChanged;

    /// <summary>
    /// Raised once when decrypting with the current DocumentPassword fails, so a handler can set a
    /// new password before a single retry. With no subscribers, a PasswordException is thrown at
    /// once.
    /// </summary>
    public event EventHandler PasswordNeeded;

    #endregion

    private DocumentSecurity security = new DocumentSecurity();

    /// <summary>
    /// Holds the registration name and key that UserPassword and OwnerPassword read and write, and
    /// supplies the license info behind Info.
    /// </summary>
    internal DocumentSecurity Security
    {
        get { return security; }
        set { security = value; }
    }

    private string password = string.Empty;
    #region Properties

    [Browsable(false)]
    public string UserPassword
    {
        // Reads and writes Security.Name, the same value the two-argument constructor sets as the
        // registration name.
        get { return Security.Name; }
        set { Security.Name = value; }
    }

    [Browsable(false)]
    public string OwnerPassword
    {
        get { return Security.Key; }
        set { Security.Key = value; }
    }
    /// <summary>
    /// PDF document password.
    /// Defaults to an empty string.
    /// </summary>
    [Description("PDF document password.")]
    public string DocumentPassword
    {
        get { return password; }
        // A null value is stored as an empty string, so the decryption in LoadStream always gets a
        // non-null password.
        set { password = value ?? string.Empty; }
    }

    [Browsable(false)]
    public string LibraryVersion
    {
        // Version of the assembly that holds this class, read anew on every access.
        get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
    }

    [Browsable(false)]
    public DocumentInfo Info
    {
        // Asks Security for a new DocumentInfo on every access, not a cached one.
        get { return Security.GetLicenseInfo(); }
    }

    private string fontNames;

    [Browsable(false)]
    public string FontNames
    {
        get { return fontNames; }
        set
        {
            fontNames = value;
            // Each assignment passes the new list straight to the resource manager together with
            // the default render options.
            resources.aqgf(fontNames, defaultOptions);
        }
    }

    #endregion

    /// <summary>
    /// Empty means no clip; ApplyClip tests for exactly that value.
    /// </summary>
    protected internal RectangleF pageBounds = RectangleF.Empty;

    /// <summary>
    /// Rendering settings
    /// </summary>
    protected internal readonly ImageRenderOptions defaultOptions = new ImageRenderOptions();

    /// <summary>
    /// The document object. Internal.
    /// </summary>
    internal Document reader;

    /// <summary>
    /// The filestream we're working from. Null when working from a stream.
    /// </summary>
    private Stream sourceStream;

    private ResourceManager resources;

    protected RenderableDocument()
    {
        // Both constructors create the resource manager here, and Dispose disposes it, so every
        // instance owns one.
        resources = new ResourceManager();
    }

    protected RenderableDocument(string registrationName, string registrationKey) : this()
    {
        UserPassword = registrationName;
        OwnerPassword = registrationKey;
    }

    #region Disposing

    public void Dispose()
    {
        // Closes the reader and stream first, then disposes the font resources.
        CloseDocument();
        resources.Dispose();
    }

    public virtual void CloseDocument()
    {
        if (reader != null)
        {
            // Callbacks are detached before disposal so the old reader keeps no references to this
            // object's handlers.
            reader.ProgressCallback = null;
            reader.ParsingErrorCallback = null;
            reader.Dispose();
            reader = null;
        }
        if (sourceStream != null)
        {
            sourceStream.Dispose();
            sourceStream = null;
        }
    }

    #endregion

    #region Document methods

    public void OpenFile(string path)
    {
        // Releasing any open document here makes sourceStream equal the new file stream, so
        // LoadStream does not close it again.
        CloseDocument();
        try
        {
            FileStream fileStream = File.OpenRead(path);
            sourceStream = fileStream;
            LoadStream(fileStream);
            // Set after loading. If the file was encrypted, the reader here is the one reopened
            // from memory, and the file stream has already been closed.
            reader.SourceFileName = path;
        }
        catch (Exception ex)
        {
            if (ex is DocumentException)
            {
                throw;
            }
            // Any other failure, such as a missing file, is wrapped in DocumentException.
            // DocumentException itself is rethrown unchanged.
            throw new DocumentException(StringDecoder.Lookup("", 57699) + ex.Message, ex);
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void LoadStream(Stream stream)
    {
        // A stream other than the one OpenFile just opened means a new document, so the current
        // one is released first.
        if (stream != sourceStream)
        {
            CloseDocument();
        }
        try
        {
            bool flag = false;
            // The first progress report, at 1 percent, lets a handler cancel before any parsing
            // happens.
            OnProgress(ProcessStage.None, 1.0, ref flag);
            if (flag)
            {
                throw new DocumentLockedException();
            }
            reader = new Document
            {
                ProgressCallback = OnReaderProgress,
                ParsingErrorCallback = OnReaderPassword
            };
            reader.Open(stream, false);
            if (reader.IsEncrypted)
            {
                PdfDocument3 decrypted = null;
                try
                {
                    // Rewound because the reader has already read the stream to detect encryption.
                    stream.Position = 0L;
                    decrypted = new PdfDocument3(stream, DocumentPassword);
                }
                catch (EncryptedStreamException)
                {
                    string message = StringDecoder.Lookup("", 61845);
                    if (PasswordNeeded == null)
                    {
                        // With nobody to supply a password, loading stops here.
                        throw new PasswordException(message);
                    }
                    PasswordNeeded(this, EventArgs.Empty);
                    // The stream is rewound again so the retry reads from the start after the
                    // handler may have changed DocumentPassword.
                    stream.Position = 0L;
                    if (decrypted != null)
                    {
                        decrypted.Dispose();
                    }
                    try
                    {
                        decrypted = new PdfDocument3(stream, DocumentPassword);
                    }
                    catch (EncryptedStreamException)
                    {
                        // A second failure is final; there is no further retry.
                        throw new PasswordException(message);
                    }
                }
                // Encryption is turned off before writing, so stream2 receives the content without
                // encryption.
                decrypted.bzkp.capd = EncryptionLevel.None;
                Stream stream2 = new MemoryStream();
                decrypted.bfei(stream2);
                decrypted.Dispose();
                // bquk is read from the first reader before CloseDocument discards it, then given
                // to the new reader through SetFileName.
                string bquk = reader.bquk;
                // Also disposes sourceStream when loading came from OpenFile; the decrypted copy
                // in memory now replaces it.
                CloseDocument();
                reader = new Document
                {
                    ProgressCallback = OnReaderProgress
                };
                reader.Open(stream2, false);
                reader.SetFileName(bquk);
            }
            // Reached only on success, so handlers see 100 only after a complete load.
            OnProgress(ProcessStage.None, 100.0, ref flag);
        }
        catch (CancelException)
        {
            // A cancel raised while parsing leaves no half-open document behind.
            CloseDocument();
            throw new DocumentLockedException();
        }
        catch (PdfSyntaxException ex4)
        {
            // Syntax and format errors both become LoadException, with the parser's message
            // appended to a fixed prefix.
            throw new LoadException(StringDecoder.Lookup("", 59722) + ex4.Message, ex4);
        }
        catch (InvalidFormatException ex5)
        {
            throw new LoadException(StringDecoder.Lookup("", 59722) + ex5.Message, ex5);
        }
    }

    /// <summary>
    /// Number of pages in the PDF document.
    /// </summary>
    public int GetPageCount()
    {
        if (reader == null)
        {
            throw new DocumentException(StringDecoder.Lookup("", 61395));
        }
        // Counts entries in the reader's page list; it needs a prior successful OpenFile or
        // LoadStream.
        return reader.PageEntries.Count;
    }


    [System.Runtime.InteropServices.ComVisible(false)]
    public RectangleF GetPageSize(int pageIndex)
    {
        // Passes false as the option flag given to ImageWriter.qyj.
        return GetPageSize(pageIndex, false);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public RectangleF GetPageSize(int pageIndex, bool option)
    {
        if (reader == null)
        {
            throw new DocumentException(StringDecoder.Lookup("", 58044));
        }
        // The index is checked against the page count before any writer is created.
        if (!PageIndexChecker.IsSameOrInBounds(reader.PageEntries.Count, pageIndex))
        {
            throw new ArgumentOutOfRangeException(StringDecoder.Lookup("", 61019), StringDecoder.Lookup("", 59788));
        }
        // A PNG writer for the page is used only to measure it and is disposed in finally, even
        // when qyj throws.
        ImageWriter writer = ImageWriter.Create(pageIndex, reader, ImageUtils.ImageType.png);
        try
        {
            RectangleF size = writer.qyj(option);
            // The origin is always (0, 0), and width and height are rounded to two decimals, so a
            // measured 612.3456 by 792.0049 becomes 612.35 by 792.
            return new RectangleF(0f, 0f, (float)Math.Round(size.Width, 2), (float)Math.Round(size.Height, 2));
        }
        finally
        {
            if (writer != null)
            {
                ((IDisposable)writer).Dispose();
            }
        }
    }

    public float GetPageOffsetX(int pageIndex)
    {
        // Returns zero for every index without checking it or the reader.
        return 0f;
    }

    public float GetPageOffsetY(int pageIndex)
    {
        return 0f;
    }

    public float GetPageWidth(int pageIndex)
    {
        // Uses the rounded size with the option flag false, so it throws like GetPageSize when no
        // document is loaded.
        return GetPageSize(pageIndex).Width;
    }

    public float GetPageHeight(int pageIndex)
    {
        return GetPageSize(pageIndex).Height;
    }

    #endregion

    #region Extraction rectangle

    public double[] BoundsValues
    {
        // Returns a new array on each read, in the order left, top, width, height; changing it
        // does not change pageBounds.
        get { return new double[] { pageBounds.Left, pageBounds.Top, pageBounds.Width, pageBounds.Height }; }
        // Reads only the first four elements; a shorter array throws IndexOutOfRangeException.
        set { SetPageBounds(value[0], value[1], value[2], value[3]); }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public RectangleF PageBounds
    {
        get { return pageBounds; }
        set { SetPageBounds(value); }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public void SetPageBounds(RectangleF bounds)
    {
        pageBounds = bounds;
    }

    public void SetPageBounds(float left, float top, float width, float height)
    {
        pageBounds = new RectangleF(left, top, width, height);
    }

    public void SetPageBounds(double left, double top, double width, double height)
    {
        // Doubles are narrowed to float, so precision beyond float is lost.
        pageBounds = new RectangleF((float)left, (float)top, (float)width, (float)height);
    }

    public void ResetPageBounds()
    {
        // Restores the Empty value that ApplyClip treats as no clip.
        pageBounds = RectangleF.Empty;
    }

    #endregion

    #region Internal

    internal void ApplyClip(ImageWriter layout, RectangleF bounds)
    {
        // The RectangleF is compared with Rectangle.Empty through implicit conversion, so any
        // nonzero coordinate or size counts as a clip.
        if (bounds != Rectangle.Empty)
        {
            double num = (double)bounds.Left;
            double num2 = (double)bounds.Top;
            double num3 = (double)bounds.Width;
            double num4 = (double)bounds.Height;
            // Passes left, top, width, height in that order and sets qtw to true.
            layout.qyo(num, num2, num3, num4);
            layout.qtw = true;
            return;
        }
        // qtw is cleared after qyq only when brgo is false; otherwise it keeps its earlier value.
        layout.qyq();
        if (!layout.brgo)
        {
            layout.qtw = false;
        }
    }

    private void OnReaderProgress(double dblPercentage, ref bool bolCancel)
    {
        OnProgress(ProcessStage.None, dblPercentage, ref bolCancel);
    }

    protected virtual void OnProgress(ProcessStage step, double dblPercentage, ref bool bolCancel)
    {
        // Copied to a local so that an unsubscribe between the null check and the call cannot
        // cause a null call.
        ProgressHandler eventHandler = ProgressChanged;
        if (eventHandler != null)
        {
            // Rounded away from zero to two decimals, so 45.6789 reaches handlers as 45.68; no
            // rounding is done when nobody listens.
            dblPercentage = Math.Round(dblPercentage, 2, MidpointRounding.AwayFromZero);
            eventHandler(this, step, dblPercentage, ref bolCancel);
        }
    }

    private void OnReaderPassword(string strMessage, ref bool bolCancel)
    {
        OnPasswordRequested(strMessage, ref bolCancel);
    }

    protected virtual void OnPasswordRequested(string strMessage, ref bool bolCancel)
    {
        PasswordRequestHandler eventHandler = PasswordRequested;
        if (eventHandler != null)
        {
            eventHandler(this, strMessage, ref bolCancel);
        }
    }

    #endregion

    public void AddFont(string path)
    {
        if (!File.Exists(path))
        {
            // The path is checked before the resource manager sees it; RemoveFont does no such
            // check.
            throw new ArgumentException(StringDecoder.Lookup("", 58364), StringDecoder.Lookup("", 59393));
        }
        resources.aqgb(path);
    }

    public void RemoveFont(string path)
    {
        resources.aqgc(path);
    }

    public void LoadFonts(string path, ImageRenderOptions style = null)
    {
        // A null style falls back to the default options.
        resources.aqgd(path, style ?? defaultOptions);
        List<string> list = new List<string>();
        foreach (var current in resources.buqh)
        {
            list.Add(current.Name);
        }
        // Writes the backing field directly instead of the FontNames property, so aqgf is not
        // called again with the list just built.
        fontNames = string.Join(StringDecoder.Lookup("", 60266), list.ToArray());
    }

    /// <summary>
    /// Adds an entry only when a setting differs from its baseline: JPEGQuality 80 is left out, and
    /// 90 gives "JPEGQuality": 90. Enums are written by name, bools and numbers as values, and
    /// defaults only give an empty object.
    /// </summary>
    internal virtual JsonObject BuildOptionList(ImageRenderOptions style)
    {
        var options = new JsonObject();

        if (style.TextSmoothingMode != GraphicsTransformationQuality.None)
        {
            options.Add($"TextSmoothingMode", (OptionValue)style.TextSmoothingMode.ToString());
        }
        if (style.VectorSmoothingMode != GraphicsTransformationQuality.None)
        {
            options.Add("VectorSmoothingMode", (OptionValue)style.VectorSmoothingMode.ToString());
        }
        if (style.ImageInterpolationMode != GraphicsTransformationQuality.Default)
        {
            options.Add("ImageInterpolationMode", (OptionValue)style.ImageInterpolationMode.ToString());
        }
        if (style.RenderTextObjects == false)
        {
            options.Add($"RenderTextObjects", (OptionValue)style.RenderTextObjects);
        }
        if (style.RenderVectorObjects == false)
        {
            options.Add($"RenderVectorObjects", (OptionValue)style.RenderVectorObjects);
        }
        if (style.RenderImageObjects == false)
        {
            options.Add($"RenderImageObjects", (OptionValue)style.RenderImageObjects);
        }
        if (style.RenderCurveVectorObjects == false)
        {
            options.Add($"RenderCurveVectorObjects", (OptionValue)style.RenderCurveVectorObjects);
        }
        if (style.JPEGQuality != 80)
        {
            options.Add($"JPEGQuality", (OptionValue)style.JPEGQuality);
        }
        if (style.TIFFCompression != Bytescout.PDFRenderer.TIFFCompression.LZW)
        {
            options.Add($"TIFFCompression", (OptionValue)style.TIFFCompression.ToString());
        }
        if (style.RotateFlipType != RotateFlipType.RotateNoneFlipNone)
        {
            options.Add($"RotateFlipType", (OptionValue)style.RotateFlipType.ToString());
        }
        if (style.ImageBitsPerPixel != ImageBitsPerPixel.BPP24)
        {
            options.Add($"ImageBitsPerPixel", (OptionValue)style.ImageBitsPerPixel.ToString());
        }
        if (style.OneBitConversionAlgorithm != OneBitConversionAlgorithm.OrderedDither)
        {
            options.Add($"OneBitConversionAlgorithm", (OptionValue)style.OneBitConversionAlgorithm.ToString());
        }
        if (style.FontHintingMode != FontHintingMode.None)
        {
            options.Add($"FontHintingMode", (OptionValue)style.FontHintingMode.ToString());
        }
        // Zero or a negative value is not written.
        if (style.ResolutionOverride > 0)
        {
            options.Add($"ResolutionOverride", (OptionValue)style.ResolutionOverride);
        }
        if (style.NightMode == true)
        {
            options.Add($"NightMode", (OptionValue)style.NightMode);
        }

        return options;
    }

    public void ExportXmlFile(string inputFile, string outputFile, ImageRenderOptions style = null, bool indented = false, bool singleQuotes = false, bool optionsOnly = false)
    {
        System.IO.File.WriteAllText(outputFile, ExportXml(inputFile, style, indented, singleQuotes, optionsOnly));
    }

    public string ExportXml(string inputFile, ImageRenderOptions style = null, bool indented = false, bool singleQuotes = false, bool optionsOnly = false)
    {
        // A null style exports the defaults that FontNames and LoadFonts also use.
        style = style ?? defaultOptions;

        JsonObject styleJSON = BuildOptionList(style);
        if (!optionsOnly)
        {
            // Unless optionsOnly is set, the options are nested as
            // {"InputFile":[{"<inputFile>":{...}}]}, with the input path used as the key.
            styleJSON = new JsonObject { new JsonProperty("InputFile", new JsonArray { new JsonObject { new JsonProperty(inputFile, styleJSON) } }) };
        }

        var sb = new StringBuilder();
        using (var stringWriter = new StringWriter(sb))
        {
            using (JsonTextWriter textJsonWriter = new JsonTextWriter(stringWriter))
            {
                textJsonWriter.Formatting = indented ? FieldFormat.Indented : FieldFormat.None;
                // Invariant culture keeps number formatting independent of the machine's locale.
                textJsonWriter.Culture = CultureInfo.InvariantCulture;
                if (singleQuotes)
                {
                    // Changes only the quote character around names and strings; without it the
                    // writer's default is used.
                    textJsonWriter.QuoteChar = '\'';
                }

                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(textJsonWriter, styleJSON);
                return sb.ToString();
            }
        }
    }

    internal void ApplyRenderOptions(ImageRenderOptions style)
    {
    }
}
