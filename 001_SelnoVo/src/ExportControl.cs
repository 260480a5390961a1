/*
 * Lets the user mark the selected areas of the document loaded in the main form and save the
 * result as a new PDF file. The main form supplies the document path, selection rectangles, page
 * index and status text. A coloured panel around the action button turns green when a document is
 * loaded and at least one area is selected, and red otherwise. This colour is set at construction
 * and again on the main form's document and selection change events. The click handler asks for an
 * output path, then opens the file in an extractor, marks each rectangle, saves, and offers to
 * open the output.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;

internal sealed class ExportControl : UserControl, IExportPanel, System.Windows.Forms.IContainerControl
{
    /// <summary>
    /// The main form is the only source of document state for this control, and its events drive
    /// the readiness colour.
    /// </summary>
    private readonly MainForm _main;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnUnlockFile;
    private System.Windows.Forms.Panel panelReady;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.LinkLabel linkDatu;
    private System.Windows.Forms.Label lblInfo;        
    
    public ExportControl(MainForm mainForm)
    {
        // This call is required by the Windows.Forms Designer.
        this._main = mainForm;
        InitializeComponent();

        // This overrides the designer's LimeGreen, so the panel starts red when nothing is loaded
        // or selected.
        panelReady.BackColor = (_main.IsDocumentLoaded && _main.SelectionInPoints.Length > 0) ? Color.LimeGreen : Color.Red;
        _main.DocumentChanged += new EventHandler(OnSelectedFileChanged);
        _main.SelectionChanged += new Bytescout.PDFViewer.SelectionChangedEventHandler(OnSelectionChanged);
    }


    private void OnSelectedFileChanged(object sender, EventArgs e)
    {
        panelReady.BackColor = (_main.IsDocumentLoaded && _main.SelectionInPoints.Length > 0) ? Color.LimeGreen : Color.Red;
    }

    private void OnSelectionChanged(object sender, Bytescout.PDFViewer.SelectionChange change, int index)
    {
        panelReady.BackColor = (_main.IsDocumentLoaded && _main.SelectionInPoints.Length > 0) ? Color.LimeGreen : Color.Red;
    }

    /// <summary>
    /// The sender is cast to ExtractorEngine, so a sender of any other type throws
    /// InvalidCastException. The dialog's return value is assigned as the password.
    /// </summary>
    private void _doc_PasswordRequested(object sender, EventArgs e)
    {
        ((ExtractorEngine)sender).Password = TextInputDialog.Show("Yes", "Cancelled!");
    }

    private void SelectFile(object sender, EventArgs e)
    {
        // Holding Shift while clicking sets ExtractWordsAsLines to false on the extractor further
        // down.
        bool overwrite = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

        // With no document loaded, a Yes answer only starts the main form's open flow. Nothing is
        // exported on this click.
        if (_main.IsDocumentLoaded == false)
        {
            if (MessageBox.Show("You did not specify the where watermark should be placed!\r\nDo you want to handle the entire page?", this.AccessibleDescription, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            _main.OnOpenClick(this, EventArgs.Empty);
            return;
        }

        if (_main.SelectionInPoints.Length == 0)
        {
            MessageBox.Show("You must select at least one file!", this.AccessibleDescription);
            return;
        }

        SaveFileDialog saveFileDialog;

        //open Save File dialog
        saveFileDialog = new SaveFileDialog();
        saveFileDialog.Title = "Apply watermarks";
        saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
        saveFileDialog.DefaultExt = ".pdf";
        saveFileDialog.FileName = Path.GetFileNameWithoutExtension(_main.DocumentPath) + " - Watermarked.pdf";
        // This is the folder remembered from the previous save.
        saveFileDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;

        if (saveFileDialog.ShowDialog() != DialogResult.OK)
            return; // user cancelled               

        // The folder is stored before processing starts, so it is kept even if the export then
        // fails.
        AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);

        _main.Cursor = Cursors.WaitCursor;
        _main.SetStatusText("Processing input PDF ...");

        Stopwatch sw = Stopwatch.StartNew();

        // The extractor is created outside the try block so that the finally block can always
        // unsubscribe from it and dispose it.
        var doc = new PdfAreaExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
        try
        {
            // The button is disabled to block a second click while processing runs. The finally
            // block turns it back on.
            btnUnlockFile.Enabled = false;

            doc.Progress += new EventHandler(this._doc_PasswordRequested);
            if (overwrite)
                doc.ExtractWordsAsLines = false;

            doc.OpenFile(_main.DocumentPath);

            // Every rectangle is applied to the current page index. For example, three selected
            // areas become three calls on the same page.
            foreach (RectangleF area in _main.SelectionInPoints)
            {
                doc.MarkContentInArea(_main.CurrentPageIndex, area);
            }

            //save PDF file
            doc.Save(saveFileDialog.FileName);
            // The elapsed time is shown with one decimal place, so 2.345 seconds is displayed as
            // "2.3".
            _main.SetStatusText(string.Format("Saving successful after {0:##0.0} seconds", sw.Elapsed.TotalSeconds));


            // Yes loads the output into the main form. No falls back to the configuration flags,
            // which can open the file, its folder, both or neither.
            if (MessageBox.Show("Do you want to open the file in default system viewer?", "Information", MessageBoxButtons.YesNo) == DialogResult.Yes)
                _main.OpenDocument(saveFileDialog.FileName);
            else
            {
                if (AppStartup.MainConfig.OpenOutputFile)
                    Process.Start(saveFileDialog.FileName);

                if (AppStartup.MainConfig.OpenOutputFolder)
                    Process.Start(AppStartup.MainConfig.LastSaveFolder);
            }
        }
        catch (EncryptedDocumentException)
        {
            // The encrypted-document catch comes before the general one, so that case gets its own
            // message.
            _main.SetStatusText("<b>Error</> Saving PDF failed!");
            MessageBox.Show("File encrypted or corrupted!\r\nCouldn't apply the watermarks.", this.AccessibleDescription);
        }
        catch (System.Exception ex)
        {
            _main.SetStatusText("<b>Error</> Saving PDF failed!");
            MessageBox.Show(ex.Message, this.AccessibleDescription);
        }
        finally
        {
            // The handler is detached before disposal so the extractor keeps no reference to this
            // control.
            doc.Progress -= new EventHandler(this._doc_PasswordRequested);
            doc.Dispose();
            _main.Cursor = Cursors.Default;
            btnUnlockFile.Enabled = true;
        }
    }

    private void Cancel(object sender, EventArgs e)
    {
        // When the control is not hosted in a form, FindForm returns null and nothing is closed.
        this.FindForm()?.Close();
    }

    private void openVideoTutorial(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start("https://youtu.be/_ofhSoiSRYg");
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    /// <summary>
    /// This interface member always returns null.
    /// </summary>
    public string GetStatusText(bool pdfResult, bool hasOutputPdf, bool isZip)
    {
        return null;
    }

    public void SetStatusText(string filename) { }

    /// <summary>
    /// The control hosts itself.
    /// </summary>
    public System.Windows.Forms.UserControl GetHostControl()
    {
        return this;
    }

    public void ResetState() { }

    public bool IsReadOnly
    {
        get { return false; }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Designer components are released only when disposing explicitly.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.btnUnlockFile = new System.Windows.Forms.Button();
        this.panelReady = new System.Windows.Forms.Panel();
        this.btnCancel = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.linkDatu = new System.Windows.Forms.LinkLabel();
        this.lblInfo = new System.Windows.Forms.Label();
        this.panelReady.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnUnlockFile
        // 
        this.btnUnlockFile.Dock = System.Windows.Forms.DockStyle.Fill;
        this.btnUnlockFile.Location = new System.Drawing.Point(3, 3);
        this.btnUnlockFile.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.btnUnlockFile.Name = "btnUnlockFile";
        this.btnUnlockFile.Size = new System.Drawing.Size(159, 36);
        this.btnUnlockFile.TabIndex = 0;
        this.btnUnlockFile.Text = "Apply Watermarks";
        this.toolTip.SetToolTip(this.btnUnlockFile, "Add watermarks to the regions you selected");
        this.btnUnlockFile.UseVisualStyleBackColor = true;
        this.btnUnlockFile.Click += new System.EventHandler(this.SelectFile);
        // 
        // panelReady
        // 
        this.panelReady.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.panelReady.BackColor = System.Drawing.Color.LimeGreen;
        this.panelReady.Controls.Add(this.btnUnlockFile);
        this.panelReady.Location = new System.Drawing.Point(330, 145);
        this.panelReady.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.panelReady.Name = "panelReady";
        this.panelReady.Padding = new System.Windows.Forms.Padding(3);
        this.panelReady.Size = new System.Drawing.Size(165, 42);
        this.panelReady.TabIndex = 7;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.Location = new System.Drawing.Point(504, 148);
        this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(112, 35);
        this.btnCancel.TabIndex = 8;
        this.btnCancel.Text = "Cancel";
        this.toolTip.SetToolTip(this.btnCancel, "Close this dialog and cancel the processing");
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.Cancel);
        // 
        // linkDatu
        // 
        this.linkDatu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.linkDatu.BackColor = System.Drawing.Color.DarkGray;
        this.linkDatu.ForeColor = System.Drawing.Color.White;
        this.linkDatu.LinkArea = new System.Windows.Forms.LinkArea(66, 10);
        this.linkDatu.Location = new System.Drawing.Point(0, 217);
        this.linkDatu.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.linkDatu.Name = "linkDatu";
        this.linkDatu.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        this.linkDatu.Size = new System.Drawing.Size(628, 29);
        this.linkDatu.TabIndex = 36;
        this.linkDatu.TabStop = true;
        this.linkDatu.Text = "Watch this short video on how you can quickly blur all emails here  >>";
        this.linkDatu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.linkDatu.UseCompatibleTextRendering = true;
        this.linkDatu.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openVideoTutorial);
        // 
        // lblInfo
        // 
        this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lblInfo.BackColor = System.Drawing.SystemColors.Info;
        this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblInfo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.lblInfo.Location = new System.Drawing.Point(12, 8);
        this.lblInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblInfo.Name = "lblInfo";
        this.lblInfo.Size = new System.Drawing.Size(604, 44);
        this.lblInfo.TabIndex = 41;
        this.lblInfo.Text = "Cancel";
        this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // ExportControl
        // 
        this.AccessibleDescription = "Add Watermarks";
        this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.lblInfo);
        this.Controls.Add(this.linkDatu);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.panelReady);
        this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.MinimumSize = new System.Drawing.Size(628, 246);
        this.Name = "WatermarkControl";
        this.Padding = new System.Windows.Forms.Padding(8);
        this.Size = new System.Drawing.Size(628, 246);        
        this.panelReady.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
}
