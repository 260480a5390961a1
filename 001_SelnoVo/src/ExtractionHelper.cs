/*
 * Wraps one ExtractorEngine that holds a loaded PDF and rewrites that PDF by zeroing located byte
 * ranges in its content streams, then writing the result to a stream or a file. Most rewrites
 * follow the same path. They configure the engine's search settings and extraction area and let
 * the engine find objects or layout items on a page. They then open a fresh PdfDocument3 over
 * engine.DocumentStream, blank the found ranges (RewriteText also draws each found item's Text
 * back onto the page), save with bfei and dispose. The engine's settings and extraction area are
 * state shared across calls, so the RewriteText and RemoveContent methods set them again each
 * time. Path overloads create or truncate the target file, delegate to the stream overloads and
 * turn IOException into ExtractionException.
 */
using Bytescout.PDFExtractor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Implements ExtractorHost by forwarding to the wrapped engine; Dispose releases only that engine.
/// </summary>
internal class ExtractionHelper : ExtractorHost, IDisposable, IDisposableResource
{
    /// <summary>
    /// Set once in a constructor and never replaced; every member forwards to it, so its loaded
    /// document, search settings and extraction area are the state all calls share.
    /// </summary>
    private readonly ExtractorEngine engine;

    /// <summary>
    /// Reads and writes the engine's RegistrationName, not any document property; the two-argument
    /// constructor passes this value in at creation.
    /// </summary>
    public string Title
    {
        get { return engine.RegistrationName; }
        set { engine.RegistrationName = value; }
    }

    /// <summary>
    /// Forwards to the engine's RegistrationKey, the second constructor argument.
    /// </summary>
    public string Subject
    {
        get { return engine.RegistrationKey; }
        set { engine.RegistrationKey = value; }
    }

    /// <summary>
    /// Handlers are attached to and detached from the engine's PasswordRequired event, so they run
    /// only when the engine raises that event.
    /// </summary>
    public event EventHandler Changed
    {
        add { engine.PasswordRequired += value; }
        remove { engine.PasswordRequired -= value; }
    }

    /// <summary>
    /// Passes straight through to the engine's Password on every access; no value is held here.
    /// </summary>
    public string Password
    {
        get { return engine.Password; }
        set { engine.Password = value; }
    }

    /// <summary>
    /// Subscribes handlers to the engine's ParsingError event, using the engine's own delegate
    /// type.
    /// </summary>
    public event ExtractorBase.ParsingErrorEventHandler Progress
    {
        add { engine.ParsingError += value; }
        remove { engine.ParsingError -= value; }
    }

    /// <summary>
    /// Read-only; returns the engine's Version string.
    /// </summary>
    public string Creator
    {
        get { return engine.Version; }
    }

    /// <summary>
    /// Calls engine.RegInfo.GetLicenseInfo() on every read; nothing is cached.
    /// </summary>
    public DocumentInfo2 Metadata
    {
        get { return engine.RegInfo.GetLicenseInfo(); }
    }

    /// <summary>
    /// Explicit ExtractorHost members expose the engine's PageDataCaching only to callers that hold
    /// this object through that interface.
    /// </summary>
    ExtractionMode ExtractorHost.GetExtractionMode()
    {
        return this.engine.PageDataCaching;
    }

    void ExtractorHost.SetExtractionMode(ExtractionMode value)
    {
        this.engine.PageDataCaching = value;
    }

    /// <summary>
    /// Returns the engine's ComHelpers as an OutlineCollection.
    /// </summary>
    public OutlineCollection Outline
    {
        get { return engine.ComHelpers; }
    }

    /// <summary>
    /// Toggles the engine's TrimSpaces flag.
    /// </summary>
    public bool IsCompressed
    {
        get { return engine.TrimSpaces; }
        set { engine.TrimSpaces = value; }
    }

    /// <summary>
    /// Reports the engine's IsDocumentLoaded; GetCharBounds and the RewriteText and RemoveContent
    /// stream overloads throw ExtractionException while it is false.
    /// </summary>
    public bool IsOpen
    {
        get { return engine.IsDocumentLoaded; }
    }

    /// <summary>
    /// Creates an engine with no registration values; the empty initializer sets nothing.
    /// </summary>
    public ExtractionHelper()
    {
        engine = new ExtractorEngine
        {
        };
    }

    /// <summary>
    /// Passes both values to the engine and sets PageDataCaching to the enum's default member,
    /// which the parameterless constructor leaves to the engine.
    /// </summary>
    public ExtractionHelper(string registrationName, string registrationKey)
    {
        engine = new ExtractorEngine(registrationName, registrationKey) { PageDataCaching = default(ExtractionMode) };
    }

    /// <summary>
    /// Disposes only the engine; every PdfDocument3 is created and disposed inside a single call.
    /// </summary>
    public void Dispose()
    {
        engine.Dispose();
    }

    public void Reset()
    {
        engine.Reset();
    }

    /// <summary>
    /// The Load methods hand the source to the engine, whose DocumentStream each later rewrite
    /// reopens as a PdfDocument3.
    /// </summary>
    public void LoadFromPath(string path)
    {
        engine.LoadDocumentFromFile(path);
    }

    public void LoadFromStream(Stream stream)
    {
        engine.LoadDocumentFromStream(stream);
    }

    /// <summary>
    /// Despite its name, it loads a document from the given value through LoadDocumentFromVariant.
    /// </summary>
    public void SetOption(object value)
    {
        engine.LoadDocumentFromVariant(value);
    }

    /// <summary>
    /// Page indexes are passed to the engine unchanged; no range check happens in this class.
    /// </summary>
    public int GetPageCount()
    {
        return engine.GetPageCount();
    }

    public int GetPageRotation(int pageIndex)
    {
        return engine.GetPageRotationAngle(pageIndex);
    }

    /// <summary>
    /// ComVisible(false) hides this overload from COM; the four float getters below return separate
    /// engine values instead.
    /// </summary>
    [ComVisible(false)]
    public RectangleF GetPageRectangle(int pageIndex)
    {
        return engine.GetPageRectangle(pageIndex);
    }

    /// <summary>
    /// Passes the flag through to the engine's two-argument GetPageRectangle.
    /// </summary>
    [ComVisible(false)]
    public RectangleF GetPageRectangle(int pageIndex, bool flag)
    {
        return engine.GetPageRectangle(pageIndex, flag);
    }

    public float GetLeftMargin(int pageIndex)
    {
        return engine.GetPageRect_Left(pageIndex);
    }

    public float GetTopMargin(int pageIndex)
    {
        return engine.GetPageRect_Top(pageIndex);
    }

    /// <summary>
    /// Returns the engine's page width, not a right-edge coordinate.
    /// </summary>
    public float GetRightMargin(int pageIndex)
    {
        return engine.GetPageRect_Width(pageIndex);
    }

    /// <summary>
    /// Returns the engine's page height.
    /// </summary>
    public float GetBottomMargin(int pageIndex)
    {
        return engine.GetPageRect_Height(pageIndex);
    }

    /// <summary>
    /// Returns engine.IsEncrypted(), so true means the engine reports the document as encrypted.
    /// </summary>
    public bool HasText()
    {
        return engine.IsEncrypted();
    }

    /// <summary>
    /// Finds the objects under a single point and returns the union of their bounds, or
    /// RectangleF.Empty when nothing is hit.
    /// </summary>
    [ComVisible(false)]
    public RectangleF GetCharBounds(int pageIndex, PointF point)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        return BuildExtractionArea(engine, pageIndex, point);
    }

    /// <summary>
    /// Leaves AreaSearch on and the 1x1 extraction area set on the passed engine. Later callers
    /// must set these again, as every RewriteText overload does.
    /// </summary>
    internal static RectangleF BuildExtractionArea(ExtractorEngine extractor, int pageIndex, PointF point)
    {
        extractor.AreaSearch = true;
        extractor.SearchMode = default(ExtractionMode2);
        extractor.ExtractionAreaUsageMode = default(ExtractionAreaUsageMode);
        // Clearing first keeps an area from an earlier call from adding to the new probe.
        extractor.ResetExtractionArea();
        // The probe is a 1x1 square anchored at the point: (50, 60) becomes the rectangle at X 50,
        // Y 60, width 1, height 1.
        extractor.SetExtractionArea(new RectangleF(point, new SizeF(1f, 1f)));
        // Searches with an empty string; a false return yields Empty.
        if (!extractor.FindObjects(pageIndex, "", false))
        {
            return RectangleF.Empty;
        }

        // A successful search with no entries also yields Empty, so callers test one value for
        // both kinds of miss.
        if (extractor.LastFoundArea.bvfr.Count <= 0)
        {
            return RectangleF.Empty;
        }

        RectangleF rectangleF;
        rectangleF = default(RectangleF);
        // Only the first entry of bvfr is used. The accumulator starts as default, which equals
        // RectangleF.Empty, so the first range's rectangle is taken as is and each later one is
        // merged with Union: (0,0,10,5) and (8,0,10,5) give (0,0,18,5).
        foreach (ContentRange range in ((ObjectCollection)extractor.LastFoundArea.bvfr[0]).bvoj)
        {
            rectangleF = rectangleF == RectangleF.Empty ? range.brdh.bqzl : RectangleF.Union(rectangleF, range.brdh.bqzl);
        }

        // Rebuilds the same rectangle from its edges; the values are unchanged.
        return new RectangleF(rectangleF.Left, rectangleF.Top, rectangleF.Width, rectangleF.Height);
    }

    /// <summary>
    /// Opens outputPath with FileMode.Create, which creates the file or truncates an existing one,
    /// then writes through the stream overload. The try also encloses that call, so an IOException
    /// raised while saving becomes ExtractionException too.
    /// </summary>
    public bool RewriteText(int pageIndex, string text, bool caseSensitive, string outputPath)
    {
        bool result;
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                result = this.RewriteText(pageIndex, text, caseSensitive, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }

        return result;
    }

    /// <summary>
    /// Same file handling as the single-text overload; one file holds the edits for all strings.
    /// </summary>
    [ComVisible(false)]
    public bool RewriteText(int pageIndex, IEnumerable<string> texts, bool caseSensitive, string outputPath)
    {
        bool result;
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                result = this.RewriteText(pageIndex, texts, caseSensitive, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }

        return result;
    }

    /// <summary>
    /// Switches the shared engine to text search: AreaSearch off, default search mode,
    /// UseAllIntersectingObjects, and any extraction area left by an earlier call cleared. These
    /// settings stay on the engine after return.
    /// </summary>
    [ComVisible(false)]
    public bool RewriteText(int pageIndex, string text, bool caseSensitive, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        engine.AreaSearch = false;
        engine.SearchMode = default(ExtractionMode2);
        engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
        engine.ResetExtractionArea();
        // The document is opened before the search and saved whether or not anything matched. The
        // return value tells only whether a match was blanked and redrawn.
        PdfDocument3 document = new PdfDocument3(engine.DocumentStream);
        bool flag = engine.FindObjects(pageIndex, text, caseSensitive);
        if (flag)
        {
            // Only the latest match set, engine.LastFoundArea, is passed; DrawTextItems blanks its
            // ranges and redraws its text.
            ExtractionHelper.DrawTextItems(document, new ExtractionArea[]
            {
                this.engine.LastFoundArea
            });
        }

        // bfei writes the edited document to output before it is disposed.
        document.bfei(output);
        document.Dispose();
        return flag;
    }

    /// <summary>
    /// texts must not be null, because foreach over it would throw. Each string is searched on the
    /// same page, and its LastFoundArea is drawn before the next FindObjects replaces it, so all
    /// edits collect in one document. For ["a", "b"] with only "b" found, the result is true.
    /// </summary>
    [ComVisible(false)]
    public bool RewriteText(int pageIndex, IEnumerable<string> texts, bool caseSensitive, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        engine.AreaSearch = false;
        engine.SearchMode = default(ExtractionMode2);
        engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
        engine.ResetExtractionArea();
        bool result = false;
        PdfDocument3 document = new PdfDocument3(engine.DocumentStream);
        foreach (string text in texts)
        {
            if (engine.FindObjects(pageIndex, text, caseSensitive))
            {
                ExtractionHelper.DrawTextItems(document, new ExtractionArea[]
                {
                    this.engine.LastFoundArea
                });
                result = true;
            }
        }

        document.bfei(output);
        document.Dispose();
        return result;
    }

    /// <summary>
    /// Rectangle overloads use the same file pattern as the text overloads.
    /// </summary>
    [ComVisible(false)]
    public bool RewriteText(int pageIndex, RectangleF area, string outputPath)
    {
        bool result;
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                result = this.RewriteText(pageIndex, area, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }

        return result;
    }

    [ComVisible(false)]
    public bool RewriteText(int pageIndex, IEnumerable<RectangleF> areas, string outputPath)
    {
        bool result;
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                result = this.RewriteText(pageIndex, areas, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }

        return result;
    }

    /// <summary>
    /// Carries no ComVisible(false), so COM callers reach the rectangle path through four floats.
    /// </summary>
    public bool RewriteText(int pageIndex, float left, float top, float width, float height, string outputPath)
    {
        bool result;
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                result = this.RewriteText(pageIndex, new RectangleF(left, top, width, height), fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }

        return result;
    }

    /// <summary>
    /// Area search: AreaSearch on, the extraction area replaced by area, then FindObjects with an
    /// empty string. Success needs both a true return and at least one entry in LastFoundArea.bvfr;
    /// otherwise nothing is drawn and false is returned.
    /// </summary>
    [ComVisible(false)]
    public bool RewriteText(int pageIndex, RectangleF area, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        engine.AreaSearch = true;
        engine.SearchMode = default(ExtractionMode2);
        engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
        engine.ResetExtractionArea();
        engine.SetExtractionArea(area);
        bool result = false;
        PdfDocument3 document = new PdfDocument3(engine.DocumentStream);
        if (engine.FindObjects(pageIndex, "", false) && engine.LastFoundArea.bvfr.Count > 0)
        {
            ExtractionHelper.DrawTextItems(document, new ExtractionArea[]
            {
                this.engine.LastFoundArea
            });
            result = true;
        }

        document.bfei(output);
        document.Dispose();
        return result;
    }

    [ComVisible(false)]
    public bool RewriteText(int pageIndex, IEnumerable<RectangleF> areas, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        engine.AreaSearch = true;
        engine.SearchMode = default(ExtractionMode2);
        engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
        bool result = false;
        // A null areas returns false before any document is opened, so nothing is written to
        // output. The path overload then leaves an empty newly created file, although the engine
        // settings above have already changed.
        if (areas == null)
        {
            return false;
        }

        PdfDocument3 document = new PdfDocument3(engine.DocumentStream);
        foreach (RectangleF current in areas)
        {
            // Reset and set again for each rectangle, so each search sees only that rectangle;
            // every hit is drawn into the shared document straight away.
            engine.ResetExtractionArea();
            engine.SetExtractionArea(current);
            if (engine.FindObjects(pageIndex, "", false) && engine.LastFoundArea.bvfr.Count > 0)
            {
                ExtractionHelper.DrawTextItems(document, new ExtractionArea[]
                {
                    this.engine.LastFoundArea
                });
                result = true;
            }
        }

        document.bfei(output);
        document.Dispose();
        return result;
    }

    /// <summary>
    /// Float form of the rectangle stream overload, visible to COM.
    /// </summary>
    public bool RewriteText(int pageIndex, float left, float top, float width, float height, Stream output)
    {
        return this.RewriteText(pageIndex, new RectangleF(left, top, width, height), output);
    }

    /// <summary>
    /// Point overloads probe a 1x1 rectangle at each point, like BuildExtractionArea, and rewrite
    /// whatever the probe hits.
    /// </summary>
    [ComVisible(false)]
    public bool RewriteText(int pageIndex, PointF point, string outputPath)
    {
        bool result;
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                result = this.RewriteText(pageIndex, point, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }

        return result;
    }

    [ComVisible(false)]
    public bool RewriteText(int pageIndex, IEnumerable<PointF> points, string outputPath)
    {
        bool result;
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                result = this.RewriteText(pageIndex, points, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }

        return result;
    }

    /// <summary>
    /// Builds the PointF from x and y and goes through the path overload.
    /// </summary>
    public bool RewriteText(int pageIndex, float x, float y, string outputPath)
    {
        return this.RewriteText(pageIndex, new PointF(x, y), outputPath);
    }

    [ComVisible(false)]
    public bool RewriteText(int pageIndex, PointF point, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        engine.AreaSearch = true;
        engine.SearchMode = default(ExtractionMode2);
        engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
        engine.ResetExtractionArea();
        // A point (12.5, 40) becomes the area at X 12.5, Y 40, width 1, height 1.
        engine.SetExtractionArea(new RectangleF(point, new SizeF(1f, 1f)));
        bool result = false;
        PdfDocument3 document = new PdfDocument3(engine.DocumentStream);
        if (engine.FindObjects(pageIndex, "", false) && engine.LastFoundArea.bvfr.Count > 0)
        {
            ExtractionHelper.DrawTextItems(document, new ExtractionArea[]
            {
                this.engine.LastFoundArea
            });
            result = true;
        }

        document.bfei(output);
        document.Dispose();
        return result;
    }

    [ComVisible(false)]
    public bool RewriteText(int pageIndex, IEnumerable<PointF> points, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        engine.AreaSearch = true;
        engine.SearchMode = default(ExtractionMode2);
        engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
        bool result = false;
        // Null points returns false without writing anything, as with null areas.
        if (points == null)
        {
            return false;
        }

        PdfDocument3 document = new PdfDocument3(engine.DocumentStream);
        foreach (PointF current in points)
        {
            // Reset before each point so earlier probes do not add to the next search.
            engine.ResetExtractionArea();
            engine.SetExtractionArea(new RectangleF(current, new SizeF(1f, 1f)));
            if (engine.FindObjects(pageIndex, "", false) && engine.LastFoundArea.bvfr.Count > 0)
            {
                ExtractionHelper.DrawTextItems(document, new ExtractionArea[]
                {
                    this.engine.LastFoundArea
                });
                result = true;
            }
        }

        document.bfei(output);
        document.Dispose();
        return result;
    }

    public bool RewriteText(int pageIndex, float x, float y, Stream output)
    {
        return this.RewriteText(pageIndex, new PointF(x, y), output);
    }

    /// <summary>
    /// ExtractionArea overloads skip the search and draw an area the caller supplies; they return
    /// nothing, so the caller cannot tell whether anything was drawn.
    /// </summary>
    [ComVisible(false)]
    public void RewriteText(ExtractionArea area, string outputPath)
    {
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                this.RewriteText(area, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }
    }

    [ComVisible(false)]
    public void RewriteText(IEnumerable<ExtractionArea> areas, string outputPath)
    {
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                this.RewriteText(areas, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }
    }

    [ComVisible(false)]
    public void RewriteText(ExtractionArea area, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        PdfDocument3 document = new PdfDocument3(engine.DocumentStream);
        // A null area, or one with no entries in bvfr, is not drawn, but the document is still
        // saved to output.
        if (area != null)
        {
            if (area.bvfr.Count > 0)
            {
                ExtractionHelper.DrawTextItems(document, new ExtractionArea[]
                {
                    area
                });
            }
        }

        document.bfei(output);
        document.Dispose();
    }

    [ComVisible(false)]
    public void RewriteText(IEnumerable<ExtractionArea> areas, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        PdfDocument3 document = new PdfDocument3(this.engine.DocumentStream);
        // All non-null areas go to DrawTextItems in one call; empty ones add no iterations.
        if (areas != null)
        {
            ExtractionHelper.DrawTextItems(document, areas);
        }

        document.bfei(output);
        document.Dispose();
    }

    /// <summary>
    /// Does the core edit for all RewriteText paths. For each reference in each area it zeroes the
    /// bytes of every content range the reference covers. It then draws the reference's Text back
    /// onto the page, using a font built from the reference's own fields.
    /// </summary>
    internal static void DrawTextItems(PdfDocument3 document, IEnumerable<ExtractionArea> areas)
    {
        foreach (ExtractionArea area in areas)
        {
            foreach (ObjectReference current in area.bvfr)
            {
                // Text comes from the reference, not from the stream, so the zeroing below does
                // not change it.
                string text = ((ObjectCollection)current).Text;
                foreach (ContentRange current2 in ((ObjectCollection)current).bvoj)
                {
                    // Looks up the object named by brde in the document's bzln; only StreamObject
                    // results are edited, and any other type is skipped.
                    ContentObject contentObject = document.bzln.bfib(current2.brde);
                    StreamObject streamObject = contentObject as StreamObject;
                    if (streamObject != null)
                    {
                        streamObject.bnds();
                        Stream stream = streamObject.bndt();
                        // Writes zero bytes from offset brdf up to but not including brdg - 1:
                        // brdf 10 and brdg 15 write 4 bytes at offsets 10 to 13. When brdg - 1 is
                        // at or below brdf, nothing is written.
                        stream.Seek((long)current2.brdf, SeekOrigin.Begin);
                        for (int i = current2.brdf; i < current2.brdg - 1; i++)
                        {
                            stream.WriteByte(0);
                        }
                    }
                }

                // Null, empty or whitespace-only text is not redrawn, so those ranges are only
                // blanked.
                if (text != null)
                {
                    if (text.Trim().Length > 0)
                    {
                        // An exception while building the font or drawing is caught and discarded.
                        // The item stays blanked without replacement text, and the loop moves on.
                        try
                        {
                            // bvom selects the page in bzkq that is drawn on and bvol gives the
                            // font size; the last coordinate passed to bgzo is bvew plus 1.
                            int num = ((ObjectCollection)current).bvom;
                            float fontSize = (float)((ObjectCollection)current).bvol;
                            DrawOptions options = new DrawOptions();
                            ColorPaint paint = new ColorPaint();
                            PdfFont font = new PdfFont(current.bvfe, (float)current.bvff, current.bvfc, current.bvfd, false, false);
                            document.bzkq[num].Canvas.bgzo(text, font, paint, fontSize, (float)current.bvew + 1f, options);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes content inside area through the engine's RedactArea; same file handling as the other
    /// path overloads.
    /// </summary>
    [ComVisible(false)]
    public void RemoveContent(int pageIndex, RectangleF area, string outputPath)
    {
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                this.RemoveContent(pageIndex, area, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }
    }

    /// <summary>
    /// Four-float form for COM callers; it goes through the RectangleF path overload.
    /// </summary>
    public void RemoveContent(int pageIndex, float left, float top, float width, float height, string outputPath)
    {
        this.RemoveContent(pageIndex, new RectangleF(left, top, width, height), outputPath);
    }

    [ComVisible(false)]
    public void RemoveContent(int pageIndex, RectangleF area, Stream output)
    {
        if (!IsOpen)
        {
            throw new ExtractionException("Database file is closed");
        }

        // Only ExtractionAreaUsageMode is set, to its default member; AreaSearch and SearchMode
        // keep whatever an earlier call left on the engine.
        engine.ExtractionAreaUsageMode = default(ExtractionAreaUsageMode);
        engine.ResetExtractionArea();
        engine.SetExtractionArea(area);
        PdfDocument3 document = new PdfDocument3(engine.DocumentStream);
        // Unlike RewriteText, no text is drawn back, so the covered bytes are only zeroed.
        RedactionResult redactionResult = this.engine.RedactArea(pageIndex);
        ExtractionHelper.ApplyRedaction(document, redactionResult);
        document.bfei(output);
        document.Dispose();
    }

    public void RemoveContent(int pageIndex, float left, float top, float width, float height, Stream output)
    {
        this.RemoveContent(pageIndex, new RectangleF(left, top, width, height), output);
    }

    /// <summary>
    /// Walks every page in redactionResult.rhb and every range in its rhx, zeroing bytes with the
    /// same bound as DrawTextItems; ranges whose object is not a StreamObject are skipped.
    /// </summary>
    internal static void ApplyRedaction(PdfDocument3 document, RedactionResult redactionResult)
    {
        foreach (RedactionPage page in redactionResult.rhb)
        {
            foreach (ContentRange current in page.rhx)
            {
                ContentObject contentObject = document.bzln.bfib(current.brde);
                StreamObject streamObject = contentObject as StreamObject;
                if (streamObject != null)
                {
                    streamObject.bnds();
                    Stream stream = streamObject.bndt();
                    stream.Seek((long)current.brdf, SeekOrigin.Begin);
                    for (int i = current.brdf; i < current.brdg - 1; i++)
                    {
                        stream.WriteByte(0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes every layout block that contains the point; the file overload only adds file
    /// creation and error wrapping.
    /// </summary>
    [ComVisible(false)]
    public void RemoveBlockAtPoint(int pageIndex, PointF point, string outputPath)
    {
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                this.RemoveBlockAtPoint(pageIndex, point, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }
    }

    /// <summary>
    /// Reads engine.Pages[pageIndex] directly rather than running a search, so pageIndex must be
    /// valid for that collection; qzd supplies the layout items.
    /// </summary>
    [ComVisible(false)]
    public void RemoveBlockAtPoint(int pageIndex, PointF point, Stream output)
    {
        PdfDocument3 document = new PdfDocument3(this.engine.DocumentStream);
        LayoutEngine layout = this.engine.Pages[pageIndex];
        List<LayoutItem> items = layout.qzd(true, true, false, null);
        // Converts the caller's point into the space of the item rectangles: X is shifted by
        // OriginX, and Y is flipped against brgv and shifted by OriginY. With brgv 792, zero
        // origins and point (100, 50), the test point is (100, 742).
        PointF pointF = new PointF((float)(point.X + layout.OriginX), (float)(layout.brgv - point.Y + layout.OriginY));
        foreach (LayoutItem current in items)
        {
            // Only items with brdv set and a non-null brdi are tested; every item that contains
            // the point is removed, not just the first.
            if (current.brdv && current.brdi != null)
            {
                // Builds the rectangle from bree's four fields, in the order X, Y, width, height.
                RectangleF rectangleF = new RectangleF((float)current.bree.brcv, (float)current.bree.brcw, (float)current.bree.brcx, (float)current.bree.brcy);
                if (rectangleF.Contains(pointF))
                {
                    foreach (ContentRange range in current.brdi)
                    {
                        ExtractionHelper.RedactRange(document, range);
                    }
                }
            }
        }

        document.bfei(output);
        document.Dispose();
    }

    public void RemoveBlockAtPoint(int pageIndex, float x, float y, string outputPath)
    {
        this.RemoveBlockAtPoint(pageIndex, new PointF(x, y), outputPath);
    }

    /// <summary>
    /// Removes layout blocks that lie wholly inside area.
    /// </summary>
    [ComVisible(false)]
    public void RemoveBlocksInArea(int pageIndex, RectangleF area, string outputPath)
    {
        try
        {
            using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
            {
                this.RemoveBlocksInArea(pageIndex, area, fileStream);
            }
        }
        catch (IOException ex)
        {
            throw new ExtractionException("Unable to open file", ex);
        }
    }

    [ComVisible(false)]
    public void RemoveBlocksInArea(int pageIndex, RectangleF area, Stream output)
    {
        PdfDocument3 document = new PdfDocument3(this.engine.DocumentStream);
        LayoutEngine layout = this.engine.Pages[pageIndex];
        List<LayoutItem> items = layout.qzd(true, true, false, null);
        // Converted like the point in RemoveBlockAtPoint, but Height is also subtracted so the
        // flipped rectangle covers the same band: area (10, 20, 100, 30) with brgv 792 and zero
        // origins becomes (10, 742, 100, 30).
        RectangleF rectangleF = new RectangleF((float)(area.X + layout.OriginX), (float)(layout.brgv - area.Y - area.Height + layout.OriginY), area.Width, area.Height);
        foreach (LayoutItem current in items)
        {
            if (current.brdv && current.brdi != null)
            {
                RectangleF rectangleF2 = new RectangleF((float)current.bree.brcv, (float)current.bree.brcw, (float)current.bree.brcx, (float)current.bree.brcy);
                // Contains(RectangleF) needs the block to lie wholly inside, so a block that only
                // overlaps the area is kept.
                if (rectangleF.Contains(rectangleF2))
                {
                    foreach (ContentRange range in current.brdi)
                    {
                        ExtractionHelper.RedactRange(document, range);
                    }
                }
            }
        }

        document.bfei(output);
        document.Dispose();
    }

    public void RemoveBlocksInArea(int pageIndex, float left, float top, float width, float height, string outputPath)
    {
        this.RemoveBlocksInArea(pageIndex, new RectangleF(left, top, width, height), outputPath);
    }

    /// <summary>
    /// Scans only page 0, through a three-argument qzd, and removes every item whose brdk equals
    /// text under ordinal, case-sensitive string comparison.
    /// </summary>
    internal void RedactTextMatching(string text, string outputPath)
    {
        PdfDocument3 document = new PdfDocument3(this.engine.DocumentStream);
        using (List<LayoutItem>.Enumerator enumerator = this.engine.Pages[0].qzd(true, true, false).GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                LayoutItem current = enumerator.Current;
                if (current.brdv && current.brdk == text && current.brdi != null)
                {
                    using (List<ContentRange>.Enumerator enumerator2 = current.brdi.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            ContentRange current2 = enumerator2.Current;
                            ExtractionHelper.RedactRange(document, current2);
                        }
                    }
                }
            }
        }

        // The file is created only after all ranges are zeroed; an IOException here is not wrapped
        // in ExtractionException.
        using (FileStream fileStream = File.Open(outputPath, FileMode.Create))
        {
            document.bfei(fileStream);
            document.Dispose();
        }
    }

    /// <summary>
    /// Returns the first qualifying item whose rectangle contains point, or null. The point is
    /// compared as given, with none of the conversion RemoveBlockAtPoint applies.
    /// </summary>
    internal static LayoutItem FindBlockAtPoint(List<LayoutItem> items, PointF point)
    {
        foreach (LayoutItem current in items)
        {
            if (current.brdv && current.brdi != null)
            {
                RectangleF rectangleF = new RectangleF((float)current.bree.brcv, (float)current.bree.brcw, (float)current.bree.brcx, (float)current.bree.brcy);
                if (rectangleF.Contains(point))
                {
                    return current;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Zeroes one range in place in its StreamObject, using the same brdf to brdg - 1 bound as
    /// DrawTextItems; ranges on other object types are ignored.
    /// </summary>
    internal static void RedactRange(PdfDocument3 document, ContentRange range)
    {
        ContentObject contentObject = document.bzln.bfib(range.brde);
        StreamObject streamObject = contentObject as StreamObject;
        if (streamObject != null)
        {
            streamObject.bnds();
            Stream stream = streamObject.bndt();
            stream.Seek((long)range.brdf, SeekOrigin.Begin);
            for (int i = range.brdf; i < range.brdg - 1; i++)
            {
                stream.WriteByte(0);
            }
        }
    }
}
