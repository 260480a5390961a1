/*
 * Turns a loaded PDF into a searchable one: each page in a chosen range is run through OCR, and
 * its recognized words are drawn as text over the page into an output stream. Save clamps the page
 * range. When DiscardExistingDocumentText is set, Save first zeroes existing text bytes in a copy
 * of the document, reloads that copy and calls itself again. Otherwise it configures each lazily
 * created page through SetupExtractor, collects words with RecognizeWords, and hands them to a
 * page stamper. The stamper is saved even when processing fails or is cancelled. Settings are
 * validated against the Tesseract data folder before recognition, and only non-default ones are
 * written to a profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

using Bytescout.PDFExtractor;

internal class SearchablePdfMaker : ExtractorBase, IPdfDocument {
    #region Fields
    /// <summary>
    /// Stays null until Pages is first read with a document loaded, and is set back to null by
    /// DisposePages.
    /// </summary>
    private DisposableList<LayoutEngine> mypages;
    private string _tessdataPath;
    private bool _detectPageRotation;
    /// <summary>
    /// Backing value of Confidence, set once per non-cleaning Save to the mean OCR confidence of
    /// the processed pages.
    /// </summary>
    private float _averagePageProcessingQuality;
    private bool _keepOriginalRotation;
    private bool _skipPageLayout;
    private string _fontFace;
    private bool _discardExistingDocumentText;
    private string _ocrLanguage = StringDecoder.Lookup("", 63415);
    /// <summary>
    /// 300 matches the DefaultValue attribute and the default that SerializeForProfile leaves out.
    /// </summary>
    private float _ocrResolution = 300f;
    private readonly ImagePreprocessingFiltersCollection _OCRImagePreprocessingFilters = new ImagePreprocessingFiltersCollection();
    private RuleCollection _annotations = new RuleCollection();
    #endregion
    #region Properties
    /// <summary>
    /// Pages are built on first access from the current Document; with no document loaded this
    /// returns null.
    /// </summary>
    internal override DisposableList<LayoutEngine> Pages {
        get {
            if (mypages == null && Document != null)
                mypages = new DisposableList<LayoutEngine>(PageData.CreatePages(Document));
            return mypages;
        }
    }
    [Browsable(false)]
    public string OutputFolder {
        get { return _tessdataPath; }
        // Null restores the "tessdata" folder next to the executing assembly; any other value
        // loses trailing slashes, so "data/tess/" becomes "data/tess".
        set {
            if (value == null)
                _tessdataPath = GetDefaultTessdataPath();
            else
                _tessdataPath = value.TrimEnd('\\', '/');
        }
    }
    private string GetDefaultTessdataPath() {
        return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "tessdata");
    }
    [Description("Language of OCR (Optical Character Recognition). You can combine languages using '+' symbol. This allows to process mixed-language documents.")]
    [Category("Optical Character Recognition")]
    [DefaultValue("eng")]
    public string OCRLanguage {
        get {
            return _ocrLanguage;
        }
        set {
            _ocrLanguage = value;
        }
    }
    [Description("Resolution of OCR (Optical Character Recognition).")]
    [Category("Optical Character Recognition")]
    [DefaultValue(300f)]
    public float OCRResolution {
        get {
            return _ocrResolution;
        }
        set {
            _ocrResolution = value;
        }
    }
    [Description("A set of image processing filters to apply to the document page before OCR. Combination of different filers may improve the recognition of low-quality scanned documents.")]
    [Category("Optical Character Recognition")]
    public ImagePreprocessingFiltersCollection OCRImagePreprocessingFilters {
        get {
            return _OCRImagePreprocessingFilters;
        }
        // The readonly instance is kept and refilled rather than replaced, so callers holding the
        // old reference see the new filters; assigning null just empties it.
        set {
            _OCRImagePreprocessingFilters.Clear();
            if (value != null)
                _OCRImagePreprocessingFilters.AddRange(value);

        }
    }
    [Browsable(false)]
    public RuleCollection Annotations {
        get {
            return _annotations;
        }
        set {
            _annotations = value;
        }
    }
    [Description("Sets whether to detect scanned page rotation. Slightly slows down the processing.")]
    [Category("Optical Character Recognition")]
    [DefaultValue(false)]
    public bool OCRDetectPageRotation {
        get {
            return _detectPageRotation;
        }
        set {
            _detectPageRotation = value;
        }
    }
    [Browsable(false)]
    public float Confidence {
        get {
            return _averagePageProcessingQuality;
        }
        private protected set {
            _averagePageProcessingQuality = value;
        }
    }
    [Description("Sets whether to keep the original rotation of the document after making it searchable.")]
    [DefaultValue(false)]
    public bool KeepOriginalRotation {
        get {
            return _keepOriginalRotation;
        }
        set {
            _keepOriginalRotation = value;
        }
    }
    /// <summary>Whether a page recognized before keeps its words (else it is recognized again).</summary>
    [Browsable(false)]
    public bool UseCachedResults { get; set; } = true;

    /// <summary>Raised before Save overwrites a file; cancel keeps the file and saves nothing.</summary>
    public event ParsingErrorEventHandler OutputFileExists;

    [Browsable(false)]
    public bool SkipPageLayout {
        get {
            return _skipPageLayout;
        }
        set { _skipPageLayout = value; }
    }
    [Description(" Font used to put invisible text. By default the 'Helvetica' is used, but this font does not contain Unicode character ranges. If you process document containing Chinese, Japanese, Korean characters (or any other Unicode charsets) you should set the font name containing required characters, for example, 'Arial Unicode MS', 'Microsoft JhengHei', etc.")]
    public string LabelingFont {
        get {
            return _fontFace;
        }
        set {
            _fontFace = value;
        }
    }
    [Description("Sets whether to discard any existing text in the document. Default is 'false' - combine the recognized text with existing content.")]
    [DefaultValue(false)]
    public bool DiscardExistingDocumentText {
        get {
            return _discardExistingDocumentText;
        }
        set {
            _discardExistingDocumentText = value;
        }
    }
    [Description("Sets whether to disable the automatic segmentation. All pages will be treated as containing sparse text (as a typical document such as an invoice).")]
    [Category("Optical Character Recognition")]
    [DefaultValue(false)]
    public bool OCRDisableAutoSegmentation {
        set;
        get;
    }
    #endregion
    #region Constructor
    public SearchablePdfMaker() {
        InitDefaultSettings();
    }
    public SearchablePdfMaker(string regCode, string regName)
        : base(regCode, regName) {
        InitDefaultSettings();
    }

    /// <summary>
    /// Shared by both constructors so the default Tesseract folder is always set before any OCR
    /// call.
    /// </summary>
    private void InitDefaultSettings() {
        PageDataCaching = default(ExtractionMode);
        _tessdataPath = GetDefaultTessdataPath();
    }

    #endregion

    #region IDisposable Members

    public override void Reset() {
        DisposePages();
        base.Reset();
    }

    /// <summary>
    /// Disposes every page still present, skipping slots already emptied by ClearPage, so the next
    /// read of Pages rebuilds them from the document.
    /// </summary>
    private void DisposePages() {
        if (mypages != null) {
            foreach (LayoutEngine page in mypages) {
                if (page != null)
                    page.Dispose();
            }
            mypages = null;
        }
    }
    #endregion

    #region IPdfDocument Members

    /// <summary>
    /// Works only on pages already created; it reads the field directly and does not trigger lazy
    /// creation. A page cleared once cannot be cleared again, because the null slot makes the next
    /// call throw.
    /// </summary>
    internal void ClearPage(int pageIndex) {
        if (Document == null || mypages == null)
            throw new ExtractionException("Add open or create a document first.");
        if (pageIndex < 0 || pageIndex > mypages.Count - 1)
            throw new ExtractionException("Invalid page index.");
        if (mypages[pageIndex] == null)
            throw new ExtractionException("Page is not available; probably processed and disposed already.");

        if (mypages[pageIndex] != null) {
            mypages[pageIndex].Dispose();
            mypages[pageIndex] = null;
        }
    }

    /// <summary>
    /// Copies the current settings onto a page each time it is about to be recognized, so property
    /// changes made between calls take effect. OutputFolder goes into fontFamily, OCRLanguage into
    /// fontStyle and OCRResolution into scaleFactor.
    /// </summary>
    internal override void SetupExtractor(LayoutEngine page) {
        page.qrg = true;
        page.qrd = true;
        page.qre = true;
        page.qrf = false;
        // Searchable when existing text is discarded, Combine when recognized text is merged with
        // it.
        page.Kind = DiscardExistingDocumentText ? ImageMode.Searchable : ImageMode.Combine;
        page.fontFamily = this.OutputFolder;
        page.fontStyle = OCRLanguage;
        page.scaleFactor = OCRResolution;
        page.keepWithNext = OCRDetectPageRotation;
        page.skipLayout = SkipPageLayout;
        page.CompareShading = true;
        page.OCRDisableAutoSegmentation = OCRDisableAutoSegmentation;
        page.CurrentState = DetectionMode.UseIntersectingObjects;

        // The list is cleared before refilling, so repeated calls on one page do not pile up
        // filters.
        page.OcrPageRotationWorkRegions.Clear();
        page.OcrPageRotationWorkRegions.AddRange(OCRImagePreprocessingFilters.GetCollection());
        // Replacement rules are only converted and assigned when annotations exist; with none, the
        // page keeps whatever list it already had.
        if (Annotations.Count > 0) {
            ArrayList rules = new ArrayList();
            foreach (ReplaceRule rule in Annotations) {
                rules.Add(new ReplacementRule(rule.SearchString, rule.ReplacementString, rule.IsRegex, rule.Options));
            }
            page.OCRPageRotationWorkRegionsList = rules;
        }
        // Validation runs after the page is configured and throws before any recognition starts.
        EnsureOCRSettingsAreCorrect();
    }

    /// <summary>
    /// Throws if the registration lacks OCR licensing, the data folder is missing, the language is
    /// empty, or any listed language lacks a data file. For example, "eng+deu" needs
    /// eng.traineddata and deu.traineddata in OutputFolder, and "eng++" checks only eng because
    /// empty entries are dropped.
    /// </summary>
    private void EnsureOCRSettingsAreCorrect() {
        if (RegInfo.IsRegistered && !RegInfo.OcrLicensed)
            throw new ExtractionException(StringDecoder.Lookup("", 58833));
        if (string.IsNullOrEmpty(OutputFolder) || !System.IO.Directory.Exists(OutputFolder))
            throw new ExtractionException("Tesseract data path not found.");
        if (string.IsNullOrEmpty(OCRLanguage))
            throw new ExtractionException("Expected default OCR language.");
        string[] languages = OCRLanguage.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < languages.Length; i++) {
            string lang = languages[i];
            if (!File.Exists(Path.Combine(OutputFolder, lang + ".traineddata")))
                throw new ExtractionException(@"Language definition file '" + OutputFolder + @"\" + lang + ".traineddata' not found.\nPlease read the documentation on how to obtain language OCR definition files.");
        }
    }

    /// <summary>
    /// lastPage -1 is clamped to the last page, so this saves the whole document.
    /// </summary>
    public void Save(String file) {
        Save(file, 0, -1);
    }

    /// <summary>
    /// Passing firstPage as both bounds saves a single page.
    /// </summary>
    public void Save(String file, int firstPage) {
        Save(file, firstPage, firstPage);
    }

    /// <summary>
    /// Handlers of OutputFileExists can cancel; in that case the existing file is left alone and
    /// the method returns without writing. FileMode.Create truncates an existing file, and IO
    /// failures are rewrapped as ExtractionException.
    /// </summary>
    public void Save(String file, int firstPage, int lastPage) {
        bool cancel = false;
        if (File.Exists(file))
            OutputFileExists?.Invoke(this, file, ref cancel);
        if (cancel)
            return;
        try {
            using (FileStream fs = new FileStream(file, FileMode.Create))
                Save(fs, firstPage, lastPage);
        } catch (IOException ex) {
            throw new ExtractionException(StringDecoder.Lookup("", 57445), ex);
        }
    }

    [ComVisible(false)]
    public void Save(Stream fs) {
        Save(fs, 0, -1);
    }

    [ComVisible(false)]
    public void Save(Stream fs, int firstPage) {
        Save(fs, firstPage, firstPage);
    }

    [ComVisible(false)]
    public void Save(Stream stream, int firstPage, int lastPage) {
        if (Document == null)
            throw new ExtractionException("No document is loaded.");
        // Clamping: with 5 pages, Save(s, 2, 10) processes pages 2 to 4. Save(s, 7) clamps
        // lastPage to 4 and then throws, because 7 > 4.
        if (firstPage < 0)
            firstPage = 0;
        if (lastPage < 0 || lastPage > Pages.Count - 1)
            lastPage = Pages.Count - 1;
        if (firstPage > lastPage)
            throw new ExtractionException("Invalid range of pages selected for processing.");

        if (stream == null || !stream.CanWrite)
            throw new ArgumentException("Output stream must be writeable.", "stream");

        // Runs after the argument checks and before either the cleaning path or the page loop.
        ProcessDeferredProfiles();

        if (DiscardExistingDocumentText) {
            // to remove the existing content first, we save the modified document (without text) to temporary stream,
            // create new document (in memory) and work with this new document
            MemoryStream cleanedDocument = new MemoryStream();
            // The original stream position is saved and restored around the copy, so the
            // document's stream is left where it was.
            long initialPosition = DocumentStream.Position;
            DocumentStream.Position = 0;
            DocumentStream.CopyTo(cleanedDocument);
            DocumentStream.Position = initialPosition;
            MemoryStream temporaryResultStream = new MemoryStream();
            // A separate engine searches each page in range with an empty pattern and regex search
            // enabled. Every matched content range is then located in a second parse of the same
            // copy.
            using (ExtractorEngine cleaner = new ExtractorEngine(RegistrationName, RegistrationKey)) {
                cleaner.Password = Password;
                cleaner.LoadDocumentFromStream(cleanedDocument);

                cleaner.RegexSearch = true;
                cleaner.SearchMode = default(ExtractionMode2);
                cleaner.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;

                using (PdfDocument3 cleanerPageFactory = new PdfDocument3(cleanedDocument)) {
                    for (int i = firstPage; i <= lastPage; i++) {
                        if (cleaner.Find(i, "", false) && cleaner.FoundText.bvfr.Count > 0) {
                            do {
                                foreach (ObjectReference area in cleaner.FoundText.bvfr) {
                                    foreach (ContentRange block in ((ObjectCollection)area).bvoj) {
                                        ContentObject ownerObject = cleanerPageFactory.bzln.bfib(block.brde);
                                        if (ownerObject is StreamObject) {
                                            StreamObject p_ownerObject = ownerObject as StreamObject;
                                            p_ownerObject.bnds();
                                            Stream contentStream = p_ownerObject.bndt();
                                            contentStream.Seek(block.brdf, SeekOrigin.Begin);
                                            // Bytes from brdf up to, but not including, brdg - 1
                                            // are overwritten with zero; for brdf 10 and brdg 15,
                                            // bytes 10 to 13 are zeroed.
                                            for (int ix = block.brdf; ix < block.brdg - 1; ix++)
                                                contentStream.WriteByte(0);
                                        }
                                    }
                                }
                            } while (cleaner.FindNext());
                        }
                    }
                    // Writes the modified copy into temporaryResultStream, which becomes the
                    // document for the recursive call.
                    cleanerPageFactory.bfei(temporaryResultStream);
                }
            }
            // Reset disposes the current pages before the cleaned document is loaded, so Pages is
            // rebuilt from it.
            Reset();
            cleanedDocument.Dispose();
            LoadDocumentFromStream(temporaryResultStream);

            // The flag is cleared so the recursive call takes the normal OCR path instead of
            // cleaning again, and is then restored for later calls.
            DiscardExistingDocumentText = false;
            Save(stream, firstPage, lastPage);
            DiscardExistingDocumentText = true;
            temporaryResultStream.Dispose();
            return;
        }

        float averageQualityOfPagesProcessedInt = 0f;
        // The stamper type depends on Document.nvz: nonzero selects ImagePageStamper, zero selects
        // PdfPageStamper. Both receive the source stream, the output stream, the font and the
        // rotation flag.
        PageStamper writer = (Document.nvz != 0) ? (PageStamper)new ImagePageStamper(DocumentStream, stream, LabelingFont, KeepOriginalRotation) : new PdfPageStamper(DocumentStream, stream, LabelingFont, KeepOriginalRotation);
        writer.Open();

        try {
            for (int i = firstPage; i <= lastPage; i++) {
                int pageIndex = i;
                PageData page = (PageData)Pages[i];
                // Progress is overall, not per page. With firstPage 0, lastPage 3 (pageCount 4),
                // page 2 and pageProgress 50, it reports 200/4 + 50/4 = 62.5. A cancel from a
                // handler disposes the pages and throws CancelException.
                page.CancelRequested = (double pageProgress, ref bool cancel) => {
                    int pageCount = lastPage - firstPage + 1;
                    FireProgressChanged(ProgressStage.Processing, (float)((pageIndex - firstPage) * 100) / (float)pageCount + pageProgress / pageCount, ref cancel);
                    if (cancel)
                        ProcessesCanceled();
                };

                int wordCount;
                List<OcrWord> words = RecognizeWords(i, out wordCount);
                // Confidence is summed here and divided by the page count after the loop; two
                // pages at 80 and 90 give 85.
                averageQualityOfPagesProcessedInt += page.OCRConfidence;
                writer.DrawOverlays(i, words, wordCount);
                // The callback is detached and the page is disposed right after its overlay is
                // drawn, so at most one page's OCR data is held at a time.
                page.CancelRequested = null;
                page.Dispose();
            }
            Confidence = averageQualityOfPagesProcessedInt / (lastPage - firstPage + 1);

            bool cancelled = false;
            // A final 100 percent report is sent after all pages, and a handler can still cancel
            // at this point.
            FireProgressChanged(ProgressStage.Processing, 100d, ref cancelled);
            if (cancelled)
                ProcessesCanceled();
        } catch (CancelException) {
            // Internal cancellation from ProcessesCanceled is surfaced to callers as
            // OperationCancelledException.
            throw new OperationCancelledException();
        } finally {
            // Runs on success, cancel or failure, so the stamper always writes out what it has;
            // the flag passed is true when unregistered.
            writer.Save(!RegInfo.IsRegistered);
        }
    }

    public object ToBytes() {
        return ToBytes(0, -1);
    }

    public object ToBytes(int firstPage) {
        // The output is buffered in memory and returned through ByteConverter.aqjb rather than as
        // a raw array.
        using (MemoryStream output = new MemoryStream()) {
            Save((Stream)output, firstPage);
            return ByteConverter.aqjb(output.ToArray());
        }
    }

    public object ToBytes(int firstPage, int lastPage) {
        using (MemoryStream output = new MemoryStream()) {
            Save((Stream)output, firstPage, lastPage);
            return ByteConverter.aqjb(output.ToArray());
        }
    }
    /// <summary>
    /// Pages are disposed before throwing, so a cancelled run leaves Pages to be rebuilt on next
    /// access.
    /// </summary>
    private void ProcessesCanceled() {
        DisposePages();
        throw new CancelException();
    }

    [ComVisible(false)]
    public List<OcrWord> RecognizeWords(int pageIndex, out int wordCount) {
        List<OcrWord> textItemCollection = new List<OcrWord>();
        PageData obj = (PageData)Pages[pageIndex];
        // With caching off, pendingItems is cleared so the page is recognized again instead of
        // reusing earlier results.
        if (!UseCachedResults)
            obj.pendingItems = null;
        SetupExtractor(obj);
        ApplyExtractionArea(obj, ExtractionAreaInternal);

        obj.BuildCellGrid(false);
        wordCount = obj.qon;
        int count = obj.CellRowCount;
        for (int i = 0; i < count; i++) {
            int cellCount = obj.GetRowCellCount(i);
            for (int j = 0; j < cellCount; j++) {
                CellEntry block = obj.rdz(i, j);
                string text = obj.GetCellText(block);
                if (!string.IsNullOrEmpty(text)) {
                    float fontSize = obj.rab(block);
                    Color blockColor = obj.rbp(block);
                    LayoutBox bounds = block.pwl;
                    textItemCollection.Add(new OcrWord(text, bounds.bqzf, bounds.bqzi, bounds.bqzj, bounds.bqzk, fontSize, blockColor));
                }
            }
        }
        // A page with no words, or whose only word is "_" or "—", reports a wordCount of 0. In the
        // second case the single word stays in the returned list.
        if (textItemCollection.Count < 2) {
            if (textItemCollection.Count == 0) {
                wordCount = 0;
            } else if (textItemCollection.Count > 0) {
                if (textItemCollection[0].Text == "_")
                    wordCount = 0;
                else if (textItemCollection[0].Text == "—")
                    wordCount = 0;
            }
        }
        return textItemCollection;
    }

    [ComVisible(false)]
    public List<OcrWord> RecognizePage(int pageIndex) {
        int wordCount;
        return RecognizeWords(pageIndex, out wordCount);
    }

    #endregion
    /// <summary>
    /// Only values that differ from their defaults are added, so a profile lists just the settings
    /// that were changed. For example, OCRResolution appears only when it is not 300 and
    /// LabelingFont only when it is set.
    /// </summary>
    internal override JsonObject SerializeForProfile() {
        JsonObject profile = base.SerializeForProfile();
        if (OCRLanguage != StringDecoder.Lookup("", 59871))
            profile.Add("OCRLanguage", OCRLanguage);
        if (OCRResolution != 300f)
            profile.Add("OCRResolution", OCRResolution);
        OCRImagePreprocessingFilters.SerializeForProfile(ref profile, false);
        Annotations.SerializeRules(ref profile);

        if (OCRDetectPageRotation)
            profile.Add("OCRDetectPageRotation", OCRDetectPageRotation);
        if (KeepOriginalRotation)
            profile.Add("KeepOriginalRotation", KeepOriginalRotation);
        if (LabelingFont != null) {
            profile.Add("LabelingFont", LabelingFont);
        }
        if (DiscardExistingDocumentText) {
            profile.Add("DiscardExistingDocumentText", DiscardExistingDocumentText);
        }
        if (OCRDisableAutoSegmentation)
            profile.Add("OCRDisableAutoSegmentation", OCRDisableAutoSegmentation);
        return profile;
    }
}

