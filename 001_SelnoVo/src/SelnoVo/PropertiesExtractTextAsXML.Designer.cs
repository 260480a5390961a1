namespace SelnoVo
{
    partial class PropertiesExtractTextAsXML
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelnoVo.PropertiesExtractTextAsXML));
            this.btnExtractXml = new System.Windows.Forms.Button();
            this.lblSelection = new System.Windows.Forms.Label();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSelectionArea = new System.Windows.Forms.ToolStripMenuItem();
            this.miSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.miCopyParentheses = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopyBraces = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopyZeroLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.gbSelection = new System.Windows.Forms.GroupBox();
            this.pnlExtractXml = new System.Windows.Forms.Panel();
            this.btnHide = new System.Windows.Forms.Button();
            this.cbPreserveFormatting = new System.Windows.Forms.CheckBox();
            this.cbTrimSpaces = new System.Windows.Forms.CheckBox();
            this.nudSpaceRatioBetweenColumns = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPageRangeTo = new System.Windows.Forms.Label();
            this.nudToPage = new System.Windows.Forms.NumericUpDown();
            this.nudFromPage = new System.Windows.Forms.NumericUpDown();
            this.rbExtractPageRange = new System.Windows.Forms.RadioButton();
            this.rbExtractCurrentPage = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cbAutoAlignColumnsToHeader = new System.Windows.Forms.CheckBox();
            this.cmbOCRMode = new System.Windows.Forms.ComboBox();
            this.cmbOCRResolution = new System.Windows.Forms.ComboBox();
            this.cmbOCRLanguage = new System.Windows.Forms.ComboBox();
            this.btnExtractText = new System.Windows.Forms.Button();
            this.lblLineGroupingMode = new System.Windows.Forms.Label();
            this.cmbLineGroupingMode = new System.Windows.Forms.ComboBox();
            this.lblColumnDetectionMode = new System.Windows.Forms.Label();
            this.cmbColumnDetectionMode = new System.Windows.Forms.ComboBox();
            this.btnShowExtractForm = new System.Windows.Forms.Button();
            this.btnSaveDebugOCRImage = new System.Windows.Forms.Button();
            this.cbOCRMedian = new System.Windows.Forms.CheckBox();
            this.cbOCRRemoveVerticalLines = new System.Windows.Forms.CheckBox();
            this.cbOCRDilate = new System.Windows.Forms.CheckBox();
            this.cbOCRDeskew = new System.Windows.Forms.CheckBox();
            this.cbOCRGammaCorrection = new System.Windows.Forms.CheckBox();
            this.cbOCRRemoveHorizontalLines = new System.Windows.Forms.CheckBox();
            this.gbOCR = new System.Windows.Forms.GroupBox();
            this.lblOCRFilters = new System.Windows.Forms.Label();
            this.lblOCRMode = new System.Windows.Forms.Label();
            this.lblOCRResolution = new System.Windows.Forms.Label();
            this.lblOCRLanguage = new System.Windows.Forms.Label();
            this.lblHint = new System.Windows.Forms.Label();
            this.pnlExtractText = new System.Windows.Forms.Panel();
            this.lblButtonsSeparator = new System.Windows.Forms.Label();
            this.contextMenu.SuspendLayout();
            this.gbSelection.SuspendLayout();
            this.pnlExtractXml.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpaceRatioBetweenColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudToPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFromPage)).BeginInit();
            this.gbOCR.SuspendLayout();
            this.pnlExtractText.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExtractXml
            // 
            this.btnExtractXml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExtractXml.Location = new System.Drawing.Point(2, 2);
            this.btnExtractXml.Name = "vp";
            this.btnExtractXml.Size = new System.Drawing.Size(106, 23);
            this.btnExtractXml.TabIndex = 0;
            this.btnExtractXml.Text = "Extract Text as XML";
            this.toolTip.SetToolTip(this.btnExtractXml, "Extracts text columns and saves them as XML file.");
            this.btnExtractXml.UseVisualStyleBackColor = true;
            this.btnExtractXml.Click += new System.EventHandler(this.btnExtractXml_Click);
            // 
            // lblSelection
            // 
            this.lblSelection.ContextMenuStrip = this.contextMenu;
            this.lblSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSelection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSelection.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblSelection.Location = new System.Drawing.Point(6, 17);
            this.lblSelection.Name = "vq";
            this.lblSelection.Size = new System.Drawing.Size(391, 40);
            this.lblSelection.TabIndex = 14;
            this.lblSelection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.lblSelection, "Right click to change selection type.");
            this.lblSelection.Click += new System.EventHandler(this.lblSelection_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSelectionArea,
            this.miSeparator,
            this.miCopyParentheses,
            this.miCopyBraces,
            this.miCopyZeroLeft});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(175, 98);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // miSelectionArea
            // 
            this.miSelectionArea.Enabled = false;
            this.miSelectionArea.Name = "wb";
            this.miSelectionArea.Size = new System.Drawing.Size(174, 22);
            this.miSelectionArea.Text = "Selection Area:";
            // 
            // miSeparator
            // 
            this.miSeparator.Name = "wc";
            this.miSeparator.Size = new System.Drawing.Size(171, 6);
            // 
            // miCopyParentheses
            // 
            this.miCopyParentheses.Name = "wd";
            this.miCopyParentheses.Size = new System.Drawing.Size(174, 22);
            this.miCopyParentheses.Text = "Copy ({0}, {1}, {2}, {3})";
            this.miCopyParentheses.Click += new System.EventHandler(this.miCopyParentheses_Click);
            // 
            // miCopyBraces
            // 
            this.miCopyBraces.Name = "we";
            this.miCopyBraces.Size = new System.Drawing.Size(174, 22);
            this.miCopyBraces.Text = "Copy {{{0}, {1}, {2}, {3}}}";
            this.miCopyBraces.Click += new System.EventHandler(this.miCopyBraces_Click);
            // 
            // miCopyZeroLeft
            // 
            this.miCopyZeroLeft.Name = "wf";
            this.miCopyZeroLeft.Size = new System.Drawing.Size(174, 22);
            this.miCopyZeroLeft.Text = "Copy (0, {1}, {2}, {3})";
            this.miCopyZeroLeft.Click += new System.EventHandler(this.miCopyZeroLeft_Click);
            // 
            // gbSelection
            // 
            this.gbSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSelection.Controls.Add(this.lblSelection);
            this.gbSelection.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbSelection.Location = new System.Drawing.Point(8, 319);
            this.gbSelection.Name = "vr";
            this.gbSelection.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.gbSelection.Size = new System.Drawing.Size(403, 63);
            this.gbSelection.TabIndex = 10;
            this.gbSelection.TabStop = false;
            this.gbSelection.Text = "Selection";
            // 
            // pnlExtractXml
            // 
            this.pnlExtractXml.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlExtractXml.BackColor = System.Drawing.Color.LimeGreen;
            this.pnlExtractXml.Controls.Add(this.btnExtractXml);
            this.pnlExtractXml.Location = new System.Drawing.Point(220, 458);
            this.pnlExtractXml.Name = "vs";
            this.pnlExtractXml.Padding = new System.Windows.Forms.Padding(2);
            this.pnlExtractXml.Size = new System.Drawing.Size(110, 27);
            this.pnlExtractXml.TabIndex = 18;
            // 
            // btnHide
            // 
            this.btnHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHide.Location = new System.Drawing.Point(336, 460);
            this.btnHide.Name = "vt";
            this.btnHide.Size = new System.Drawing.Size(75, 23);
            this.btnHide.TabIndex = 19;
            this.btnHide.Text = "Hide";
            this.toolTip.SetToolTip(this.btnHide, "Hides the Properties Panel. Press F9 to show Properties");
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // cbPreserveFormatting
            // 
            this.cbPreserveFormatting.AutoSize = true;
            this.cbPreserveFormatting.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbPreserveFormatting.Location = new System.Drawing.Point(8, 34);
            this.cbPreserveFormatting.Name = "cbPreserveFormatting";
            this.cbPreserveFormatting.Size = new System.Drawing.Size(137, 17);
            this.cbPreserveFormatting.TabIndex = 2;
            this.cbPreserveFormatting.Text = "Preserve Formatting";
            this.cbPreserveFormatting.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip.SetToolTip(this.cbPreserveFormatting, "Enable this option to preserve formatting from the original PDF.");
            this.cbPreserveFormatting.UseVisualStyleBackColor = true;
            this.cbPreserveFormatting.CheckedChanged += new System.EventHandler(this.cbPreserveFormatting_CheckedChanged);
            // 
            // cbTrimSpaces
            // 
            this.cbTrimSpaces.AutoSize = true;
            this.cbTrimSpaces.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbTrimSpaces.Location = new System.Drawing.Point(8, 57);
            this.cbTrimSpaces.Name = "cbTrimSpaces";
            this.cbTrimSpaces.Size = new System.Drawing.Size(83, 17);
            this.cbTrimSpaces.TabIndex = 3;
            this.cbTrimSpaces.Text = "Trim Spaces";
            this.cbTrimSpaces.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip.SetToolTip(this.cbTrimSpaces, "Enable this option to remove spaces in text.");
            this.cbTrimSpaces.UseVisualStyleBackColor = true;
            this.cbTrimSpaces.CheckedChanged += new System.EventHandler(this.cbTrimSpaces_CheckedChanged);
            // 
            // nudSpaceRatioBetweenColumns
            // 
            this.nudSpaceRatioBetweenColumns.DecimalPlaces = 2;
            this.nudSpaceRatioBetweenColumns.Increment = new decimal(new int[] {
            10,
            0,
            0,
            131072});
            this.nudSpaceRatioBetweenColumns.Location = new System.Drawing.Point(8, 8);
            this.nudSpaceRatioBetweenColumns.Name = "nudSpaceRatioBetweenColumns";
            this.nudSpaceRatioBetweenColumns.Size = new System.Drawing.Size(50, 20);
            this.nudSpaceRatioBetweenColumns.TabIndex = 0;
            this.toolTip.SetToolTip(this.nudSpaceRatioBetweenColumns, "The average space between new columns of text in PDF");
            this.nudSpaceRatioBetweenColumns.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSpaceRatioBetweenColumns.ValueChanged += new System.EventHandler(this.nudSpaceRatioBetweenColumns_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Space Ratio To Split Columns";
            this.toolTip.SetToolTip(this.label1, "The average space between new columns of text in PDF");
            // 
            // lblPageRangeTo
            // 
            this.lblPageRangeTo.AutoSize = true;
            this.lblPageRangeTo.Location = new System.Drawing.Point(202, 417);
            this.lblPageRangeTo.Name = "vu";
            this.lblPageRangeTo.Size = new System.Drawing.Size(16, 13);
            this.lblPageRangeTo.TabIndex = 14;
            this.lblPageRangeTo.Text = "...";
            // 
            // nudToPage
            // 
            this.nudToPage.Location = new System.Drawing.Point(224, 415);
            this.nudToPage.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudToPage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudToPage.Name = "vv";
            this.nudToPage.Size = new System.Drawing.Size(44, 20);
            this.nudToPage.TabIndex = 15;
            this.toolTip.SetToolTip(this.nudToPage, "Specify page index (1-based) to stop extraction text at.");
            this.nudToPage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudFromPage
            // 
            this.nudFromPage.Location = new System.Drawing.Point(152, 415);
            this.nudFromPage.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFromPage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFromPage.Name = "vw";
            this.nudFromPage.Size = new System.Drawing.Size(44, 20);
            this.nudFromPage.TabIndex = 13;
            this.toolTip.SetToolTip(this.nudFromPage, "Specify page index (1-based) to stat extraction text from.");
            this.nudFromPage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // rbExtractPageRange
            // 
            this.rbExtractPageRange.AutoCheck = false;
            this.rbExtractPageRange.AutoSize = true;
            this.rbExtractPageRange.Location = new System.Drawing.Point(8, 415);
            this.rbExtractPageRange.Name = "vx";
            this.rbExtractPageRange.Size = new System.Drawing.Size(138, 17);
            this.rbExtractPageRange.TabIndex = 12;
            this.rbExtractPageRange.TabStop = true;
            this.rbExtractPageRange.Text = "Extract Text from pages:";
            this.toolTip.SetToolTip(this.rbExtractPageRange, "Extract text of a page range [From Page] to [To Page] as XML file.");
            this.rbExtractPageRange.UseVisualStyleBackColor = true;
            this.rbExtractPageRange.Click += new System.EventHandler(this.rbExtractPageRange_Click);
            // 
            // rbExtractCurrentPage
            // 
            this.rbExtractCurrentPage.AutoCheck = false;
            this.rbExtractCurrentPage.AutoSize = true;
            this.rbExtractCurrentPage.Location = new System.Drawing.Point(8, 392);
            this.rbExtractCurrentPage.Name = "vy";
            this.rbExtractCurrentPage.Size = new System.Drawing.Size(121, 17);
            this.rbExtractCurrentPage.TabIndex = 11;
            this.rbExtractCurrentPage.TabStop = true;
            this.rbExtractCurrentPage.Text = "Extract Text as XML";
            this.toolTip.SetToolTip(this.rbExtractCurrentPage, "Extracts text columns and saves them as XML file. If Selection Area is set in Vie" +
                    "wer window then only that are of the PDF document will be used.");
            this.rbExtractCurrentPage.UseVisualStyleBackColor = true;
            this.rbExtractCurrentPage.Click += new System.EventHandler(this.rbExtractCurrentPage_Click);
            // 
            // cbAutoAlignColumnsToHeader
            // 
            this.cbAutoAlignColumnsToHeader.AutoSize = true;
            this.cbAutoAlignColumnsToHeader.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbAutoAlignColumnsToHeader.Location = new System.Drawing.Point(8, 80);
            this.cbAutoAlignColumnsToHeader.Name = "cbAutoAlignColumnsToHeader";
            this.cbAutoAlignColumnsToHeader.Size = new System.Drawing.Size(183, 17);
            this.cbAutoAlignColumnsToHeader.TabIndex = 4;
            this.cbAutoAlignColumnsToHeader.Text = "Auto Align Columns To Header";
            this.cbAutoAlignColumnsToHeader.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip.SetToolTip(this.cbAutoAlignColumnsToHeader, "Improve column detection if column header test is selected");
            this.cbAutoAlignColumnsToHeader.UseVisualStyleBackColor = true;
            this.cbAutoAlignColumnsToHeader.CheckedChanged += new System.EventHandler(this.cbAutoAlignColumnsToHeader_CheckedChanged);
            // 
            // cmbOCRMode
            // 
            this.cmbOCRMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbOCRMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOCRMode.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmbOCRMode.FormattingEnabled = true;
            this.cmbOCRMode.Location = new System.Drawing.Point(69, 20);
            this.cmbOCRMode.Name = "wl";
            this.cmbOCRMode.Size = new System.Drawing.Size(328, 21);
            this.cmbOCRMode.TabIndex = 0;
            this.toolTip.SetToolTip(this.cmbOCRMode, resources.GetString("wl.ToolTip"));
            this.cmbOCRMode.SelectedIndexChanged += new System.EventHandler(this.cmbOCRMode_SelectedIndexChanged);
            // 
            // cmbOCRResolution
            // 
            this.cmbOCRResolution.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmbOCRResolution.FormattingEnabled = true;
            this.cmbOCRResolution.Items.AddRange(new object[] {
            "100",
            "120",
            "150",
            "200",
            "240",
            "300",
            "400",
            "600"});
            this.cmbOCRResolution.Location = new System.Drawing.Point(69, 74);
            this.cmbOCRResolution.Name = "wi";
            this.cmbOCRResolution.Size = new System.Drawing.Size(97, 21);
            this.cmbOCRResolution.TabIndex = 2;
            this.toolTip.SetToolTip(this.cmbOCRResolution, "Resolution for OCR. Set it at least 150 for English language.");
            this.cmbOCRResolution.SelectedIndexChanged += new System.EventHandler(this.cmbOCRResolution_SelectedIndexChanged);
            this.cmbOCRResolution.TextChanged += new System.EventHandler(this.cmbOCRResolution_TextChanged);
            // 
            // cmbOCRLanguage
            // 
            this.cmbOCRLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOCRLanguage.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmbOCRLanguage.FormattingEnabled = true;
            this.cmbOCRLanguage.Location = new System.Drawing.Point(69, 47);
            this.cmbOCRLanguage.Name = "wk";
            this.cmbOCRLanguage.Size = new System.Drawing.Size(97, 21);
            this.cmbOCRLanguage.TabIndex = 1;
            this.toolTip.SetToolTip(this.cmbOCRLanguage, "OCR language");
            this.cmbOCRLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbOCRLanguage_SelectedIndexChanged);
            // 
            // btnExtractText
            // 
            this.btnExtractText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExtractText.Location = new System.Drawing.Point(2, 2);
            this.btnExtractText.Name = "wp";
            this.btnExtractText.Size = new System.Drawing.Size(106, 23);
            this.btnExtractText.TabIndex = 0;
            this.btnExtractText.Text = "Extract Text";
            this.toolTip.SetToolTip(this.btnExtractText, "Extracts text and copies it to clipboard. Hold Shift key to extract text as XML i" +
                    "nto file.");
            this.btnExtractText.UseVisualStyleBackColor = true;
            this.btnExtractText.Click += new System.EventHandler(this.btnExtractText_Click);
            // 
            // lblLineGroupingMode
            // 
            this.lblLineGroupingMode.AutoSize = true;
            this.lblLineGroupingMode.Location = new System.Drawing.Point(5, 133);
            this.lblLineGroupingMode.Name = "wr";
            this.lblLineGroupingMode.Size = new System.Drawing.Size(105, 13);
            this.lblLineGroupingMode.TabIndex = 7;
            this.lblLineGroupingMode.Text = "Column Detection:";
            this.toolTip.SetToolTip(this.lblLineGroupingMode, "Column detection algorithm to apply. Automatic assumes that columns are spread al" +
                    "l over the page. Header columns mode indicates that first line in the column is" +
                    " header. Off - no column detection is on.");
            // 
            // cmbLineGroupingMode
            // 
            this.cmbLineGroupingMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbLineGroupingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLineGroupingMode.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmbLineGroupingMode.FormattingEnabled = true;
            this.cmbLineGroupingMode.Location = new System.Drawing.Point(134, 130);
            this.cmbLineGroupingMode.Name = "ws";
            this.cmbLineGroupingMode.Size = new System.Drawing.Size(271, 21);
            this.cmbLineGroupingMode.TabIndex = 8;
            this.toolTip.SetToolTip(this.cmbLineGroupingMode, "Document layout type for efficient text recognition.");
            this.cmbLineGroupingMode.SelectedIndexChanged += new System.EventHandler(this.cmbLineGroupingMode_SelectedIndexChanged);
            // 
            // lblColumnDetectionMode
            // 
            this.lblColumnDetectionMode.AutoSize = true;
            this.lblColumnDetectionMode.Location = new System.Drawing.Point(5, 106);
            this.lblColumnDetectionMode.Name = "wt";
            this.lblColumnDetectionMode.Size = new System.Drawing.Size(123, 13);
            this.lblColumnDetectionMode.TabIndex = 5;
            this.lblColumnDetectionMode.Text = "Text Line Grouping Mode:";
            this.toolTip.SetToolTip(this.lblColumnDetectionMode, "Line grouping mode. Auto uses the nearest line grouping strategy. Forward and bac" +
                    "kward parameters allow to parce the document line by line.");
            // 
            // cmbColumnDetectionMode
            // 
            this.cmbColumnDetectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbColumnDetectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumnDetectionMode.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmbColumnDetectionMode.FormattingEnabled = true;
            this.cmbColumnDetectionMode.Location = new System.Drawing.Point(134, 103);
            this.cmbColumnDetectionMode.Name = "wu";
            this.cmbColumnDetectionMode.Size = new System.Drawing.Size(271, 21);
            this.cmbColumnDetectionMode.TabIndex = 6;
            this.toolTip.SetToolTip(this.cmbColumnDetectionMode, "Column detection algorithm to apply. Automatic assumes that columns are spread al" +
                    "l over the page. Header columns mode indicates that first line in the column is" +
                    " header. Off - no column detection is on.");
            this.cmbColumnDetectionMode.SelectedIndexChanged += new System.EventHandler(this.cmbColumnDetectionMode_SelectedIndexChanged);
            // 
            // btnShowExtractForm
            // 
            this.btnShowExtractForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowExtractForm.Image = global::SelnoVo.Properties.Resources.save;
            this.btnShowExtractForm.Location = new System.Drawing.Point(8, 458);
            this.btnShowExtractForm.Name = "wv";
            this.btnShowExtractForm.Size = new System.Drawing.Size(27, 27);
            this.btnShowExtractForm.TabIndex = 37;
            this.toolTip.SetToolTip(this.btnShowExtractForm, "Extracts debug OCR image.");
            this.btnShowExtractForm.UseVisualStyleBackColor = true;
            this.btnShowExtractForm.Click += new System.EventHandler(this.btnShowExtractForm_Click);
            // 
            // btnSaveDebugOCRImage
            // 
            this.btnSaveDebugOCRImage.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnSaveDebugOCRImage.Image = global::SelnoVo.Properties.Resources.folder_generic;
            this.btnSaveDebugOCRImage.Location = new System.Drawing.Point(9, 122);
            this.btnSaveDebugOCRImage.Name = "ww";
            this.btnSaveDebugOCRImage.Size = new System.Drawing.Size(23, 23);
            this.btnSaveDebugOCRImage.TabIndex = 15;
            this.toolTip.SetToolTip(this.btnSaveDebugOCRImage, "Choose source folder with PDF documents to OCR");
            this.btnSaveDebugOCRImage.UseVisualStyleBackColor = true;
            this.btnSaveDebugOCRImage.Click += new System.EventHandler(this.btnSaveDebugOCRImage_Click);
            // 
            // cbOCRMedian
            // 
            this.cbOCRMedian.AutoSize = true;
            this.cbOCRMedian.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cbOCRMedian.Location = new System.Drawing.Point(199, 103);
            this.cbOCRMedian.Name = "wx";
            this.cbOCRMedian.Size = new System.Drawing.Size(61, 17);
            this.cbOCRMedian.TabIndex = 13;
            this.cbOCRMedian.Text = "Another";
            this.toolTip.SetToolTip(this.cbOCRMedian, "Remove medians");
            this.cbOCRMedian.UseVisualStyleBackColor = true;
            this.cbOCRMedian.CheckedChanged += new System.EventHandler(this.cbOCRMedian_CheckedChanged);
            // 
            // cbOCRRemoveVerticalLines
            // 
            this.cbOCRRemoveVerticalLines.AutoSize = true;
            this.cbOCRRemoveVerticalLines.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cbOCRRemoveVerticalLines.Location = new System.Drawing.Point(69, 126);
            this.cbOCRRemoveVerticalLines.Name = "wy";
            this.cbOCRRemoveVerticalLines.Size = new System.Drawing.Size(132, 17);
            this.cbOCRRemoveVerticalLines.TabIndex = 12;
            this.cbOCRRemoveVerticalLines.Text = "Vertical Lines Remover";
            this.toolTip.SetToolTip(this.cbOCRRemoveVerticalLines, "Clean special OCR image processing filters.");
            this.cbOCRRemoveVerticalLines.UseVisualStyleBackColor = true;
            this.cbOCRRemoveVerticalLines.CheckedChanged += new System.EventHandler(this.cbOCRRemoveVerticalLines_CheckedChanged);
            // 
            // cbOCRDilate
            // 
            this.cbOCRDilate.AutoSize = true;
            this.cbOCRDilate.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cbOCRDilate.Location = new System.Drawing.Point(140, 103);
            this.cbOCRDilate.Name = "wz";
            this.cbOCRDilate.Size = new System.Drawing.Size(53, 17);
            this.cbOCRDilate.TabIndex = 11;
            this.cbOCRDilate.Text = "Dilate";
            this.toolTip.SetToolTip(this.cbOCRDilate, "Preprocessing OCR image filter: dilate");
            this.cbOCRDilate.UseVisualStyleBackColor = true;
            this.cbOCRDilate.CheckedChanged += new System.EventHandler(this.cbOCRDilate_CheckedChanged);
            // 
            // cbOCRDeskew
            // 
            this.cbOCRDeskew.AutoSize = true;
            this.cbOCRDeskew.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cbOCRDeskew.Location = new System.Drawing.Point(69, 103);
            this.cbOCRDeskew.Name = "xa";
            this.cbOCRDeskew.Size = new System.Drawing.Size(65, 17);
            this.cbOCRDeskew.TabIndex = 10;
            this.cbOCRDeskew.Text = "Deskew";
            this.toolTip.SetToolTip(this.cbOCRDeskew, "OCR image preprocessing filter: auto deskewing. Turn on this filter to OCR scanne" +
                    "d documents.");
            this.cbOCRDeskew.UseVisualStyleBackColor = true;
            this.cbOCRDeskew.CheckedChanged += new System.EventHandler(this.cbOCRDeskew_CheckedChanged);
            // 
            // cbOCRGammaCorrection
            // 
            this.cbOCRGammaCorrection.AutoSize = true;
            this.cbOCRGammaCorrection.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cbOCRGammaCorrection.Location = new System.Drawing.Point(266, 103);
            this.cbOCRGammaCorrection.Name = "xc";
            this.cbOCRGammaCorrection.Size = new System.Drawing.Size(62, 17);
            this.cbOCRGammaCorrection.TabIndex = 16;
            this.cbOCRGammaCorrection.Text = "Gamma";
            this.toolTip.SetToolTip(this.cbOCRGammaCorrection, "Gamma correction");
            this.cbOCRGammaCorrection.UseVisualStyleBackColor = true;
            this.cbOCRGammaCorrection.CheckedChanged += new System.EventHandler(this.cbOCRGammaCorrection_CheckedChanged);
            // 
            // cbOCRRemoveHorizontalLines
            // 
            this.cbOCRRemoveHorizontalLines.AutoSize = true;
            this.cbOCRRemoveHorizontalLines.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cbOCRRemoveHorizontalLines.Location = new System.Drawing.Point(207, 126);
            this.cbOCRRemoveHorizontalLines.Name = "xd";
            this.cbOCRRemoveHorizontalLines.Size = new System.Drawing.Size(144, 17);
            this.cbOCRRemoveHorizontalLines.TabIndex = 17;
            this.cbOCRRemoveHorizontalLines.Text = "Horizontal lines Remover";
            this.toolTip.SetToolTip(this.cbOCRRemoveHorizontalLines, "Clean special OCR image processing filters.");
            this.cbOCRRemoveHorizontalLines.UseVisualStyleBackColor = true;
            this.cbOCRRemoveHorizontalLines.CheckedChanged += new System.EventHandler(this.cbOCRRemoveHorizontalLines_CheckedChanged);
            // 
            // gbOCR
            // 
            this.gbOCR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbOCR.Controls.Add(this.cbOCRRemoveHorizontalLines);
            this.gbOCR.Controls.Add(this.cbOCRGammaCorrection);
            this.gbOCR.Controls.Add(this.btnSaveDebugOCRImage);
            this.gbOCR.Controls.Add(this.cbOCRMedian);
            this.gbOCR.Controls.Add(this.cbOCRRemoveVerticalLines);
            this.gbOCR.Controls.Add(this.cbOCRDilate);
            this.gbOCR.Controls.Add(this.cbOCRDeskew);
            this.gbOCR.Controls.Add(this.lblOCRFilters);
            this.gbOCR.Controls.Add(this.lblOCRMode);
            this.gbOCR.Controls.Add(this.cmbOCRMode);
            this.gbOCR.Controls.Add(this.lblOCRResolution);
            this.gbOCR.Controls.Add(this.cmbOCRResolution);
            this.gbOCR.Controls.Add(this.lblOCRLanguage);
            this.gbOCR.Controls.Add(this.cmbOCRLanguage);
            this.gbOCR.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbOCR.Location = new System.Drawing.Point(8, 161);
            this.gbOCR.Name = "wg";
            this.gbOCR.Size = new System.Drawing.Size(403, 152);
            this.gbOCR.TabIndex = 9;
            this.gbOCR.TabStop = false;
            this.gbOCR.Text = "OCR";
            // 
            // lblOCRFilters
            // 
            this.lblOCRFilters.AutoSize = true;
            this.lblOCRFilters.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblOCRFilters.Location = new System.Drawing.Point(6, 104);
            this.lblOCRFilters.Name = "xb";
            this.lblOCRFilters.Size = new System.Drawing.Size(34, 13);
            this.lblOCRFilters.TabIndex = 14;
            this.lblOCRFilters.Text = "Filters:";
            // 
            // lblOCRMode
            // 
            this.lblOCRMode.AutoSize = true;
            this.lblOCRMode.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblOCRMode.Location = new System.Drawing.Point(6, 23);
            this.lblOCRMode.Name = "wm";
            this.lblOCRMode.Size = new System.Drawing.Size(60, 13);
            this.lblOCRMode.TabIndex = 6;
            this.lblOCRMode.Text = "Layout Type:";
            // 
            // lblOCRResolution
            // 
            this.lblOCRResolution.AutoSize = true;
            this.lblOCRResolution.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblOCRResolution.Location = new System.Drawing.Point(6, 77);
            this.lblOCRResolution.Name = "wh";
            this.lblOCRResolution.Size = new System.Drawing.Size(57, 13);
            this.lblOCRResolution.TabIndex = 3;
            this.lblOCRResolution.Text = "Resolution:";
            // 
            // lblOCRLanguage
            // 
            this.lblOCRLanguage.AutoSize = true;
            this.lblOCRLanguage.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblOCRLanguage.Location = new System.Drawing.Point(6, 50);
            this.lblOCRLanguage.Name = "wj";
            this.lblOCRLanguage.Size = new System.Drawing.Size(55, 13);
            this.lblOCRLanguage.TabIndex = 1;
            this.lblOCRLanguage.Text = "Language:";
            // 
            // lblHint
            // 
            this.lblHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHint.BackColor = System.Drawing.Color.DarkGray;
            this.lblHint.ForeColor = System.Drawing.Color.White;
            this.lblHint.Location = new System.Drawing.Point(0, 493);
            this.lblHint.Name = "wn";
            this.lblHint.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblHint.Size = new System.Drawing.Size(419, 23);
            this.lblHint.TabIndex = 36;
            this.lblHint.Text = "To extract text use selection tool with visualization mouse on the viewer.";
            this.lblHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlExtractText
            // 
            this.pnlExtractText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlExtractText.BackColor = System.Drawing.Color.LimeGreen;
            this.pnlExtractText.Controls.Add(this.btnExtractText);
            this.pnlExtractText.Location = new System.Drawing.Point(82, 458);
            this.pnlExtractText.Name = "wo";
            this.pnlExtractText.Padding = new System.Windows.Forms.Padding(2);
            this.pnlExtractText.Size = new System.Drawing.Size(110, 27);
            this.pnlExtractText.TabIndex = 16;
            // 
            // lblButtonsSeparator
            // 
            this.lblButtonsSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblButtonsSeparator.AutoSize = true;
            this.lblButtonsSeparator.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblButtonsSeparator.Location = new System.Drawing.Point(198, 465);
            this.lblButtonsSeparator.Name = "wq";
            this.lblButtonsSeparator.Size = new System.Drawing.Size(16, 13);
            this.lblButtonsSeparator.TabIndex = 17;
            this.lblButtonsSeparator.Text = "...";
            // 
            // PropertiesExtractTextAsXML
            // 
            this.AccessibleDescription = "Extract text as XML";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnShowExtractForm);
            this.Controls.Add(this.lblColumnDetectionMode);
            this.Controls.Add(this.cmbColumnDetectionMode);
            this.Controls.Add(this.lblLineGroupingMode);
            this.Controls.Add(this.cmbLineGroupingMode);
            this.Controls.Add(this.lblButtonsSeparator);
            this.Controls.Add(this.pnlExtractText);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.gbOCR);
            this.Controls.Add(this.cbAutoAlignColumnsToHeader);
            this.Controls.Add(this.cbPreserveFormatting);
            this.Controls.Add(this.cbTrimSpaces);
            this.Controls.Add(this.nudSpaceRatioBetweenColumns);
            this.Controls.Add(this.nudFromPage);
            this.Controls.Add(this.lblPageRangeTo);
            this.Controls.Add(this.nudToPage);
            this.Controls.Add(this.rbExtractPageRange);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbExtractCurrentPage);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.pnlExtractXml);
            this.Controls.Add(this.gbSelection);
            this.MinimumSize = new System.Drawing.Size(419, 516);
            this.Name = "PropertiesExtractTextAsXML";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(419, 516);
            this.contextMenu.ResumeLayout(false);
            this.gbSelection.ResumeLayout(false);
            this.pnlExtractXml.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudSpaceRatioBetweenColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudToPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFromPage)).EndInit();
            this.gbOCR.ResumeLayout(false);
            this.gbOCR.PerformLayout();
            this.pnlExtractText.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public int TableXMinIntersectionRequiredInPercents { get { return SelnoVo.Properties.Settings.Default.ExtractTabsAsCsvTableIntersection; } set { SelnoVo.Properties.Settings.Default.ExtractTabsAsCsvTableIntersection = value; } }
        private System.Windows.Forms.ToolTip toolTipError = new System.Windows.Forms.ToolTip();
        private System.Windows.Forms.Button btnExtractXml;
        private System.Windows.Forms.Label lblSelection;
        private System.Windows.Forms.GroupBox gbSelection;
        private System.Windows.Forms.Panel pnlExtractXml;
        private System.Windows.Forms.Button btnHide;
        public System.Windows.Forms.CheckBox cbPreserveFormatting;
        public System.Windows.Forms.CheckBox cbTrimSpaces;
        public System.Windows.Forms.NumericUpDown nudSpaceRatioBetweenColumns;
        public System.Windows.Forms.Label label1;
        private System.Collections.Generic.List<string> _availableLanguages = OCRLanguages.GetAvailableLanguages();
        private System.Windows.Forms.Label lblPageRangeTo;
        private System.Windows.Forms.NumericUpDown nudToPage;
        private System.Windows.Forms.NumericUpDown nudFromPage;
        private System.Windows.Forms.RadioButton rbExtractPageRange;
        private System.Windows.Forms.RadioButton rbExtractCurrentPage;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem miSelectionArea;
        private System.Windows.Forms.ToolStripSeparator miSeparator;
        private System.Windows.Forms.ToolStripMenuItem miCopyParentheses;
        private System.Windows.Forms.ToolStripMenuItem miCopyBraces;
        private System.Windows.Forms.ToolStripMenuItem miCopyZeroLeft;
        public System.Windows.Forms.CheckBox cbAutoAlignColumnsToHeader;
        private System.Windows.Forms.GroupBox gbOCR;
        private System.Windows.Forms.Label lblOCRResolution;
        private System.Windows.Forms.ComboBox cmbOCRResolution;
        private System.Windows.Forms.Label lblOCRLanguage;
        private System.Windows.Forms.ComboBox cmbOCRLanguage;
        private System.Windows.Forms.ComboBox cmbOCRMode;
        private System.Windows.Forms.Label lblOCRMode;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.Panel pnlExtractText;
        private System.Windows.Forms.Button btnExtractText;
        private System.Windows.Forms.Label lblButtonsSeparator;
        private System.Windows.Forms.Label lblLineGroupingMode;
        private System.Windows.Forms.ComboBox cmbLineGroupingMode;
        private System.Windows.Forms.Label lblColumnDetectionMode;
        private System.Windows.Forms.ComboBox cmbColumnDetectionMode;
        private System.Windows.Forms.Button btnShowExtractForm;
        private System.Windows.Forms.Button btnSaveDebugOCRImage;
        private System.Windows.Forms.CheckBox cbOCRMedian;
        private System.Windows.Forms.CheckBox cbOCRRemoveVerticalLines;
        private System.Windows.Forms.CheckBox cbOCRDilate;
        private System.Windows.Forms.CheckBox cbOCRDeskew;
        private System.Windows.Forms.Label lblOCRFilters;
        private System.Windows.Forms.CheckBox cbOCRGammaCorrection;
        private System.Windows.Forms.CheckBox cbOCRRemoveHorizontalLines;
        #endregion
    }
}
