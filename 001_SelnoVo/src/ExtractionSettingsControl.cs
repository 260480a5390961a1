/// <summary>
/// Lets the user tune table-detection settings and run detection on the current page of the
/// document open in mainForm, then shows the found table's bounds in the viewer and as text. Every
/// edit is written straight into the shared ExportSettings and clears any earlier result through
/// ResetDetection, and mainForm's selection, document and page events clear it too. OnGoClick
/// creates a RegionTableExtractor or an AutoTableExtractor on first use, depending on
/// UseAutoDetection, and loads the document into it. Later clicks with unchanged state step to the
/// next candidate instead of searching again. The context-menu items select a tree node in mainForm
/// and hand the shown rectangle over as the selection.
/// </summary>
internal sealed class ExtractionSettingsControl : System.Windows.Forms.UserControl, IExportPanel, System.Windows.Forms.IContainerControl
{
    /// <summary>
    /// Host form that supplies the document path, password, current page and selection, and
    /// receives the overlay rectangles the viewer draws; its events are subscribed in the
    /// constructor.
    /// </summary>
    private readonly MainForm mainForm;
    /// <summary>
    /// Created on the first manual-mode Go with the document loaded, and kept until
    /// ResetDetection(true) disposes it; the settings are copied onto it again on each click.
    /// </summary>
    private RegionTableExtractor regionExtractor;
    /// <summary>
    /// Counterpart of regionExtractor for automatic mode, with the same lifetime.
    /// </summary>
    private AutoTableExtractor autoExtractor;
    /// <summary>
    /// Tables found by the last fresh automatic search; null until one runs and after any reset.
    /// </summary>
    private AutoDetectionResult detectionResult;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label labelLinesPerTextLine;
    private System.Windows.Forms.Label labelCharacters;
    private System.Windows.Forms.NumericUpDown numSpacesRatio;
    private System.Windows.Forms.Label labelSpacesRatio;
    private System.Windows.Forms.Panel panelStatus;
    private System.Windows.Forms.Button buttonGo;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.GroupBox groupResult;
    private System.Windows.Forms.Label labelResult;
    private System.Windows.Forms.Button buttonContentCopy;
    private System.Windows.Forms.ContextMenuStrip contextMenuContent;
    private System.Windows.Forms.ToolStripMenuItem menuItemRequiredValue;
    private System.Windows.Forms.ToolStripMenuItem menuItemCannotBeNull;
    private System.Windows.Forms.ToolStripMenuItem menuItemListOverflow;
    private System.Windows.Forms.ToolStripMenuItem menuItemEmptyList;
    private System.Windows.Forms.NumericUpDown numLinesInText;
    private System.Windows.Forms.NumericUpDown numCharsInLine;
    private System.Windows.Forms.NumericUpDown numLinesInTable;
    private System.Windows.Forms.Label labelLinesInTable;
    private System.Windows.Forms.NumericUpDown numLinesHeadFooter;
    private System.Windows.Forms.Label labelHeadFooter;
    private System.Windows.Forms.LinkLabel linkInfo;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Label labelColumnDetectionMode;
    private System.Windows.Forms.ComboBox comboColumnDetectionMode;
    private System.Windows.Forms.ToolStripMenuItem menuItemUnexpected;
    private System.Windows.Forms.CheckBox checkSpacesRatio;
    private System.Windows.Forms.CheckBox checkAutoDetection;
    /// <summary>
    /// Position in detectionResult of the table now shown; -1 means none has been shown since the
    /// last reset.
    /// </summary>
    private int detectionIndex = -1;
    /// <summary>
    /// True when the next Go must run a fresh search; false after a success, so the next Go moves
    /// to another candidate from the same search.
    /// </summary>
    private bool needsNewSearch = true;

    /// <summary>
    /// Loads the control values from ExportSettings, sets which inputs are enabled, shows the
    /// current page rectangle, colours the status panel and subscribes to mainForm.
    /// InitializeComponent has already wired the change handlers, so each assignment here that
    /// changes a value runs its handler, which writes the value back to ExportSettings and calls
    /// ResetDetection.
    /// </summary>
    public ExtractionSettingsControl(MainForm mainForm)
    {
        this.mainForm = mainForm;
        InitializeComponent();
        // NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum to Maximum,
        // so stored settings must fit the ranges set in InitializeComponent.
        numLinesInText.Value = (decimal)ExportSettings.LinesPerTextLine;
        numCharsInLine.Value = (decimal)ExportSettings.CharsPerLine;
        numLinesInTable.Value = (decimal)ExportSettings.LinesInTable;
        numLinesHeadFooter.Value = (decimal)ExportSettings.HeaderFooterLines;
        numSpacesRatio.Value = (decimal)ExportSettings.DetectNewColumnBySpacesRatio;
        // Items are added in the enum's declaration order, so a combo index maps back to a mode by
        // a plain cast only while the enum's values run 0, 1, 2 and so on in that order; the cast
        // below and the one in OnColumnDetectionModeChanged rely on this.
        foreach (Bytescout.PDFExtractor.ColumnDetectionMode mode in System.Enum.GetValues(typeof(Bytescout.PDFExtractor.ColumnDetectionMode)))
        {
            comboColumnDetectionMode.Items.Add(PathValidator.Humanize(mode.ToString()));
        }
        // An index outside the item count throws ArgumentOutOfRangeException; a valid one changes
        // the index from its initial -1 and so runs OnColumnDetectionModeChanged.
        comboColumnDetectionMode.SelectedIndex = (int)ExportSettings.ColumnDetectionMode;           
        checkSpacesRatio.Checked = ExportSettings.CheckColumnsBySpaces;
        checkSpacesRatio.Enabled = comboColumnDetectionMode.SelectedIndex == 3;
        checkAutoDetection.Checked = ExportSettings.UseAutoDetection;
        // The automatic branch of OnGoClick applies none of these tuning values, so their inputs
        // are disabled while it is on; OnAutoDetectionChanged repeats the same rules.
        numLinesInText.Enabled = !ExportSettings.UseAutoDetection;
        numCharsInLine.Enabled = !ExportSettings.UseAutoDetection;
        numLinesInTable.Enabled = !ExportSettings.UseAutoDetection;
        numLinesHeadFooter.Enabled = !ExportSettings.UseAutoDetection;
        numSpacesRatio.Enabled = !ExportSettings.UseAutoDetection;
        comboColumnDetectionMode.Enabled = !ExportSettings.UseAutoDetection;
        // The spaces-ratio check box is usable only when the mode at index 3 is selected and
        // automatic detection is off.
        checkSpacesRatio.Enabled = comboColumnDetectionMode.SelectedIndex == 3 && !ExportSettings.UseAutoDetection;
        System.Drawing.RectangleF rect = mainForm.PageRectangle;
        // Coordinates use invariant culture and at most two decimals, so 12.5 prints as "12.5" and
        // 3.14159 as "3.14", always with a dot whatever the user's locale.
        labelResult.Text = rect.IsEmpty ? "No block defined on the page." : string.Format("{0}, {1}, {2}, {3}", new object[]
        {
            rect.Left.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
            rect.Top.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
            rect.Width.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
            rect.Height.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)
        });
        panelStatus.BackColor = mainForm.IsDocumentLoaded ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
        mainForm.SelectionChanged += new Bytescout.PDFViewer.SelectionChangedEventHandler(OnSelectionChanged);
        mainForm.DocumentChanged += new System.EventHandler(OnDocumentChanged);
        mainForm.CurrentPageIndexChanged += new System.EventHandler(OnCurrentPageChanged);
    }

    /// <summary>
    /// Discards any shown result: clears the viewer overlays and page rectangle, empties the result
    /// label and makes the next Go search afresh. With full set it also disposes both extractors,
    /// so the next Go builds a new one and reloads the file; the callers that pass true are the
    /// document change, the spaces-ratio value, the column mode and the automatic-detection toggle.
    /// </summary>
    private void ResetDetection(bool full = false)
    {
        if (full)
        {
            mainForm.PageGuides = null;
            regionExtractor?.Dispose();
            regionExtractor = null;
            autoExtractor?.Dispose();
            autoExtractor = null;
        }
        needsNewSearch = true;
        detectionResult = null;
        detectionIndex = -1;
        mainForm.PageRectangle = System.Drawing.RectangleF.Empty;
        mainForm.PageGuides = null;
        mainForm.HighlightRectangles = null;
        mainForm.TextColumnEdges = null;
        // Called after every overlay property is cleared so the viewer shows the cleared state.
        mainForm.RefreshViewer();
        labelResult.Text = "";
    }

    /// <summary>
    /// A new selection drops the shown region but keeps the loaded extractors; a page change does
    /// the same.
    /// </summary>
    private void OnSelectionChanged(object sender, Bytescout.PDFViewer.SelectionChange selection, int page)
    {
        ResetDetection();
    }

    /// <summary>
    /// A different document makes the loaded extractors stale, so they are disposed; the status
    /// panel turns green when a document is loaded and red otherwise.
    /// </summary>
    private void OnDocumentChanged(object sender, System.EventArgs e)
    {
        ResetDetection(true);
        panelStatus.BackColor = mainForm.IsDocumentLoaded ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
    }

    private void OnCurrentPageChanged(object sender, System.EventArgs e)
    {
        ResetDetection();
    }

    /// <summary>
    /// Each numeric setting is saved at once and the shown result dropped; the extractors are kept
    /// because OnGoClick copies these values onto them before every search.
    /// </summary>
    private void OnLinesInTextChanged(object sender, System.EventArgs e)
    {
        ExportSettings.LinesPerTextLine = (int)numLinesInText.Value;
        ResetDetection();
    }

    private void OnCharsInLineChanged(object sender, System.EventArgs e)
    {
        ExportSettings.CharsPerLine = (int)numCharsInLine.Value;
        ResetDetection();
    }

    private void OnLinesInTableChanged(object sender, System.EventArgs e)
    {
        ExportSettings.LinesInTable = (int)numLinesInTable.Value;
        ResetDetection();
    }

    private void OnHeadFooterLinesChanged(object sender, System.EventArgs e)
    {
        ExportSettings.HeaderFooterLines = (int)numLinesHeadFooter.Value;
        ResetDetection();
    }

    /// <summary>
    /// Cancelling validation when the text does not parse as a decimal in the current culture keeps
    /// focus on the spin box; the result is reset either way.
    /// </summary>
    private void OnSpacesRatioValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        decimal value;
        if (!decimal.TryParse(numSpacesRatio.Text, out value))
        {
            e.Cancel = true;
        }
        ResetDetection();
    }

    /// <summary>
    /// Unlike the other numeric settings, this one also disposes the extractors.
    /// </summary>
    private void OnSpacesRatioChanged(object sender, System.EventArgs e)
    {
        ExportSettings.DetectNewColumnBySpacesRatio = (float)numSpacesRatio.Value;
        ResetDetection(true);
    }

    /// <summary>
    /// Saves the choice, enables or disables the manual inputs by the same rules as the
    /// constructor, and disposes both extractors.
    /// </summary>
    private void OnAutoDetectionChanged(object sender, System.EventArgs e)
    {
        ExportSettings.UseAutoDetection = checkAutoDetection.Checked;
        numLinesInText.Enabled = !ExportSettings.UseAutoDetection;
        numCharsInLine.Enabled = !ExportSettings.UseAutoDetection;
        numLinesInTable.Enabled = !ExportSettings.UseAutoDetection;
        numLinesHeadFooter.Enabled = !ExportSettings.UseAutoDetection;
        numSpacesRatio.Enabled = !ExportSettings.UseAutoDetection;
        comboColumnDetectionMode.Enabled = !ExportSettings.UseAutoDetection;
        checkSpacesRatio.Enabled = comboColumnDetectionMode.SelectedIndex == 3 && !ExportSettings.UseAutoDetection;
        ResetDetection(true);
    }

    /// <summary>
    /// Opens the copy menu just below the button's lower-left corner.
    /// </summary>
    private void OnContentCopyClick(object sender, System.EventArgs e)
    {
        contextMenuContent.Show(buttonContentCopy, 0, buttonContentCopy.Height);
    }

    /// <summary>
    /// Finds nodes in mainForm matching the item's text, selects the first, then moves the shown
    /// page rectangle into the selection. The rectangle is read before PageRectangle is cleared,
    /// since clearing first would lose it. A following Go then searches only inside that rectangle.
    /// Nothing happens when no node matches. The four handlers below differ only in the search
    /// text.
    /// </summary>
    private void OnRequiredValueClick(object sender, System.EventArgs e)
    {
        System.Windows.Forms.TreeNode[] nodes = mainForm.FindNodes("required value", true);
        if (nodes.Length != 0)
        {
            mainForm.SelectNode(nodes[0]);
            System.Drawing.RectangleF pageRectangle = mainForm.PageRectangle;
            mainForm.PageRectangle = System.Drawing.RectangleF.Empty;
            mainForm.SelectionInPoints = new System.Drawing.RectangleF[]
            {
                pageRectangle
            };
        }
    }

    private void OnCannotBeNullClick(object sender, System.EventArgs e)
    {
        System.Windows.Forms.TreeNode[] nodes = mainForm.FindNodes("cannot be null", true);
        if (nodes.Length != 0)
        {
            mainForm.SelectNode(nodes[0]);
            System.Drawing.RectangleF pageRectangle = mainForm.PageRectangle;
            mainForm.PageRectangle = System.Drawing.RectangleF.Empty;
            mainForm.SelectionInPoints = new System.Drawing.RectangleF[]
            {
                pageRectangle
            };
        }
    }

    private void OnEmptyListClick(object sender, System.EventArgs e)
    {
        System.Windows.Forms.TreeNode[] nodes = mainForm.FindNodes("empty list", true);
        if (nodes.Length != 0)
        {
            mainForm.SelectNode(nodes[0]);
            System.Drawing.RectangleF pageRectangle = mainForm.PageRectangle;
            mainForm.PageRectangle = System.Drawing.RectangleF.Empty;
            mainForm.SelectionInPoints = new System.Drawing.RectangleF[]
            {
                pageRectangle
            };
        }
    }

    private void OnListOverflowClick(object sender, System.EventArgs e)
    {
        System.Windows.Forms.TreeNode[] nodes = mainForm.FindNodes("list overflow", true);
        if (nodes.Length != 0)
        {
            mainForm.SelectNode(nodes[0]);
            System.Drawing.RectangleF pageRectangle = mainForm.PageRectangle;
            mainForm.PageRectangle = System.Drawing.RectangleF.Empty;
            mainForm.SelectionInPoints = new System.Drawing.RectangleF[]
            {
                pageRectangle
            };
        }
    }

    private void OnUnexpectedClick(object sender, System.EventArgs e)
    {
        System.Windows.Forms.TreeNode[] nodes = mainForm.FindNodes("unexpected", true);
        if (nodes.Length != 0)
        {
            mainForm.SelectNode(nodes[0]);
            System.Drawing.RectangleF pageRectangle = mainForm.PageRectangle;
            mainForm.PageRectangle = System.Drawing.RectangleF.Empty;
            mainForm.SelectionInPoints = new System.Drawing.RectangleF[]
            {
                pageRectangle
            };
        }
    }

    /// <summary>
    /// The selected index is cast straight to the enum (see the constructor), the extractors are
    /// disposed, and the spaces-ratio box is enabled only for index 3; this line ignores
    /// UseAutoDetection, though the combo itself is disabled while automatic detection is on.
    /// </summary>
    private void OnColumnDetectionModeChanged(object sender, System.EventArgs e)
    {
        ExportSettings.ColumnDetectionMode = (Bytescout.PDFExtractor.ColumnDetectionMode)comboColumnDetectionMode.SelectedIndex;
        ResetDetection(true);
        checkSpacesRatio.Enabled = comboColumnDetectionMode.SelectedIndex == 3;
    }

    /// <summary>
    /// ResetDetection does not read CheckColumnsBySpaces, so the value may be saved after it.
    /// </summary>
    private void OnSpacesRatioCheckChanged(object sender, System.EventArgs e)
    {
        ResetDetection();
        ExportSettings.CheckColumnsBySpaces = checkSpacesRatio.Checked;
    }

    /// <summary>
    /// Runs one detection step on the current page. Without a document it offers to open one
    /// through mainForm.OnOpenClick. Otherwise UseAutoDetection picks the manual or the automatic
    /// branch. Each branch creates and loads its extractor once, limits it to the first selection
    /// rectangle or clears the area, and then searches afresh or moves to the next candidate. A
    /// success draws and records the result; a failure clears the rectangle and sets
    /// needsNewSearch.
    /// </summary>
    private void OnGoClick(object sender, System.EventArgs e)
    {
        if (!mainForm.IsDocumentLoaded)
        {
            System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("You must select a region on the page first.", this.AccessibleDescription, System.Windows.Forms.MessageBoxButtons.YesNo);
            if (dialogResult != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            mainForm.OnOpenClick(this, System.EventArgs.Empty);
            return;
        }
        if (!ExportSettings.UseAutoDetection)
        {
            if (regionExtractor == null)
            {
                // The password is set before the load. Only DocumentLoadingException is caught;
                // the extractor is then disposed and nulled so the next click tries loading again,
                // and any other exception leaves this method.
                regionExtractor = new RegionTableExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
                regionExtractor.Password = mainForm.DocumentPassword;
                regionExtractor.InteractiveMode = false;
                try
                {
                    regionExtractor.LoadDocumentFromFile(mainForm.DocumentPath);
                }
                catch (DocumentLoadingException)
                {
                    regionExtractor.Dispose();
                    regionExtractor = null;
                    System.Windows.Forms.MessageBox.Show("Cannot open the file.", this.AccessibleDescription);
                    return;
                }
            }
            // Copied on every click, not only at creation, so edits made while the extractor stays
            // alive still take effect; the extractor's property names differ from the setting
            // names, and this pairing is what it receives.
            regionExtractor.RowTolerance = ExportSettings.LinesPerTextLine;
            regionExtractor.ColumnTolerance = ExportSettings.CharsPerLine;
            regionExtractor.MinCellGap = ExportSettings.LinesInTable;
            regionExtractor.MaxCellGap = ExportSettings.HeaderFooterLines;
            regionExtractor.ColumnDetectionMode = ExportSettings.ColumnDetectionMode;
            regionExtractor.DetectNewColumnBySpacesRatio = ExportSettings.DetectNewColumnBySpacesRatio;
            regionExtractor.TrimCells = ExportSettings.CheckColumnsBySpaces;
            // Only the first selection rectangle is used; when there is none, ResetExtractionArea
            // is called instead of leaving an earlier area in place.
            if (mainForm.SelectionInPoints.Length != 0)
            {
                regionExtractor.SetExtractionArea(mainForm.SelectionInPoints[0]);
            }
            else
            {
                regionExtractor.ResetExtractionArea();
            }
            // Captured before the search so the result is shown on the page that was searched.
            int pageIndex = mainForm.CurrentPageIndex;
            // The finally block restores the cursor and both buttons even when the search throws.
            mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            buttonContentCopy.Enabled = false;
            buttonGo.Enabled = false;
            bool found;
            System.Drawing.RectangleF region;
            try
            {
                // A fresh search passes the page; a repeat uses TryGetSelectedRegion, which takes
                // no page index, on the same extractor.
                if (needsNewSearch)
                {
                    found = regionExtractor.TryGetRegion(pageIndex, out region);
                }
                else
                {
                    found = regionExtractor.TryGetSelectedRegion(out region);
                }
            }
            finally
            {
                mainForm.Cursor = System.Windows.Forms.Cursors.Default;
                buttonContentCopy.Enabled = true;
                buttonGo.Enabled = true;
            }
            if (found)
            {
                // The handler is detached while the page is set back, because OnCurrentPageChanged
                // would otherwise run ResetDetection and wipe the result about to be drawn.
                // Removing a new delegate instance works because delegates for the same method and
                // target compare equal.
                mainForm.CurrentPageIndexChanged -= new System.EventHandler(OnCurrentPageChanged);
                mainForm.CurrentPageIndex = pageIndex;
                mainForm.CurrentPageIndexChanged += new System.EventHandler(OnCurrentPageChanged);
                mainForm.PageRectangle = region;
                // Manual mode shows the extractor's column guides and cell rectangles and no text
                // column edges; the automatic branch does the reverse.
                mainForm.PageGuides = regionExtractor.CustomColumnsValues;
                mainForm.HighlightRectangles = regionExtractor.LastCellRegions;
                mainForm.TextColumnEdges = null;
                mainForm.RefreshViewer();
                // Marking the search done makes the next Go call TryGetSelectedRegion instead of
                // searching again.
                needsNewSearch = false;
                labelResult.Text = string.Format("{0}, {1}, {2}, {3}", new object[]
                {
                    region.Left.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
                    region.Top.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
                    region.Width.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
                    region.Height.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)
                });
                return;
            }
            // On failure needsNewSearch goes back to true, so the next click runs a full search.
            mainForm.PageRectangle = System.Drawing.RectangleF.Empty;
            mainForm.RefreshViewer();
            labelResult.Text = "Sorry, but no table has been detected on selected page or region.";
            needsNewSearch = true;
            return;
        }
        else
        {
            // Created and loaded like regionExtractor, but none of the tuning settings are copied
            // onto it.
            if (autoExtractor == null)
            {
                autoExtractor = new AutoTableExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
                autoExtractor.Password = mainForm.DocumentPassword;
                autoExtractor.InteractiveMode = false;
                try
                {
                    autoExtractor.LoadDocumentFromFile(mainForm.DocumentPath);
                }
                catch (DocumentLoadingException)
                {
                    autoExtractor.Dispose();
                    autoExtractor = null;
                    System.Windows.Forms.MessageBox.Show("Cannot open the file.", this.AccessibleDescription);
                    return;
                }
            }
            if (mainForm.SelectionInPoints.Length != 0)
            {
                autoExtractor.SetExtractionArea(mainForm.SelectionInPoints[0]);
            }
            else
            {
                autoExtractor.ResetExtractionArea();
            }
            int pageIndex = mainForm.CurrentPageIndex;
            mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // A fresh search replaces detectionResult. Otherwise the index steps to the next
                // table and wraps, so with 3 tables the shown index goes 0, 1, 2, 0.
                if (needsNewSearch)
                {
                    detectionResult = autoExtractor.DetectTables(pageIndex);
                }
                else
                {
                    detectionIndex++;
                    if (detectionIndex == detectionResult.Count)
                    {
                        detectionIndex = 0;
                    }
                }
            }
            finally
            {
                mainForm.Cursor = System.Windows.Forms.Cursors.Default;
            }
            // A null or empty result counts as no table found.
            if (detectionResult != null && detectionResult.Count > 0)
            {
                // Still -1 after a fresh search, so the first table is shown.
                if (detectionIndex == -1)
                {
                    detectionIndex = 0;
                }
                System.Drawing.RectangleF bounds = detectionResult[detectionIndex].Bounds;
                // Detached for the same reason as in the manual branch.
                mainForm.CurrentPageIndexChanged -= new System.EventHandler(OnCurrentPageChanged);
                mainForm.CurrentPageIndex = pageIndex;
                mainForm.CurrentPageIndexChanged += new System.EventHandler(OnCurrentPageChanged);
                mainForm.PageRectangle = bounds;
                mainForm.PageGuides = null;
                mainForm.HighlightRectangles = null;
                mainForm.TextColumnEdges = detectionResult[detectionIndex].ColumnEdges;
                mainForm.RefreshViewer();
                needsNewSearch = false;
                labelResult.Text = string.Format("{0}, {1}, {2}, {3}", new object[]
                {
                    bounds.Left.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
                    bounds.Top.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
                    bounds.Width.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
                    bounds.Height.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)
                });
                return;
            }
            mainForm.PageRectangle = System.Drawing.RectangleF.Empty;
            mainForm.RefreshViewer();
            labelResult.Text = "Sorry, but no tables were detected on selected page or region.";
            needsNewSearch = true;
            return;
        }
    }

    /// <summary>
    /// Closes the form hosting this control; the null-conditional call does nothing when the
    /// control is on no form.
    /// </summary>
    private void OnCancelClick(object sender, System.EventArgs e)
    {
        this.FindForm()?.Close();
    }

    /// <summary>
    /// Opens the information page through the shell; any failure is shown in a message box instead
    /// of propagating.
    /// </summary>
    private void OnInfoLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start("http://www.pdfsdk.example/products/developer/pdfextractorsdk/index.html");
        }
        catch (System.Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }
    }

    /// <summary>
    /// Part of IExportPanel; returns null for every argument combination.
    /// </summary>
    public string BuildCaption(bool a, bool b, bool c)
    {
        return null;
    }

    /// <summary>
    /// Ignores the caption.
    /// </summary>
    public void SetCaption(string caption)
    {
    }

    /// <summary>
    /// The panel is itself the control that hosts its content.
    /// </summary>
    public System.Windows.Forms.UserControl GetHostControl()
    {
        return this;
    }

    /// <summary>
    /// Nothing is refreshed here.
    /// </summary>
    public void RefreshContent()
    {
    }

    /// <summary>
    /// Always false; the search in OnGoClick runs synchronously inside the click handler.
    /// </summary>
    public bool IsBusy
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Disposes the designer container, which owns the context menu and tool tip.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the child controls and wires every event handler. The spaces-ratio box
    /// steps by 0.1 with two decimals. The first two spin boxes have a minimum of 1, and the others
    /// keep the default range of 0 to 100. Layout is suspended during setup and resumed at the end.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ExtractionSettingsControl));
        labelLinesPerTextLine = new System.Windows.Forms.Label();
        labelCharacters = new System.Windows.Forms.Label();
        numSpacesRatio = new System.Windows.Forms.NumericUpDown();
        labelSpacesRatio = new System.Windows.Forms.Label();
        panelStatus = new System.Windows.Forms.Panel();
        buttonGo = new System.Windows.Forms.Button();
        buttonCancel = new System.Windows.Forms.Button();
        groupResult = new System.Windows.Forms.GroupBox();
        buttonContentCopy = new System.Windows.Forms.Button();
        labelResult = new System.Windows.Forms.Label();
        contextMenuContent = new System.Windows.Forms.ContextMenuStrip(components);
        menuItemRequiredValue = new System.Windows.Forms.ToolStripMenuItem();
        menuItemCannotBeNull = new System.Windows.Forms.ToolStripMenuItem();
        menuItemEmptyList = new System.Windows.Forms.ToolStripMenuItem();
        menuItemListOverflow = new System.Windows.Forms.ToolStripMenuItem();
        menuItemUnexpected = new System.Windows.Forms.ToolStripMenuItem();
        numLinesInText = new System.Windows.Forms.NumericUpDown();
        numCharsInLine = new System.Windows.Forms.NumericUpDown();
        numLinesInTable = new System.Windows.Forms.NumericUpDown();
        labelLinesInTable = new System.Windows.Forms.Label();
        numLinesHeadFooter = new System.Windows.Forms.NumericUpDown();
        labelHeadFooter = new System.Windows.Forms.Label();
        linkInfo = new System.Windows.Forms.LinkLabel();
        toolTip = new System.Windows.Forms.ToolTip(components);
        labelColumnDetectionMode = new System.Windows.Forms.Label();
        comboColumnDetectionMode = new System.Windows.Forms.ComboBox();
        checkSpacesRatio = new System.Windows.Forms.CheckBox();
        checkAutoDetection = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)numSpacesRatio).BeginInit();
        panelStatus.SuspendLayout();
        groupResult.SuspendLayout();
        contextMenuContent.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)numLinesInText).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numCharsInLine).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numLinesInTable).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numLinesHeadFooter).BeginInit();
        this.SuspendLayout();
        labelLinesPerTextLine.AutoSize = true;
        labelLinesPerTextLine.Location = new System.Drawing.Point(94, 108);
        labelLinesPerTextLine.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        labelLinesPerTextLine.Name = "label3";
        labelLinesPerTextLine.Size = new System.Drawing.Size(97, 20);
        labelLinesPerTextLine.TabIndex = 3;
        labelLinesPerTextLine.Text = "lines per text line";
        labelCharacters.AutoSize = true;
        labelCharacters.Location = new System.Drawing.Point(94, 66);
        labelCharacters.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        labelCharacters.Name = "label2";
        labelCharacters.Size = new System.Drawing.Size(71, 20);
        labelCharacters.TabIndex = 1;
        labelCharacters.Text = "characters";
        numSpacesRatio.DecimalPlaces = 2;
        numSpacesRatio.Increment = new decimal(new int[]
        {
            1,
            0,
            0,
            65536
        });
        numSpacesRatio.Location = new System.Drawing.Point(12, 237);
        numSpacesRatio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        numSpacesRatio.Name = "numCDSRatio";
        numSpacesRatio.Size = new System.Drawing.Size(74, 26);
        numSpacesRatio.TabIndex = 8;
        toolTip.SetToolTip(numSpacesRatio, "Helps to fine tune column detection with respect to distances between words");
        numSpacesRatio.ValueChanged += new System.EventHandler(OnSpacesRatioChanged);
        numSpacesRatio.Validating += new System.ComponentModel.CancelEventHandler(OnSpacesRatioValidating);
        labelSpacesRatio.AutoSize = true;
        labelSpacesRatio.Location = new System.Drawing.Point(94, 240);
        labelSpacesRatio.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        labelSpacesRatio.Name = "labelCDSRatio";
        labelSpacesRatio.Size = new System.Drawing.Size(215, 20);
        labelSpacesRatio.TabIndex = 9;
        labelSpacesRatio.Text = "detect new column by spaces ratio";
        toolTip.SetToolTip(labelSpacesRatio, "Helps to fine tune column detection with respect to distances between words");
        panelStatus.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        panelStatus.BackColor = System.Drawing.Color.LimeGreen;
        panelStatus.Controls.Add(buttonGo);
        panelStatus.Location = new System.Drawing.Point(326, 523);
        panelStatus.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        panelStatus.Name = "panelStatus";
        panelStatus.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
        panelStatus.Size = new System.Drawing.Size(166, 42);
        panelStatus.TabIndex = 15;
        buttonGo.Dock = System.Windows.Forms.DockStyle.Fill;
        buttonGo.Location = new System.Drawing.Point(3, 3);
        buttonGo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        buttonGo.Name = "buttonClear";
        buttonGo.Size = new System.Drawing.Size(160, 36);
        buttonGo.TabIndex = 0;
        buttonGo.Text = "OK, Go";
        toolTip.SetToolTip(buttonGo, "Click to process current page");
        buttonGo.UseVisualStyleBackColor = true;
        buttonGo.Click += new System.EventHandler(OnGoClick);
        buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        buttonCancel.Location = new System.Drawing.Point(501, 526);
        buttonCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(112, 35);
        buttonCancel.TabIndex = 16;
        buttonCancel.Text = "Cancel";
        toolTip.SetToolTip(buttonCancel, "Close this window");
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += new System.EventHandler(OnCancelClick);
        groupResult.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        groupResult.Controls.Add(buttonContentCopy);
        groupResult.Controls.Add(labelResult);
        groupResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        groupResult.Location = new System.Drawing.Point(12, 388);
        groupResult.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        groupResult.Name = "frameResult";
        groupResult.Padding = new System.Windows.Forms.Padding(9, 5, 9, 9);
        groupResult.Size = new System.Drawing.Size(602, 89);
        groupResult.TabIndex = 14;
        groupResult.TabStop = false;
        groupResult.Text = "Result";
        buttonContentCopy.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        buttonContentCopy.Location = new System.Drawing.Point(340, 38);
        buttonContentCopy.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        buttonContentCopy.Name = "buttonApply";
        buttonContentCopy.Size = new System.Drawing.Size(248, 35);
        buttonContentCopy.TabIndex = 1;
        buttonContentCopy.Text = "Content Copy & Getters";
        toolTip.SetToolTip(buttonContentCopy, "Click to define what kind of content you wish to copy into the clipboard");
        buttonContentCopy.UseVisualStyleBackColor = true;
        buttonContentCopy.Click += new System.EventHandler(OnContentCopyClick);
        labelResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        labelResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        labelResult.ForeColor = System.Drawing.SystemColors.GrayText;
        labelResult.Location = new System.Drawing.Point(9, 26);
        labelResult.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        labelResult.Name = "labelResult";
        labelResult.Size = new System.Drawing.Size(334, 54);
        labelResult.TabIndex = 0;
        labelResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        toolTip.SetToolTip(labelResult, "Tells the position and dimension of the defined block");
        contextMenuContent.ImageScalingSize = new System.Drawing.Size(24, 24);
        contextMenuContent.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
        {
            menuItemRequiredValue,
            menuItemCannotBeNull,
            menuItemEmptyList,
            menuItemListOverflow,
            menuItemUnexpected
        });
        contextMenuContent.Name = "contextMenuApply";
        contextMenuContent.Size = new System.Drawing.Size(207, 164);
        menuItemRequiredValue.Name = "toolStripMenuItem2";
        menuItemRequiredValue.Size = new System.Drawing.Size(206, 32);
        menuItemRequiredValue.Text = "required value";
        menuItemRequiredValue.Click += new System.EventHandler(OnRequiredValueClick);
        menuItemCannotBeNull.Name = "toolStripMenuItem3";
        menuItemCannotBeNull.Size = new System.Drawing.Size(206, 32);
        menuItemCannotBeNull.Text = "cannot be null";
        menuItemCannotBeNull.Click += new System.EventHandler(OnCannotBeNullClick);
        menuItemEmptyList.Name = "toolStripMenuItem5";
        menuItemEmptyList.Size = new System.Drawing.Size(206, 32);
        menuItemEmptyList.Text = "empty list";
        menuItemEmptyList.Click += new System.EventHandler(OnEmptyListClick);
        menuItemListOverflow.Name = "toolStripMenuItem4";
        menuItemListOverflow.Size = new System.Drawing.Size(206, 32);
        menuItemListOverflow.Text = "list overflow";
        menuItemListOverflow.Click += new System.EventHandler(OnListOverflowClick);
        menuItemUnexpected.Name = "toolStripMenuItem6";
        menuItemUnexpected.Size = new System.Drawing.Size(206, 32);
        menuItemUnexpected.Text = "unexpected";
        menuItemUnexpected.Click += new System.EventHandler(OnUnexpectedClick);
        numLinesInText.Location = new System.Drawing.Point(12, 105);
        numLinesInText.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        numLinesInText.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        numLinesInText.Name = "numLinesInText";
        numLinesInText.Size = new System.Drawing.Size(74, 26);
        numLinesInText.TabIndex = 2;
        toolTip.SetToolTip(numLinesInText, "Minimum number of text lines in collumn");
        numLinesInText.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        numLinesInText.ValueChanged += new System.EventHandler(OnLinesInTextChanged);
        numCharsInLine.Location = new System.Drawing.Point(12, 65);
        numCharsInLine.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        numCharsInLine.Minimum = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        numCharsInLine.Name = "numCharsInLine";
        numCharsInLine.Size = new System.Drawing.Size(74, 26);
        numCharsInLine.TabIndex = 0;
        toolTip.SetToolTip(numCharsInLine, "Maximum character count per text line");
        numCharsInLine.Value = new decimal(new int[]
        {
            1,
            0,
            0,
            0
        });
        numCharsInLine.ValueChanged += new System.EventHandler(OnCharsInLineChanged);
        numLinesInTable.Location = new System.Drawing.Point(12, 151);
        numLinesInTable.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        numLinesInTable.Name = "numLinesInTable";
        numLinesInTable.Size = new System.Drawing.Size(74, 26);
        numLinesInTable.TabIndex = 4;
        toolTip.SetToolTip(numLinesInTable, "Minimum lines count in table");
        numLinesInTable.ValueChanged += new System.EventHandler(OnLinesInTableChanged);
        labelLinesInTable.AutoSize = true;
        labelLinesInTable.Location = new System.Drawing.Point(94, 154);
        labelLinesInTable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        labelLinesInTable.Name = "label4";
        labelLinesInTable.Size = new System.Drawing.Size(179, 20);
        labelLinesInTable.TabIndex = 5;
        labelLinesInTable.Text = "lines per right table part";
        toolTip.SetToolTip(labelLinesInTable, "Minimum line count in right table part");
        numLinesHeadFooter.Location = new System.Drawing.Point(12, 191);
        numLinesHeadFooter.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        numLinesHeadFooter.Name = "numLinesHeadFooter";
        numLinesHeadFooter.Size = new System.Drawing.Size(74, 26);
        numLinesHeadFooter.TabIndex = 6;
        toolTip.SetToolTip(numLinesHeadFooter, "Minimum lines count to define table header and footer");
        numLinesHeadFooter.ValueChanged += new System.EventHandler(OnHeadFooterLinesChanged);
        labelHeadFooter.AutoSize = true;
        labelHeadFooter.Location = new System.Drawing.Point(94, 194);
        labelHeadFooter.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        labelHeadFooter.Name = "label7";
        labelHeadFooter.Size = new System.Drawing.Size(226, 20);
        labelHeadFooter.TabIndex = 7;
        labelHeadFooter.Text = "lines to define table header/footer";
        toolTip.SetToolTip(labelHeadFooter, "Minimum lines count to define table header and footer");
        linkInfo.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        linkInfo.BackColor = System.Drawing.Color.DarkGray;
        linkInfo.ForeColor = System.Drawing.Color.White;
        linkInfo.LinkArea = new System.Windows.Forms.LinkArea(66, 10);
        linkInfo.Location = new System.Drawing.Point(0, 575);
        linkInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        linkInfo.Name = "linkWhatIsPDFx360";
        linkInfo.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        linkInfo.Size = new System.Drawing.Size(626, 29);
        linkInfo.TabIndex = 39;
        linkInfo.TabStop = true;
        linkInfo.Text = "Visit pdfsdk.example for more info about the object model";
        linkInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        linkInfo.UseCompatibleTextRendering = true;
        linkInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(OnInfoLinkClicked);
        labelColumnDetectionMode.AutoSize = true;
        labelColumnDetectionMode.Location = new System.Drawing.Point(8, 292);
        labelColumnDetectionMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        labelColumnDetectionMode.Name = "labelIntendedColumnDetectionMode";
        labelColumnDetectionMode.Size = new System.Drawing.Size(162, 20);
        labelColumnDetectionMode.TabIndex = 10;
        labelColumnDetectionMode.Text = "column detection mode";
        toolTip.SetToolTip(labelColumnDetectionMode, "Affects column detection");
        comboColumnDetectionMode.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        comboColumnDetectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboColumnDetectionMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
        comboColumnDetectionMode.FormattingEnabled = true;
        comboColumnDetectionMode.Location = new System.Drawing.Point(182, 288);
        comboColumnDetectionMode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        comboColumnDetectionMode.Name = "comboIntendedColumnDetectionMode";
        comboColumnDetectionMode.Size = new System.Drawing.Size(430, 28);
        comboColumnDetectionMode.TabIndex = 11;
        toolTip.SetToolTip(comboColumnDetectionMode, componentResourceManager.GetString("comboIntendedColumnDetectionMode.ToolTip"));
        comboColumnDetectionMode.SelectedIndexChanged += new System.EventHandler(OnColumnDetectionModeChanged);
        checkSpacesRatio.AutoSize = true;
        checkSpacesRatio.Location = new System.Drawing.Point(182, 329);
        checkSpacesRatio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        checkSpacesRatio.Name = "checkDetectNewColumnBySpacesRatio";
        checkSpacesRatio.Size = new System.Drawing.Size(196, 24);
        checkSpacesRatio.TabIndex = 41;
        checkSpacesRatio.Text = "detect new column by spaces ratio";
        toolTip.SetToolTip(checkSpacesRatio, "Check this to help to further improve column detection quality");
        checkSpacesRatio.UseVisualStyleBackColor = true;
        checkSpacesRatio.CheckedChanged += new System.EventHandler(OnSpacesRatioCheckChanged);
        checkAutoDetection.AutoSize = true;
        checkAutoDetection.Location = new System.Drawing.Point(12, 12);
        checkAutoDetection.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        checkAutoDetection.Name = "checkAll";
        checkAutoDetection.Size = new System.Drawing.Size(186, 24);
        checkAutoDetection.TabIndex = 42;
        checkAutoDetection.Text = "use automatic detection";
        toolTip.SetToolTip(checkAutoDetection, "Click to enable/disable automatic detection");
        checkAutoDetection.UseVisualStyleBackColor = true;
        checkAutoDetection.CheckedChanged += new System.EventHandler(OnAutoDetectionChanged);
        this.AccessibleDescription = "PDF Transcripter";
        this.AutoScaleDimensions = new System.Drawing.SizeF(144f, 144f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(checkAutoDetection);
        this.Controls.Add(checkSpacesRatio);
        this.Controls.Add(labelColumnDetectionMode);
        this.Controls.Add(comboColumnDetectionMode);
        this.Controls.Add(linkInfo);
        this.Controls.Add(numCharsInLine);
        this.Controls.Add(labelHeadFooter);
        this.Controls.Add(numLinesInTable);
        this.Controls.Add(numLinesHeadFooter);
        this.Controls.Add(numLinesInText);
        this.Controls.Add(groupResult);
        this.Controls.Add(buttonCancel);
        this.Controls.Add(panelStatus);
        this.Controls.Add(labelLinesInTable);
        this.Controls.Add(labelSpacesRatio);
        this.Controls.Add(numSpacesRatio);
        this.Controls.Add(labelCharacters);
        this.Controls.Add(labelLinesPerTextLine);
        this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.MinimumSize = new System.Drawing.Size(626, 605);
        this.Name = "SelectRegion";
        this.Padding = new System.Windows.Forms.Padding(8, 8, 8, 8);
        this.Size = new System.Drawing.Size(626, 605);
        ((System.ComponentModel.ISupportInitialize)numSpacesRatio).EndInit();
        panelStatus.ResumeLayout(false);
        groupResult.ResumeLayout(false);
        contextMenuContent.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)numLinesInText).EndInit();
        ((System.ComponentModel.ISupportInitialize)numCharsInLine).EndInit();
        ((System.ComponentModel.ISupportInitialize)numLinesInTable).EndInit();
        ((System.ComponentModel.ISupportInitialize)numLinesHeadFooter).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
