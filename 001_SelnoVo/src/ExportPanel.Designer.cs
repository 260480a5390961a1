internal sealed class ExportPanel : System.Windows.Forms.UserControl, IExportPanel
{
    private readonly MainForm mainForm;

    public ExportPanel(MainForm mainForm)
    {
        this.mainForm = mainForm;
        InitializeComponent();
        statusPanel.BackColor = this.mainForm.IsDocumentLoaded && this.mainForm.SelectionInPoints.Length != 0 ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
        this.mainForm.DocumentChanged += OnDocumentChanged;
        this.mainForm.SelectionChanged += OnSelectionChanged;
    }

    private void OnDocumentChanged(object sender, System.EventArgs args)
    {
        statusPanel.BackColor = mainForm.IsDocumentLoaded && mainForm.SelectionInPoints.Length != 0 ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
    }
    private void OnSelectionChanged(object sender, Bytescout.PDFViewer.SelectionChange change, int index)
    {
        statusPanel.BackColor = mainForm.IsDocumentLoaded && mainForm.SelectionInPoints.Length != 0 ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
    }
    private void OnPasswordRequested(object sender, System.EventArgs args)
    {
        ((ExtractorEngine)sender).Password = TextInputDialog.Show(StringDecoder.Lookup(DC.SR0, 57364), StringDecoder.Lookup(DC.SR0, 58304));
    }

    private void OnExtractClick(object sender, System.EventArgs args)
    {
        bool shiftPressed = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift;
        if (!mainForm.IsDocumentLoaded)
        {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup(DC.SR0, 58276), AccessibleDescription, System.Windows.Forms.MessageBoxButtons.YesNo);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                mainForm.OnOpenClick(this, System.EventArgs.Empty);
            }
            return;
        }
        if (mainForm.SelectionInPoints.Length == 0)
        {
            System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup(DC.SR0, 61640), AccessibleDescription);
            return;
        }
        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        saveFileDialog.Title = StringDecoder.Lookup(DC.SR0, 58758);
        saveFileDialog.Filter = StringDecoder.Lookup(DC.SR0, 58268);
        saveFileDialog.DefaultExt = StringDecoder.Lookup(DC.SR0, 59604);
        saveFileDialog.FileName = System.IO.Path.GetFileNameWithoutExtension(mainForm.DocumentPath) + StringDecoder.Lookup(DC.SR0, 59737);
        saveFileDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            AppStartup.MainConfig.LastSaveFolder = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
            mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            mainForm.SetStatusText(StringDecoder.Lookup(DC.SR0, 58497));
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            PdfAreaExtractor edit = new PdfAreaExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
            try
            {
                extractButton.Enabled = false;
                edit.Progress += OnPasswordRequested;
                if (shiftPressed)
                {
                    edit.ExtractWordsAsLines = false;
                }
                edit.OpenFile(mainForm.DocumentPath);
                foreach (System.Drawing.RectangleF r in mainForm.SelectionInPoints)
                {
                    edit.MarkForRemoval(mainForm.CurrentPageIndex, r);
                }
                edit.Save(saveFileDialog.FileName);
                mainForm.SetStatusText(string.Format(StringDecoder.Lookup(DC.SR0, 63036), stopwatch.Elapsed.TotalSeconds));
                if (System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup(DC.SR0, 62340), StringDecoder.Lookup(DC.SR0, 59117), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    mainForm.OpenDocument(saveFileDialog.FileName);
                }
                else
                {
                    if (AppStartup.MainConfig.OpenOutputFile)
                    {
                        System.Diagnostics.Process.Start(saveFileDialog.FileName);
                    }
                    if (AppStartup.MainConfig.OpenOutputFolder)
                    {
                        System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
                    }
                }
            }
            catch (EncryptedDocumentException)
            {
                mainForm.SetStatusText(StringDecoder.Lookup(DC.SR0, 59727));
                System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup(DC.SR0, 59586), AccessibleDescription);
            }
            catch (System.Exception e)
            {
                mainForm.SetStatusText(StringDecoder.Lookup(DC.SR0, 59727));
                System.Windows.Forms.MessageBox.Show(e.Message, AccessibleDescription);
            }
            finally
            {
                edit.Progress -= OnPasswordRequested;
                edit.Dispose();
                mainForm.Cursor = System.Windows.Forms.Cursors.Default;
                extractButton.Enabled = true;
            }
        }
    }
    private void OnCloseClick(object sender, System.EventArgs args)
    {
        FindForm()?.Close();
    }

    private void OnLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs args)
    {
        try
        {
            System.Diagnostics.Process.Start(StringDecoder.Lookup(DC.SR0, 62859));
        }
        catch (System.Exception e)
        {
            System.Windows.Forms.MessageBox.Show(e.Message);
        }
    }

    public string BuildStatusText(bool first, bool second, bool third)
    {
        return null;
    }

    public void SetStatusText(string text)
    {
    }

    public System.Windows.Forms.UserControl GetHostControl()
    {
        return this;
    }

    public void RefreshHost()
    {
    }
    public bool IsBusy
    {
        get { return false; }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button extractButton;
    private System.Windows.Forms.Panel statusPanel;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.LinkLabel infoLinkLabel;
    private System.Windows.Forms.Label paramsLabel;

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        extractButton = new System.Windows.Forms.Button();
        statusPanel = new System.Windows.Forms.Panel();
        closeButton = new System.Windows.Forms.Button();
        toolTip = new System.Windows.Forms.ToolTip(components);
        infoLinkLabel = new System.Windows.Forms.LinkLabel();
        paramsLabel = new System.Windows.Forms.Label();
        statusPanel.SuspendLayout();
        SuspendLayout();
        extractButton.Dock = System.Windows.Forms.DockStyle.Fill;
        extractButton.Location = new System.Drawing.Point(3, 3);
        extractButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        extractButton.Name = StringDecoder.Lookup(DC.SR0, 57414);
        extractButton.Size = new System.Drawing.Size(159, 36);
        extractButton.TabIndex = 0;
        extractButton.Text = StringDecoder.Lookup(DC.SR0, 59342);
        toolTip.SetToolTip(extractButton, StringDecoder.Lookup(DC.SR0, 59062));
        extractButton.UseVisualStyleBackColor = true;
        extractButton.Click += OnExtractClick;
        statusPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        statusPanel.BackColor = System.Drawing.Color.LimeGreen;
        statusPanel.Controls.Add(extractButton);
        statusPanel.Location = new System.Drawing.Point(330, 145);
        statusPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        statusPanel.Name = StringDecoder.Lookup(DC.SR0, 60774);
        statusPanel.Padding = new System.Windows.Forms.Padding(3);
        statusPanel.Size = new System.Drawing.Size(165, 42);
        statusPanel.TabIndex = 7;
        closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        closeButton.Location = new System.Drawing.Point(504, 148);
        closeButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        closeButton.Name = StringDecoder.Lookup(DC.SR0, 58887);
        closeButton.Size = new System.Drawing.Size(112, 35);
        closeButton.TabIndex = 8;
        closeButton.Text = StringDecoder.Lookup(DC.SR0, 61225);
        toolTip.SetToolTip(closeButton, StringDecoder.Lookup(DC.SR0, 63604));
        closeButton.UseVisualStyleBackColor = true;
        closeButton.Click += OnCloseClick;
        infoLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        infoLinkLabel.BackColor = System.Drawing.Color.DarkGray;
        infoLinkLabel.ForeColor = System.Drawing.Color.White;
        infoLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(66, 10);
        infoLinkLabel.Location = new System.Drawing.Point(0, 217);
        infoLinkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        infoLinkLabel.Name = StringDecoder.Lookup(DC.SR0, 63645);
        infoLinkLabel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        infoLinkLabel.Size = new System.Drawing.Size(628, 29);
        infoLinkLabel.TabIndex = 36;
        infoLinkLabel.TabStop = true;
        infoLinkLabel.Text = StringDecoder.Lookup(DC.SR0, 61756);
        infoLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        infoLinkLabel.UseCompatibleTextRendering = true;
        infoLinkLabel.LinkClicked += OnLinkClicked;
        paramsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        paramsLabel.BackColor = System.Drawing.SystemColors.Info;
        paramsLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        paramsLabel.Font = new System.Drawing.Font(StringDecoder.Lookup(DC.SR0, 57844), 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 204);
        paramsLabel.Location = new System.Drawing.Point(12, 8);
        paramsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        paramsLabel.Name = StringDecoder.Lookup(DC.SR0, 62285);
        paramsLabel.Size = new System.Drawing.Size(604, 44);
        paramsLabel.TabIndex = 41;
        paramsLabel.Text = StringDecoder.Lookup(DC.SR0, 63609);
        paramsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        AccessibleDescription = StringDecoder.Lookup(DC.SR0, 61578);
        AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        Controls.Add(paramsLabel);
        Controls.Add(infoLinkLabel);
        Controls.Add(closeButton);
        Controls.Add(statusPanel);
        Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        MinimumSize = new System.Drawing.Size(628, 246);
        Name = StringDecoder.Lookup(DC.SR0, 57576);
        Padding = new System.Windows.Forms.Padding(8);
        Size = new System.Drawing.Size(628, 246);
        statusPanel.ResumeLayout(false);
        ResumeLayout(false);

    }
}
