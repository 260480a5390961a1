internal sealed class ExportPanel3 : System.Windows.Forms.UserControl, IExportPanel, System.Windows.Forms.IContainerControl {
    private readonly MainForm mainForm;
    /// <summary>
    /// Set by CloseButton_Click while an operation runs, polled by Splitter_ProgressChanged, and
    /// cleared in SplitButton_Click's finally block so the next run does not start out cancelled.
    /// </summary>
    private bool cancelRequested;
    /// <summary>
    /// Caches the answer to the password prompt, so repeated PasswordRequested events during one
    /// PageSplitter use prompt only once; it is cleared before each page count and after each
    /// operation.
    /// </summary>
    private string password;
    /// <summary>
    /// Container that owns the tooltip component; Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.NumericUpDown splitPageNumeric;
    private System.Windows.Forms.TrackBar splitPageTrackBar;
    private System.Windows.Forms.Label splitPageLabel;
    private System.Windows.Forms.Label sourceFileLabel;
    private System.Windows.Forms.Button browseButton;
    private System.Windows.Forms.TextBox sourceFileTextBox;
    private System.Windows.Forms.Panel splitButtonPanel;
    private System.Windows.Forms.Button splitButton;
    private System.Windows.Forms.Button useCurrentDocumentButton;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.Label splitHintLabel;
    private System.Windows.Forms.CheckBox compressCheckBox;
    private System.Windows.Forms.TrackBar extractFromTrackBar;
    private System.Windows.Forms.TrackBar extractToTrackBar;
    private System.Windows.Forms.NumericUpDown extractFromNumeric;
    private System.Windows.Forms.NumericUpDown extractToNumeric;
    private System.Windows.Forms.RadioButton splitAtPageRadio;
    private System.Windows.Forms.RadioButton extractRangeRadio;
    private System.Windows.Forms.Label extractFromLabel;
    private System.Windows.Forms.Label extractToLabel;
    private System.Windows.Forms.LinkLabel footerLinkLabel;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Label removeToLabel;
    private System.Windows.Forms.Label removeFromLabel;
    private System.Windows.Forms.RadioButton removeRangeRadio;
    private System.Windows.Forms.NumericUpDown removeToNumeric;
    private System.Windows.Forms.NumericUpDown removeFromNumeric;
    private System.Windows.Forms.TrackBar removeToTrackBar;
    private System.Windows.Forms.TrackBar removeFromTrackBar;
    private System.Windows.Forms.ProgressBar progressBar;
    /// <summary>
    /// Builds the controls, then loads them from ExportSettings, so a reopened panel shows the last
    /// source and page choices.
    /// </summary>
    public ExportPanel3(MainForm owner) {
        mainForm = owner;
        InitializeComponent();
        this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
        // Seeds the settings from the main form's document only when no source path is remembered.
        // For example, a 10-page document viewed at page index 3 gives a page count of 10 and a
        // split page of 4. A remembered path wins even if another document is open.
        if (string.IsNullOrEmpty(ExportSettings.SplitSourceFile) && mainForm.IsDocumentLoaded) {
            ExportSettings.SplitSourceFile = mainForm.DocumentPath;
            ExportSettings.SplitPageCount = mainForm.PageCount;
            ExportSettings.SplitAtPage = mainForm.CurrentPageIndex + 1;
        }
        sourceFileTextBox.Text = ExportSettings.SplitSourceFile;
        useCurrentDocumentButton.Enabled = mainForm.IsDocumentLoaded;
        splitAtPageRadio.Checked = ExportSettings.SplitAction == 0;
        // Maximum is set before Value on every control, because the designer leaves minimum,
        // maximum and value at 1, and a Value above Maximum would be out of range.
        splitPageTrackBar.Maximum = ExportSettings.SplitPageCount;
        splitPageTrackBar.Value = ExportSettings.SplitAtPage;
        splitPageNumeric.Maximum = (decimal)ExportSettings.SplitPageCount;
        // Assigning a numeric box's Value raises its ValueChanged handler when the value differs.
        // The handler writes the same number back to the track bar and to ExportSettings, so the
        // stored settings are unchanged.
        splitPageNumeric.Value = (decimal)ExportSettings.SplitAtPage;
        extractRangeRadio.Checked = ExportSettings.SplitAction == 1;
        extractFromTrackBar.Maximum = ExportSettings.SplitPageCount;
        extractFromTrackBar.Value = ExportSettings.ExtractFromPage;
        extractFromNumeric.Maximum = (decimal)ExportSettings.SplitPageCount;
        extractFromNumeric.Value = (decimal)ExportSettings.ExtractFromPage;
        extractToTrackBar.Maximum = ExportSettings.SplitPageCount;
        extractToTrackBar.Value = ExportSettings.ExtractToPage;
        extractToNumeric.Maximum = (decimal)ExportSettings.SplitPageCount;
        extractToNumeric.Value = (decimal)ExportSettings.ExtractToPage;
        removeRangeRadio.Checked = ExportSettings.SplitAction == 2;
        removeFromTrackBar.Maximum = ExportSettings.SplitPageCount;
        removeFromTrackBar.Value = ExportSettings.RemoveFromPage;
        removeFromNumeric.Maximum = (decimal)ExportSettings.SplitPageCount;
        removeFromNumeric.Value = (decimal)ExportSettings.RemoveFromPage;
        removeToTrackBar.Maximum = ExportSettings.SplitPageCount;
        removeToTrackBar.Value = ExportSettings.RemoveToPage;
        removeToNumeric.Maximum = (decimal)ExportSettings.SplitPageCount;
        removeToNumeric.Value = (decimal)ExportSettings.RemoveToPage;
        compressCheckBox.Checked = ExportSettings.CompressSplitOutput;
        // Runs after every control holds its value, so enabling, the button frame colour and the
        // bands reflect the restored state.
        UpdateControls();
        // Keeps the source path and page ranges following whatever document the main form loads or
        // closes from now on.
        mainForm.DocumentChanged += new System.EventHandler(MainForm_DocumentChanged);
    }
    /// <summary>
    /// Replaces the source with the main form's current document, even when the user had browsed to
    /// another file, and resets the page controls to match it.
    /// </summary>
    private void MainForm_DocumentChanged(object sender, System.EventArgs e) {
        useCurrentDocumentButton.Enabled = mainForm.IsDocumentLoaded;
        ExportSettings.SplitSourceFile = mainForm.DocumentPath;
        sourceFileTextBox.Text = mainForm.DocumentPath;
        // With a document loaded, the split page becomes the page being viewed, and both ranges
        // span the whole document, for example 1 to 12 for a 12-page file.
        if (mainForm.IsDocumentLoaded) {
            splitPageTrackBar.Maximum = mainForm.PageCount;
            splitPageTrackBar.Value = mainForm.CurrentPageIndex + 1;
            splitPageNumeric.Maximum = (decimal)mainForm.PageCount;
            splitPageNumeric.Value = (decimal)(mainForm.CurrentPageIndex + 1);
            extractFromTrackBar.Maximum = mainForm.PageCount;
            extractFromTrackBar.Value = 1;
            extractFromNumeric.Maximum = (decimal)mainForm.PageCount;
            extractFromNumeric.Value = 1;
            extractToTrackBar.Maximum = mainForm.PageCount;
            extractToTrackBar.Value = mainForm.PageCount;
            extractToNumeric.Maximum = (decimal)mainForm.PageCount;
            extractToNumeric.Value = (decimal)mainForm.PageCount;
            removeFromTrackBar.Maximum = mainForm.PageCount;
            removeFromTrackBar.Value = 1;
            removeFromNumeric.Maximum = (decimal)mainForm.PageCount;
            removeFromNumeric.Value = 1;
            removeToTrackBar.Maximum = mainForm.PageCount;
            removeToTrackBar.Value = mainForm.PageCount;
            removeToNumeric.Maximum = (decimal)mainForm.PageCount;
            removeToNumeric.Value = (decimal)mainForm.PageCount;
            ExportSettings.SplitPageCount = mainForm.PageCount;
            ExportSettings.SplitAtPage = mainForm.CurrentPageIndex + 1;
            ExportSettings.ExtractFromPage = 1;
            ExportSettings.ExtractToPage = mainForm.PageCount;
            ExportSettings.RemoveFromPage = 1;
            ExportSettings.RemoveToPage = mainForm.PageCount;
        } else {
            // Without a document, every control collapses to the range 1..1. The numeric
            // ValueChanged handlers then push 1 into whichever ExportSettings page values they
            // change.
            splitPageTrackBar.Maximum = 1;
            splitPageTrackBar.Value = 1;
            splitPageNumeric.Maximum = 1;
            splitPageNumeric.Value = 1;
            extractFromTrackBar.Maximum = 1;
            extractFromTrackBar.Value = 1;
            extractFromNumeric.Maximum = 1;
            extractFromNumeric.Value = 1;
            extractToTrackBar.Maximum = 1;
            extractToTrackBar.Value = 1;
            extractToNumeric.Maximum = 1;
            extractToNumeric.Value = 1;
            removeFromTrackBar.Maximum = 1;
            removeFromTrackBar.Value = 1;
            removeFromNumeric.Maximum = 1;
            removeFromNumeric.Value = 1;
            removeToTrackBar.Maximum = 1;
            removeToTrackBar.Value = 1;
            removeToNumeric.Maximum = 1;
            removeToNumeric.Value = 1;
        }
        UpdateControls();
    }
    /// <summary>
    /// Lets the user choose a source file, counts its pages through a temporary PageSplitter, and
    /// resets the split point to page 1 and both ranges to the whole file.
    /// </summary>
    private void BrowseButton_Click(object sender, System.EventArgs e) {
        System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
        dialog.CheckFileExists = true;
        dialog.Title = StringDecoder.Lookup("", 59992);
        dialog.Filter = StringDecoder.Lookup("", 61532);
        dialog.InitialDirectory = AppStartup.MainConfig.LastOpenFolder;
        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
            ExportSettings.SplitSourceFile = dialog.FileName;
            // Remembers the chosen folder so the next open dialog starts there.
            AppStartup.MainConfig.LastOpenFolder = System.IO.Path.GetDirectoryName(dialog.FileName);
            sourceFileTextBox.Text = dialog.FileName;
            // The using block disposes the splitter after counting, so each browse uses its own
            // short-lived instance.
            using (PageSplitter splitter = new PageSplitter(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel)) {
                try {
                    // Subscribing lets an encrypted file ask the user for a password while it is
                    // being counted.
                    splitter.PasswordRequested += new PasswordRequestHandler(Splitter_PasswordRequested);
                    // Clears the cached password so that a newly chosen file prompts afresh
                    // instead of reusing the previous file's answer.
                    password = null;
                    int pageCount = splitter.CountPagesInFile(dialog.FileName);
                    splitPageTrackBar.Maximum = pageCount;
                    splitPageTrackBar.Value = 1;
                    splitPageNumeric.Maximum = (decimal)pageCount;
                    splitPageNumeric.Value = 1;
                    extractFromTrackBar.Maximum = pageCount;
                    extractFromTrackBar.Value = 1;
                    extractFromNumeric.Maximum = (decimal)pageCount;
                    extractFromNumeric.Value = 1;
                    extractToTrackBar.Maximum = pageCount;
                    extractToTrackBar.Value = pageCount;
                    extractToNumeric.Maximum = (decimal)pageCount;
                    extractToNumeric.Value = (decimal)pageCount;
                    removeFromTrackBar.Maximum = pageCount;
                    removeFromTrackBar.Value = 1;
                    removeFromNumeric.Maximum = (decimal)pageCount;
                    removeFromNumeric.Value = 1;
                    removeToTrackBar.Maximum = pageCount;
                    removeToTrackBar.Value = pageCount;
                    removeToNumeric.Maximum = (decimal)pageCount;
                    removeToNumeric.Value = (decimal)pageCount;
                    ExportSettings.SplitPageCount = pageCount;
                    ExportSettings.SplitAtPage = 1;
                    ExportSettings.ExtractFromPage = 1;
                    ExportSettings.ExtractToPage = pageCount;
                    ExportSettings.RemoveFromPage = 1;
                    ExportSettings.RemoveToPage = pageCount;
                } catch (EncryptedDocumentException) {
                    System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup("", 63653), this.AccessibleDescription);
                } catch (System.Exception ex) {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), this.AccessibleDescription);
                } finally {
                    // Unsubscribes in finally, so the handler is removed whether counting succeeds
                    // or throws.
                    splitter.PasswordRequested -= new PasswordRequestHandler(Splitter_PasswordRequested);
                }
            }
        }
        // Runs even when the dialog is cancelled, which is harmless because it only reflects the
        // current state.
        UpdateControls();
    }
    /// <summary>
    /// Answers the splitter's password requests, asking the user only when nothing is cached yet.
    /// If the user returns an empty string, that empty value is handed back, and the next request
    /// prompts again.
    /// </summary>
    private void Splitter_PasswordRequested(object sender, string fileName, ref string result) {
        if (string.IsNullOrEmpty(password)) {
            password = TextInputDialog.Show(StringDecoder.Lookup("", 62000), StringDecoder.Lookup("", 59440));
        }
        result = password;
    }
    /// <summary>
    /// Does the same reset as the loaded branch of MainForm_DocumentChanged. The button is enabled
    /// only while the main form has a document loaded, as set in the constructor and on each
    /// document change.
    /// </summary>
    private void UseCurrentDocumentButton_Click(object sender, System.EventArgs e) {
        ExportSettings.SplitSourceFile = mainForm.DocumentPath;
        sourceFileTextBox.Text = mainForm.DocumentPath;
        splitPageTrackBar.Maximum = mainForm.PageCount;
        splitPageTrackBar.Value = mainForm.CurrentPageIndex + 1;
        splitPageNumeric.Maximum = (decimal)mainForm.PageCount;
        splitPageNumeric.Value = (decimal)(mainForm.CurrentPageIndex + 1);
        extractFromTrackBar.Maximum = mainForm.PageCount;
        extractFromTrackBar.Value = 1;
        extractFromNumeric.Maximum = (decimal)mainForm.PageCount;
        extractFromNumeric.Value = 1;
        extractToTrackBar.Maximum = mainForm.PageCount;
        extractToTrackBar.Value = mainForm.PageCount;
        extractToNumeric.Maximum = (decimal)mainForm.PageCount;
        extractToNumeric.Value = (decimal)mainForm.PageCount;
        removeFromTrackBar.Maximum = mainForm.PageCount;
        removeFromTrackBar.Value = 1;
        removeFromNumeric.Maximum = (decimal)mainForm.PageCount;
        removeFromNumeric.Value = 1;
        removeToTrackBar.Maximum = mainForm.PageCount;
        removeToTrackBar.Value = mainForm.PageCount;
        removeToNumeric.Maximum = (decimal)mainForm.PageCount;
        removeToNumeric.Value = (decimal)mainForm.PageCount;
        ExportSettings.SplitPageCount = mainForm.PageCount;
        ExportSettings.SplitAtPage = mainForm.CurrentPageIndex + 1;
        ExportSettings.ExtractFromPage = 1;
        ExportSettings.ExtractToPage = mainForm.PageCount;
        ExportSettings.RemoveFromPage = 1;
        ExportSettings.RemoveToPage = mainForm.PageCount;
        UpdateControls();
    }
    /// <summary>
    /// The designer turns AutoCheck off for all three radios, so each click handler records its
    /// mode in SplitAction (0 split, 1 extract, 2 remove) and sets the other two radios unchecked
    /// itself.
    /// </summary>
    private void SplitAtPageRadio_Click(object sender, System.EventArgs e) {
        ExportSettings.SplitAction = 0;
        splitAtPageRadio.Checked = true;
        extractRangeRadio.Checked = false;
        removeRangeRadio.Checked = false;
        UpdateControls();
    }
    /// <summary>
    /// Scroll fires only on user input, not on programmatic Value changes. Setting the numeric box
    /// here triggers its ValueChanged handler, which sets the track bar to the same value, and the
    /// echo stops there.
    /// </summary>
    private void SplitPageTrackBar_Scroll(object sender, System.EventArgs e) {
        splitPageNumeric.Value = splitPageTrackBar.Value;
        ExportSettings.SplitAtPage = splitPageTrackBar.Value;
        UpdateControls();
    }
    /// <summary>
    /// The numeric box holds whole page numbers between 1 and the page count, so the int cast
    /// yields a valid track bar value.
    /// </summary>
    private void SplitPageNumeric_ValueChanged(object sender, System.EventArgs e) {
        splitPageTrackBar.Value = (int)splitPageNumeric.Value;
        ExportSettings.SplitAtPage = (int)splitPageNumeric.Value;
        UpdateControls();
    }
    /// <summary>
    /// Selects extract mode; the from/to controls only become enabled through UpdateControls.
    /// </summary>
    private void ExtractRangeRadio_Click(object sender, System.EventArgs e) {
        ExportSettings.SplitAction = 1;
        splitAtPageRadio.Checked = false;
        extractRangeRadio.Checked = true;
        removeRangeRadio.Checked = false;
        UpdateControls();
    }
    /// <summary>
    /// From/to values are not forced into order here; an inverted range such as from 8 and to 3
    /// turns the button frame red and is rejected when the split is started.
    /// </summary>
    private void ExtractFromTrackBar_Scroll(object sender, System.EventArgs e) {
        extractFromNumeric.Value = extractFromTrackBar.Value;
        ExportSettings.ExtractFromPage = extractFromTrackBar.Value;
        UpdateControls();
    }
    private void ExtractFromNumeric_ValueChanged(object sender, System.EventArgs e) {
        extractFromTrackBar.Value = (int)extractFromNumeric.Value;
        ExportSettings.ExtractFromPage = (int)extractFromNumeric.Value;
        UpdateControls();
    }
    private void ExtractToTrackBar_Scroll(object sender, System.EventArgs e) {
        extractToNumeric.Value = extractToTrackBar.Value;
        ExportSettings.ExtractToPage = extractToTrackBar.Value;
        UpdateControls();
    }
    private void ExtractToNumeric_ValueChanged(object sender, System.EventArgs e) {
        extractToTrackBar.Value = (int)extractToNumeric.Value;
        ExportSettings.ExtractToPage = (int)extractToNumeric.Value;
        UpdateControls();
    }
    /// <summary>
    /// Selects remove mode, which shares the extract mode's rules for range order and colouring.
    /// </summary>
    private void RemoveRangeRadio_Click(object sender, System.EventArgs e) {
        ExportSettings.SplitAction = 2;
        splitAtPageRadio.Checked = false;
        extractRangeRadio.Checked = false;
        removeRangeRadio.Checked = true;
        UpdateControls();
    }
    private void RemoveFromTrackBar_Scroll(object sender, System.EventArgs e) {
        removeFromNumeric.Value = removeFromTrackBar.Value;
        ExportSettings.RemoveFromPage = removeFromTrackBar.Value;
        UpdateControls();
    }
    private void RemoveFromNumeric_ValueChanged(object sender, System.EventArgs e) {
        removeFromTrackBar.Value = (int)removeFromNumeric.Value;
        ExportSettings.RemoveFromPage = (int)removeFromNumeric.Value;
        UpdateControls();
    }
    private void RemoveToTrackBar_Scroll(object sender, System.EventArgs e) {
        removeToNumeric.Value = removeToTrackBar.Value;
        ExportSettings.RemoveToPage = removeToTrackBar.Value;
        UpdateControls();
    }
    private void RemoveToNumeric_ValueChanged(object sender, System.EventArgs e) {
        removeToTrackBar.Value = (int)removeToNumeric.Value;
        ExportSettings.RemoveToPage = (int)removeToNumeric.Value;
        UpdateControls();
    }
    /// <summary>
    /// Only stores the flag; it does not affect which controls are enabled or whether the settings
    /// are valid, so UpdateControls is not called.
    /// </summary>
    private void CompressCheckBox_CheckedChanged(object sender, System.EventArgs e) {
        ExportSettings.CompressSplitOutput = compressCheckBox.Checked;
    }
    /// <summary>
    /// The read-only source text box doubles as the "a source is chosen" flag. Radios are enabled
    /// whenever a source is set, and a mode's page controls only when that mode's radio is also
    /// checked.
    /// </summary>
    private void UpdateControls() {
        splitAtPageRadio.Enabled = sourceFileTextBox.Text.Length > 0;
        splitPageTrackBar.Enabled = sourceFileTextBox.Text.Length > 0 && splitAtPageRadio.Checked;
        splitPageNumeric.Enabled = sourceFileTextBox.Text.Length > 0 && splitAtPageRadio.Checked;
        extractRangeRadio.Enabled = sourceFileTextBox.Text.Length > 0;
        extractFromTrackBar.Enabled = sourceFileTextBox.Text.Length > 0 && extractRangeRadio.Checked;
        extractFromNumeric.Enabled = sourceFileTextBox.Text.Length > 0 && extractRangeRadio.Checked;
        extractToTrackBar.Enabled = sourceFileTextBox.Text.Length > 0 && extractRangeRadio.Checked;
        extractToNumeric.Enabled = sourceFileTextBox.Text.Length > 0 && extractRangeRadio.Checked;
        removeRangeRadio.Enabled = sourceFileTextBox.Text.Length > 0;
        removeFromTrackBar.Enabled = sourceFileTextBox.Text.Length > 0 && removeRangeRadio.Checked;
        removeFromNumeric.Enabled = sourceFileTextBox.Text.Length > 0 && removeRangeRadio.Checked;
        removeToTrackBar.Enabled = sourceFileTextBox.Text.Length > 0 && removeRangeRadio.Checked;
        removeToNumeric.Enabled = sourceFileTextBox.Text.Length > 0 && removeRangeRadio.Checked;
        // Green means the current settings would pass SplitButton_Click's page checks. Splitting
        // needs at least 2 pages and a split page above 1, so splitting a 10-page file at page 1
        // shows red. Extract and remove need from ≤ to, so from 5 and to 5 is green while from 6
        // and to 5 is red. Any SplitAction other than 0 or 1 is judged by the remove rule.
        if (ExportSettings.SplitAction == 0) {
            splitButtonPanel.BackColor = sourceFileTextBox.Text.Length > 0 && ExportSettings.SplitPageCount > 1 && ExportSettings.SplitAtPage > 1 ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
        } else if (ExportSettings.SplitAction == 1) {
            splitButtonPanel.BackColor = sourceFileTextBox.Text.Length > 0 && ExportSettings.ExtractFromPage <= ExportSettings.ExtractToPage ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
        } else {
            splitButtonPanel.BackColor = sourceFileTextBox.Text.Length > 0 && ExportSettings.RemoveFromPage <= ExportSettings.RemoveToPage ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
        }
        // Invalidates only the gaps between each pair of track bars, so the shaded bands are
        // redrawn without repainting the whole panel.
        this.Invalidate(GetExtractRangeRect());
        this.Invalidate(GetRemoveRangeRect());
    }
    /// <summary>
    /// Covers the strip from the bottom of the from track bar to the top of the to track bar, as
    /// wide as the from bar. In designer units, a bar at y 288 with height 46 and the next bar at y
    /// 343 give a 9-pixel-high strip.
    /// </summary>
    private System.Drawing.Rectangle GetExtractRangeRect() {
        System.Drawing.Rectangle rect = default (System.Drawing.Rectangle);
        rect.X = extractFromTrackBar.Left;
        rect.Y = extractFromTrackBar.Bottom;
        rect.Width = extractFromTrackBar.Width;
        rect.Height = extractToTrackBar.Top - extractFromTrackBar.Bottom;
        return rect;
    }
    private System.Drawing.Rectangle GetRemoveRangeRect() {
        System.Drawing.Rectangle rect = default (System.Drawing.Rectangle);
        rect.X = removeFromTrackBar.Left;
        rect.Y = removeFromTrackBar.Bottom;
        rect.Width = removeFromTrackBar.Width;
        rect.Height = removeToTrackBar.Top - removeFromTrackBar.Bottom;
        return rect;
    }
    /// <summary>
    /// Shades the part of each gap that lies under the chosen range, drawing on the panel's own
    /// background after the base paint. Nothing is drawn when from equals to, when from is greater,
    /// or when either bar is disabled.
    /// </summary>
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e) {
        base.OnPaintBackground(e);
        int fromValue = extractFromTrackBar.Value;
        int toValue = extractToTrackBar.Value;
        if (fromValue < toValue) {
            if (extractFromTrackBar.Enabled) {
                if (extractToTrackBar.Enabled) {
                    System.Drawing.Rectangle rangeRect = default (System.Drawing.Rectangle);
                    // Maps a page to a horizontal position, leaving 12 pixels at each end of the
                    // bar. For a bar at Left 135 and Width 524 with pages 1..10, each page step is
                    // 500/9 ≈ 55.6 pixels, so from page 3 starts at about 135 + 12 + 111 = 258.
                    rangeRect.X = (int)(extractFromTrackBar.Left + (float)(12) + ((float)(extractFromTrackBar.Width - 24) / (extractFromTrackBar.Maximum - extractFromTrackBar.Minimum)) * (extractFromTrackBar.Value - extractFromTrackBar.Minimum));
                    rangeRect.Y = extractFromTrackBar.Bottom;
                    // Width is the page difference times the same step. From 3 to 7 gives 4 × 55.6
                    // ≈ 222 pixels. It divides by the to bar's range, which every setter in this
                    // class gives the same maximum as the from bar.
                    rangeRect.Width = (int)(((float)(extractFromTrackBar.Width - 24) / (extractToTrackBar.Maximum - extractToTrackBar.Minimum)) * (extractToTrackBar.Value - extractFromTrackBar.Value));
                    rangeRect.Height = extractToTrackBar.Top - extractFromTrackBar.Bottom;
                    // Alpha 128 of 255 makes the band half transparent; the brush is disposed
                    // right after the fill.
                    using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, System.Drawing.Color.Green))) {
                        e.Graphics.FillRectangle(brush, rangeRect);
                    }
                }
            }
        }
        // The remove band uses the same geometry with a half-transparent red brush.
        if (removeFromTrackBar.Value < removeToTrackBar.Value) {
            if (removeFromTrackBar.Enabled) {
                if (removeToTrackBar.Enabled) {
                    System.Drawing.Rectangle removeRect = default (System.Drawing.Rectangle);
                    removeRect.X = (int)(removeFromTrackBar.Left + (float)(12) + ((float)(removeFromTrackBar.Width - 24) / (removeFromTrackBar.Maximum - removeFromTrackBar.Minimum)) * (removeFromTrackBar.Value - removeFromTrackBar.Minimum));
                    removeRect.Y = removeFromTrackBar.Bottom;
                    removeRect.Width = (int)(((float)(removeFromTrackBar.Width - 24) / (removeToTrackBar.Maximum - removeToTrackBar.Minimum)) * (removeToTrackBar.Value - removeFromTrackBar.Value));
                    removeRect.Height = removeToTrackBar.Top - removeFromTrackBar.Bottom;
                    using (System.Drawing.Brush removeBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, System.Drawing.Color.Red))) {
                        e.Graphics.FillRectangle(removeBrush, removeRect);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs the selected operation synchronously on the UI thread; progress callbacks keep the
    /// window responsive and allow cancellation.
    /// </summary>
    private void SplitButton_Click(object sender, System.EventArgs e) {
        // Shift is read at click time, before any dialog opens, so releasing it later does not
        // matter.
        bool shiftPressed = ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift);
        // Checks run in a fixed order, and each shows its own message and stops: a source is set,
        // the file still exists, the document has at least 2 pages, then the rule for the chosen
        // mode.
        if (sourceFileTextBox.Text.Length > 0) {
            ;
        } else {
            System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup("", 63414), this.AccessibleDescription);
            return;
        }
        if (System.IO.File.Exists(sourceFileTextBox.Text)) {
            ;
        } else {
            System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup("", 60185), this.AccessibleDescription);
            return;
        }
        if (ExportSettings.SplitPageCount >= 2) {
            ;
        } else {
            System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup("", 63672), this.AccessibleDescription);
            return;
        }
        // Splitting at page 1 is rejected, which matches the red frame UpdateControls shows for
        // that case.
        if (ExportSettings.SplitAction == 0 && ExportSettings.SplitAtPage == 1) {
            System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup("", 59907), this.AccessibleDescription);
            return;
        }
        if (ExportSettings.SplitAction != 1) {
            ;
        } else if (ExportSettings.ExtractFromPage <= ExportSettings.ExtractToPage) {
            ;
        } else {
            System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup("", 60227), this.AccessibleDescription);
            return;
        }
        if (ExportSettings.SplitAction != 2) {
            ;
        } else if (ExportSettings.RemoveFromPage <= ExportSettings.RemoveToPage) {
            ;
        } else {
            System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup("", 60227), this.AccessibleDescription);
            return;
        }
        // Each click gets a new splitter, which the using block disposes after the operation or
        // after an error.
        using (PageSplitter splitter = new PageSplitter(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel)) {
            if (shiftPressed) {
                // Holding Shift turns off ThrowOnEncrypted; otherwise the splitter keeps its own
                // default.
                splitter.ThrowOnEncrypted = false;
            }
            splitter.Compress = ExportSettings.CompressSplitOutput;
            splitter.PasswordRequested += new PasswordRequestHandler(Splitter_PasswordRequested);
            splitter.ProgressChanged += new PageSplitter.ProgressCallback(Splitter_ProgressChanged);
            try {
                // Split mode suggests two names built from the source file's base name and asks
                // for each in turn. Cancelling either dialog ends the click without writing
                // anything.
                if (ExportSettings.SplitAction == 0) {
                    string baseName = System.IO.Path.GetFileNameWithoutExtension(ExportSettings.SplitSourceFile);
                    string firstPath = baseName + StringDecoder.Lookup("", 62391);
                    string secondPath = baseName + StringDecoder.Lookup("", 60622);
                    System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                    dialog.Filter = StringDecoder.Lookup("", 63300);
                    dialog.DefaultExt = StringDecoder.Lookup("", 61678);
                    dialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
                    dialog.Title = StringDecoder.Lookup("", 57907);
                    dialog.FileName = firstPath;
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        firstPath = dialog.FileName;
                        // The second dialog starts in the folder chosen for the first file.
                        AppStartup.MainConfig.LastSaveFolder = System.IO.Path.GetDirectoryName(firstPath);
                        dialog.Title = StringDecoder.Lookup("", 61942);
                        dialog.FileName = secondPath;
                        dialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                            secondPath = dialog.FileName;
                            AppStartup.MainConfig.LastSaveFolder = System.IO.Path.GetDirectoryName(secondPath);
                            // Switches to the busy state: wait cursor, status text, the close
                            // button relabelled and focused so it acts as cancel, the progress bar
                            // shown, and the split button disabled. Disabling the split button
                            // blocks a second run while DoEvents is processing clicks.
                            mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            mainForm.SetStatusText(StringDecoder.Lookup("", 57923));
                            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                            closeButton.Text = StringDecoder.Lookup("", 61561);
                            closeButton.Focus();
                            progressBar.Visible = true;
                            splitButton.Enabled = false;
                            splitter.SplitIntoTwoFiles(ExportSettings.SplitSourceFile, firstPath, secondPath, ExportSettings.SplitAtPage);
                            // Reports the elapsed time in seconds, measured from just before the
                            // busy state was set.
                            mainForm.SetStatusText(string.Format(StringDecoder.Lookup("", 61483), stopwatch.Elapsed.TotalSeconds));
                            if (AppStartup.MainConfig.OpenOutputFolder) {
                                System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
                            }
                        }
                    }
                } else if (ExportSettings.SplitAction == 1) {
                    string baseName = System.IO.Path.GetFileNameWithoutExtension(ExportSettings.SplitSourceFile);
                    // The suggested name is formatted from the base name and the from/to pages.
                    string outputPath = string.Format(StringDecoder.Lookup("", 62578), baseName, ExportSettings.ExtractFromPage, ExportSettings.ExtractToPage);
                    System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                    dialog.Filter = StringDecoder.Lookup("", 63300);
                    dialog.DefaultExt = StringDecoder.Lookup("", 61678);
                    dialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
                    dialog.Title = StringDecoder.Lookup("", 60634);
                    dialog.FileName = outputPath;
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        outputPath = dialog.FileName;
                        AppStartup.MainConfig.LastSaveFolder = System.IO.Path.GetDirectoryName(outputPath);
                        mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        mainForm.SetStatusText(StringDecoder.Lookup("", 57923));
                        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                        closeButton.Text = StringDecoder.Lookup("", 61561);
                        closeButton.Focus();
                        progressBar.Visible = true;
                        splitButton.Enabled = false;
                        string range = string.Format(StringDecoder.Lookup("", 58502), ExportSettings.ExtractFromPage, ExportSettings.ExtractToPage);
                        // SplitFile takes a range text and returns output paths; only the first
                        // one is used, and it is moved onto the chosen path.
                        string extractedPath = splitter.SplitFile(ExportSettings.SplitSourceFile, range)[0];
                        // An existing file at the target is deleted first, because File.Move
                        // throws when the destination already exists.
                        if (System.IO.File.Exists(outputPath)) {
                            System.IO.File.Delete(outputPath);
                        }
                        System.IO.File.Move(extractedPath, outputPath);
                        mainForm.SetStatusText(string.Format(StringDecoder.Lookup("", 61483), stopwatch.Elapsed.TotalSeconds));
                        if (AppStartup.MainConfig.OpenOutputFolder) {
                            System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
                        }
                        // The result file is opened with the shell only when the configuration
                        // asks for it, after the optional folder opening.
                        if (AppStartup.MainConfig.OpenOutputFile) {
                            System.Diagnostics.Process.Start(outputPath);
                        }
                    }
                } else if (ExportSettings.SplitAction == 2) {
                    string baseName = System.IO.Path.GetFileNameWithoutExtension(ExportSettings.SplitSourceFile);
                    string outputPath = string.Format(StringDecoder.Lookup("", 63654), baseName, ExportSettings.RemoveFromPage, ExportSettings.RemoveToPage);
                    System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                    dialog.Filter = StringDecoder.Lookup("", 63300);
                    dialog.DefaultExt = StringDecoder.Lookup("", 61678);
                    dialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
                    dialog.Title = StringDecoder.Lookup("", 62363);
                    dialog.FileName = outputPath;
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        outputPath = dialog.FileName;
                        AppStartup.MainConfig.LastSaveFolder = System.IO.Path.GetDirectoryName(outputPath);
                        mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        mainForm.SetStatusText(StringDecoder.Lookup("", 57923));
                        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                        closeButton.Text = StringDecoder.Lookup("", 61561);
                        closeButton.Focus();
                        progressBar.Visible = true;
                        splitButton.Enabled = false;
                        // Remove mode writes straight to the chosen path, so no move step is
                        // needed.
                        splitter.RemovePageRange(ExportSettings.SplitSourceFile, outputPath, ExportSettings.RemoveFromPage, ExportSettings.RemoveToPage);
                        mainForm.SetStatusText(string.Format(StringDecoder.Lookup("", 61483), stopwatch.Elapsed.TotalSeconds));
                        if (AppStartup.MainConfig.OpenOutputFolder) {
                            System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
                        }
                        if (AppStartup.MainConfig.OpenOutputFile) {
                            System.Diagnostics.Process.Start(outputPath);
                        }
                    }
                }
                return;
            } catch (OperationCancelledException) {
                mainForm.SetStatusText(StringDecoder.Lookup("", 62118));
                return;
            } catch (System.Exception ex) {
                mainForm.SetStatusText(StringDecoder.Lookup("", 58978));
                System.Windows.Forms.MessageBox.Show(ex.Message, this.AccessibleDescription);
                return;
            } finally {
                splitter.ProgressChanged -= new PageSplitter.ProgressCallback(Splitter_ProgressChanged);
                splitter.PasswordRequested -= new PasswordRequestHandler(Splitter_PasswordRequested);
                password = default (string);
                mainForm.Cursor = System.Windows.Forms.Cursors.Default;
                closeButton.Text = StringDecoder.Lookup("", 60524);
                progressBar.Visible = false;
                splitButton.Enabled = true;
                cancelRequested = false;
            }
        }
    }
    /// <summary>
    /// The close button has two roles. When its caption matches the looked-up text it only requests
    /// cancellation; otherwise it closes the form hosting the panel, if there is one.
    /// </summary>
    private void CloseButton_Click(object sender, System.EventArgs e) {
        if (closeButton.Text == StringDecoder.Lookup("", 63541)) {
            cancelRequested = true;
        } else {
            this.FindForm()?.Close();
        }
    }
    /// <summary>
    /// Rounds the progress away from zero, so 42.5 becomes 43, and shows it on a bar with the
    /// default range 0 to 100.
    /// </summary>
    private void Splitter_ProgressChanged(object sender, double progress, ref bool cancel) {
        progressBar.Value = (int)System.Math.Round(progress, System.MidpointRounding.AwayFromZero);
        // Refresh repaints the bar right away, and DoEvents processes pending input, which is how
        // a click on the close button can set cancelRequested during a synchronous run.
        progressBar.Refresh();
        System.Windows.Forms.Application.DoEvents();
        // Only ever sets cancel to true; the splitter decides how to stop, and SplitButton_Click
        // handles the resulting exception.
        if (cancelRequested) {
            cancel = true;
        }
    }
    /// <summary>
    /// Opens a looked-up target with the shell and reports failures in a message box instead of
    /// letting them propagate.
    /// </summary>
    private void FooterLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
        try {
            System.Diagnostics.Process.Start(StringDecoder.Lookup("", 61421));
        } catch (System.Exception ex) {
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }
    }
    /// <summary>
    /// Panel-interface members: this panel returns no result text, ignores captions, serves itself
    /// as its view, does nothing on activation, and never reports unsaved changes. Its work happens
    /// entirely in SplitButton_Click.
    /// </summary>
    public string BuildResult(bool a, bool b, bool c) {
        return null;
    }
    public void SetCaption(string caption) {
    }
    public System.Windows.Forms.UserControl GetView() {
        return this;
    }
    public void Activate() {
    }
    public bool HasUnsavedChanges {
        get {
            return false;
        }
    }
    /// <summary>
    /// Disposes the components container, and with it the tooltip, only on explicit disposal, then
    /// defers to the base class.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (components != null) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Creates and lays out all controls and wires their events to the handlers above. Every page
    /// control starts at minimum, maximum and value 1, all three radios have AutoCheck off, every
    /// track bar moves one page per large change, and the progress bar starts hidden. The sizes are
    /// in 144-dpi units with dpi auto-scaling.
    /// </summary>
    private void InitializeComponent() {
        components = new System.ComponentModel.Container();
        splitPageNumeric = new System.Windows.Forms.NumericUpDown();
        splitPageTrackBar = new System.Windows.Forms.TrackBar();
        splitPageLabel = new System.Windows.Forms.Label();
        sourceFileLabel = new System.Windows.Forms.Label();
        browseButton = new System.Windows.Forms.Button();
        sourceFileTextBox = new System.Windows.Forms.TextBox();
        splitButtonPanel = new System.Windows.Forms.Panel();
        splitButton = new System.Windows.Forms.Button();
        useCurrentDocumentButton = new System.Windows.Forms.Button();
        closeButton = new System.Windows.Forms.Button();
        splitHintLabel = new System.Windows.Forms.Label();
        compressCheckBox = new System.Windows.Forms.CheckBox();
        extractFromTrackBar = new System.Windows.Forms.TrackBar();
        extractToTrackBar = new System.Windows.Forms.TrackBar();
        extractFromNumeric = new System.Windows.Forms.NumericUpDown();
        extractToNumeric = new System.Windows.Forms.NumericUpDown();
        splitAtPageRadio = new System.Windows.Forms.RadioButton();
        extractRangeRadio = new System.Windows.Forms.RadioButton();
        extractFromLabel = new System.Windows.Forms.Label();
        extractToLabel = new System.Windows.Forms.Label();
        footerLinkLabel = new System.Windows.Forms.LinkLabel();
        toolTip = new System.Windows.Forms.ToolTip(components);
        removeRangeRadio = new System.Windows.Forms.RadioButton();
        removeToNumeric = new System.Windows.Forms.NumericUpDown();
        removeFromNumeric = new System.Windows.Forms.NumericUpDown();
        removeToTrackBar = new System.Windows.Forms.TrackBar();
        removeFromTrackBar = new System.Windows.Forms.TrackBar();
        removeToLabel = new System.Windows.Forms.Label();
        removeFromLabel = new System.Windows.Forms.Label();
        progressBar = new System.Windows.Forms.ProgressBar();
        ((System.ComponentModel.ISupportInitialize)(splitPageNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(splitPageTrackBar)).BeginInit();
        splitButtonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(extractFromTrackBar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(extractToTrackBar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(extractFromNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(extractToNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(removeToNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(removeFromNumeric)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(removeToTrackBar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(removeFromTrackBar)).BeginInit();
        this.SuspendLayout();
        splitPageNumeric.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        splitPageNumeric.Location = new System.Drawing.Point(658, 122);
        splitPageNumeric.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        splitPageNumeric.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        splitPageNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        splitPageNumeric.Name = StringDecoder.Lookup("", 61266);
        splitPageNumeric.Size = new System.Drawing.Size(74, 26);
        splitPageNumeric.TabIndex = 5;
        toolTip.SetToolTip(splitPageNumeric, StringDecoder.Lookup("", 62035));
        splitPageNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
        splitPageNumeric.ValueChanged += new System.EventHandler(SplitPageNumeric_ValueChanged);
        splitPageTrackBar.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
        splitPageTrackBar.LargeChange = 1;
        splitPageTrackBar.Location = new System.Drawing.Point(134, 122);
        splitPageTrackBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        splitPageTrackBar.Maximum = 1;
        splitPageTrackBar.Minimum = 1;
        splitPageTrackBar.Name = StringDecoder.Lookup("", 58591);
        splitPageTrackBar.Size = new System.Drawing.Size(525, 69);
        splitPageTrackBar.TabIndex = 4;
        toolTip.SetToolTip(splitPageTrackBar, StringDecoder.Lookup("", 62035));
        splitPageTrackBar.Value = 1;
        splitPageTrackBar.Scroll += new System.EventHandler(SplitPageTrackBar_Scroll);
        splitPageLabel.AutoSize = true;
        splitPageLabel.Location = new System.Drawing.Point(68, 125);
        splitPageLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        splitPageLabel.Name = StringDecoder.Lookup("", 57388);
        splitPageLabel.Size = new System.Drawing.Size(58, 20);
        splitPageLabel.TabIndex = 12;
        splitPageLabel.Text = StringDecoder.Lookup("", 63217);
        sourceFileLabel.AutoSize = true;
        sourceFileLabel.Location = new System.Drawing.Point(12, 17);
        sourceFileLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        sourceFileLabel.Name = StringDecoder.Lookup("", 60147);
        sourceFileLabel.Size = new System.Drawing.Size(116, 20);
        sourceFileLabel.TabIndex = 9;
        sourceFileLabel.Text = StringDecoder.Lookup("", 58627);
        browseButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        browseButton.Location = new System.Drawing.Point(609, 9);
        browseButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        browseButton.Name = StringDecoder.Lookup("", 58092);
        browseButton.Size = new System.Drawing.Size(40, 35);
        browseButton.TabIndex = 0;
        browseButton.Text = StringDecoder.Lookup("", 60686);
        toolTip.SetToolTip(browseButton, StringDecoder.Lookup("", 63385));
        browseButton.UseVisualStyleBackColor = true;
        browseButton.Click += new System.EventHandler(BrowseButton_Click);
        sourceFileTextBox.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
        sourceFileTextBox.Location = new System.Drawing.Point(138, 12);
        sourceFileTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        sourceFileTextBox.Name = StringDecoder.Lookup("", 63672);
        sourceFileTextBox.ReadOnly = true;
        sourceFileTextBox.Size = new System.Drawing.Size(460, 26);
        sourceFileTextBox.TabIndex = 2;
        toolTip.SetToolTip(sourceFileTextBox, StringDecoder.Lookup("", 62337));
        splitButtonPanel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        splitButtonPanel.BackColor = System.Drawing.Color.LimeGreen;
        splitButtonPanel.Controls.Add(splitButton);
        splitButtonPanel.Location = new System.Drawing.Point(528, 680);
        splitButtonPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        splitButtonPanel.Name = StringDecoder.Lookup("", 59747);
        splitButtonPanel.Padding = new System.Windows.Forms.Padding(3);
        splitButtonPanel.Size = new System.Drawing.Size(118, 42);
        splitButtonPanel.TabIndex = 12;
        splitButton.Dock = System.Windows.Forms.DockStyle.Fill;
        splitButton.Location = new System.Drawing.Point(3, 3);
        splitButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        splitButton.Name = StringDecoder.Lookup("", 58751);
        splitButton.Size = new System.Drawing.Size(112, 36);
        splitButton.TabIndex = 0;
        splitButton.Text = StringDecoder.Lookup("", 60162);
        toolTip.SetToolTip(splitButton, StringDecoder.Lookup("", 62798));
        splitButton.UseVisualStyleBackColor = true;
        splitButton.Click += new System.EventHandler(SplitButton_Click);
        useCurrentDocumentButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        useCurrentDocumentButton.Location = new System.Drawing.Point(658, 9);
        useCurrentDocumentButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        useCurrentDocumentButton.Name = StringDecoder.Lookup("", 63311);
        useCurrentDocumentButton.Size = new System.Drawing.Size(106, 35);
        useCurrentDocumentButton.TabIndex = 1;
        useCurrentDocumentButton.Text = StringDecoder.Lookup("", 58255);
        toolTip.SetToolTip(useCurrentDocumentButton, StringDecoder.Lookup("", 61169));
        useCurrentDocumentButton.UseVisualStyleBackColor = true;
        useCurrentDocumentButton.Click += new System.EventHandler(UseCurrentDocumentButton_Click);
        closeButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        closeButton.Location = new System.Drawing.Point(656, 683);
        closeButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        closeButton.Name = StringDecoder.Lookup("", 60395);
        closeButton.Size = new System.Drawing.Size(112, 35);
        closeButton.TabIndex = 13;
        closeButton.Text = StringDecoder.Lookup("", 59291);
        closeButton.UseVisualStyleBackColor = true;
        closeButton.Click += new System.EventHandler(CloseButton_Click);
        splitHintLabel.AutoSize = true;
        splitHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        splitHintLabel.Location = new System.Drawing.Point(130, 171);
        splitHintLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        splitHintLabel.Name = StringDecoder.Lookup("", 58530);
        splitHintLabel.Size = new System.Drawing.Size(433, 20);
        splitHintLabel.TabIndex = 4;
        splitHintLabel.Text = StringDecoder.Lookup("", 57526);
        compressCheckBox.AutoSize = true;
        compressCheckBox.Location = new System.Drawing.Point(12, 611);
        compressCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        compressCheckBox.Name = StringDecoder.Lookup("", 60190);
        compressCheckBox.Size = new System.Drawing.Size(445, 24);
        compressCheckBox.TabIndex = 11;
        compressCheckBox.Text = StringDecoder.Lookup("", 59542);
        toolTip.SetToolTip(compressCheckBox, StringDecoder.Lookup("", 62668));
        compressCheckBox.UseVisualStyleBackColor = true;
        compressCheckBox.CheckedChanged += new System.EventHandler(CompressCheckBox_CheckedChanged);
        extractFromTrackBar.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
        extractFromTrackBar.AutoSize = false;
        extractFromTrackBar.LargeChange = 1;
        extractFromTrackBar.Location = new System.Drawing.Point(135, 288);
        extractFromTrackBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        extractFromTrackBar.Maximum = 1;
        extractFromTrackBar.Minimum = 1;
        extractFromTrackBar.Name = StringDecoder.Lookup("", 57780);
        extractFromTrackBar.Size = new System.Drawing.Size(524, 46);
        extractFromTrackBar.TabIndex = 7;
        toolTip.SetToolTip(extractFromTrackBar, StringDecoder.Lookup("", 59158));
        extractFromTrackBar.Value = 1;
        extractFromTrackBar.Scroll += new System.EventHandler(ExtractFromTrackBar_Scroll);
        extractToTrackBar.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
        extractToTrackBar.AutoSize = false;
        extractToTrackBar.LargeChange = 1;
        extractToTrackBar.Location = new System.Drawing.Point(135, 343);
        extractToTrackBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        extractToTrackBar.Maximum = 1;
        extractToTrackBar.Minimum = 1;
        extractToTrackBar.Name = StringDecoder.Lookup("", 59601);
        extractToTrackBar.Size = new System.Drawing.Size(524, 46);
        extractToTrackBar.TabIndex = 9;
        extractToTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
        toolTip.SetToolTip(extractToTrackBar, StringDecoder.Lookup("", 60916));
        extractToTrackBar.Value = 1;
        extractToTrackBar.Scroll += new System.EventHandler(ExtractToTrackBar_Scroll);
        extractFromNumeric.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        extractFromNumeric.Location = new System.Drawing.Point(658, 288);
        extractFromNumeric.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        extractFromNumeric.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        extractFromNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        extractFromNumeric.Name = StringDecoder.Lookup("", 57629);
        extractFromNumeric.Size = new System.Drawing.Size(74, 26);
        extractFromNumeric.TabIndex = 8;
        toolTip.SetToolTip(extractFromNumeric, StringDecoder.Lookup("", 59158));
        extractFromNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
        extractFromNumeric.ValueChanged += new System.EventHandler(ExtractFromNumeric_ValueChanged);
        extractToNumeric.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        extractToNumeric.Location = new System.Drawing.Point(658, 358);
        extractToNumeric.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        extractToNumeric.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        extractToNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        extractToNumeric.Name = StringDecoder.Lookup("", 57675);
        extractToNumeric.Size = new System.Drawing.Size(74, 26);
        extractToNumeric.TabIndex = 10;
        toolTip.SetToolTip(extractToNumeric, StringDecoder.Lookup("", 63188));
        extractToNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
        extractToNumeric.ValueChanged += new System.EventHandler(ExtractToNumeric_ValueChanged);
        splitAtPageRadio.AutoCheck = false;
        splitAtPageRadio.AutoSize = true;
        splitAtPageRadio.Location = new System.Drawing.Point(12, 66);
        splitAtPageRadio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        splitAtPageRadio.Name = StringDecoder.Lookup("", 61248);
        splitAtPageRadio.Size = new System.Drawing.Size(168, 24);
        splitAtPageRadio.TabIndex = 3;
        splitAtPageRadio.TabStop = true;
        splitAtPageRadio.Text = StringDecoder.Lookup("", 61553);
        toolTip.SetToolTip(splitAtPageRadio, StringDecoder.Lookup("", 58373));
        splitAtPageRadio.UseVisualStyleBackColor = true;
        splitAtPageRadio.Click += new System.EventHandler(SplitAtPageRadio_Click);
        extractRangeRadio.AutoCheck = false;
        extractRangeRadio.AutoSize = true;
        extractRangeRadio.Location = new System.Drawing.Point(12, 234);
        extractRangeRadio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        extractRangeRadio.Name = StringDecoder.Lookup("", 61390);
        extractRangeRadio.Size = new System.Drawing.Size(173, 24);
        extractRangeRadio.TabIndex = 6;
        extractRangeRadio.TabStop = true;
        extractRangeRadio.Text = StringDecoder.Lookup("", 63466);
        toolTip.SetToolTip(extractRangeRadio, StringDecoder.Lookup("", 63554));
        extractRangeRadio.UseVisualStyleBackColor = true;
        extractRangeRadio.Click += new System.EventHandler(ExtractRangeRadio_Click);
        extractFromLabel.AutoSize = true;
        extractFromLabel.Location = new System.Drawing.Point(81, 291);
        extractFromLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        extractFromLabel.Name = StringDecoder.Lookup("", 59485);
        extractFromLabel.Size = new System.Drawing.Size(46, 20);
        extractFromLabel.TabIndex = 20;
        extractFromLabel.Text = StringDecoder.Lookup("", 60898);
        extractToLabel.AutoSize = true;
        extractToLabel.Location = new System.Drawing.Point(96, 362);
        extractToLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        extractToLabel.Name = StringDecoder.Lookup("", 60573);
        extractToLabel.Size = new System.Drawing.Size(27, 20);
        extractToLabel.TabIndex = 21;
        extractToLabel.Text = StringDecoder.Lookup("", 59445);
        footerLinkLabel.BackColor = System.Drawing.Color.DarkGray;
        footerLinkLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
        footerLinkLabel.ForeColor = System.Drawing.Color.White;
        footerLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(66, 10);
        footerLinkLabel.Location = new System.Drawing.Point(0, 733);
        footerLinkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        footerLinkLabel.Name = StringDecoder.Lookup("", 62558);
        footerLinkLabel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        footerLinkLabel.Size = new System.Drawing.Size(776, 29);
        footerLinkLabel.TabIndex = 42;
        footerLinkLabel.TabStop = true;
        footerLinkLabel.Text = StringDecoder.Lookup("", 58700);
        footerLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        footerLinkLabel.UseCompatibleTextRendering = true;
        footerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(FooterLinkLabel_LinkClicked);
        removeRangeRadio.AutoCheck = false;
        removeRangeRadio.AutoSize = true;
        removeRangeRadio.Location = new System.Drawing.Point(12, 425);
        removeRangeRadio.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        removeRangeRadio.Name = StringDecoder.Lookup("", 61266);
        removeRangeRadio.Size = new System.Drawing.Size(182, 24);
        removeRangeRadio.TabIndex = 43;
        removeRangeRadio.TabStop = true;
        removeRangeRadio.Text = StringDecoder.Lookup("", 57462);
        toolTip.SetToolTip(removeRangeRadio, StringDecoder.Lookup("", 57697));
        removeRangeRadio.UseVisualStyleBackColor = true;
        removeRangeRadio.Click += new System.EventHandler(RemoveRangeRadio_Click);
        removeToNumeric.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        removeToNumeric.Location = new System.Drawing.Point(658, 549);
        removeToNumeric.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        removeToNumeric.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        removeToNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        removeToNumeric.Name = StringDecoder.Lookup("", 59561);
        removeToNumeric.Size = new System.Drawing.Size(74, 26);
        removeToNumeric.TabIndex = 47;
        toolTip.SetToolTip(removeToNumeric, StringDecoder.Lookup("", 57732));
        removeToNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
        removeToNumeric.ValueChanged += new System.EventHandler(RemoveToNumeric_ValueChanged);
        removeFromNumeric.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        removeFromNumeric.Location = new System.Drawing.Point(658, 478);
        removeFromNumeric.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        removeFromNumeric.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        removeFromNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        removeFromNumeric.Name = StringDecoder.Lookup("", 60496);
        removeFromNumeric.Size = new System.Drawing.Size(74, 26);
        removeFromNumeric.TabIndex = 45;
        toolTip.SetToolTip(removeFromNumeric, StringDecoder.Lookup("", 60546));
        removeFromNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
        removeFromNumeric.ValueChanged += new System.EventHandler(RemoveFromNumeric_ValueChanged);
        removeToTrackBar.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
        removeToTrackBar.AutoSize = false;
        removeToTrackBar.LargeChange = 1;
        removeToTrackBar.Location = new System.Drawing.Point(135, 534);
        removeToTrackBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        removeToTrackBar.Maximum = 1;
        removeToTrackBar.Minimum = 1;
        removeToTrackBar.Name = StringDecoder.Lookup("", 58335);
        removeToTrackBar.Size = new System.Drawing.Size(524, 46);
        removeToTrackBar.TabIndex = 46;
        removeToTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
        toolTip.SetToolTip(removeToTrackBar, StringDecoder.Lookup("", 62672));
        removeToTrackBar.Value = 1;
        removeToTrackBar.Scroll += new System.EventHandler(RemoveToTrackBar_Scroll);
        removeFromTrackBar.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
        removeFromTrackBar.AutoSize = false;
        removeFromTrackBar.LargeChange = 1;
        removeFromTrackBar.Location = new System.Drawing.Point(135, 478);
        removeFromTrackBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        removeFromTrackBar.Maximum = 1;
        removeFromTrackBar.Minimum = 1;
        removeFromTrackBar.Name = StringDecoder.Lookup("", 63442);
        removeFromTrackBar.Size = new System.Drawing.Size(524, 46);
        removeFromTrackBar.TabIndex = 44;
        toolTip.SetToolTip(removeFromTrackBar, StringDecoder.Lookup("", 60546));
        removeFromTrackBar.Value = 1;
        removeFromTrackBar.Scroll += new System.EventHandler(RemoveFromTrackBar_Scroll);
        removeToLabel.AutoSize = true;
        removeToLabel.Location = new System.Drawing.Point(96, 552);
        removeToLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        removeToLabel.Name = StringDecoder.Lookup("", 57657);
        removeToLabel.Size = new System.Drawing.Size(27, 20);
        removeToLabel.TabIndex = 49;
        removeToLabel.Text = StringDecoder.Lookup("", 59445);
        removeFromLabel.AutoSize = true;
        removeFromLabel.Location = new System.Drawing.Point(81, 482);
        removeFromLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        removeFromLabel.Name = StringDecoder.Lookup("", 59324);
        removeFromLabel.Size = new System.Drawing.Size(46, 20);
        removeFromLabel.TabIndex = 48;
        removeFromLabel.Text = StringDecoder.Lookup("", 60898);
        progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
        progressBar.Location = new System.Drawing.Point(0, 727);
        progressBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        progressBar.Name = StringDecoder.Lookup("", 60125);
        progressBar.Size = new System.Drawing.Size(776, 6);
        progressBar.Step = 1;
        progressBar.TabIndex = 50;
        progressBar.Visible = false;
        this.AccessibleDescription = StringDecoder.Lookup("", 57697);
        this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(progressBar);
        this.Controls.Add(removeToLabel);
        this.Controls.Add(removeFromLabel);
        this.Controls.Add(removeRangeRadio);
        this.Controls.Add(removeToNumeric);
        this.Controls.Add(removeFromNumeric);
        this.Controls.Add(removeToTrackBar);
        this.Controls.Add(removeFromTrackBar);
        this.Controls.Add(extractToLabel);
        this.Controls.Add(extractFromLabel);
        this.Controls.Add(extractRangeRadio);
        this.Controls.Add(splitAtPageRadio);
        this.Controls.Add(extractToNumeric);
        this.Controls.Add(extractFromNumeric);
        this.Controls.Add(extractToTrackBar);
        this.Controls.Add(extractFromTrackBar);
        this.Controls.Add(compressCheckBox);
        this.Controls.Add(splitHintLabel);
        this.Controls.Add(closeButton);
        this.Controls.Add(useCurrentDocumentButton);
        this.Controls.Add(splitButtonPanel);
        this.Controls.Add(splitPageNumeric);
        this.Controls.Add(splitPageTrackBar);
        this.Controls.Add(splitPageLabel);
        this.Controls.Add(sourceFileLabel);
        this.Controls.Add(browseButton);
        this.Controls.Add(sourceFileTextBox);
        this.Controls.Add(footerLinkLabel);
        this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.MinimumSize = new System.Drawing.Size(776, 762);
        this.Name = StringDecoder.Lookup("", 63454);
        this.Size = new System.Drawing.Size(776, 762);
        ((System.ComponentModel.ISupportInitialize)(splitPageNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(splitPageTrackBar)).EndInit();
        splitButtonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(extractFromTrackBar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(extractToTrackBar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(extractFromNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(extractToNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(removeToNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(removeFromNumeric)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(removeToTrackBar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(removeFromTrackBar)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
