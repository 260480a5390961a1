/*
 * Lets the user search the loaded PDF for text, step through the matches and tune the matching and
 * OCR options. Every option control writes its value straight into ExportSettings, and
 * RunExtraction reads them back on each search. A single ExtractorEngine is created on the first
 * search and reused until the document changes. The lastSearchText field decides whether the next
 * search starts afresh on the current page or continues from the previous match. Any option
 * change, page change or document change clears it, which forces a fresh search.
 */
using Bytescout.PDFExtractor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Hosted by MainForm as an export panel, but it produces no output file, so most interface members
/// are no-ops.
/// </summary>
sealed class ExtractorPanel: UserControl, IExportPanel, IContainerHost {
    private readonly MainForm mainForm;
    /// <summary>
    /// Created lazily in RunExtraction and disposed in OnDocumentChanged, so it always belongs to
    /// the currently loaded document.
    /// </summary>
    private ExtractorEngine extractor;
    /// <summary>
    /// Limits the missing-language dialog to one showing per RunExtraction call.
    /// </summary>
    private bool languageWarningShown;

    public ExtractorPanel(MainForm mainForm) {
        this.mainForm = mainForm;

        // Must run first, because it creates the controls and wires their change handlers; any
        // assignment below that changes a control fires its handler, which writes the same value
        // back to ExportSettings.
        InitializeComponent();

        // fill controls from settings
        tbTextToFind.Text = ExportSettings.ReplaceText;
        cbCaseSensitive.Checked = ExportSettings.ReplaceCaseSensitive;
        cbExtractSimilarText.Checked = ExportSettings.ReplaceSimilarText;
        cbTextSizeTolerance.SelectedIndex = (int) ExportSettings.ReplaceSizeTolerance;
        cbFindPluralWords.Checked = ExportSettings.ReplacePluralWords;
        nMinimalAccuracy.Value = ExportSettings.ReplaceMinimalAccuracy;

        // Items hold OCRMode values, so SelectedItem can be cast back directly; this only changes
        // the displayed text.
        cbMode.Format += delegate(object sender, ListControlConvertEventArgs e) { e.Value = PathValidator.Humanize(e.ListItem.ToString()); };

        foreach(var value in Enum.GetValues(typeof(OCRMode))) {
            cbMode.Items.Add(value);
        }
        cbMode.SelectedItem = ExportSettings.OcrMode;

        cbLanguage.Language = ExportSettings.OcrLanguage;

        cbResolution.Text = ExportSettings.OcrResolution.ToString(CultureInfo.InvariantCulture);

        cbDetectPageRotation.Checked = ExportSettings.OcrDetectPageRotation;

        lSelectedFilters.PreviewEnabled = mainForm.IsDocumentLoaded;

        lSelectedFilters.Host = this;

        lSelectedFilters.Filters = new ImagePreprocessingFiltersCollection(ExportSettings.OcrImageFilters);

        pNextPage.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;


        mainForm.DocumentChanged += OnDocumentChanged;

        mainForm.CurrentPageIndexChanged += OnCurrentPageIndexChanged;
    }

    private void tbTextToFind_Validated(object sender, EventArgs e) {
        ExportSettings.ReplaceText = tbTextToFind.Text;
    }

    private void cbCaseSensitive_CheckedChanged(object sender, EventArgs e) {
        ExportSettings.ReplaceCaseSensitive = cbCaseSensitive.Checked;

        // Clearing the last text makes the next search a fresh Find with the new option instead of
        // a FindNext.
        lastSearchText = string.Empty;
    }

    private void cbExtractSimilarText_CheckedChanged(object sender, EventArgs e) {
        var isExtractSimilarTextChecked = cbExtractSimilarText.Checked;
        ExportSettings.ReplaceSimilarText = isExtractSimilarTextChecked;

        // Detaching the other box's handler keeps its CheckedChanged from firing and clearing this
        // box in turn. Any change here, check or uncheck, turns plural-word search off, so the two
        // options are never both on.
        cbFindPluralWords.CheckedChanged -= cbFindPluralWords_CheckedChanged;
        cbFindPluralWords.Checked = false;
        ExportSettings.ReplacePluralWords = false;
        cbFindPluralWords.CheckedChanged += cbFindPluralWords_CheckedChanged;

        lastSearchText = string.Empty;
    }

    private void cbTextSizeTolerance_SelectedIndexChanged(object sender, EventArgs e) {
        // Index 0, 1 and 2 of the designer items are cast to the enum, so the item order must
        // match the enum order.
        ExportSettings.ReplaceSizeTolerance = (ExtractionMode2) cbTextSizeTolerance.SelectedIndex;

        lastSearchText = string.Empty;
    }

    private void cbFindPluralWords_CheckedChanged(object sender, EventArgs e) {
        var isExtractAllPluralLikeTextChecked = cbFindPluralWords.Checked;
        ExportSettings.ReplacePluralWords = isExtractAllPluralLikeTextChecked;

        // Mirror of cbExtractSimilarText_CheckedChanged: any change here turns similar-text search
        // off, with the other handler detached to avoid recursion.
        cbExtractSimilarText.CheckedChanged -= cbExtractSimilarText_CheckedChanged;
        cbExtractSimilarText.Checked = false;
        ExportSettings.ReplaceSimilarText = false;
        cbExtractSimilarText.CheckedChanged += cbExtractSimilarText_CheckedChanged;

        lastSearchText = string.Empty;
    }

    private void nMinimalAccuracy_ValueChanged(object sender, EventArgs e) {
        ExportSettings.ReplaceMinimalAccuracy = (int) nMinimalAccuracy.Value;

        lastSearchText = string.Empty;
    }

    private void cbMode_SelectedIndexChanged(object sender, EventArgs e) {
        ExportSettings.OcrMode = (OCRMode) cbMode.SelectedItem;
    }

    private void cbLanguage_LanguageChanged(object sender, EventArgs e) {
        ExportSettings.OcrLanguage = cbLanguage.Language;
    }

    private void cbResolution_SelectedIndexChanged(object sender, EventArgs e) {
        ExportSettings.OcrResolution = Convert.ToInt32(cbResolution.Text);
    }

    /// <summary>
    /// Typed text is saved only when it parses as an integer, so partial or invalid input keeps the
    /// previous resolution.
    /// </summary>
    private void cbResolution_TextChanged(object sender, EventArgs e) {
        if(int.TryParse(cbResolution.Text, out var resolution))
            ExportSettings.OcrResolution = resolution;
    }

    private void cbDetectPageRotation_CheckedChanged(object sender, EventArgs e) {
        ExportSettings.OcrDetectPageRotation = cbDetectPageRotation.Checked;
    }

    private void lSelectedFilters_FiltersChanged(object sender, EventArgs e) {
        ExportSettings.OcrImageFilters = lSelectedFilters.Filters.GetCollection();
    }

    private void OnDocumentChanged(object sender, EventArgs e) {
        lSelectedFilters.PreviewEnabled = mainForm.IsDocumentLoaded;
        pNextPage.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

        // also reset cached results
        lastSearchText = string.Empty;

        // The engine loaded the previous file and password, so it is dropped; the next search
        // builds one for the new document.
        if(extractor != null) {
            extractor.LanguageFileMissing -= OnLanguageFileMissing;
            extractor.Dispose();
            extractor = null;
        }
    }

    private void OnCurrentPageIndexChanged(object sender, EventArgs e) {
        lastSearchText = string.Empty;
    }

    private void bContinue_Click(object sender, EventArgs e) {
        if(!mainForm.IsDocumentLoaded) {
            // Whatever the answer, the search is not started; the user has to click again once a
            // file is loaded.
            if(MessageBox.Show("Operation: {0}\nThis operation requires loaded file. Select file?", AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
                mainForm.OnOpenClick(this, EventArgs.Empty);

            return;
        }

        mainForm.ClearPageSelection();

        RunExtraction();
    }

    /// <summary>
    /// Empty means no search is in progress. Otherwise it holds the text of the last successful
    /// search, which lets the next call continue with FindNext.
    /// </summary>
    private string lastSearchText = string.Empty;

    public void RunExtraction() {
        // Holding Shift turns off the engine's interactive mode, but only when the engine is
        // created by this call.
        var isDefaultOperation = ((ModifierKeys & Keys.Shift) == Keys.Shift);

        if(string.IsNullOrEmpty(ExportSettings.ReplaceText)) // nothing to do
            return;

        languageWarningShown = false;

        if(extractor == null) {
            extractor = new ExtractorEngine(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
            extractor.LanguageFileMissing += OnLanguageFileMissing;

            extractor.Password = mainForm.DocumentPassword;
            if(isDefaultOperation)
                extractor.InteractiveMode = false;

            // On a load failure the engine is discarded, so the next attempt tries to load the
            // file again.
            try {
                extractor.LoadDocumentFromFile(mainForm.DocumentPath);
            } catch(DocumentLoadingException) {
                extractor.LanguageFileMissing -= OnLanguageFileMissing;
                extractor.Dispose();
                extractor = null;
                MessageBox.Show("Cannot open file.", AccessibleDescription);
                return;
            }
        }

        // True when the text differs from the last successful search (or the cache was cleared),
        // meaning start a new Find on the current page; false means continue after the previous
        // match.
        var isCacheResult = ExportSettings.ReplaceText != lastSearchText;

        var pageIndex = mainForm.CurrentPageIndex;

        mainForm.Cursor = Cursors.WaitCursor;
        bContinue.Enabled = false;

        bool isDone;

        try {
            extractor.ExtractInvisibleText = true;
            extractor.ExtractShadowLikeText = false;

            extractor.OCRMode = ExportSettings.OcrMode;
            extractor.OCRLanguage = !string.IsNullOrEmpty(ExportSettings.OcrLanguage) ? ExportSettings.OcrLanguage : "eng";
            extractor.OCRResolution = ExportSettings.OcrResolution;
            extractor.OCRDetectPageRotation = ExportSettings.OcrDetectPageRotation;
            extractor.UseOcrDataFolder = true;
            var dllDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            extractor.TessdataPath = Path.Combine(dllDirectory, "tessdata");
            // The engine is reused between runs, so the filters are cleared before adding, to
            // avoid accumulating copies.
            extractor.OCRImagePreprocessingFilters.Clear();
            extractor.OCRImagePreprocessingFilters.AddRange(ExportSettings.OcrImageFilters);

            extractor.FuzzySearch = ExportSettings.ReplaceSimilarText;
            extractor.FindPluralWords = ExportSettings.ReplacePluralWords;
            extractor.FuzzySearchPermissibleErrors = ExportSettings.ReplaceMinimalAccuracy;

            // SearchMode is applied only on a fresh Find, so a continuation keeps the size
            // tolerance it started with.
            if(isCacheResult) {
                extractor.SearchMode = ExportSettings.ReplaceSizeTolerance;
                isDone = extractor.Find(pageIndex, ExportSettings.ReplaceText, ExportSettings.ReplaceCaseSensitive);
            } else
                isDone = extractor.FindNext();

            // search rest of the pages
            while(!isDone) {
                // Example: the current index is 2 and PageCount is 5. After a miss on page 2, Find
                // is tried on 3 and 4, then pageIndex reaches 5 and the loop stops with isDone
                // false.
                pageIndex++;
                if(pageIndex >= mainForm.PageCount)
                    break;

                isDone = extractor.Find(pageIndex, ExportSettings.ReplaceText, ExportSettings.ReplaceCaseSensitive);
            }

        } finally {
            mainForm.Cursor = Cursors.Default;
            bContinue.Enabled = true;
        }

        if(isDone) {
            // Unhooked while the page changes, so OnCurrentPageIndexChanged does not clear
            // lastSearchText and the next click can continue with FindNext.
            mainForm.CurrentPageIndexChanged -= OnCurrentPageIndexChanged;
            mainForm.CurrentPageIndex = pageIndex;
            mainForm.CurrentSelection = extractor.FoundText; // show found localization
            mainForm.CurrentPageIndexChanged += OnCurrentPageIndexChanged;

            mainForm.SelectionInPoints = new[] {extractor.FoundText.Bounds};
            // Shows the match text, the 1-based page number and the match bounds.
            lStatus.Text = string.Format("Replace all instances once for safety reason. \r\n\r\n{0}\r\nPage {1}\r\nX: {2}, Y: {3}, Width: {4}, Height: {5}", extractor.FoundText.Text, pageIndex + 1, extractor.FoundText.Left.ToString("R0", CultureInfo.InvariantCulture), extractor.FoundText.Top.ToString("R0", CultureInfo.InvariantCulture), extractor.FoundText.Width.ToString("R0", CultureInfo.InvariantCulture), extractor.FoundText.Height.ToString("R0", CultureInfo.InvariantCulture));
        } else {
            mainForm.CurrentSelection = null;
            mainForm.ClearPageSelection();

            lStatus.Text = "Not found.";

            // The wording differs between a fresh search that found nothing and a continuation
            // that ran out of matches.
            MessageBox.Show("Nothing" +
                            (isCacheResult ? "" : " more") +
                            " has been found.", "Operation finished");
        }

        lastSearchText = ExportSettings.ReplaceText;

        // After a miss the cache is cleared, so the next click starts over from the current page.
        if(!isDone)
            lastSearchText = "";
    }

    private void bBack_Click(object sender, EventArgs e) {
        FindForm()?.Close();
    }

    private void tbTextToFind_KeyDown(object sender, KeyEventArgs e) {
        if(e.KeyCode == Keys.Return) {
            // Saved here because Validated has not fired yet when Enter is pressed.
            ExportSettings.ReplaceText = tbTextToFind.Text;
            bContinue_Click(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returning cancel true stops the engine's operation. The dialog appears only on the first
    /// call per run; later calls in the same run never cancel.
    /// </summary>
    private void OnLanguageFileMissing(object sender, string tessFolder, ref bool cancel) {
        if(!languageWarningShown) {
             languageWarningShown = true;
             
             cancel = !(MessageBox.Show("Cannot find tesseract language file\n\"{0}\"\n\nGenerally, it happens only if Tesseract language files are missing or corrupted.\nTo find out current version, where to download it and how to fix it, click \"More\" in OCR Settings, select language and click \"Online\".\nWould you like to download files for missing Tesseract language manually from github.com and copy them to the folder first?", Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OKCancel) == DialogResult.OK);
        } else
            cancel = false;
    }

    private void llCheckForUpdates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
        try {
            // Opens the link with the system's default handler; any failure is shown as a message
            // instead of being thrown.
            Process.Start("https://www.pdftools.example/contact");
        } catch(Exception ex) {
            MessageBox.Show(ex.Message);
        }
    }

    // interface members

    public string FormatSummary(bool instantSave, bool processFolder, bool showOptions) {
        return null;
    }

    public void SetMessage(string fullPath) {
        // no output file, do nothing
    }

    public UserControl GetHostControl() {
        return this;
    }

    public void RefreshView() {
        // do nothing
    }

    public bool IsEditing => false;

    public bool IsHostReady() {
        // The panel reports itself ready only while MainForm has a document.
        return mainForm.IsDocumentLoaded; // return false if file is not loaded
    }

    public void fqx(List<ImageFilter> textInfo) {
        // Forwards the filter list, together with the saved OCR mode and resolution, to MainForm
        // to preview the preprocessed page image.
        mainForm.PreviewPreprocessedImage(textInfo, ExportSettings.OcrMode, ExportSettings.OcrResolution);
    }

    // internal event handlers

    private void bFilters_Click(object sender, EventArgs e) {
        // Jumps to the first node matching "OCR" in MainForm; does nothing if there is none.
        var nodes = mainForm.FindNodes("OCR", true);

        if(nodes.Length > 0)
            mainForm.SelectNode(nodes[0]);
    }

    // overrides

    protected override void Dispose(bool disposing) {
        // Disposes the designer components container, which owns the tooltip.
        if(disposing && components != null)
            components.Dispose();
        
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private IContainer components;
    private Panel pNextPage;
    private Button bContinue;
    private Label lTextToFind;
    private TextBox tbTextToFind;
    private GroupBox gbReplaceOptions;
    private CheckBox cbCaseSensitive;
    private CheckBox cbExtractSimilarText;
    private Button bBack;
    private Label lTextSizeTolerance;
    private ComboBox cbTextSizeTolerance;
    private GroupBox gbOCRSettings;
    private Label lLanguage;
    private ComboBox cbResolution;
    private Label lResolution;
    private LanguagePicker cbLanguage;
    private GroupBox gbStatus;
    private Label lStatus;
    private Label lMode;
    private ComboBox cbMode;
    private LinkLabel llCheckForUpdates;
    private ToolTip toolTip;
    private Label lImagePrePreprocessingFilters;
    private CheckBox cbDetectPageRotation;
    private CheckBox cbFindPluralWords;
    private Label lMinimalAccuracy;
    private NumericUpDown nMinimalAccuracy;
    private FilterEditor lSelectedFilters;
    private Button bFilters;

    /// <summary>
    /// Limits nMinimalAccuracy to 1 through 5, the range passed as FuzzySearchPermissibleErrors.
    /// cbResolution is editable, so both its list selection and typed text feed OcrResolution.
    /// </summary>
    private void InitializeComponent() {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(ExtractorPanel));

        pNextPage = new Panel();
        bContinue = new Button();
        lTextToFind = new Label();
        tbTextToFind = new TextBox();
        gbReplaceOptions = new GroupBox();
        lMinimalAccuracy = new Label();
        nMinimalAccuracy = new NumericUpDown();
        cbFindPluralWords = new CheckBox();
        lTextSizeTolerance = new Label();
        cbTextSizeTolerance = new ComboBox();
        cbExtractSimilarText = new CheckBox();
        cbCaseSensitive = new CheckBox();
        bBack = new Button();
        gbOCRSettings = new GroupBox();
        bFilters = new Button();
        lSelectedFilters = new FilterEditor();
        cbDetectPageRotation = new CheckBox();
        lImagePrePreprocessingFilters = new Label();
        lMode = new Label();
        cbMode = new ComboBox();
        lLanguage = new Label();
        cbResolution = new ComboBox();
        lResolution = new Label();
        cbLanguage = new LanguagePicker();
        gbStatus = new GroupBox();
        lStatus = new Label();
        llCheckForUpdates = new LinkLabel();
        toolTip = new ToolTip(components);
        pNextPage.SuspendLayout();
        gbReplaceOptions.SuspendLayout();
        ((ISupportInitialize) nMinimalAccuracy).BeginInit();
        gbOCRSettings.SuspendLayout();
        gbStatus.SuspendLayout();
        SuspendLayout();
        // 
        // pNextPage
        // 
        pNextPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        pNextPage.BackColor = Color.LimeGreen;
        pNextPage.Controls.Add(bContinue);
        pNextPage.Location = new Point(345, 598);
        pNextPage.Margin = new Padding(4, 5, 4, 5);
        pNextPage.Name = "pNextPage";
        pNextPage.Padding = new Padding(3, 3, 3, 3);
        pNextPage.Size = new Size(147, 42);
        pNextPage.TabIndex = 2;
        // 
        // bContinue
        // 
        bContinue.Dock = DockStyle.Fill;
        bContinue.Location = new Point(3, 3);
        bContinue.Margin = new Padding(4, 5, 4, 5);
        bContinue.Name = "bContinue";
        bContinue.Size = new Size(141, 36);
        bContinue.TabIndex = 0;
        bContinue.Text = "Replace";
        toolTip.SetToolTip(bContinue, resources.GetString("bContinue.ToolTip"));
        bContinue.UseVisualStyleBackColor = true;
        bContinue.Click += bContinue_Click;
        // 
        // lTextToFind
        // 
        lTextToFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        lTextToFind.Location = new Point(12, 8);
        lTextToFind.Margin = new Padding(4, 0, 4, 0);
        lTextToFind.Name = "lTextToFind";
        lTextToFind.Size = new Size(602, 20);
        lTextToFind.TabIndex = 5;
        lTextToFind.Text = "Replace";
        // 
        // tbTextToFind
        // 
        tbTextToFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        tbTextToFind.Location = new Point(12, 32);
        tbTextToFind.Margin = new Padding(4, 5, 4, 5);
        tbTextToFind.Name = "tbTextToFind";
        tbTextToFind.Size = new Size(600, 26);
        tbTextToFind.TabIndex = 0;
        toolTip.SetToolTip(tbTextToFind, resources.GetString("tbTextToFind.ToolTip"));
        tbTextToFind.KeyDown += tbTextToFind_KeyDown;
        tbTextToFind.Validated += tbTextToFind_Validated;
        // 
        // gbReplaceOptions
        // 
        gbReplaceOptions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        gbReplaceOptions.Controls.Add(lMinimalAccuracy);
        gbReplaceOptions.Controls.Add(nMinimalAccuracy);
        gbReplaceOptions.Controls.Add(cbFindPluralWords);
        gbReplaceOptions.Controls.Add(lTextSizeTolerance);
        gbReplaceOptions.Controls.Add(cbTextSizeTolerance);
        gbReplaceOptions.Controls.Add(cbExtractSimilarText);
        gbReplaceOptions.Controls.Add(cbCaseSensitive);
        gbReplaceOptions.Location = new Point(12, 72);
        gbReplaceOptions.Margin = new Padding(4, 5, 4, 5);
        gbReplaceOptions.Name = "gbReplaceOptions";
        gbReplaceOptions.Padding = new Padding(4, 5, 4, 5);
        gbReplaceOptions.Size = new Size(602, 182);
        gbReplaceOptions.TabIndex = 1;
        gbReplaceOptions.TabStop = false;
        gbReplaceOptions.Text = "Replace Options";
        // 
        // lMinimalAccuracy
        // 
        lMinimalAccuracy.AutoSize = true;
        lMinimalAccuracy.Location = new Point(200, 143);
        lMinimalAccuracy.Margin = new Padding(4, 0, 4, 0);
        lMinimalAccuracy.Name = "lMinimalAccuracy";
        lMinimalAccuracy.Size = new Size(0, 20);
        lMinimalAccuracy.TabIndex = 6;
        // 
        // nMinimalAccuracy
        // 
        nMinimalAccuracy.Location = new Point(332, 140);
        nMinimalAccuracy.Margin = new Padding(4, 5, 4, 5);
        nMinimalAccuracy.Maximum = new decimal(new int[] {5, 0, 0, 0});
        nMinimalAccuracy.Minimum = new decimal(new int[] {1, 0, 0, 0});
        nMinimalAccuracy.Name = "nMinimalAccuracy";
        nMinimalAccuracy.Size = new Size(50, 26);
        nMinimalAccuracy.TabIndex = 5;
        toolTip.SetToolTip(nMinimalAccuracy, resources.GetString("nMinimalAccuracy.ToolTip"));
        nMinimalAccuracy.Value = new decimal(new int[] {1, 0, 0, 0});
        nMinimalAccuracy.ValueChanged += nMinimalAccuracy_ValueChanged;
        // 
        // cbFindPluralWords
        // 
        cbFindPluralWords.AutoSize = true;
        cbFindPluralWords.Location = new Point(15, 142);
        cbFindPluralWords.Margin = new Padding(4, 5, 4, 5);
        cbFindPluralWords.Name = "cbFindPluralWords";
        cbFindPluralWords.Size = new Size(310, 24);
        cbFindPluralWords.TabIndex = 4;
        cbFindPluralWords.Text = "Find all plural form of words to be replaced";
        toolTip.SetToolTip(cbFindPluralWords, resources.GetString("cbFindPluralWords.ToolTip"));
        cbFindPluralWords.UseVisualStyleBackColor = true;
        cbFindPluralWords.CheckedChanged += cbFindPluralWords_CheckedChanged;
        // 
        // lTextSizeTolerance
        // 
        lTextSizeTolerance.AutoSize = true;
        lTextSizeTolerance.Location = new Point(10, 69);
        lTextSizeTolerance.Margin = new Padding(4, 0, 4, 0);
        lTextSizeTolerance.Name = "lTextSizeTolerance";
        lTextSizeTolerance.Size = new Size(116, 20);
        lTextSizeTolerance.TabIndex = 1;
        lTextSizeTolerance.Text = "Text size tolerance";
        // 
        // cbTextSizeTolerance
        // 
        cbTextSizeTolerance.FormattingEnabled = true;
        cbTextSizeTolerance.Items.AddRange(new object[] {"Exact text size", "Larger text size is allowed", "Any text size"});
        cbTextSizeTolerance.Location = new Point(138, 65);
        cbTextSizeTolerance.Margin = new Padding(4, 5, 4, 5);
        cbTextSizeTolerance.Name = "cbTextSizeTolerance";
        cbTextSizeTolerance.Size = new Size(226, 28);
        cbTextSizeTolerance.TabIndex = 2;
        toolTip.SetToolTip(cbTextSizeTolerance, resources.GetString("cbTextSizeTolerance.ToolTip"));
        cbTextSizeTolerance.SelectedIndexChanged += cbTextSizeTolerance_SelectedIndexChanged;
        // 
        // cbExtractSimilarText
        // 
        cbExtractSimilarText.AutoSize = true;
        cbExtractSimilarText.Location = new Point(15, 106);
        cbExtractSimilarText.Margin = new Padding(4, 5, 4, 5);
        cbExtractSimilarText.Name = "cbExtractSimilarText";
        cbExtractSimilarText.Size = new Size(205, 24);
        cbExtractSimilarText.TabIndex = 3;
        cbExtractSimilarText.Text = "Allow patterns of text size";
        toolTip.SetToolTip(cbExtractSimilarText, "Use this option to replace all text sizes in variety of variations of 2 and multi-lined text that look like common text but actually it's not the same");
        cbExtractSimilarText.UseVisualStyleBackColor = true;
        cbExtractSimilarText.CheckedChanged += cbExtractSimilarText_CheckedChanged;
        // 
        // cbCaseSensitive
        // 
        cbCaseSensitive.AutoSize = true;
        cbCaseSensitive.Location = new Point(15, 29);
        cbCaseSensitive.Margin = new Padding(4, 5, 4, 5);
        cbCaseSensitive.Name = "cbCaseSensitive";
        cbCaseSensitive.Size = new Size(117, 24);
        cbCaseSensitive.TabIndex = 0;
        cbCaseSensitive.Text = "Case sensitive";
        toolTip.SetToolTip(cbCaseSensitive, "Select this option if you want text String comparison options to be case-sensitive");
        cbCaseSensitive.UseVisualStyleBackColor = true;
        cbCaseSensitive.CheckedChanged += cbCaseSensitive_CheckedChanged;
        // 
        // bBack
        // 
        bBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        bBack.Location = new Point(501, 602);
        bBack.Margin = new Padding(4, 5, 4, 5);
        bBack.Name = "bBack";
        bBack.Size = new Size(112, 35);
        bBack.TabIndex = 3;
        bBack.Text = "Close";
        toolTip.SetToolTip(bBack, resources.GetString("bBack.ToolTip"));
        bBack.UseVisualStyleBackColor = true;
        bBack.Click += bBack_Click;
        // 
        // gbOCRSettings
        // 
        gbOCRSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        gbOCRSettings.Controls.Add(bFilters);
        gbOCRSettings.Controls.Add(lSelectedFilters);
        gbOCRSettings.Controls.Add(cbDetectPageRotation);
        gbOCRSettings.Controls.Add(lImagePrePreprocessingFilters);
        gbOCRSettings.Controls.Add(lMode);
        gbOCRSettings.Controls.Add(cbMode);
        gbOCRSettings.Controls.Add(lLanguage);
        gbOCRSettings.Controls.Add(cbResolution);
        gbOCRSettings.Controls.Add(lResolution);
        gbOCRSettings.Controls.Add(cbLanguage);
        gbOCRSettings.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
        gbOCRSettings.Location = new Point(12, 263);
        gbOCRSettings.Margin = new Padding(4, 5, 4, 5);
        gbOCRSettings.Name = "gbOCRSettings";
        gbOCRSettings.Padding = new Padding(4, 5, 4, 5);
        gbOCRSettings.Size = new Size(602, 205);
        gbOCRSettings.TabIndex = 2;
        gbOCRSettings.TabStop = false;
        gbOCRSettings.Text = "OCR Settings";
        // 
        // bFilters
        // 
        bFilters.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        bFilters.Font = new Font("Microsoft Sans Serif", 8.25F);
        bFilters.Location = new Point(450, 152);
        bFilters.Margin = new Padding(4, 5, 4, 5);
        bFilters.Name = "bFilters";
        bFilters.Size = new Size(142, 38);
        bFilters.TabIndex = 43;
        bFilters.Text = "Image Filters";
        bFilters.TextImageRelation = TextImageRelation.ImageBeforeText;
        toolTip.SetToolTip(bFilters, resources.GetString("bFilters.ToolTip"));
        bFilters.UseVisualStyleBackColor = true;
        bFilters.Click += bFilters_Click;
        // 
        // lSelectedFilters
        // 
        lSelectedFilters.AutoSize = true;
        lSelectedFilters.Location = new Point(104, 152);
        lSelectedFilters.Margin = new Padding(6, 8, 6, 8);
        lSelectedFilters.Name = "lSelectedFilters";
        lSelectedFilters.PreviewEnabled = true;
        lSelectedFilters.Size = new Size(312, 38);
        lSelectedFilters.TabIndex = 30;
        lSelectedFilters.FiltersChanged += lSelectedFilters_FiltersChanged;
        // 
        // cbDetectPageRotation
        // 
        cbDetectPageRotation.AutoSize = true;
        cbDetectPageRotation.Font = new Font("Microsoft Sans Serif", 8.25F);
        cbDetectPageRotation.Location = new Point(298, 75);
        cbDetectPageRotation.Margin = new Padding(4, 5, 4, 5);
        cbDetectPageRotation.Name = "cbDetectPageRotation";
        cbDetectPageRotation.Size = new Size(187, 24);
        cbDetectPageRotation.TabIndex = 29;
        cbDetectPageRotation.Text = "Detect page rotation";
        toolTip.SetToolTip(cbDetectPageRotation, resources.GetString("cbDetectPageRotation.ToolTip"));
        cbDetectPageRotation.UseVisualStyleBackColor = true;
        cbDetectPageRotation.CheckedChanged += cbDetectPageRotation_CheckedChanged;
        // 
        // lImagePrePreprocessingFilters
        // 
        lImagePrePreprocessingFilters.AutoSize = true;
        lImagePrePreprocessingFilters.Font = new Font("Microsoft Sans Serif", 8.25F);
        lImagePrePreprocessingFilters.Location = new Point(9, 162);
        lImagePrePreprocessingFilters.Margin = new Padding(4, 0, 4, 0);
        lImagePrePreprocessingFilters.Name = "lImagePrePreprocessingFilters";
        lImagePrePreprocessingFilters.Size = new Size(98, 20);
        lImagePrePreprocessingFilters.TabIndex = 14;
        lImagePrePreprocessingFilters.Text = "Image Filters";
        // 
        // lMode
        // 
        lMode.AutoSize = true;
        lMode.Font = new Font("Microsoft Sans Serif", 8.25F);
        lMode.Location = new Point(9, 35);
        lMode.Margin = new Padding(4, 0, 4, 0);
        lMode.Name = "lMode";
        lMode.Size = new Size(81, 20);
        lMode.TabIndex = 7;
        lMode.Text = "OCR Mode";
        // 
        // cbMode
        // 
        cbMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        cbMode.DropDownStyle = ComboBoxStyle.DropDownList;
        cbMode.Font = new Font("Microsoft Sans Serif", 8.25F);
        cbMode.FormattingEnabled = true;
        cbMode.Location = new Point(104, 31);
        cbMode.Margin = new Padding(4, 5, 4, 5);
        cbMode.Name = "cbMode";
        cbMode.Size = new Size(487, 28);
        cbMode.Sorted = true;
        cbMode.TabIndex = 0;
        toolTip.SetToolTip(cbMode, resources.GetString("cbMode.ToolTip"));
        cbMode.SelectedIndexChanged += cbMode_SelectedIndexChanged;
        // 
        // lLanguage
        // 
        lLanguage.AutoSize = true;
        lLanguage.Font = new Font("Microsoft Sans Serif", 8.25F);
        lLanguage.Location = new Point(9, 118);
        lLanguage.Margin = new Padding(4, 0, 4, 0);
        lLanguage.Name = "lLanguage";
        lLanguage.Size = new Size(88, 20);
        lLanguage.TabIndex = 3;
        lLanguage.Text = "Recognition";
        // 
        // cbResolution
        // 
        cbResolution.Font = new Font("Microsoft Sans Serif", 8.25F);
        cbResolution.FormattingEnabled = true;
        cbResolution.Items.AddRange(new object[] {"70", "100", "120", "200", "250", "300", "350", "400"});
        cbResolution.Location = new Point(104, 114);
        cbResolution.Margin = new Padding(4, 5, 4, 5);
        cbResolution.Name = "cbResolution";
        cbResolution.Size = new Size(176, 28);
        cbResolution.TabIndex = 2;
        toolTip.SetToolTip(cbResolution, "Input resolution: the higher, the more accurate.");
        cbResolution.SelectedIndexChanged += cbResolution_SelectedIndexChanged;
        cbResolution.TextChanged += cbResolution_TextChanged;
        // 
        // lResolution
        // 
        lResolution.AutoSize = true;
        lResolution.Font = new Font("Microsoft Sans Serif", 8.25F);
        lResolution.Location = new Point(9, 77);
        lResolution.Margin = new Padding(4, 0, 4, 0);
        lResolution.Name = "lResolution";
        lResolution.Size = new Size(82, 20);
        lResolution.TabIndex = 1;
        lResolution.Text = "Image DPI";
        // 
        // cbLanguage
        // 
        cbLanguage.Font = new Font("Microsoft Sans Serif", 8.25F);
        cbLanguage.Location = new Point(104, 72);
        cbLanguage.Margin = new Padding(4, 5, 4, 5);
        cbLanguage.Name = "cbLanguage";
        cbLanguage.Size = new Size(178, 32);
        cbLanguage.TabIndex = 1;
        toolTip.SetToolTip(cbLanguage, "Words in selected language will be recognized with higher accuracy");
        cbLanguage.LanguageChanged += cbLanguage_LanguageChanged;
        // 
        // gbStatus
        // 
        gbStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        gbStatus.Controls.Add(lStatus);
        gbStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
        gbStatus.Location = new Point(12, 477);
        gbStatus.Margin = new Padding(4, 5, 4, 5);
        gbStatus.Name = "gbStatus";
        gbStatus.Padding = new Padding(9, 5, 9, 9);
        gbStatus.Size = new Size(602, 97);
        gbStatus.TabIndex = 10;
        gbStatus.TabStop = false;
        gbStatus.Text = "Status";
        // 
        // lStatus
        // 
        lStatus.Dock = DockStyle.Fill;
        lStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
        lStatus.ForeColor = SystemColors.GrayText;
        lStatus.Location = new Point(9, 25);
        lStatus.Margin = new Padding(4, 0, 4, 0);
        lStatus.Name = "lStatus";
        lStatus.Size = new Size(584, 63);
        lStatus.TabIndex = 14;
        lStatus.TextAlign = ContentAlignment.MiddleLeft;
        toolTip.SetToolTip(lStatus, "Status");
        // 
        // llCheckForUpdates
        // 
        llCheckForUpdates.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        llCheckForUpdates.BackColor = Color.DarkGray;
        llCheckForUpdates.ForeColor = Color.White;
        llCheckForUpdates.LinkArea = new LinkArea(66, 10);
        llCheckForUpdates.Location = new Point(0, 652);
        llCheckForUpdates.Margin = new Padding(4, 0, 4, 0);
        llCheckForUpdates.Name = "llCheckForUpdates";
        llCheckForUpdates.Padding = new Padding(8, 0, 0, 0);
        llCheckForUpdates.Size = new Size(626, 29);
        llCheckForUpdates.TabIndex = 11;
        llCheckForUpdates.TabStop = true;
        llCheckForUpdates.Text = "Need more tools or different platform? Click here to contact Northwind";
        llCheckForUpdates.TextAlign = ContentAlignment.MiddleLeft;
        llCheckForUpdates.UseCompatibleTextRendering = true;
        llCheckForUpdates.LinkClicked += llCheckForUpdates_LinkClicked;
        // 
        // TextReplaceTool
        // 
        AccessibleDescription = "Replace";
        AutoScaleDimensions = new SizeF(144F, 144F);
        AutoScaleMode = AutoScaleMode.Dpi;
        Controls.Add(llCheckForUpdates);
        Controls.Add(gbStatus);
        Controls.Add(gbOCRSettings);
        Controls.Add(bBack);
        Controls.Add(gbReplaceOptions);
        Controls.Add(lTextToFind);
        Controls.Add(tbTextToFind);
        Controls.Add(pNextPage);
        Margin = new Padding(4, 5, 4, 5);
        MinimumSize = new Size(626, 682);
        Name = "TextReplaceTool";
        Padding = new Padding(8);
        Size = new Size(626, 682);
        pNextPage.ResumeLayout(false);
        gbReplaceOptions.ResumeLayout(false);
        gbReplaceOptions.PerformLayout();
        ((ISupportInitialize) nMinimalAccuracy).EndInit();
        gbOCRSettings.ResumeLayout(false);
        gbOCRSettings.PerformLayout();
        gbStatus.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
