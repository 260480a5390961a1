/*
 * Exports pages of the document open in the main form to an XML file through XmlReportExporter,
 * optionally limited to the first selected rectangle. The constructor reads the selection, the
 * page count and the shared ExportSettings.SplitCurrentPage flag from the main form. After that,
 * the SelectionChanged and DocumentChanged handlers keep the selection label, page limits and OK
 * panel colour up to date. The radio buttons switch between the current page and a page range and
 * write the choice back to ExportSettings. The OK handler validates the input, asks for a target
 * file, runs the exporter and reports the elapsed time or the error through the main form's status
 * text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Globalization;

using Bytescout.PDFViewer;

/// <summary>
/// Embedded by a host through IExportPanel; the main form it receives owns the document, the
/// selection and the status text.
/// </summary>
internal sealed class PageEditor : UserControl,
                                IExportPanel, IContainerControl
{
    /// <summary>
    /// Supplies the document path, page count, current page and selection, and receives the page
    /// guides produced by a current-page export.
    /// </summary>
    private readonly MainForm mainForm;
    /// <summary>
    /// Set by the first ParsingError prompt of an export so later errors in the same run do not ask
    /// again; cleared before each export starts.
    /// </summary>
    private bool passwordPrompted = false;
    /// <summary>
    /// Owns the context menu and tooltip created with it; disposed in Dispose.
    /// </summary>
    private IContainer components = null;
    private Button buttonOK;
    private Label labelSelection;
    private GroupBox groupBoxLocation;
    private Panel panelButtonOK;
    private Button buttonCancel;
    private Label labelTo;
    private NumericUpDown numericFrom;
    private NumericUpDown numericTo;
    private RadioButton radioFrom;
    private RadioButton radioCurrent;
    private ToolTip toolTip1;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem jobToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem inPixelsToolStripMenuItem;
    private ToolStripMenuItem inPointsToolStripMenuItem;
    private ToolStripMenuItem inMilimetersToolStripMenuItem;
    private LinkLabel linkLabelGetMoreDetails;

    public PageEditor(MainForm form)
    {
      mainForm = form;
      InitializeComponent();

      // Only the first rectangle of the selection is shown; with none, a fixed text is used
      // instead of indexing an empty array.
      RectangleF[] selection = mainForm.SelectionInPoints;
      labelSelection.Text = selection.Length == 0 ? StringDecoder.Lookup("false", 0x0000E0C0) : string.Format(StringDecoder.Lookup("true", 0x0000F339),
        selection[0].Left.ToString(StringDecoder.Lookup("false", 0x0000F05B), CultureInfo.InvariantCulture),
        selection[0].Top.ToString(StringDecoder.Lookup("false", 0x0000F05B), CultureInfo.InvariantCulture),
        selection[0].Width.ToString(StringDecoder.Lookup("false", 0x0000F05B), CultureInfo.InvariantCulture),
        selection[0].Height.ToString(StringDecoder.Lookup("false", 0x0000F05B), CultureInfo.InvariantCulture));

      // Both radios have AutoCheck off, so their checked state is set here and in the Click
      // handlers rather than by WinForms.
      radioCurrent.Checked = ExportSettings.SplitCurrentPage;
      radioFrom.Checked = !ExportSettings.SplitCurrentPage;

      // Maximum must be raised before Value, because the designer leaves both controls at a
      // Minimum and Maximum of 1 and NumericUpDown throws when Value is outside that range.
      // numericTo holds the first page and numericFrom the last, so a 12-page document starts at
      // the whole range 1 to 12.
      numericTo.Maximum = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
      numericTo.Value = 1;
      numericTo.Enabled = radioFrom.Checked;

      numericFrom.Maximum = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
      numericFrom.Value = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
      numericFrom.Enabled = radioFrom.Checked;

      // The panel frames the OK button with 3 pixels of padding, so its colour shows as a border
      // that signals whether a document is loaded.
      panelButtonOK.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

      mainForm.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
      mainForm.DocumentChanged += new EventHandler(OnDocumentChanged);
    }

    /// <summary>
    /// Rebuilds the selection text the same way the constructor does; the change kind and page
    /// index are not used.
    /// </summary>
    private void OnSelectionChanged(object sender, SelectionChange change, int pageIndex)
    {
      RectangleF[] selection = mainForm.SelectionInPoints;
      labelSelection.Text = selection.Length == 0 ? StringDecoder.Lookup("false", 0x0000E25F) : string.Format(StringDecoder.Lookup("false", 0x0000F3F9),
        selection[0].Left.ToString(StringDecoder.Lookup("false", 0x0000F8CC), CultureInfo.InvariantCulture),
        selection[0].Top.ToString(StringDecoder.Lookup("false", 0x0000F8CC), CultureInfo.InvariantCulture),
        selection[0].Width.ToString(StringDecoder.Lookup("false", 0x0000F8CC), CultureInfo.InvariantCulture),
        selection[0].Height.ToString(StringDecoder.Lookup("false", 0x0000F8CC), CultureInfo.InvariantCulture));
    }

    private void OnDocumentChanged(object sender, EventArgs e)
    {
      // Reapplies the whole-document range for the new page count, setting Maximum before Value
      // for the same range reason as in the constructor; without a document both controls fall
      // back to 1.
      if (mainForm.IsDocumentLoaded)
      {
        numericTo.Maximum = mainForm.PageCount;
        numericTo.Value = 1;
        numericFrom.Maximum = mainForm.PageCount;
        numericFrom.Value = mainForm.PageCount;
      }
      else
      {
        numericTo.Maximum = 1;
        numericTo.Value = 1;
        numericFrom.Maximum = 1;
        numericFrom.Value = 1;
      }
      panelButtonOK.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
    }

    /// <summary>
    /// Disables the range inputs and stores the choice in the shared ExportSettings, which
    /// GetDefaultFileName and buttonOK_Click read.
    /// </summary>
    private void radioCurrent_Click(object sender, EventArgs e)
    {
      radioCurrent.Checked = true;
      radioFrom.Checked = false;
      numericTo.Enabled = false;
      numericFrom.Enabled = false;
      ExportSettings.SplitCurrentPage = true;
    }

    private void radioFrom_Click(object sender, EventArgs e)
    {
      radioCurrent.Checked = false;
      radioFrom.Checked = true;
      numericTo.Enabled = true;
      numericFrom.Enabled = true;
      ExportSettings.SplitCurrentPage = false;
    }

    /// <summary>
    /// Builds the name proposed by the save dialog from the document's base name, with page numbers
    /// padded to the digit count of the page total. For example, a 120-page document gives digits
    /// 3, and current-page mode pads the one-based page CurrentPageIndex + 1.
    /// </summary>
    private string GetDefaultFileName()
    {
      string baseName = Path.GetFileNameWithoutExtension(mainForm.DocumentPath);
      int pageCount = mainForm.PageCount;
      int digits = pageCount.ToString().Length;

      if (ExportSettings.SplitCurrentPage)
        return string.Format(StringDecoder.Lookup("false", 0x0000E48C), baseName, PadPageNumber(mainForm.CurrentPageIndex + 1, digits), StringDecoder.Lookup("true", 0x0000F714));

      // A range covering every page, such as 1 to 120 of 120, gets only the base name and suffix;
      // a narrower range gets both padded limits.
      if (numericTo.Value == 1 && numericFrom.Value == pageCount)
        return baseName + StringDecoder.Lookup("true", 0x0000F714);
      else
        return string.Format(StringDecoder.Lookup("false", 0x0000E9AF), baseName, PadPageNumber((int)numericTo.Value, digits), PadPageNumber((int)numericFrom.Value, digits), StringDecoder.Lookup("true", 0x0000F714));
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Holding Shift while clicking OK turns off the exporter's permission check for this run.
      bool shftown = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

      // With no document loaded, the user is offered the main form's open command instead; no
      // export happens whatever the answer.
      if (!mainForm.IsDocumentLoaded)
      {
        DialogResult answer = MessageBox.Show(StringDecoder.Lookup("true", 0x0000ECE5), AccessibleDescription, MessageBoxButtons.YesNo);
        if (answer == DialogResult.Yes)
          mainForm.OnOpenClick(this, EventArgs.Empty);
        return;
      }
      // A first page above the last page is rejected before any dialog opens.
      if (numericTo.Value > numericFrom.Value)
      {
        MessageBox.Show(StringDecoder.Lookup("false", 0x0000E070));
        return;
      }

      SaveFileDialog dialog = new SaveFileDialog();
      dialog.Title = StringDecoder.Lookup("true", 0x0000F26C);
      dialog.Filter = StringDecoder.Lookup("true", 0x0000E67A);
      dialog.DefaultExt = StringDecoder.Lookup("true", 0x0000F625);
      dialog.FileName = GetDefaultFileName();
      // The folder chosen last time becomes the starting folder and is updated after a confirmed
      // save.
      dialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;

      if (dialog.ShowDialog() == DialogResult.OK)
      {
        AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(dialog.FileName);

        mainForm.Cursor = Cursors.WaitCursor;
        // Clearing the flag gives each export its own single prompt in OnPasswordRequired.
        passwordPrompted = false;
        mainForm.SetStatusText(StringDecoder.Lookup("true", 0x0000F542));
        Stopwatch stopwatch = Stopwatch.StartNew();

        try
        {
          // Stays disabled while the export runs; finally re-enables it whether the export
          // succeeds or throws.
          buttonOK.Enabled = false;
          using (XmlReportExporter exporter = new XmlReportExporter(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
          {
            // Attached before LoadDocumentFromFile so a parsing error during loading reaches the
            // prompt.
            exporter.ParsingError += new ExtractorBase.ParsingErrorEventHandler(OnPasswordRequired);
            if (shftown)
              exporter.CheckPermissions = false;
            exporter.LoadDocumentFromFile(mainForm.DocumentPath);
            // With no selection, no extraction area is set.
            if (mainForm.SelectionInPoints.Length != 0)
              exporter.SetExtractionArea(mainForm.SelectionInPoints[0]);

            // SaveXmlToFile takes zero-based indices while the controls are one-based, so pages 3
            // to 5 become 2 to 4. Current-page mode passes the same index twice.
            if (ExportSettings.SplitCurrentPage)
            {
              exporter.SaveXmlToFile(mainForm.CurrentPageIndex, mainForm.CurrentPageIndex, dialog.FileName);
              // Only current-page exports copy the exporter's custom column values into the main
              // form as page guides and redraw the viewer.
              mainForm.PageGuides = exporter.CustomColumnsValues;
              mainForm.RefreshViewer();
            }
            else
            {
              exporter.SaveXmlToFile((int)numericTo.Value - 1, (int)numericFrom.Value - 1, dialog.FileName);
            }
            
            // Time is measured from just before the exporter is created, so it includes loading
            // the document.
            mainForm.SetStatusText(string.Format(StringDecoder.Lookup("true", 0x0000F08D), stopwatch.Elapsed.TotalSeconds));

            if (AppStartup.MainConfig.OpenOutputFile)
              Process.Start(dialog.FileName);

            if (AppStartup.MainConfig.OpenOutputFolder)
              Process.Start(AppStartup.MainConfig.LastSaveFolder);
          }
        }
        catch (EncryptedDocumentException)
        {
          // The encrypted-document clause must stay ahead of the general Exception clause, which
          // would otherwise take it. It shows a fixed message instead of the exception text.
          mainForm.SetStatusText(StringDecoder.Lookup("true", 0x0000F430));
          MessageBox.Show(StringDecoder.Lookup("true", 0x0000EC2C), AccessibleDescription);
        }
        catch (Exception ex)
        {
          mainForm.SetStatusText(StringDecoder.Lookup("true", 0x0000F430));
          MessageBox.Show(ex.Message, AccessibleDescription);
        }
        finally
        {
          mainForm.Cursor = Cursors.Default;
          buttonOK.Enabled = true;
        }
      }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // Closes whichever form hosts this control; if there is none, nothing happens.
      Form form = FindForm();
      if (form != null)
        form.Close();
    }

    private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
    {
      RectangleF[] selection = mainForm.SelectionInPoints;
      // Cancelling the menu without a selection is what lets the copy handlers below index
      // selection[0] unchecked. The same guard covers the menu opened from labelSelection_Click.
      if (selection.Length == 0)
      {
        e.Cancel = true;
        return;
      }

      // Item texts are rebuilt on every opening so they show the current first rectangle.
      inPixelsToolStripMenuItem.Text = string.Format(StringDecoder.Lookup("false", 0x0000E3C4),
        selection[0].Left.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Top.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Width.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Height.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture));

      inPointsToolStripMenuItem.Text = string.Format(StringDecoder.Lookup("false", 0x0000EB39),
        selection[0].Left.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Top.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Width.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Height.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture));

      inMilimetersToolStripMenuItem.Text = string.Format(StringDecoder.Lookup("false", 0x0000F153),
        selection[0].Left.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Top.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Width.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture),
        selection[0].Height.ToString(StringDecoder.Lookup("false", 0x0000F4FD), CultureInfo.InvariantCulture));
    }

    private void inPixelsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Formats with the invariant culture, so the decimal separator does not depend on the user's
      // locale; the beep confirms the copy.
      RectangleF[] selection = mainForm.SelectionInPoints;
      Clipboard.SetText(string.Format(StringDecoder.Lookup("false", 0x0000EFCD),
        selection[0].Left.ToString(StringDecoder.Lookup("false", 0x0000E4AD), CultureInfo.InvariantCulture),
        selection[0].Top.ToString(StringDecoder.Lookup("false", 0x0000E4AD), CultureInfo.InvariantCulture),
        selection[0].Width.ToString(StringDecoder.Lookup("false", 0x0000E4AD), CultureInfo.InvariantCulture),
        selection[0].Height.ToString(StringDecoder.Lookup("false", 0x0000E4AD), CultureInfo.InvariantCulture)));
      System.Media.SystemSounds.Beep.Play();
    }

    private void inPointsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      RectangleF[] selection = mainForm.SelectionInPoints;
      Clipboard.SetText(string.Format(StringDecoder.Lookup("false", 0x0000F26A),
        selection[0].Left.ToString(StringDecoder.Lookup("false", 0x0000F3D6), CultureInfo.InvariantCulture),
        selection[0].Top.ToString(StringDecoder.Lookup("false", 0x0000F3D6), CultureInfo.InvariantCulture),
        selection[0].Width.ToString(StringDecoder.Lookup("false", 0x0000F3D6), CultureInfo.InvariantCulture),
        selection[0].Height.ToString(StringDecoder.Lookup("false", 0x0000F3D6), CultureInfo.InvariantCulture)));
      System.Media.SystemSounds.Beep.Play();
    }

    private void inMilimetersToolStripMenuItem_Click(object sender, EventArgs e)
    {
      RectangleF[] selection = mainForm.SelectionInPoints;
      Clipboard.SetText(string.Format(StringDecoder.Lookup("false", 0x0000E342),
        selection[0].Left.ToString(StringDecoder.Lookup("false", 0x0000E7D0), CultureInfo.InvariantCulture),
        selection[0].Top.ToString(StringDecoder.Lookup("false", 0x0000E7D0), CultureInfo.InvariantCulture),
        selection[0].Width.ToString(StringDecoder.Lookup("false", 0x0000E7D0), CultureInfo.InvariantCulture),
        selection[0].Height.ToString(StringDecoder.Lookup("false", 0x0000E7D0), CultureInfo.InvariantCulture)));
      System.Media.SystemSounds.Beep.Play();
    }

    private void labelSelection_Click(object sender, EventArgs e)
    {
      // A left click opens the same context menu at the pointer; its Opening handler still runs,
      // so the menu stays closed without a selection.
      labelSelection.ContextMenuStrip.Show(Control.MousePosition);
    }

    /// <summary>
    /// Handles the exporter's ParsingError. The first call in an export asks the user and sets
    /// cancel from the answer; later calls set cancel to false without asking.
    /// </summary>
    void OnPasswordRequired(object sender, string fileName, ref bool cancel)
    {
      if (passwordPrompted)
      {
        cancel = false;
        return;
      }
      passwordPrompted = true;
      string message = StringDecoder.Lookup("true", 0x0000F12D);
      string caption = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
      if (MessageBox.Show(message, caption, MessageBoxButtons.OKCancel) == DialogResult.OK)
        cancel = false;
      else
        cancel = true;
    }

    private void linkLabelGetMoreDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // A failure to start the target is shown in a message box instead of escaping the click
      // handler.
      try
      {
        Process.Start(StringDecoder.Lookup("false", 0x0000EF90));
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

#region IExportPanel members

    public string GetDescription(bool a, bool b, bool c)
    {
      return null;
    }

    public void SetStatus(string status)
    {
    }

    public UserControl GetControl()
    {
      return this;
    }

    public void ResetState()
    {
    }

    public bool CanClose
    {
      get
      {
        return false;
      }
    }

#endregion

    /// <summary>
    /// Disposing the container also releases the context menu and tooltip that were created with
    /// it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: both page-number controls start with Minimum, Maximum and Value at 1, the
    /// radios have AutoCheck off, and the selection label carries the context menu.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.buttonOK = new System.Windows.Forms.Button();
      this.labelSelection = new System.Windows.Forms.Label();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.jobToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      this.inPixelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.inPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.inMilimetersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.groupBoxLocation = new System.Windows.Forms.GroupBox();
      this.panelButtonOK = new System.Windows.Forms.Panel();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.labelTo = new System.Windows.Forms.Label();
      this.numericFrom = new System.Windows.Forms.NumericUpDown();
      this.numericTo = new System.Windows.Forms.NumericUpDown();
      this.radioFrom = new System.Windows.Forms.RadioButton();
      this.radioCurrent = new System.Windows.Forms.RadioButton();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.linkLabelGetMoreDetails = new System.Windows.Forms.LinkLabel();
      this.contextMenuStrip1.SuspendLayout();
      this.groupBoxLocation.SuspendLayout();
      this.panelButtonOK.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericFrom)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericTo)).BeginInit();
      this.SuspendLayout();
      this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonOK.Location = new System.Drawing.Point(3, 3);
      this.buttonOK.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(112, 36);
      this.buttonOK.TabIndex = 0;
      this.buttonOK.Text = "OK";
      this.toolTip1.SetToolTip(this.buttonOK, "Generates Sub-PDF from current PDF document and saves it to special dialog-selec" +
        "ted location");
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      this.labelSelection.ContextMenuStrip = this.contextMenuStrip1;
      this.labelSelection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.labelSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.labelSelection.ForeColor = System.Drawing.SystemColors.GrayText;
      this.labelSelection.Location = new System.Drawing.Point(9, 25);
      this.labelSelection.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.labelSelection.Name = "labelSelection";
      this.labelSelection.Size = new System.Drawing.Size(584, 63);
      this.labelSelection.TabIndex = 14;
      this.labelSelection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.toolTip1.SetToolTip(this.labelSelection, "Click here to switch units");
      this.labelSelection.Click += new System.EventHandler(this.labelSelection_Click);
      this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jobToolStripMenuItem,
            this.toolStripSeparator7,
            this.inPixelsToolStripMenuItem,
            this.inPointsToolStripMenuItem,
            this.inMilimetersToolStripMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(236, 138);
      this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
      this.jobToolStripMenuItem.Enabled = false;
      this.jobToolStripMenuItem.Name = "jobToolStripMenuItem";
      this.jobToolStripMenuItem.Size = new System.Drawing.Size(235, 32);
      this.jobToolStripMenuItem.Text = "Job";
      this.toolStripSeparator7.Name = "toolStripSeparator7";
      this.toolStripSeparator7.Size = new System.Drawing.Size(232, 6);
      this.inPixelsToolStripMenuItem.Name = "inPixelsToolStripMenuItem";
      this.inPixelsToolStripMenuItem.Size = new System.Drawing.Size(235, 32);
      this.inPixelsToolStripMenuItem.Text = "In Points...";
      this.inPixelsToolStripMenuItem.Click += new System.EventHandler(this.inPixelsToolStripMenuItem_Click);
      this.inPointsToolStripMenuItem.Name = "inPointsToolStripMenuItem";
      this.inPointsToolStripMenuItem.Size = new System.Drawing.Size(235, 32);
      this.inPointsToolStripMenuItem.Text = "In Pixels...";
      this.inPointsToolStripMenuItem.Click += new System.EventHandler(this.inPointsToolStripMenuItem_Click);
      this.inMilimetersToolStripMenuItem.Name = "inMilimetersToolStripMenuItem";
      this.inMilimetersToolStripMenuItem.Size = new System.Drawing.Size(235, 32);
      this.inMilimetersToolStripMenuItem.Text = "In Milimeters...";
      this.inMilimetersToolStripMenuItem.Click += new System.EventHandler(this.inMilimetersToolStripMenuItem_Click);
      this.groupBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxLocation.Controls.Add(this.labelSelection);
      this.groupBoxLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.groupBoxLocation.Location = new System.Drawing.Point(12, 12);
      this.groupBoxLocation.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.groupBoxLocation.Name = "groupBoxLocation";
      this.groupBoxLocation.Padding = new System.Windows.Forms.Padding(9, 5, 9, 9);
      this.groupBoxLocation.Size = new System.Drawing.Size(602, 97);
      this.groupBoxLocation.TabIndex = 0;
      this.groupBoxLocation.TabStop = false;
      this.groupBoxLocation.Text = "Selection";
      this.panelButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.panelButtonOK.BackColor = System.Drawing.Color.LimeGreen;
      this.panelButtonOK.Controls.Add(this.buttonOK);
      this.panelButtonOK.Location = new System.Drawing.Point(374, 231);
      this.panelButtonOK.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.panelButtonOK.Name = "panelButtonOK";
      this.panelButtonOK.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
      this.panelButtonOK.Size = new System.Drawing.Size(118, 42);
      this.panelButtonOK.TabIndex = 11;
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.Location = new System.Drawing.Point(501, 234);
      this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(112, 35);
      this.buttonCancel.TabIndex = 5;
      this.buttonCancel.Text = "Cancel";
      this.toolTip1.SetToolTip(this.buttonCancel, "Closes Split Dialog without any processing");
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      this.labelTo.AutoSize = true;
      this.labelTo.Location = new System.Drawing.Point(303, 162);
      this.labelTo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.labelTo.Name = "labelTo";
      this.labelTo.Size = new System.Drawing.Size(23, 20);
      this.labelTo.TabIndex = 10;
      this.labelTo.Text = "to";
      this.numericFrom.Location = new System.Drawing.Point(336, 158);
      this.numericFrom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.numericFrom.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericFrom.Name = "numericFrom";
      this.numericFrom.Size = new System.Drawing.Size(66, 26);
      this.numericFrom.TabIndex = 4;
      this.toolTip1.SetToolTip(this.numericFrom, "Page to end splitting");
      this.numericFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericTo.Location = new System.Drawing.Point(228, 158);
      this.numericTo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.numericTo.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericTo.Name = "numericTo";
      this.numericTo.Size = new System.Drawing.Size(66, 26);
      this.numericTo.TabIndex = 3;
      this.toolTip1.SetToolTip(this.numericTo, "Start page for splitting");
      this.numericTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.radioFrom.AutoCheck = false;
      this.radioFrom.AutoSize = true;
      this.radioFrom.Location = new System.Drawing.Point(12, 158);
      this.radioFrom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.radioFrom.Name = "radioFrom";
      this.radioFrom.Size = new System.Drawing.Size(205, 24);
      this.radioFrom.TabIndex = 2;
      this.radioFrom.TabStop = true;
      this.radioFrom.Text = "Split from page number";
      this.toolTip1.SetToolTip(this.radioFrom, "Select this option to enable splitting from-to certain page numbers and set those" +
        " numbers below");
      this.radioFrom.UseVisualStyleBackColor = true;
      this.radioFrom.Click += new System.EventHandler(this.radioFrom_Click);
      this.radioCurrent.AutoCheck = false;
      this.radioCurrent.AutoSize = true;
      this.radioCurrent.Location = new System.Drawing.Point(12, 123);
      this.radioCurrent.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.radioCurrent.Name = "radioCurrent";
      this.radioCurrent.Size = new System.Drawing.Size(178, 24);
      this.radioCurrent.TabIndex = 1;
      this.radioCurrent.TabStop = true;
      this.radioCurrent.Text = "Split current page";
      this.toolTip1.SetToolTip(this.radioCurrent, "Select this option to extract only current page (as written in selection location" +
        " field above)");
      this.radioCurrent.UseVisualStyleBackColor = true;
      this.radioCurrent.Click += new System.EventHandler(this.radioCurrent_Click);
      this.linkLabelGetMoreDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.linkLabelGetMoreDetails.BackColor = System.Drawing.Color.DarkGray;
      this.linkLabelGetMoreDetails.ForeColor = System.Drawing.Color.White;
      this.linkLabelGetMoreDetails.LinkArea = new System.Windows.Forms.LinkArea(66, 10);
      this.linkLabelGetMoreDetails.Location = new System.Drawing.Point(0, 282);
      this.linkLabelGetMoreDetails.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.linkLabelGetMoreDetails.Name = "linkLabelGetMoreDetails";
      this.linkLabelGetMoreDetails.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
      this.linkLabelGetMoreDetails.Size = new System.Drawing.Size(626, 29);
      this.linkLabelGetMoreDetails.TabIndex = 34;
      this.linkLabelGetMoreDetails.TabStop = true;
      this.linkLabelGetMoreDetails.Text = "Learn more about Bytescout PDF Multitool SDK  >";
      this.linkLabelGetMoreDetails.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.linkLabelGetMoreDetails.UseCompatibleTextRendering = true;
      this.linkLabelGetMoreDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGetMoreDetails_LinkClicked);
      this.AccessibleDescription = "PDF SDK Sample";
      this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.linkLabelGetMoreDetails);
      this.Controls.Add(this.groupBoxLocation);
      this.Controls.Add(this.numericTo);
      this.Controls.Add(this.labelTo);
      this.Controls.Add(this.numericFrom);
      this.Controls.Add(this.radioFrom);
      this.Controls.Add(this.radioCurrent);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.panelButtonOK);
      this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.MinimumSize = new System.Drawing.Size(626, 311);
      this.Name = "UserControl1";
      this.Padding = new System.Windows.Forms.Padding(8);
      this.Size = new System.Drawing.Size(626, 311);
      this.contextMenuStrip1.ResumeLayout(false);
      this.groupBoxLocation.ResumeLayout(false);
      this.panelButtonOK.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.numericFrom)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericTo)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Inserts digits into a looked-up template to make a second format string, then applies that
    /// format to the page number.
    /// </summary>
    internal static string PadPageNumber(int pageNumber, int digits)
    {
      return string.Format(string.Format(StringDecoder.Lookup("false", 0x0000F85D), digits), pageNumber);
    }
}
