/*
 * Lets the user build an ordered list of Excel files and merge them into one output file, and
 * produces a JSON request describing the same merge. The list lives in the shared
 * ExportSettings.FileNames. The list view runs in virtual mode and reads each row from that list
 * on demand, so every handler that changes the list then resets VirtualListSize or invalidates the
 * view. The check boxes and the titles box write straight into ExportSettings. ConfigureMerger
 * copies those settings into a PdfMerger for both the Merge button and GenerateOutput.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal sealed class FileListControl : UserControl, IExportPanel
{
    /// <summary>
    /// Owner form, used to show status text and to switch the wait cursor during a merge.
    /// </summary>
    readonly MainForm mainForm;

    /// <summary>
    /// Owns the tool tip created in InitializeComponent and is disposed with this control.
    /// </summary>
    private IContainer components;
    private ListView listViewFiles;
    private ColumnHeader columnHeaderFiles;
    private Button buttonRemove;
    private Label labelFiles;
    private Button buttonSelectFiles;
    private Panel panelHint;
    private Button buttonMerge;
    private Button buttonMoveUp;
    private Button buttonMoveDown;
    private Button buttonClose;
    private LinkLabel linkLabelTestInApi;
    private ToolTip toolTip;
    private CheckBox checkBoxKeepBookmarks;
    private TextBox textBoxBookmarkTitles;
    private Label labelBookmarkTitles;
    private CheckBox checkBoxReuseResources;

    /// <summary>
    /// InitializeComponent must run first because the lines after it fill the controls from
    /// ExportSettings. Setting Checked raises CheckedChanged, which writes the same value back into
    /// ExportSettings.
    /// </summary>
    public FileListControl(MainForm mainForm)
    {
        this.mainForm = mainForm;            
        InitializeComponent();

        listViewFiles.VirtualListSize = ExportSettings.FileNames.Count;
        checkBoxReuseResources.Checked = ExportSettings.ReuseResources;
        checkBoxKeepBookmarks.Checked = ExportSettings.KeepBookmarks;
        // Shows the stored titles as one semicolon-separated string, the same format
        // textBoxBookmarkTitles_Validated parses back.
        textBoxBookmarkTitles.Text = string.Join(";", ExportSettings.BookmarkTitles);
        textBoxBookmarkTitles.Enabled = checkBoxKeepBookmarks.Checked;

        // Button states are refreshed whenever the UI message queue goes idle, not from each list
        // change.
        Application.Idle += OnApplicationIdle;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Application.Idle is a static event, so without this the application would keep a
            // reference to the disposed control and keep calling its handler.
            Application.Idle -= OnApplicationIdle;
            components?.Dispose();
        }
        
        base.Dispose(disposing);
    }

    /// <summary>
    /// Remove needs any selection, Move Up needs the first selected row below the top, and Move
    /// Down needs it above the bottom. The hint panel around Merge turns red while fewer than two
    /// files are listed, matching the minimum that buttonMerge_Click enforces.
    /// </summary>
    void OnApplicationIdle(object sender, EventArgs e)
    {
        buttonRemove.Enabled = listViewFiles.SelectedIndices.Count > 0;
        buttonMoveUp.Enabled = listViewFiles.SelectedIndices.Count > 0 && listViewFiles.SelectedIndices[0] > 0;
        buttonMoveDown.Enabled = listViewFiles.SelectedIndices.Count > 0 && listViewFiles.SelectedIndices[0] < ExportSettings.FileNames.Count - 1;
        panelHint.BackColor = listViewFiles.Items.Count > 1 ? Color.LimeGreen : Color.Red;
    }
    
    void buttonSelectFiles_Click(object sender, EventArgs e)
    {
        OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = "All Excel Files (*.xlsx;*.xls)|*.xlsx;*.xls|Microsoft Excel Workbook(*.xlsx)|*.xlsx|Microsoft Excel 97 - 2003 (*.xls)|*.xls";
        openFileDialog.Title = "Select Excel Files";
        openFileDialog.CheckFileExists = true;
        openFileDialog.InitialDirectory = AppStartup.MainConfig.LastOpenFolder;
        openFileDialog.Multiselect = true;

        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
            // FileName is the first selected file, so its folder becomes the next starting folder.
            AppStartup.MainConfig.LastOpenFolder = Path.GetDirectoryName(openFileDialog.FileName);

            string[] openedFileNames = openFileDialog.FileNames;
            // Paths are appended in dialog order with no duplicate check, so picking a file twice
            // lists it twice.
            foreach (string inputPath in openedFileNames)
                ExportSettings.FileNames.Add(inputPath);
            listViewFiles.VirtualListSize = ExportSettings.FileNames.Count;
        }
    }

    /// <summary>
    /// Indices are removed from the last entry of the selection to the first, so with ascending
    /// indices each RemoveAt leaves the positions still to be removed unchanged. Afterwards the
    /// last remaining file is selected and scrolled into view.
    /// </summary>
    void buttonRemove_Click(object sender, EventArgs e)
    {
        var lastSelectedIndices = listViewFiles.SelectedIndices;
        for (var i = lastSelectedIndices.Count - 1; i >= 0; i--)
            ExportSettings.FileNames.RemoveAt(lastSelectedIndices[i]);

        listViewFiles.VirtualListSize = ExportSettings.FileNames.Count;

        if (ExportSettings.FileNames.Count > 0)
        {
            listViewFiles.SelectedIndices.Clear();
            listViewFiles.Items[ExportSettings.FileNames.Count - 1].Selected = true;
            listViewFiles.EnsureVisible(ExportSettings.FileNames.Count - 1);
        }
    }

    /// <summary>
    /// Keeps the single, headerless column 25 pixels narrower than the list view whenever this
    /// control resizes.
    /// </summary>
    void OnControlSizeChanged(object sender, EventArgs e)
    {
        listViewFiles.Columns[0].Width = listViewFiles.Width - 25;
    }

    /// <summary>
    /// In virtual mode the list view stores no items, so each visible row is built here from
    /// ExportSettings.FileNames by index.
    /// </summary>
    void OnRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
        e.Item = new ListViewItem(ExportSettings.FileNames[e.ItemIndex]);
    }

    /// <summary>
    /// Exchanges two entries in place; an index outside the list makes the List indexer throw.
    /// </summary>
    public static void Swap<T>(List<T> list, int indexA, int indexB)
    {
        T tmp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = tmp;
    }
    
    /// <summary>
    /// Acts only on a single selection. The swap changes no counts, so Invalidate is needed to
    /// redraw the virtual rows, and the selection moves with the file.
    /// </summary>
    void buttonMoveUp_Click(object sender, EventArgs e)
    {
        if (listViewFiles.SelectedIndices.Count == 1)
        {
            if (listViewFiles.SelectedIndices[0] > 0)
            {
                int position = listViewFiles.SelectedIndices[0];
                Swap(ExportSettings.FileNames, position, position - 1);
                
                listViewFiles.SelectedIndices.Clear();
                listViewFiles.SelectedIndices.Add(position - 1);
                
                listViewFiles.Invalidate();
                listViewFiles.Focus();
            }
        }
    }
    
    /// <summary>
    /// Mirror of buttonMoveUp_Click: swaps the single selected file with the one below and keeps it
    /// selected.
    /// </summary>
    void buttonMoveDown_Click(object sender, EventArgs e)
    {
        if (listViewFiles.SelectedIndices.Count == 1)
        {
            if (listViewFiles.SelectedIndices[0] < ExportSettings.FileNames.Count - 1)
            {
                int position = listViewFiles.SelectedIndices[0];
                Swap(ExportSettings.FileNames, position, position + 1);
                
                listViewFiles.SelectedIndices.Clear();
                listViewFiles.SelectedIndices.Add(position + 1);
                
                listViewFiles.Invalidate();
                listViewFiles.Focus();
            }
        }
    }

    void checkBoxReuseResources_CheckedChanged(object sender, EventArgs e)
    {
        ExportSettings.ReuseResources = checkBoxReuseResources.Checked;
    }

    void checkBoxKeepBookmarks_CheckedChanged(object sender, EventArgs e)
    {
        ExportSettings.KeepBookmarks = checkBoxKeepBookmarks.Checked;
        textBoxBookmarkTitles.Enabled = checkBoxKeepBookmarks.Checked;
    }

    /// <summary>
    /// Runs when focus leaves the box. Empty pieces are dropped but whitespace is kept, so "A;;B; "
    /// gives "A", "B" and " ".
    /// </summary>
    void textBoxBookmarkTitles_Validated(object sender, EventArgs e)
    {
        ExportSettings.BookmarkTitles.Clear();
        
        ExportSettings.BookmarkTitles.AddRange(
            textBoxBookmarkTitles.Text.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries)
        );
    }

    /// <summary>
    /// Holding Shift while this runs turns off RejectEncrypted for this merger only.
    /// </summary>
    private void ConfigureMerger(PdfMerger pdfMerger)
    {
        if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            pdfMerger.RejectEncrypted = false;

        pdfMerger.ReuseResources = ExportSettings.ReuseResources;
        pdfMerger.KeepBookmarks = ExportSettings.KeepBookmarks;
        
        if (pdfMerger.KeepBookmarks)
        {
            var bookmarkTitles = new List<string>(ExportSettings.BookmarkTitles);
            // When no titles are entered, each file name without extension becomes a title, made
            // unique against the titles already added.
            if (bookmarkTitles.Count == 0) // Use the file names as bookmark titles
            {
                foreach (var openedFileName in ExportSettings.FileNames)
                    bookmarkTitles.Add(GetUniqueTitle(Path.GetFileNameWithoutExtension(openedFileName)));
            }
            
            pdfMerger.BookmarkTitles = bookmarkTitles.ToArray();

            // Local function that reads the list being built. It tries baseName, then baseName_2,
            // baseName_3 and so on, comparing case-insensitively. For a.xlsx then A.xls: "a" is
            // added, "A" clashes, so the second title is "A_2".
            string GetUniqueTitle(string baseName)
            {
                string title;
                int counter = 0;
                do
                {
                    title = baseName ?? "";
                    if (++counter > 1)
                        title += $"_{counter}";
                }
                while (bookmarkTitles.Exists(existingTitle => String.Compare(existingTitle, title, StringComparison.OrdinalIgnoreCase) == 0));
                
                return title;
            }
        }
    }

    /// <summary>
    /// Needs at least two files and a chosen output path. The merge runs synchronously on the UI
    /// thread, with Merge disabled until the finally block restores it.
    /// </summary>
    void buttonMerge_Click(object sender, EventArgs e)
    {
        if (ExportSettings.FileNames.Count < 2)
        {
            MessageBox.Show( "You need to add at least 2 Excel files to filter worksheet and merge them into a single Excel file.",
                AccessibleDescription);
            return;
        }

        using (SaveFileDialog saveFileDialog = new SaveFileDialog())
        {
            saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf|Excel workbook (*.xlsx)|*.xlsx|CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|HTML files (*.html)|*.html";
            saveFileDialog.DefaultExt = "pdf";
            saveFileDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
            saveFileDialog.Title = "Select File to Save PDF(s) to";
            saveFileDialog.FileName = "MergedExcelDocument.pdf";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            mainForm.SetStatusText("Converting Excel files to PDF(s)...");
            var stopWatch = Stopwatch.StartNew();
            
            var pdfMerger = new PdfMerger(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
            try
            {
                buttonMerge.Enabled = false;
                pdfMerger.PasswordRequested += OnPasswordRequested;

                // Remembered before the merge, so a failed merge still updates the next save
                // folder.
                AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);

                mainForm.Cursor = Cursors.WaitCursor;
                ConfigureMerger(pdfMerger);

                // Titles typed by the user must match the file count one to one; generated titles
                // always do. Returning here still runs the finally block.
                if (pdfMerger.KeepBookmarks && pdfMerger.BookmarkTitles.Length != ExportSettings.FileNames.Count)
                {
                    MessageBox.Show( "Sheet filter must contain the same number of sheet names/indexes as the added Excel files when using merge option." );
                    return;
                }

                pdfMerger.MergeFiles(ExportSettings.FileNames.ToArray(), saveFileDialog.FileName);

                mainForm.SetStatusText($"Finished converting Excel files in {stopWatch.Elapsed.TotalSeconds} seconds. Opening result PDF file..");

                // Process.Start on a file or folder path opens it through its shell association.
                if (AppStartup.MainConfig.OpenOutputFile)
                    Process.Start(saveFileDialog.FileName);

                if (AppStartup.MainConfig.OpenOutputFolder)
                    Process.Start(AppStartup.MainConfig.LastSaveFolder);
            }
            catch (EncryptedDocumentException)
            {
                mainForm.SetStatusText("Finished converting files with error.");
                MessageBox.Show("Conversion failed.", AccessibleDescription);
            }
            catch (Exception ex)
            {
                mainForm.SetStatusText("Finished converting files with error.");
                MessageBox.Show(ex.Message, AccessibleDescription);
            }
            finally
            {
                // Unsubscribed and disposed in every outcome, including the early return and both
                // catch paths.
                pdfMerger.PasswordRequested -= OnPasswordRequested;
                pdfMerger.Dispose();
                mainForm.Cursor = Cursors.Default;
                buttonMerge.Enabled = true;
            }
        }
    }
    
    /// <summary>
    /// Called by the merger for a file that needs a password. Whatever the dialog returns is passed
    /// back through the ref parameter.
    /// </summary>
    private void OnPasswordRequested(object sender, string fileName, ref string password)
    {
        password = TextInputDialog.Show("Error while converting the Excel file!", $"{Path.GetFileName(fileName)} Continue with other files in the queue?");
    } 
    
    void buttonClose_Click(object sender, EventArgs e)
    {
        FindForm()?.Close();
    }

    /// <summary>
    /// Opens a web page in the default browser; any failure is shown in a message box.
    /// </summary>
    void linkLabelTestInApi_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Process.Start(
                "https://app.bytescout.com/api/playground?options=true&endpoint=/pdf/convert/to/pdf&postBody=//thejsondataishere");
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
    
    /// <summary>
    /// Builds a merger with the same settings as Merge, including the Shift-key rule, and returns
    /// its JSON for the fixed name "result.pdf". Exceptions propagate after the merger is disposed;
    /// the null check covers a failing constructor.
    /// </summary>
    public string GenerateOutput(bool optionA, bool optionB, bool optionC)
    {
        PdfMerger pdfMerger = null;
        string result = null;
        try
        {
            pdfMerger = new PdfMerger(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
            ConfigureMerger(pdfMerger);
            result = pdfMerger.ToJson("result.pdf", optionA, optionB, optionC);
        }
        finally
        {
            pdfMerger?.Dispose();
        }
        return result;
    }
    
    public void SetCaption(string caption) { }
    
    public UserControl GetControl()
    {
        return this;
    }
    
    public void Reset() { }
    
    /// <summary>
    /// Always reports false.
    /// </summary>
    public bool IsBusy => false;

    /// <summary>
    /// Designer layout: it turns on VirtualMode for the file list and wires every event handler
    /// used above.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FileListControl));
        this.listViewFiles = new ListView();
        this.columnHeaderFiles = new ColumnHeader();
        this.buttonRemove = new Button();
        this.labelFiles = new Label();
        this.buttonSelectFiles = new Button();
        this.panelHint = new Panel();
        this.buttonMerge = new Button();
        this.buttonMoveUp = new Button();
        this.buttonMoveDown = new Button();
        this.buttonClose = new Button();
        this.linkLabelTestInApi = new LinkLabel();
        this.toolTip = new ToolTip(this.components);
        this.checkBoxKeepBookmarks = new CheckBox();
        this.textBoxBookmarkTitles = new TextBox();
        this.labelBookmarkTitles = new Label();
        this.checkBoxReuseResources = new CheckBox();
        this.panelHint.SuspendLayout();
        this.SuspendLayout();
        // 
        // listViewFiles
        // 
        this.listViewFiles.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.listViewFiles.Columns.AddRange(new ColumnHeader[] { this.columnHeaderFiles });
        this.listViewFiles.FullRowSelect = true;
        this.listViewFiles.HeaderStyle = ColumnHeaderStyle.None;
        this.listViewFiles.HideSelection = false;
        this.listViewFiles.Location = new Point(12, 32);
        this.listViewFiles.Margin = new Padding(4, 5, 4, 5);
        this.listViewFiles.Name = "listViewFiles";
        this.listViewFiles.ShowItemToolTips = true;
        this.listViewFiles.Size = new Size(517, 202);
        this.listViewFiles.TabIndex = 0;
        this.toolTip.SetToolTip(this.listViewFiles, "Files to merge, in the order they are merged");
        this.listViewFiles.UseCompatibleStateImageBehavior = false;
        this.listViewFiles.View = View.Details;
        this.listViewFiles.VirtualMode = true;
        this.listViewFiles.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.OnRetrieveVirtualItem);
        // 
        // columnHeaderFiles
        // 
        this.columnHeaderFiles.Width = 200;
        // 
        // buttonRemove
        // 
        this.buttonRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.buttonRemove.Location = new Point(540, 82);
        this.buttonRemove.Margin = new Padding(4, 5, 4, 5);
        this.buttonRemove.Name = "buttonRemove";
        this.buttonRemove.Size = new Size(118, 40);
        this.buttonRemove.TabIndex = 2;
        this.buttonRemove.Text = "Remove";
        this.toolTip.SetToolTip(this.buttonRemove, "Remove the selected files from the list");
        this.buttonRemove.UseVisualStyleBackColor = true;
        this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
        // 
        // labelFiles
        // 
        this.labelFiles.AutoSize = true;
        this.labelFiles.Location = new Point(12, 8);
        this.labelFiles.Margin = new Padding(4, 0, 4, 0);
        this.labelFiles.Name = "labelFiles";
        this.labelFiles.Size = new Size(208, 20);
        this.labelFiles.TabIndex = 11;
        this.labelFiles.Text = "Files to merge (in this order):";
        // 
        // buttonSelectFiles
        // 
        this.buttonSelectFiles.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.buttonSelectFiles.Location = new Point(540, 32);
        this.buttonSelectFiles.Margin = new Padding(4, 5, 4, 5);
        this.buttonSelectFiles.Name = "buttonSelectFiles";
        this.buttonSelectFiles.Size = new Size(118, 40);
        this.buttonSelectFiles.TabIndex = 1;
        this.buttonSelectFiles.Text = "Add Files...";
        this.toolTip.SetToolTip(this.buttonSelectFiles, "Add files to the list");
        this.buttonSelectFiles.UseVisualStyleBackColor = true;
        this.buttonSelectFiles.Click += new EventHandler(this.buttonSelectFiles_Click);
        // 
        // panelHint
        // 
        this.panelHint.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.panelHint.BackColor = Color.LimeGreen;
        this.panelHint.Controls.Add(this.buttonMerge);
        this.panelHint.Location = new Point(418, 435);
        this.panelHint.Margin = new Padding(4, 5, 4, 5);
        this.panelHint.Name = "panelHint";
        this.panelHint.Padding = new Padding(3, 3, 3, 3);
        this.panelHint.Size = new Size(118, 42);
        this.panelHint.TabIndex = 7;
        // 
        // buttonMerge
        // 
        this.buttonMerge.Dock = DockStyle.Fill;
        this.buttonMerge.Location = new Point(3, 3);
        this.buttonMerge.Margin = new Padding(4, 5, 4, 5);
        this.buttonMerge.Name = "buttonMerge";
        this.buttonMerge.Size = new Size(112, 36);
        this.buttonMerge.TabIndex = 0;
        this.buttonMerge.Text = "Merge";
        this.toolTip.SetToolTip(this.buttonMerge, "Merge the files into a single file");
        this.buttonMerge.UseVisualStyleBackColor = true;
        this.buttonMerge.Click += new EventHandler(this.buttonMerge_Click);
        // 
        // buttonMoveUp
        // 
        this.buttonMoveUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.buttonMoveUp.Location = new Point(540, 148);
        this.buttonMoveUp.Margin = new Padding(4, 5, 4, 5);
        this.buttonMoveUp.Name = "buttonMoveUp";
        this.buttonMoveUp.Size = new Size(118, 40);
        this.buttonMoveUp.TabIndex = 3;
        this.buttonMoveUp.Text = "Move Up";
        this.toolTip.SetToolTip(this.buttonMoveUp, "Move the selected file up");
        this.buttonMoveUp.UseVisualStyleBackColor = true;
        this.buttonMoveUp.Click += new EventHandler(this.buttonMoveUp_Click);
        // 
        // buttonMoveDown
        // 
        this.buttonMoveDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.buttonMoveDown.Location = new Point(540, 197);
        this.buttonMoveDown.Margin = new Padding(4, 5, 4, 5);
        this.buttonMoveDown.Name = "buttonMoveDown";
        this.buttonMoveDown.Size = new Size(118, 40);
        this.buttonMoveDown.TabIndex = 4;
        this.buttonMoveDown.Text = "Move Down";
        this.toolTip.SetToolTip(this.buttonMoveDown, "Move the selected file down");
        this.buttonMoveDown.UseVisualStyleBackColor = true;
        this.buttonMoveDown.Click += new EventHandler(this.buttonMoveDown_Click);
        // 
        // buttonClose
        // 
        this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonClose.Location = new Point(546, 438);
        this.buttonClose.Margin = new Padding(4, 5, 4, 5);
        this.buttonClose.Name = "buttonClose";
        this.buttonClose.Size = new Size(112, 35);
        this.buttonClose.TabIndex = 32;
        this.buttonClose.Text = "Close";
        this.toolTip.SetToolTip(this.buttonClose, "Close this window");
        this.buttonClose.UseVisualStyleBackColor = true;
        this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
        // 
        // linkLabelTestInApi
        // 
        this.linkLabelTestInApi.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.linkLabelTestInApi.BackColor = Color.DarkGray;
        this.linkLabelTestInApi.ForeColor = Color.White;
        this.linkLabelTestInApi.LinkArea = new LinkArea(66, 10);
        this.linkLabelTestInApi.Location = new Point(0, 489);
        this.linkLabelTestInApi.Margin = new Padding(4, 0, 4, 0);
        this.linkLabelTestInApi.Name = "linkLabelTestInApi";
        this.linkLabelTestInApi.Padding = new Padding(8, 0, 0, 0);
        this.linkLabelTestInApi.Size = new Size(670, 29);
        this.linkLabelTestInApi.TabIndex = 41;
        this.linkLabelTestInApi.TabStop = true;
        this.linkLabelTestInApi.Text = "Merge PDF documents on a server or in the cloud with the Web API: Playground";
        this.linkLabelTestInApi.TextAlign = ContentAlignment.MiddleLeft;
        this.linkLabelTestInApi.UseCompatibleTextRendering = true;
        this.linkLabelTestInApi.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelTestInApi_LinkClicked);
        // 
        // checkBoxKeepBookmarks
        // 
        this.checkBoxKeepBookmarks.AutoSize = true;
        this.checkBoxKeepBookmarks.Location = new Point(12, 289);
        this.checkBoxKeepBookmarks.Margin = new Padding(4, 5, 4, 5);
        this.checkBoxKeepBookmarks.Name = "checkBoxKeepBookmarks";
        this.checkBoxKeepBookmarks.Size = new Size(306, 24);
        this.checkBoxKeepBookmarks.TabIndex = 42;
        this.checkBoxKeepBookmarks.Text = "Add a bookmark for each merged file";
        this.toolTip.SetToolTip(this.checkBoxKeepBookmarks, "Create a bookmark pointing to the first page of each merged file");
        this.checkBoxKeepBookmarks.UseVisualStyleBackColor = true;
        this.checkBoxKeepBookmarks.CheckedChanged += new EventHandler(this.checkBoxKeepBookmarks_CheckedChanged);
        // 
        // textBoxBookmarkTitles
        // 
        this.textBoxBookmarkTitles.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.textBoxBookmarkTitles.Location = new Point(94, 325);
        this.textBoxBookmarkTitles.Margin = new Padding(4, 5, 4, 5);
        this.textBoxBookmarkTitles.Multiline = true;
        this.textBoxBookmarkTitles.Name = "textBoxBookmarkTitles";
        this.textBoxBookmarkTitles.Size = new Size(562, 79);
        this.textBoxBookmarkTitles.TabIndex = 43;
        this.toolTip.SetToolTip(this.textBoxBookmarkTitles, "Bookmark titles separated by semicolons; leave empty to use the file names");
        this.textBoxBookmarkTitles.Validated += new EventHandler(this.textBoxBookmarkTitles_Validated);
        // 
        // labelBookmarkTitles
        // 
        this.labelBookmarkTitles.AutoSize = true;
        this.labelBookmarkTitles.Location = new Point(38, 329);
        this.labelBookmarkTitles.Margin = new Padding(4, 0, 4, 0);
        this.labelBookmarkTitles.Name = "labelBookmarkTitles";
        this.labelBookmarkTitles.Size = new Size(46, 20);
        this.labelBookmarkTitles.TabIndex = 44;
        this.labelBookmarkTitles.Text = "Titles:";
        this.toolTip.SetToolTip(this.labelBookmarkTitles, "Bookmark titles separated by semicolons; leave empty to use the file names");
        // 
        // checkBoxReuseResources
        // 
        this.checkBoxReuseResources.AutoSize = true;
        this.checkBoxReuseResources.Location = new Point(12, 251);
        this.checkBoxReuseResources.Margin = new Padding(4, 5, 4, 5);
        this.checkBoxReuseResources.Name = "checkBoxReuseResources";
        this.checkBoxReuseResources.Size = new Size(319, 24);
        this.checkBoxReuseResources.TabIndex = 45;
        this.checkBoxReuseResources.Text = "Reuse resources shared between the files";
        this.toolTip.SetToolTip(this.checkBoxReuseResources, resources.GetString("checkBoxReuseResources.ToolTip"));
        this.checkBoxReuseResources.UseVisualStyleBackColor = true;
        this.checkBoxReuseResources.CheckedChanged += new EventHandler(this.checkBoxReuseResources_CheckedChanged);
        // 
        // FileListControl
        // 
        this.AccessibleDescription = "Merge Files";
        this.AutoScaleDimensions = new SizeF(144F, 144F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add(this.checkBoxReuseResources);
        this.Controls.Add(this.labelBookmarkTitles);
        this.Controls.Add(this.textBoxBookmarkTitles);
        this.Controls.Add(this.checkBoxKeepBookmarks);
        this.Controls.Add(this.linkLabelTestInApi);
        this.Controls.Add(this.buttonClose);
        this.Controls.Add(this.buttonMoveDown);
        this.Controls.Add(this.buttonMoveUp);
        this.Controls.Add(this.panelHint);
        this.Controls.Add(this.listViewFiles);
        this.Controls.Add(this.buttonRemove);
        this.Controls.Add(this.labelFiles);
        this.Controls.Add(this.buttonSelectFiles);
        this.Margin = new Padding(4, 5, 4, 5);
        this.MinimumSize = new Size(670, 518);
        this.Name = "FileListControl";
        this.Padding = new Padding(8, 8, 8, 8);
        this.Size = new Size(670, 518);
        this.SizeChanged += new EventHandler(this.OnControlSizeChanged);
        this.panelHint.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
