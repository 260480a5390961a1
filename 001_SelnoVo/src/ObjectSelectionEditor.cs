/*
 * Cuts the areas selected on the main form's current page out into a new PDF file. The constructor
 * and the document and selection handlers colour the cut panel green when a document is loaded and
 * at least one selection rectangle exists, and red otherwise. OnCutClick checks the same two
 * conditions, asks for an output path, marks the objects in each selection rectangle with a
 * PdfAreaExtractor and saves. It then either reopens the result in the main form or opens the file
 * or folder, as the configuration says. The interface members at the end return fixed values or do
 * nothing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bytescout.PDFViewer;

internal sealed partial class ObjectSelectionEditor : UserControl, IExportPanel
{
    /// <summary>
    /// Supplies the document path, page index and selection rectangles, and raises the change
    /// events handled below.
    /// </summary>
    private readonly MainForm mainForm;
    private System.ComponentModel.IContainer components;

    public ObjectSelectionEditor(MainForm owner)
    {
        this.mainForm = owner;
        this.InitializeComponent();

        // The colour is set here because the events subscribed below fire only on later changes.
        this.cutPanel.BackColor = this.mainForm.IsDocumentLoaded && this.mainForm.SelectionInPoints.Length > 0 ? Color.LimeGreen : Color.Red;

        this.mainForm.DocumentChanged += this.OnDocumentChanged;
        this.mainForm.SelectionChanged += this.OnSelectionChanged;
    }

    void OnDocumentChanged(object sender, EventArgs e)
    {
        this.cutPanel.BackColor = this.mainForm.IsDocumentLoaded && this.mainForm.SelectionInPoints.Length > 0 ? Color.LimeGreen : Color.Red;
    }

    void OnSelectionChanged(object sender, SelectionChange change, int index)
    {
        this.cutPanel.BackColor = this.mainForm.IsDocumentLoaded && this.mainForm.SelectionInPoints.Length > 0 ? Color.LimeGreen : Color.Red;
    }

    void OnPasswordRequired(object sender, EventArgs e)
    {
        ExtractorEngine helper = (ExtractorEngine)sender;
        helper.Password = TextInputDialog.Show(" ", " ");
    }

    void OnCutClick(object sender, EventArgs e)
    {
        // The Shift state is read before any dialog opens, so the state at click time decides
        // whether ExtractWordsAsLines is turned off.
        bool shiftPressed = (ModifierKeys & Keys.Shift) == Keys.Shift;

        // With no document the user may open one, but the method returns either way and does not
        // go on to cut.
        if (!this.mainForm.IsDocumentLoaded)
        {
            DialogResult answer = MessageBox.Show(" :", this.AccessibleDescription, MessageBoxButtons.YesNo);
            if (answer == DialogResult.Yes)
                this.mainForm.OnOpenClick(this, EventArgs.Empty);

            return;
        }

        if (this.mainForm.SelectionInPoints.Length == 0)
        {
            MessageBox.Show("  .", this.AccessibleDescription);
            return;
        }

        SaveFileDialog saveDialog = new SaveFileDialog();
        saveDialog.Title = "  ";
        saveDialog.Filter = "PDF (*.pdf)|*.pdf";
        saveDialog.DefaultExt = ".pdf";
        saveDialog.FileName = Path.GetFileNameWithoutExtension(this.mainForm.DocumentPath) + "_Cut.pdf";
        saveDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
        if (saveDialog.ShowDialog() != DialogResult.OK)
            return;

        // Keeping the chosen folder makes the next save dialog open in it, and the folder is also
        // what OpenOutputFolder opens.
        AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveDialog.FileName);
        this.mainForm.Cursor = Cursors.WaitCursor;
        this.mainForm.SetStatusText("   ");

        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();

        // The extractor is created outside the try so that finally can always dispose it. The
        // button stays disabled while the work runs, so a second click can't start another cut.
        PdfAreaExtractor extractor = new PdfAreaExtractor(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
        try
        {
            this.cutButton.Enabled = false;

            extractor.Progress += this.OnPasswordRequired;

            if (shiftPressed)
                extractor.ExtractWordsAsLines = false;

            extractor.OpenFile(this.mainForm.DocumentPath);

            // Every rectangle is applied to the same CurrentPageIndex. For example, three
            // selections give three MarkObjectsInArea calls on one page.
            foreach (RectangleF area in this.mainForm.SelectionInPoints)
            {
                extractor.MarkObjectsInArea(this.mainForm.CurrentPageIndex, area);
            }

            extractor.Save(saveDialog.FileName);

            this.mainForm.SetStatusText(string.Format("  . : {0:f}.", stopwatch.Elapsed.TotalSeconds));

            // Reopening in the main form skips both the OpenOutputFile and the OpenOutputFolder
            // settings.
            if (MessageBox.Show("    . ?", " ", MessageBoxButtons.YesNo) == DialogResult.Yes)
                this.mainForm.OpenDocument(saveDialog.FileName);
            else
            {
                if (AppStartup.MainConfig.OpenOutputFile)
                    System.Diagnostics.Process.Start(saveDialog.FileName);

                if (AppStartup.MainConfig.OpenOutputFolder)
                    System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
            }
        }
        catch (EncryptedDocumentException)
        {
            this.mainForm.SetStatusText("  .");
            MessageBox.Show("   .", this.AccessibleDescription);
        }
        catch (Exception ex)
        {
            this.mainForm.SetStatusText("  .");
            MessageBox.Show(ex.Message, this.AccessibleDescription);
        }
        finally
        {
            // This runs on success and on either caught failure, so the cursor and the button are
            // always restored.
            extractor.Progress -= this.OnPasswordRequired;
            extractor.Dispose();

            this.mainForm.Cursor = Cursors.Default;
            this.cutButton.Enabled = true;
        }
    }

    void OnCloseClick(object sender, EventArgs e)
    {
        // When the control is not hosted in a form, FindForm gives null and nothing is closed.
        this.FindForm()?.Close();
    }

    void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start("https://bytescout.com/products/desktop/pdfmultitool.html");
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    public string GetCaption(bool first, bool second, bool third)
    {
        // Null is returned whatever the three flags are.
        return null;
    }

    public void SetStatusMessage(string message)
    {
    }

    public UserControl GetControl() => this;

    public void ResetState()
    {
    }

    protected override void Dispose(bool disposing)
    {
        // The designer's tooltip is created in this container, so disposing the container releases
        // it.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    public bool IsReadOnly => false;
}
