namespace SelnoVo
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("tree_extract_text_as_txt", 12, 12);
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("tree_extract_text_as_csv", 1, 1);
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Extract Text as XLS", 15, 15);
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("tree_extract_text_as_xml", 16, 16);
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("tree_extract_text_as_json", 22, 22);
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("tree_utility_detect_tables", 2, 2);
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("tree_utility_find_text", 4, 4);
			System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Extract Text", 17, 17, new System.Windows.Forms.TreeNode[] {
				treeNode1,
				treeNode2,
				treeNode3,
				treeNode4,
				treeNode5,
				treeNode6,
				treeNode7});
			System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("tree_extract_images", 3, 3);
			System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("tree_extract_attachments", 0, 0);
			System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("tree_extract_xfa_form", 13, 13);
			System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("tree_extract_xfdf", 14, 14);
			System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("tree_extract_multimedia", 21, 21);
			System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("EXTRACT", 17, 17, new System.Windows.Forms.TreeNode[] {
				treeNode8,
				treeNode9,
				treeNode10,
				treeNode11,
				treeNode12,
				treeNode13});
			System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Convert to Raster Image", 6, 6);
			System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("tree_convert_to_mtiff", 9, 9);
			System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Convert to Vector Image", 6, 6);
			System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("tree_convert_to_html", 5, 5);
			System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("CONVERT", 17, 17, new System.Windows.Forms.TreeNode[] {
				treeNode15,
				treeNode16,
				treeNode17,
				treeNode18});
			System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("tree_utility_doc_info", 7, 7);
			System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("tree_utility_split", 11, 11);
			System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("tree_utility_merge", 8, 8);
			System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("tree_utility_rotate", 10, 10);
			System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("tree_make_searchable", 18, 18);
			System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("tree_make_unsearchable", 19, 19);
			System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("tree_utility_stamp", 20, 20);
			System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("UTILITIES", 17, 17, new System.Windows.Forms.TreeNode[] {
				treeNode20,
				treeNode21,
				treeNode22,
				treeNode23,
				treeNode24,
				treeNode25,
				treeNode26});
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.tsbRecent = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbPrint = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbPreferences = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbAbout = new System.Windows.Forms.ToolStripButton();
			this.tsbTutorial = new System.Windows.Forms.ToolStripButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.splitterMain = new System.Windows.Forms.Splitter();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.treeMenu = new System.Windows.Forms.TreeView();
			this.splitterHelp = new System.Windows.Forms.Splitter();
			this.linkLabelHelpLink = new System.Windows.Forms.LinkLabel();
			this.pdfViewer = new Bytescout.PDFViewer.PDFViewerControl();
			this.toolStrip.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsbRecent,
				this.toolStripSeparator1,
				this.tsbPrint,
				this.toolStripSeparator2,
				this.tsbPreferences,
				this.toolStripSeparator3,
				this.tsbAbout,
				this.tsbTutorial});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(1024, 25);
			this.toolStrip.TabIndex = 1;
			this.toolStrip.Text = "toolStrip";
			// 
			// tsbRecent
			// 
			this.tsbRecent.Image = global::SelnoVo.Properties.Resources.open;
			this.tsbRecent.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRecent.Name = "tsbRecent";
			this.tsbRecent.Size = new System.Drawing.Size(151, 22);
			this.tsbRecent.Text = "Open PDF Document";
			this.tsbRecent.ButtonClick += new System.EventHandler(this.tsbOpen_ButtonClick);
			this.tsbRecent.DropDownOpening += new System.EventHandler(this.tsbRecent_DropDownOpening);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbPrint
			// 
			this.tsbPrint.Image = global::SelnoVo.Properties.Resources.print;
			this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbPrint.Name = "tsbPrint";
			this.tsbPrint.Size = new System.Drawing.Size(52, 22);
			this.tsbPrint.Text = "Print";
			this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbPreferences
			// 
			this.tsbPreferences.Image = global::SelnoVo.Properties.Resources.preferences;
			this.tsbPreferences.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbPreferences.Name = "tsbPreferences";
			this.tsbPreferences.Size = new System.Drawing.Size(88, 22);
			this.tsbPreferences.Text = "Preferences";
			this.tsbPreferences.Click += new System.EventHandler(this.tsbPreferences_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbAbout
			// 
			this.tsbAbout.Image = global::SelnoVo.Properties.Resources.about;
			this.tsbAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAbout.Name = "tsbAbout";
			this.tsbAbout.Size = new System.Drawing.Size(60, 22);
			this.tsbAbout.Text = "About";
			this.tsbAbout.Click += new System.EventHandler(this.tsbAbout_Click);
			// 
			// tsbTutorial
			// 
			this.tsbTutorial.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsbTutorial.BackColor = System.Drawing.Color.Crimson;
			this.tsbTutorial.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.tsbTutorial.ForeColor = System.Drawing.Color.White;
			this.tsbTutorial.Margin = new System.Windows.Forms.Padding(0, 1, 1, 2);
			this.tsbTutorial.Name = "tsbTutorial";
			this.tsbTutorial.Size = new System.Drawing.Size(388, 22);
			this.tsbTutorial.Text = "Click here for tutorials and source code samples";
			this.tsbTutorial.Click += new System.EventHandler(this.linkLabelTutorialLink_LinkClicked);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "image00.png");
			this.imageList.Images.SetKeyName(1, "image01.png");
			this.imageList.Images.SetKeyName(2, "image02.png");
			this.imageList.Images.SetKeyName(3, "image03.png");
			this.imageList.Images.SetKeyName(4, "image04.png");
			this.imageList.Images.SetKeyName(5, "image05.png");
			this.imageList.Images.SetKeyName(6, "image06.png");
			this.imageList.Images.SetKeyName(7, "image07.png");
			this.imageList.Images.SetKeyName(8, "image08.png");
			this.imageList.Images.SetKeyName(9, "image09.png");
			this.imageList.Images.SetKeyName(10, "image10.png");
			this.imageList.Images.SetKeyName(11, "image11.png");
			this.imageList.Images.SetKeyName(12, "image12.png");
			this.imageList.Images.SetKeyName(13, "image13.png");
			this.imageList.Images.SetKeyName(14, "image14.png");
			this.imageList.Images.SetKeyName(15, "image15.png");
			this.imageList.Images.SetKeyName(16, "image16.png");
			this.imageList.Images.SetKeyName(17, "image17.png");
			this.imageList.Images.SetKeyName(18, "image18.png");
			this.imageList.Images.SetKeyName(19, "image19.png");
			this.imageList.Images.SetKeyName(20, "image20.png");
			this.imageList.Images.SetKeyName(21, "image21.png");
			this.imageList.Images.SetKeyName(22, "image22.png");
			// 
			// splitterMain
			// 
			this.splitterMain.Location = new System.Drawing.Point(235, 25);
			this.splitterMain.Name = "splitterMain";
			this.splitterMain.Size = new System.Drawing.Size(5, 505);
			this.splitterMain.TabIndex = 12;
			this.splitterMain.TabStop = false;
			// 
			// panelLeft
			// 
			this.panelLeft.Controls.Add(this.treeMenu);
			this.panelLeft.Controls.Add(this.splitterHelp);
			this.panelLeft.Controls.Add(this.linkLabelHelpLink);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(0, 25);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(235, 505);
			this.panelLeft.TabIndex = 14;
			// 
			// treeMenu
			// 
			this.treeMenu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeMenu.FullRowSelect = true;
			this.treeMenu.HideSelection = false;
			this.treeMenu.HotTracking = true;
			this.treeMenu.ImageIndex = 0;
			this.treeMenu.ImageList = this.imageList;
			this.treeMenu.ItemHeight = 25;
			this.treeMenu.Location = new System.Drawing.Point(0, 0);
			this.treeMenu.Name = "treeMenu";
			treeNode1.ImageIndex = 12;
			treeNode1.Name = "tree_extract_text_as_txt";
			treeNode1.SelectedImageIndex = 12;
			treeNode1.Text = "tree_extract_text_as_txt";
			treeNode2.ImageIndex = 1;
			treeNode2.Name = "tree_extract_text_as_csv";
			treeNode2.SelectedImageIndex = 1;
			treeNode2.Text = "tree_extract_text_as_csv";
			treeNode3.ImageIndex = 15;
			treeNode3.Name = "tree_extract_text_as_xls";
			treeNode3.SelectedImageIndex = 15;
			treeNode3.Text = "Extract Text as XLS";
			treeNode4.ImageIndex = 16;
			treeNode4.Name = "tree_extract_text_as_xml";
			treeNode4.SelectedImageIndex = 16;
			treeNode4.Text = "tree_extract_text_as_xml";
			treeNode5.ImageIndex = 22;
			treeNode5.Name = "tree_extract_text_as_json";
			treeNode5.SelectedImageIndex = 22;
			treeNode5.Text = "tree_extract_text_as_json";
			treeNode6.ImageIndex = 2;
			treeNode6.Name = "tree_utility_detect_tables";
			treeNode6.SelectedImageIndex = 2;
			treeNode6.Text = "tree_utility_detect_tables";
			treeNode7.ImageIndex = 4;
			treeNode7.Name = "tree_utility_find_text";
			treeNode7.SelectedImageIndex = 4;
			treeNode7.Text = "tree_utility_find_text";
			treeNode8.ImageIndex = 17;
			treeNode8.Name = "Extract Text";
			treeNode8.SelectedImageIndex = 17;
			treeNode8.Text = "Extract Text";
			treeNode9.ImageIndex = 3;
			treeNode9.Name = "tree_extract_images";
			treeNode9.SelectedImageIndex = 3;
			treeNode9.Text = "tree_extract_images";
			treeNode10.ImageIndex = 0;
			treeNode10.Name = "tree_extract_attachments";
			treeNode10.SelectedImageIndex = 0;
			treeNode10.Text = "tree_extract_attachments";
			treeNode11.ImageIndex = 13;
			treeNode11.Name = "tree_extract_xfa_form";
			treeNode11.SelectedImageIndex = 13;
			treeNode11.Text = "tree_extract_xfa_form";
			treeNode12.ImageIndex = 14;
			treeNode12.Name = "tree_extract_xfdf";
			treeNode12.SelectedImageIndex = 14;
			treeNode12.Text = "tree_extract_xfdf";
			treeNode13.ImageIndex = 21;
			treeNode13.Name = "tree_extract_multimedia";
			treeNode13.SelectedImageIndex = 21;
			treeNode13.Text = "tree_extract_multimedia";
			treeNode14.BackColor = System.Drawing.Color.IndianRed;
			treeNode14.ForeColor = System.Drawing.Color.White;
			treeNode14.ImageIndex = 17;
			treeNode14.Name = "tree_extract";
			treeNode14.NodeFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			treeNode14.SelectedImageIndex = 17;
			treeNode14.Text = "EXTRACT";
			treeNode15.ImageIndex = 6;
			treeNode15.Name = "tree_convert_to_raster";
			treeNode15.SelectedImageIndex = 6;
			treeNode15.Text = "Convert to Raster Image";
			treeNode16.ImageIndex = 9;
			treeNode16.Name = "tree_convert_to_mtiff";
			treeNode16.SelectedImageIndex = 9;
			treeNode16.Text = "tree_convert_to_mtiff";
			treeNode17.ImageIndex = 6;
			treeNode17.Name = "tree_convert_to_vector";
			treeNode17.SelectedImageIndex = 6;
			treeNode17.Text = "Convert to Vector Image";
			treeNode18.ImageIndex = 5;
			treeNode18.Name = "tree_convert_to_html";
			treeNode18.SelectedImageIndex = 5;
			treeNode18.Text = "tree_convert_to_html";
			treeNode19.BackColor = System.Drawing.Color.SeaGreen;
			treeNode19.ForeColor = System.Drawing.Color.White;
			treeNode19.ImageIndex = 17;
			treeNode19.Name = "tree_convert";
			treeNode19.NodeFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			treeNode19.SelectedImageIndex = 17;
			treeNode19.Text = "CONVERT";
			treeNode20.ImageIndex = 7;
			treeNode20.Name = "tree_utility_doc_info";
			treeNode20.SelectedImageIndex = 7;
			treeNode20.Text = "tree_utility_doc_info";
			treeNode21.ImageIndex = 11;
			treeNode21.Name = "tree_utility_split";
			treeNode21.SelectedImageIndex = 11;
			treeNode21.Text = "tree_utility_split";
			treeNode22.ImageIndex = 8;
			treeNode22.Name = "tree_utility_merge";
			treeNode22.SelectedImageIndex = 8;
			treeNode22.Text = "tree_utility_merge";
			treeNode23.ImageIndex = 10;
			treeNode23.Name = "tree_utility_rotate";
			treeNode23.SelectedImageIndex = 10;
			treeNode23.Text = "tree_utility_rotate";
			treeNode24.ImageIndex = 18;
			treeNode24.Name = "tree_make_searchable";
			treeNode24.SelectedImageIndex = 18;
			treeNode24.Text = "tree_make_searchable";
			treeNode25.ImageIndex = 19;
			treeNode25.Name = "tree_make_unsearchable";
			treeNode25.SelectedImageIndex = 19;
			treeNode25.Text = "tree_make_unsearchable";
			treeNode26.ImageIndex = 20;
			treeNode26.Name = "tree_utility_stamp";
			treeNode26.SelectedImageIndex = 20;
			treeNode26.Text = "tree_utility_stamp";
			treeNode27.BackColor = System.Drawing.Color.RoyalBlue;
			treeNode27.ForeColor = System.Drawing.Color.White;
			treeNode27.ImageIndex = 17;
			treeNode27.Name = "tree_utilities";
			treeNode27.NodeFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			treeNode27.SelectedImageIndex = 17;
			treeNode27.Text = "UTILITIES";
			this.treeMenu.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
				treeNode14,
				treeNode19,
				treeNode27});
			this.treeMenu.SelectedImageIndex = 0;
			this.treeMenu.ShowNodeToolTips = true;
			this.treeMenu.Size = new System.Drawing.Size(235, 354);
			this.treeMenu.TabIndex = 14;
			this.treeMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeMenu_AfterSelect);
			this.treeMenu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeMenu_NodeMouseClick);
			// 
			// splitterHelp
			// 
			this.splitterHelp.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterHelp.Location = new System.Drawing.Point(0, 354);
			this.splitterHelp.Name = "splitterHelp";
			this.splitterHelp.Size = new System.Drawing.Size(235, 5);
			this.splitterHelp.TabIndex = 16;
			this.splitterHelp.TabStop = false;
			// 
			// linkLabelHelpLink
			// 
			this.linkLabelHelpLink.BackColor = System.Drawing.SystemColors.Info;
			this.linkLabelHelpLink.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.linkLabelHelpLink.Location = new System.Drawing.Point(0, 359);
			this.linkLabelHelpLink.Name = "linkLabelHelpLink";
			this.linkLabelHelpLink.Padding = new System.Windows.Forms.Padding(5, 3, 5, 3);
			this.linkLabelHelpLink.Size = new System.Drawing.Size(235, 146);
			this.linkLabelHelpLink.TabIndex = 15;
			this.linkLabelHelpLink.Visible = false;
			this.linkLabelHelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHelpLink_LinkClicked);
			// 
			// pdfViewer
			// 
			this.pdfViewer.AllowResizeSelectionRectangles = true;
			this.pdfViewer.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.pdfViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pdfViewer.Location = new System.Drawing.Point(240, 25);
			this.pdfViewer.MouseMode = Bytescout.PDFViewer.MouseMode.Panning;
			this.pdfViewer.Name = "pdfViewer";
			this.pdfViewer.RegistrationKey = null;
			this.pdfViewer.RegistrationName = null;
			this.pdfViewer.Scale = 100;
			this.pdfViewer.ShowImageObjects = true;
			this.pdfViewer.ShowTextObjects = true;
			this.pdfViewer.ShowVectorObjects = true;
			this.pdfViewer.Size = new System.Drawing.Size(784, 505);
			this.pdfViewer.TabIndex = 5;
			this.pdfViewer.ResetRotationOnPageChange = true;
			this.pdfViewer.CurrentPageIndexChanged += new System.EventHandler(this.toolStripButtonClearHighlights_Click);
			this.pdfViewer.PasswordRequired += new System.EventHandler(this.pdfViewer_PasswordRequired);
			this.pdfViewer.CustomPaint += new System.Windows.Forms.PaintEventHandler(this.pdfViewer_CustomPaint);
			this.pdfViewer.ValidateContextMenu += new Bytescout.PDFViewer.ValidateContextMenuEventHandler(this.pdfViewer_ValidateContextMenu);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 530);
			this.Controls.Add(this.pdfViewer);
			this.Controls.Add(this.splitterMain);
			this.Controls.Add(this.panelLeft);
			this.Controls.Add(this.toolStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PDF Multitool";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.panelLeft.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tsbPrint;
		private Bytescout.PDFViewer.PDFViewerControl pdfViewer;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.Splitter splitterMain;
		private System.Windows.Forms.Panel panelLeft;
		public System.Windows.Forms.TreeView treeMenu;
		private System.Windows.Forms.Splitter splitterHelp;
		private System.Windows.Forms.ToolStripButton tsbPreferences;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton tsbAbout;
		private System.Windows.Forms.ToolStripButton tsbTutorial;
		private System.Windows.Forms.LinkLabel linkLabelHelpLink;
		private System.Windows.Forms.ToolStripSplitButton tsbRecent;
	}
}
