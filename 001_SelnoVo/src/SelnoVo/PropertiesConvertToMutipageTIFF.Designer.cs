namespace SelnoVo
{
	partial class PropertiesConvertToMutipageTIFF
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelDPI;
		private System.Windows.Forms.ComboBox comboBoxDPI;
		private System.Windows.Forms.Label labelTIFFQualityHint;
		private System.Windows.Forms.Label labelTIFFQuality;
		private System.Windows.Forms.Label labelTIFFCompression;
		private System.Windows.Forms.NumericUpDown numericUpDownTIFFQuality;
		private System.Windows.Forms.ComboBox comboBoxTIFFCompression;
		private System.Windows.Forms.Panel colorImageDocumentLoaded;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label labelSelection;
		private System.Windows.Forms.GroupBox groupBoxSelection;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripLabelCoordinates;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyHeader;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCoordinatesInPoints;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExtractionArea;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCS;
		private System.Windows.Forms.Label labelDescription;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelDPI = new System.Windows.Forms.Label();
			this.comboBoxDPI = new System.Windows.Forms.ComboBox();
			this.labelTIFFQualityHint = new System.Windows.Forms.Label();
			this.labelTIFFQuality = new System.Windows.Forms.Label();
			this.labelTIFFCompression = new System.Windows.Forms.Label();
			this.numericUpDownTIFFQuality = new System.Windows.Forms.NumericUpDown();
			this.comboBoxTIFFCompression = new System.Windows.Forms.ComboBox();
			this.colorImageDocumentLoaded = new System.Windows.Forms.Panel();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelSelection = new System.Windows.Forms.Label();
			this.contextMenuStripLabelCoordinates = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemCopyHeader = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemCoordinatesInPoints = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemExtractionArea = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCS = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBoxSelection = new System.Windows.Forms.GroupBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.labelDescription = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTIFFQuality)).BeginInit();
			this.colorImageDocumentLoaded.SuspendLayout();
			this.contextMenuStripLabelCoordinates.SuspendLayout();
			this.groupBoxSelection.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelDPI
			// 
			this.labelDPI.AutoSize = true;
			this.labelDPI.Location = new System.Drawing.Point(8, 11);
			this.labelDPI.Name = "labelDPI";
			this.labelDPI.Size = new System.Drawing.Size(81, 13);
			this.labelDPI.TabIndex = 23;
			this.labelDPI.Text = "";
			// 
			// comboBoxDPI
			// 
			this.comboBoxDPI.FormattingEnabled = true;
			this.comboBoxDPI.Items.AddRange(new object[] {
				"",
				"",
				"",
				"",
				"",
				"",
				"",
				""});
			this.comboBoxDPI.Location = new System.Drawing.Point(156, 8);
			this.comboBoxDPI.Name = "comboBoxDPI";
			this.comboBoxDPI.Size = new System.Drawing.Size(90, 21);
			this.comboBoxDPI.TabIndex = 0;
			this.toolTip.SetToolTip(this.comboBoxDPI, "");
			this.comboBoxDPI.SelectedIndexChanged += new System.EventHandler(this.comboBoxDPI_SelectedIndexChanged);
			this.comboBoxDPI.TextChanged += new System.EventHandler(this.comboBoxDPI_TextChanged);
			// 
			// labelTIFFQualityHint
			// 
			this.labelTIFFQualityHint.AutoSize = true;
			this.labelTIFFQualityHint.Location = new System.Drawing.Point(209, 64);
			this.labelTIFFQualityHint.Name = "labelTIFFQualityHint";
			this.labelTIFFQualityHint.Size = new System.Drawing.Size(150, 13);
			this.labelTIFFQualityHint.TabIndex = 22;
			this.labelTIFFQualityHint.Text = "";
			// 
			// labelTIFFQuality
			// 
			this.labelTIFFQuality.AutoSize = true;
			this.labelTIFFQuality.Location = new System.Drawing.Point(7, 64);
			this.labelTIFFQuality.Name = "labelTIFFQuality";
			this.labelTIFFQuality.Size = new System.Drawing.Size(143, 13);
			this.labelTIFFQuality.TabIndex = 21;
			this.labelTIFFQuality.Text = "";
			// 
			// labelTIFFCompression
			// 
			this.labelTIFFCompression.AutoSize = true;
			this.labelTIFFCompression.Location = new System.Drawing.Point(8, 38);
			this.labelTIFFCompression.Name = "labelTIFFCompression";
			this.labelTIFFCompression.Size = new System.Drawing.Size(91, 13);
			this.labelTIFFCompression.TabIndex = 20;
			this.labelTIFFCompression.Text = "";
			// 
			// numericUpDownTIFFQuality
			// 
			this.numericUpDownTIFFQuality.Location = new System.Drawing.Point(156, 62);
			this.numericUpDownTIFFQuality.Name = "numericUpDownTIFFQuality";
			this.numericUpDownTIFFQuality.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownTIFFQuality.TabIndex = 2;
			this.toolTip.SetToolTip(this.numericUpDownTIFFQuality, "");
			this.numericUpDownTIFFQuality.ValueChanged += new System.EventHandler(this.numericUpDownTIFFQuality_ValueChanged);
			// 
			// comboBoxTIFFCompression
			// 
			this.comboBoxTIFFCompression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTIFFCompression.FormattingEnabled = true;
			this.comboBoxTIFFCompression.Items.AddRange(new object[] {
				"",
				"",
				"",
				"",
				"",
				""});
			this.comboBoxTIFFCompression.Location = new System.Drawing.Point(156, 35);
			this.comboBoxTIFFCompression.Name = "comboBoxTIFFCompression";
			this.comboBoxTIFFCompression.Size = new System.Drawing.Size(90, 21);
			this.comboBoxTIFFCompression.TabIndex = 3;
			this.toolTip.SetToolTip(this.comboBoxTIFFCompression, "");
			this.comboBoxTIFFCompression.SelectedIndexChanged += new System.EventHandler(this.comboBoxTIFFCompression_SelectedIndexChanged);
			// 
			// colorImageDocumentLoaded
			// 
			this.colorImageDocumentLoaded.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.colorImageDocumentLoaded.BackColor = System.Drawing.Color.LimeGreen;
			this.colorImageDocumentLoaded.Controls.Add(this.buttonSave);
			this.colorImageDocumentLoaded.Location = new System.Drawing.Point(249, 165);
			this.colorImageDocumentLoaded.Name = "colorImageDocumentLoaded";
			this.colorImageDocumentLoaded.Padding = new System.Windows.Forms.Padding(2);
			this.colorImageDocumentLoaded.Size = new System.Drawing.Size(79, 27);
			this.colorImageDocumentLoaded.TabIndex = 7;
			// 
			// buttonSave
			// 
			this.buttonSave.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonSave.Location = new System.Drawing.Point(2, 2);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(75, 23);
			this.buttonSave.TabIndex = 0;
			this.buttonSave.Text = "";
			this.toolTip.SetToolTip(this.buttonSave, "");
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Location = new System.Drawing.Point(334, 167);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 26;
			this.buttonClose.Text = "";
			this.toolTip.SetToolTip(this.buttonClose, "");
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// labelSelection
			// 
			this.labelSelection.ContextMenuStrip = this.contextMenuStripLabelCoordinates;
			this.labelSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelSelection.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelSelection.ForeColor = System.Drawing.SystemColors.GrayText;
			this.labelSelection.Location = new System.Drawing.Point(6, 17);
			this.labelSelection.Name = "labelSelection";
			this.labelSelection.Size = new System.Drawing.Size(394, 30);
			this.labelSelection.TabIndex = 14;
			this.labelSelection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.labelSelection, "");
			this.labelSelection.Click += new System.EventHandler(this.labelSelection_Click);
			// 
			// contextMenuStripLabelCoordinates
			// 
			this.contextMenuStripLabelCoordinates.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItemCopyHeader,
				this.toolStripSeparator1,
				this.toolStripMenuItemCoordinatesInPoints,
				this.toolStripMenuItemExtractionArea,
				this.toolStripMenuItemCS});
			this.contextMenuStripLabelCoordinates.Name = "contextMenuStripLabelCoordinates";
			this.contextMenuStripLabelCoordinates.Size = new System.Drawing.Size(175, 98);
			this.contextMenuStripLabelCoordinates.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLabelCoordinates_Opening);
			// 
			// toolStripMenuItemCopyHeader
			// 
			this.toolStripMenuItemCopyHeader.Enabled = false;
			this.toolStripMenuItemCopyHeader.Name = "toolStripMenuItemCopyHeader";
			this.toolStripMenuItemCopyHeader.Size = new System.Drawing.Size(174, 22);
			this.toolStripMenuItemCopyHeader.Text = "";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
			// 
			// toolStripMenuItemCoordinatesInPoints
			// 
			this.toolStripMenuItemCoordinatesInPoints.Name = "toolStripMenuItemCoordinatesInPoints";
			this.toolStripMenuItemCoordinatesInPoints.Size = new System.Drawing.Size(174, 22);
			this.toolStripMenuItemCoordinatesInPoints.Text = "";
			this.toolStripMenuItemCoordinatesInPoints.Click += new System.EventHandler(this.toolStripMenuItemCSCodeSelectionInPoints_Click);
			// 
			// toolStripMenuItemExtractionArea
			// 
			this.toolStripMenuItemExtractionArea.Name = "toolStripMenuItemExtractionArea";
			this.toolStripMenuItemExtractionArea.Size = new System.Drawing.Size(174, 22);
			this.toolStripMenuItemExtractionArea.Text = "";
			this.toolStripMenuItemExtractionArea.Click += new System.EventHandler(this.toolStripMenuItemCoordinatesExtractionArea_Click);
			// 
			// toolStripMenuItemCS
			// 
			this.toolStripMenuItemCS.Name = "toolStripMenuItemCS";
			this.toolStripMenuItemCS.Size = new System.Drawing.Size(174, 22);
			this.toolStripMenuItemCS.Text = "";
			this.toolStripMenuItemCS.Click += new System.EventHandler(this.toolStripMenuItemCoordinatesSelectionPoints_Click);
			// 
			// groupBoxSelection
			// 
			this.groupBoxSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxSelection.Controls.Add(this.labelSelection);
			this.groupBoxSelection.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.groupBoxSelection.Location = new System.Drawing.Point(5, 103);
			this.groupBoxSelection.Name = "groupBoxSelection";
			this.groupBoxSelection.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
			this.groupBoxSelection.Size = new System.Drawing.Size(406, 53);
			this.groupBoxSelection.TabIndex = 27;
			this.groupBoxSelection.TabStop = false;
			this.groupBoxSelection.Text = "";
			this.toolTip.SetToolTip(this.groupBoxSelection, "");
			// 
			// labelDescription
			// 
			this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelDescription.BackColor = System.Drawing.Color.DarkGray;
			this.labelDescription.ForeColor = System.Drawing.Color.White;
			this.labelDescription.Location = new System.Drawing.Point(0, 200);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.labelDescription.Size = new System.Drawing.Size(417, 23);
			this.labelDescription.TabIndex = 28;
			this.labelDescription.Text = "";
			this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PropertiesConvertToMutipageTIFF
			// 
			this.AccessibleDescription = "";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.groupBoxSelection);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.colorImageDocumentLoaded);
			this.Controls.Add(this.labelDPI);
			this.Controls.Add(this.comboBoxDPI);
			this.Controls.Add(this.labelTIFFQualityHint);
			this.Controls.Add(this.labelTIFFQuality);
			this.Controls.Add(this.labelTIFFCompression);
			this.Controls.Add(this.numericUpDownTIFFQuality);
			this.Controls.Add(this.comboBoxTIFFCompression);
			this.MinimumSize = new System.Drawing.Size(417, 223);
			this.Name = "PropertiesConvertToMutipageTIFF";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(417, 223);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTIFFQuality)).EndInit();
			this.colorImageDocumentLoaded.ResumeLayout(false);
			this.contextMenuStripLabelCoordinates.ResumeLayout(false);
			this.groupBoxSelection.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
