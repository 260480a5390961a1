/*
 * Handles the main form's window-level behaviour. ProcessKeyPreview catches key presses before
 * child controls see them and maps them to viewer navigation, zoom, reopening a file and
 * full-screen toggling. Full-screen state is held in hasPendingLoad, and isClosing remembers
 * whether the window was maximized beforehand; ToggleFullScreen changes both together. Other
 * members let outside code set the status text, find and select navigation tree nodes, host one
 * embedded form at a time in the right split panel, and preview an OCR-preprocessed render of the
 * current page that can be saved as PNG.
 */
using Bytescout.PDFViewer;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

sealed partial class MainForm
{
    /// <summary>
    /// Windows message id for a key press; only these messages are inspected, and all others go
    /// straight to the base handler.
    /// </summary>
    const int WM_KEYDOWN = 0x0100;

    /// <summary>
    /// Returning true marks a shortcut as consumed, so the focused control never sees it, while any
    /// unmatched combination falls through to base. WParam holds the key code, and each check
    /// demands an exact modifier set, so Ctrl+Shift with code 34 matches no branch.
    /// </summary>
    protected override bool ProcessKeyPreview(ref Message m)
    {
        if (m.Msg == WM_KEYDOWN)
        {
            // Modifier state is read from the current keyboard state, not from the message itself.
            bool ctrl = (ModifierKeys & Keys.Control) == Keys.Control;
            bool alt = (ModifierKeys & Keys.Alt) == Keys.Alt;
            bool shift = (ModifierKeys & Keys.Shift) == Keys.Shift;

            if (((int)m.WParam == 34 || (int)m.WParam == 39) && ctrl && !alt && !shift)
            {
                pdfViewer.NextPage();
                return true;
            }
            // Code 34 with no modifiers is consumed with no action, so the viewer never handles it
            // itself.
            if ((int)m.WParam == 34 && !ctrl && !alt && !shift)
            {
                return true;
            }
            if ((int)m.WParam == 35 && ctrl && !alt && shift)
            {
                pdfViewer.LastPage();
                return true;
            }
            // Codes 33 and 37 share the Ctrl-only previous-page rule; only 33 is also swallowed
            // when pressed alone, while 37 alone still reaches the viewer.
            if ((int)m.WParam == 33 || (int)m.WParam == 37)
            {
                if (ctrl && !alt && !shift)
                {
                    pdfViewer.PrevPage();
                    return true;
                }
                if ((int)m.WParam == 33 && !ctrl && !alt && !shift)
                {
                    return true;
                }
            }
            if ((int)m.WParam == 36)
            {
                if (ctrl && !alt && shift)
                {
                    pdfViewer.FirstPage();
                    return true;
                }
            }
            if ((int)m.WParam == 107)
            {
                if (ctrl && !alt && !shift)
                {
                    pdfViewer.ZoomIn();
                    return true;
                }
            }
            if ((int)m.WParam == 109)
            {
                if (ctrl && !alt && !shift)
                {
                    pdfViewer.ZoomOut();
                    return true;
                }
            }
            if ((int)m.WParam == 96)
            {
                if (ctrl && !alt && !shift)
                {
                    pdfViewer.Scale = 100;
                    return true;
                }
            }
            if ((int)m.WParam == 79)
            {
                if (ctrl && !alt && shift)
                {
                    // Ctrl+Shift with code 79 reopens the first entry of ExcludedNames, but only
                    // when the list is non-empty and that file still exists; otherwise the key
                    // passes on to base.
                    if (ExcludedNames.Count > 0 && File.Exists(ExcludedNames[0]))
                    {
                        OpenDocument(ExcludedNames[0]);
                        return true;
                    }
                }
            }
            // Code 122 toggles full screen whatever the modifiers and is not consumed, so the base
            // handler still receives the message.
            if ((int)m.WParam == 122)
            {
                ToggleFullScreen();
            }
        }
        return base.ProcessKeyPreview(ref m);
    }
    /// <summary>
    /// Delete removes the viewer's active selection; an index of -1 means none is active, and then
    /// handled is left unchanged so the key is processed normally.
    /// </summary>
    void HandleDeleteSelection(object sender, Keys key, ref bool handled)
    {
        if (key == Keys.Delete)
        {
            int selectionIndex = pdfViewer.ActiveSelectionIndex;
            if (selectionIndex != -1)
            {
                pdfViewer.RemoveSelectionAt(selectionIndex);
                handled = true;
            }
        }
    }
    /// <summary>
    /// Opens a fixed help page through the shell so the default handler opens it; if launching
    /// fails, the error text is shown instead of the exception propagating.
    /// </summary>
    void OpenFirstLink(object sender, System.EventArgs e)
    {
        System.Diagnostics.Process process = new System.Diagnostics.Process();
        process.StartInfo.FileName = "https://bytescout.com/products/desktop/pdfmultitool.html#help";
        process.StartInfo.UseShellExecute = true;
        try
        {
            process.Start();
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(ex.Message, Application.ProductName);
        }
    }
    /// <summary>
    /// Same shell-launch pattern as OpenFirstLink, for a different fixed page.
    /// </summary>
    void OpenSecondLink(object sender, System.EventArgs e)
    {
        System.Diagnostics.Process process = new System.Diagnostics.Process();
        process.StartInfo.FileName = "https://bytescout.com/products/developer/pdfmultitoolcmd/index.html";
        process.StartInfo.UseShellExecute = true;
        try
        {
            process.Start();
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(ex.Message, Application.ProductName);
        }
    }
    /// <summary>
    /// Same shell-launch pattern as OpenFirstLink, for a support page.
    /// </summary>
    void OpenThirdLink(object sender, System.EventArgs e)
    {
        System.Diagnostics.Process process = new System.Diagnostics.Process();
        process.StartInfo.FileName = "https://bytescout.com/support.html";
        process.StartInfo.UseShellExecute = true;
        try
        {
            process.Start();
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(ex.Message, Application.ProductName);
        }
    }
    /// <summary>
    /// Entering full screen hides the sidebar and status strip and removes the border; leaving
    /// restores the border, the saved window state and both panels. hasPendingLoad is true exactly
    /// while full screen is active.
    /// </summary>
    void ToggleFullScreen()
    {
        if (!hasPendingLoad)
        {
            isClosing = WindowState == FormWindowState.Maximized;
            SuspendLayout();
            sideBarSplitter.Panel1Collapsed = true;
            statusStrip.Visible = false;
            // The state goes to Normal before the border is removed and then back to Maximized, so
            // an already maximized window gets its maximize reapplied with the borderless style.
            WindowState = FormWindowState.Normal;
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            ResumeLayout(true);
            hasPendingLoad = true;
        }
        else
        {
            SuspendLayout();
            FormBorderStyle = FormBorderStyle.Sizable;
            // Goes back to maximized only if the window was maximized on entry; a normal window
            // that enters and leaves full screen ends up normal again.
            WindowState = isClosing ? FormWindowState.Maximized : FormWindowState.Normal;
            sideBarSplitter.Panel1Collapsed = false;
            statusStrip.Visible = true;
            ResumeLayout(true);
            hasPendingLoad = false;
        }
    }
    void OnFullScreenButtonClick(object sender, System.EventArgs e)
    {
        ToggleFullScreen();
        // The button mirrors hasPendingLoad after the toggle, so its check shows whether full
        // screen is now on.
        fullScreenButton.Checked = hasPendingLoad;
    }
    internal void SetStatusText(string text)
    {
        statusLabel.Text = text;
    }
    /// <summary>
    /// Finds nodes whose Name equals key; searchAllChildren extends the search below the top-level
    /// nodes.
    /// </summary>
    internal TreeNode[] FindNodes(string key, bool searchAllChildren)
    {
        return navigationTree.Nodes.Find(key, searchAllChildren);
    }
    internal void SelectNode(TreeNode node)
    {
        navigationTree.SelectedNode = node;
    }
    /// <summary>
    /// Panel 2 holds one embedded form at a time. The current one is unsubscribed before it is
    /// disposed so its close handler cannot run for it. The new form is made non-top-level, because
    /// a top-level form cannot be added as a child control, then fills the panel and uncollapses
    /// it.
    /// </summary>
    internal void HostForm(Form form)
    {
        int count = hostSplit.Panel2.Controls.Count;
        if (count > 0)
        {
            Form hosted = (Form)hostSplit.Panel2.Controls[0];
            hosted.FormClosed -= OnHostedFormClosed;
            hosted.Dispose();
        }
        form.TopLevel = false;
        form.Dock = DockStyle.Fill;
        form.FormClosed += OnHostedFormClosed;
        form.Visible = true;
        hostSplit.Panel2.Controls.Add(form);
        hostSplit.Panel2Collapsed = false;
    }
    /// <summary>
    /// When an embedded form closes, the panel collapses and the form is unsubscribed and disposed.
    /// </summary>
    void OnHostedFormClosed(object sender, FormClosedEventArgs e)
    {
        Form form = (Form)sender;
        hostSplit.Panel2Collapsed = true;
        form.FormClosed -= OnHostedFormClosed;
        form.Dispose();
    }
    /// <summary>
    /// Reads three strings from the selected node's Tag when that Tag is an object array. The array
    /// needs at least three elements that are strings or null, or the index or cast throws. With no
    /// selection, or a Tag of another type, all three outputs are null.
    /// </summary>
    internal void GetSelectedNodeValues(out string a, out string b, out string c)
    {
        TreeNode node = navigationTree.SelectedNode;
        if (node != null && node.Tag is object[] values)
        {
            if (values != null)
            {
                a = (string)values[0];
                b = (string)values[1];
                c = (string)values[2];
                return;
            }
        }
        a = null;
        b = null;
        c = null;
    }
    /// <summary>
    /// Loads the current document into a new extractor with the given OCR mode, resolution and
    /// preprocessing filters, renders the current page and shows it; confirming the preview offers
    /// to save it as PNG. Failures appear in a message box, and the finally block restores the
    /// cursor.
    /// </summary>
    public void PreviewPreprocessedImage(System.Collections.Generic.List<ImageFilter> filters, Bytescout.PDFExtractor.OCRMode ocrMode, float resolution)
    {
        Cursor = Cursors.WaitCursor;
        try
        {
            using (ExtractorEngine extractor = new ExtractorEngine(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
            {
                extractor.Password = DocumentPassword;
                extractor.ReportProgress = false;
                extractor.ExtractImages = true;
                extractor.LoadDocumentFromFile(DocumentPath);
                extractor.OCRMode = ocrMode;
                extractor.OCRResolution = resolution;
                // OCR data is looked for in an ocrdata_best folder beside the executable; a null
                // directory falls back to a path relative to the working directory.
                extractor.TessdataPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath) ?? "", "ocrdata_best");
                extractor.OCRImagePreprocessingFilters.AddRange(filters);
                // Only the first selection restricts the rendered area; with no selection the
                // whole page is rendered.
                if (SelectionInPoints.Length > 0)
                {
                    extractor.SetExtractionArea(SelectionInPoints[0]);
                }
                System.Drawing.Bitmap image = extractor.RenderWatermarkedPage(CurrentPageIndex);
                using (ImagePreviewForm preview = new ImagePreviewForm(false))
                {
                    preview.PreviewImage = image;
                    if (preview.ShowDialog() == DialogResult.OK)
                    {
                        SaveFileDialog fd = new SaveFileDialog();
                        fd.Title = "Saving preprocessed image";
                        fd.Filter = "PNG images (*.png)|*.png|All Files|*.*";
                        fd.DefaultExt = ".png";
                        fd.FileName = "preview.png";
                        fd.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
                        using (SaveFileDialog dialog = fd)
                        {
                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                // The folder chosen here becomes the starting folder of later save
                                // dialogs.
                                AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(dialog.FileName);
                                try
                                {
                                    image.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Png);
                                }
                                catch (System.Exception exception)
                                {
                                    MessageBox.Show(exception.Message, "Saving preprocessed image");
                                }
                            }
                        }
                    }
                }
                // The rendered bitmap is released once the preview and any save are finished.
                image.Dispose();
            }
        }
        catch (System.Exception exception)
        {
            MessageBox.Show(exception.Message, "Saving preprocessed image");
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
            // The unmanaged block held in fontMemory is released together with the components, and
            // only on explicit disposal.
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(fontMemory);
        }
        base.Dispose(disposing);
    }
}
