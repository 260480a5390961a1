/*
 * Hosts a PDF viewer with a tree of feature nodes beside it and a floating window that shows the
 * settings panel for the chosen feature. Selecting a node calls ShowFloatingContainer, which gets
 * a new panel from FindSubContainerControl and passes it this form, so panels can read and write
 * the public fields (search results, OCR cells, table rectangle, stamp, extraction columns) that
 * pdfViewer_CustomPaint draws over the page. Opening a file, whether from the dialog, the recent
 * list or startup, clears those overlays, moves the path to the front of a recent list capped at
 * 16, and gives the file to the viewer. Window placement, the last folder and the recent list are
 * kept in Config.Instance and saved in OnClosed. Printing renders one page per PrintPage callback,
 * with printDocumentPageIndex carrying the position between callbacks.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using Bytescout.PDF2HTML;
using Bytescout.PDFExtractor;
using Bytescout.PDFRenderer;
using Bytescout.PDFViewer;
using SelnoVo.Properties;

namespace SelnoVo
{
	public partial class MainForm : Form
	{
		#region Members
		/// <summary>
		/// Path last passed to OpenFile. It stays empty until then, and MainForm_Idle uses that
		/// emptiness to disable Print.
		/// </summary>
		private string pdfFile = string.Empty;
		/// <summary>
		/// Filled by the password prompt and also given to the raster renderer when printing, so an
		/// encrypted file prints with the same password.
		/// </summary>
		private string password;
		/// <summary>
		/// Zero-based page that the next PrintPage callback renders. tsbPrint_Click resets it to 0
		/// and each callback advances it.
		/// </summary>
		private int printDocumentPageIndex;

		/// <summary>
		/// Each directory listed here is deleted recursively in OnClosed, and any failure is
		/// ignored.
		/// </summary>
		readonly List<string> documentPathCleanupList = new List<string>();

		// these fields are public, because sub-containers need access to the data:
		public ISearchResult LastSearchResults;
		/// <summary>
		/// OCR cells in points, drawn by pdfViewer_CustomPaint as filled boxes with their text.
		/// </summary>
		public List<OCRCell> OCRResults;
		/// <summary>
		/// Overlay image owned by this form. ShowStamp and HideStamp dispose it before replacing or
		/// clearing it.
		/// </summary>
		public Image StampImage;
		/// <summary>
		/// Table bounds in points. RectangleF.Empty means no outline is drawn.
		/// </summary>
		public RectangleF DetectedTableRectangle = RectangleF.Empty;
		/// <summary>
		/// Stamp bounds in viewer pixels. Painting translates them with
		/// TranslateRectangleToViewport, and they follow the first selection rectangle while a
		/// stamp is shown.
		/// </summary>
		public Rectangle StampRectangle = Rectangle.Empty;
		/// <summary>
		/// When set, painting draws a copy of the stamp in which the color of its top-left pixel is
		/// made transparent.
		/// </summary>
		public bool MakeStampImageTransparent;
		/// <summary>
		/// Flipped by the context menu. Guide lines appear only when this is set and
		/// ExtractionColumns has entries.
		/// </summary>
		public bool ShowExtractionColumns;
		/// <summary>
		/// Horizontal positions, in points, of vertical guide lines that span the page height.
		/// </summary>
		public double[] ExtractionColumns;

		/// <summary>
		/// Recent paths, most recent first. OpenFile limits the list to 16, and it is stored in
		/// config joined by '|'.
		/// </summary>
		readonly List<string> recentDocumentList = new List<string>();

		/// <summary>
		/// Maps a feature node's Name to its description from helpstrings.xml. TreeNode_AddTooltips
		/// uses the descriptions as tooltips.
		/// </summary>
		Dictionary<string, string> descriptions = new Dictionary<string, string>();
		/// <summary>
		/// Maps a feature node's Name to its link attribute text. ShowFloatingContainer turns that
		/// text into help label text with clickable links.
		/// </summary>
		Dictionary<string, string> documentationLinks = new Dictionary<string, string>();

		/// <summary>
		/// Window holding the current feature panel. It is null when no panel is shown and is
		/// recreated after it has been disposed.
		/// </summary>
		private FloatingContainer floatingContainer;

		/// <summary>
		/// Gets or sets the PDF file name.
		/// </summary>
		/// <value>The PDF file.</value>
		public string PDFFile
		{
			get { return pdfFile; }
			set { pdfFile = value; }
		}

		/// <summary>
		/// Gets or sets the document password.
		/// </summary>
		/// <value>The document password.</value>
		public string Password
		{
			get { return password; }
			set { password = value; }
		}
		#endregion

		#region PDFViewer

		/// <summary>
		/// Gets the current page index.
		/// </summary>
		/// <value>The index of the current page.</value>
		public int CurrentPageIndex
		{
			get { return pdfViewer.CurrentPageIndex; }
			set { pdfViewer.CurrentPageIndex = value; }
		}

		/// <summary>
		/// Gets the page count.
		/// </summary>
		/// <value>The page count.</value>
		public int PageCount
		{
			get { return pdfViewer.PageCount; }
		}

		/// <summary>
		/// Gets or sets the selection rectangles (in pixels).
		/// </summary>
		/// <value>The selection rectangles.</value>
		public Rectangle[] Selection
		{
			// Pixel rectangles as the viewer reports them. ShowStamp writes this so that the stamp
			// area becomes the viewer's selection.
			get { return pdfViewer.Selection; }
			set { pdfViewer.Selection = value; }
		}

		/// <summary>
		/// Gets or sets the selection rectangles (in points).
		/// </summary>
		/// <value>The selection rectangles.</value>
		public RectangleF[] SelectionInPoints
		{
			get { return pdfViewer.SelectionInPoints; }
			set { pdfViewer.SelectionInPoints = value; }
		}

		/// <summary>
		/// Determines if document is loaded.
		/// </summary>
		/// <value>True - document is loaded, otherwise - False.</value>
		public bool IsDocumentLoaded
		{
			get { return pdfViewer.IsDocumentLoaded; }
		}

		/// <summary>
		/// Occurs when the selection of the PDF viewer changes.
		/// </summary>
		public event EventHandler SelectionChanged
		{
			// Handlers are attached to the viewer's own event, so removing one only works with the
			// same delegate instance that was added.
			add { pdfViewer.SelectionChanged += value; }
			remove { pdfViewer.SelectionChanged -= value; }
		}

		/// <summary>
		/// Occurs when the document of the PDF viewer changes.
		/// </summary>
		public event EventHandler DocumentChanged
		{
			add { pdfViewer.DocumentChanged += value; }
			remove { pdfViewer.DocumentChanged -= value; }
		}

		/// <summary>
		/// Occurs when the current page of the PDF viewer changes.
		/// </summary>
		public event EventHandler CurrentPageIndexChanged
		{
			add { pdfViewer.CurrentPageIndexChanged += value; }
			remove { pdfViewer.CurrentPageIndexChanged -= value; }
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MainForm"/> class.
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// PDF Viewer registration
			//
			pdfViewer.RegistrationName = "demo";
			// Set after InitializeComponent, which had left both values null.
			pdfViewer.RegistrationKey = "demo";

			//
			// Restore window size and position
			//
			Rectangle windowPos = Config.Instance.WindowPlacement;
			// The saved placement is used only if it is non-empty and lies inside the working
			// area. For example, a saved Left of -8 falls back to a centered start.
			if (windowPos == Rectangle.Empty ||
				windowPos.Left < 0 ||
				windowPos.Top < 0 ||
				windowPos.Right > SystemInformation.WorkingArea.Right ||
				windowPos.Bottom > SystemInformation.WorkingArea.Bottom)
			{
				StartPosition = FormStartPosition.CenterScreen;
			}
			else
			{
				Bounds = windowPos;
			}

			// Maximizes if either the startup preference or the state saved at the last run asks
			// for it.
			if (Config.Instance.MaximizeOnStart || Config.Instance.IsMaximized)
			{
				WindowState = FormWindowState.Maximized;
			}

			//
			// read the help data from file
			//
			var doc = new XmlDocument();
			// A missing or malformed file shows a message and leaves the document empty.
			// DocumentElement is then null, so no help text is loaded.
			try
			{
				doc.Load("helpstrings.xml");
			}
			catch
			{
				MessageBox.Show("Document with help strings not found.", Application.ProductName);
			}
			if (doc.DocumentElement != null)
			{
				XmlNodeList nodes = doc.DocumentElement.SelectNodes("feature");
				if (nodes != null)
					foreach (XmlElement element in nodes)
				{
					// Features without a name are skipped. A repeated name makes Dictionary.Add
					// throw, and nothing here catches that.
					var nodeName = element.GetAttribute("name");
					if (!string.IsNullOrEmpty(nodeName))
					{
						XmlNode descriptionNode = element.SelectSingleNode("description");
						if (descriptionNode != null)
						{
							descriptions.Add(nodeName, descriptionNode.InnerText);
						}
						// "@link" selects the attribute itself, so Value holds the raw attribute
						// text.
						XmlNode linkNode = element.SelectSingleNode("@link");
						if (linkNode != null)
						{
							documentationLinks.Add(nodeName, linkNode.Value);
						}
					}
				}
			}

			//
			// Initialize functions tree
			//
			TreeNode_AddTooltips(treeMenu.Nodes);

			//
			// Init the recentDocumentList to the names of the previously opened Documents list
			recentDocumentList.AddRange(Config.Instance.RecentDocumentList.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));

			//
			// Hand cursor for tree menu
			//
			treeMenu.Cursor = Cursors.Hand;

			//
			// Expand all nodes of tree menu
			//
			treeMenu.ExpandAll();

			//
			// Event handlers
			//
			SizeChanged += MainForm_SizeChanged;
			// The size and location handlers keep Config's placement current, so OnClosed only has
			// to save it.
			LocationChanged += MainForm_LocationChanged;

			pdfViewer.SelectionChanged += pdfViewer_SelectionChanged;

			// Idle fires each time the message queue empties, which keeps the Print button's
			// enabled state in step with pdfFile.
			Application.Idle += MainForm_Idle;
		}

		/// <summary>
		/// Walks the tree depth-first and sets a tooltip on each node whose Name has a description.
		/// Other nodes keep their tooltip.
		/// </summary>
		private void TreeNode_AddTooltips(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				string description;
				if (descriptions.TryGetValue(node.Name, out description))
					node.ToolTipText = description;

				TreeNode_AddTooltips(node.Nodes);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// An empty title gives a caption of just " - " followed by the assembly version.
			UpdateTitle(string.Empty);

			//
			// Select the first tree node
			//
			if (treeMenu.Nodes.Count > 0)
			{
				// Setting SelectedNode raises AfterSelect. The first root header has no panel, so
				// this hides any floating container.
				treeMenu.SelectedNode = treeMenu.Nodes[0];
			}

			base.OnLoad(e);

			// BeginInvoke queues the startup work to run after OnLoad returns, so the dialogs
			// below open over a form that is already shown.
			this.BeginInvoke(new MethodInvoker(delegate
			{
				//
				// Open the recent document
				//
				if (Config.Instance.OpenRecentDocumentOnStartup && !string.IsNullOrEmpty(Config.Instance.RecentDocument))
				{
					// Opening the recent document and showing the open dialog can both happen. The
					// startup menu afterwards prompts for a file only if pdfFile is still empty.
					OpenFile(Config.Instance.RecentDocument);
				}
				// if the open file dialog on startup is enabled, use it
				if (Config.Instance.ShowOpenFileOnStartup)
				{
					tsbOpen_ButtonClick(this, EventArgs.Empty);
				}

				//
				// Show the startup menu
				//
				if (Config.Instance.ShowStartupMenu)
				{
					using (StartupMenu menu = new StartupMenu())
					{
						if (menu.ShowDialog() == DialogResult.OK)
						{
							if (string.IsNullOrEmpty(pdfFile)) tsbOpen_ButtonClick(this, EventArgs.Empty);
						}
					}
				}
			}
			));
		}

		void MainForm_Idle(object sender, EventArgs e)
		{
			//
			// Enable or disable the toolstrip buttons
			//
			bool canPrint = !string.IsNullOrEmpty(pdfFile);
			tsbPrint.Enabled = canPrint;
		}

		/// <summary>
		/// The maximized flag is saved on every resize, but Bounds only while not maximized, so
		/// maximizing never overwrites the normal placement.
		/// </summary>
		void MainForm_SizeChanged(object sender, EventArgs e)
		{
			var cfg = Config.Instance;
			//
			// Save window maximized state
			//
			cfg.IsMaximized = WindowState == FormWindowState.Maximized;

			//
			// Save window size and position
			//
			if (WindowState != FormWindowState.Maximized)
				cfg.WindowPlacement = Bounds;
		}

		void MainForm_LocationChanged(object sender, EventArgs e)
		{
			//
			// Save window position
			//
			if (WindowState != FormWindowState.Maximized)
				Config.Instance.WindowPlacement = Bounds;
		}

		protected override void OnClosed(EventArgs e)
		{
			var cfg = Config.Instance;
			//
			// Save application settings
			//
			cfg.RecentDocument = pdfFile;
			// Joined with '|' to match the Split in the constructor, which drops empty entries.
			Config.Instance.RecentDocumentList = string.Join(@"|", recentDocumentList.ToArray());
			Config.Instance.Save();

			//
			// Remove all documentPathCleanupList
			//
			foreach (string cleanupDirectory in documentPathCleanupList)
			{
				try
				{
					Directory.Delete(cleanupDirectory, true);
				}
				catch
				{
				}
			}

			base.OnClosed(e);
		}

		/// <summary>
		/// Caption is the given text, then " - ", then the executing assembly's version.
		/// </summary>
		void UpdateTitle(string title)
		{
			Text = title + " - " + Assembly.GetExecutingAssembly().GetName().Version;
		}

		/// <summary>
		/// Opens the document.
		/// </summary>
		public void tsbOpen_ButtonClick(object sender, EventArgs e)
		{
			// With no saved folder, the dialog starts in the TestingData folder under the startup
			// path.
			if (string.IsNullOrEmpty(Config.Instance.LastOpenFolder))
			{
				Config.Instance.LastOpenFolder = Path.Combine(Application.StartupPath, "TestingData");
			}
			var dlg = new OpenFileDialog { Title = @"Open Document", Filter = @"PDF Documents (*.pdf)|*.pdf|All Files (*.*)|*.*", InitialDirectory = Config.Instance.LastOpenFolder };
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				OpenFile(dlg.FileName);
			}
		}

		/// <summary>
		/// Clears every overlay and redraws first, so nothing from the previous document stays
		/// painted on the new one.
		/// </summary>
		public void OpenFile(string fileName)
		{
			LastSearchResults = null;
			OCRResults = null;
			StampImage = null;
			DetectedTableRectangle = RectangleF.Empty;
			ExtractionColumns = null;
			InvalidatePdfViewerControl();

			pdfFile = fileName;
			Config.Instance.LastOpenFolder = Path.GetDirectoryName(pdfFile);

			// Runs after pdfFile is assigned, because the filter compares entries against pdfFile.
			// Removing before inserting keeps each path once; for example, [a,b,c] becomes [b,a,c]
			// when b is opened.
			recentDocumentList.RemoveAll(removeFilterForRecent);

			recentDocumentList.Insert(0, pdfFile);

			// Any entries beyond the sixteenth are dropped from the end.
			if (recentDocumentList.Count > 16)
				recentDocumentList.RemoveRange(16, recentDocumentList.Count - 16);

			// use filename only
			UpdateTitle(Path.GetFileName(pdfFile));

			Cursor = Cursors.WaitCursor;
			try
			{
				// A load error is shown as a message. pdfFile, the title and the recent list have
				// already been updated by then.
				pdfViewer.InputFile = pdfFile;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}


		/// <summary>
		/// Prints the document.
		/// </summary>
		private void tsbPrint_Click(object sender, EventArgs e)
		{
			printDocumentPageIndex = 0;

			PrintDocument printDocument = new PrintDocument();
			// Margins are in hundredths of an inch, so 39 gives about 0.39 inch on each side.
			printDocument.DefaultPageSettings.Margins = new Margins(39, 39, 39, 39);
			printDocument.PrintPage += PrintDocument_PrintPage;

			using (var printDoc = new PrintDocForm { PrintDocument= printDocument, StartPosition = FormStartPosition.CenterScreen, Width = 800, Height = 600 })
			{
				printDoc.ShowDialog(this);
			}
		}

		/// <summary>
		/// Each callback creates a renderer, loads the file and renders page printDocumentPageIndex
		/// at the printer's horizontal DPI.
		/// </summary>
		void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				using (var renderer = new RasterRenderer("demo", "demo"))
				{
					var marginBounds = e.MarginBounds;

					renderer.Password = password;
					renderer.LoadDocumentFromFile(pdfFile);

					using (Image pageImage = renderer.GetImage(printDocumentPageIndex, e.Graphics.DpiX))
					{
						// Fits the page to the margin width, then to the height if it is too tall.
						// With margins 700x950 and an image 1700x2200, the ratio is 0.4118 and the
						// page is drawn at 700x906. With an image 1700x2500 the height would be
						// 1029, so the ratio becomes 0.38 and the page is drawn at 646x950.
						float ratio = (float)marginBounds.Width / pageImage.Width;
						int width = marginBounds.Width;
						int height = (int)(pageImage.Height * ratio);
						if (height > marginBounds.Height)
						{
							ratio = (float)marginBounds.Height / pageImage.Height;
							width = (int)(pageImage.Width * ratio);
							height = marginBounds.Height;
						}
						e.Graphics.DrawImage(pageImage,
							new Rectangle(marginBounds.X, marginBounds.Y, width, height),
							new Rectangle(0, 0, pageImage.Width, pageImage.Height),
							GraphicsUnit.Pixel);
					}

					// For 3 pages, indexes 0 and 1 set HasMorePages; index 2 ends the job.
					if (printDocumentPageIndex < renderer.GetPageCount() - 1)
					{
						// add next page
						printDocumentPageIndex++;
						e.HasMorePages = true;
					}
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Occurs before PDF viewer requests document password (from OnPasswordRequired delegate).
		/// <para>Happens only when document is encrypted with passowrd.</para>
		/// </summary>
		void pdfViewer_PasswordRequired(object sender, EventArgs e)
		{
			//
			// Show dialog to enter document password
			//
			password = InputBox.Show("Enter document password:", "Document encrypted with password");

			//
			// Try to load document with password
			//
			pdfViewer.DocumentPassword = password;
		}


		/// <summary>
		/// Builds a new panel for each call, keyed by node Name. Header nodes and the "Extract
		/// Text" group have no case and return null.
		/// </summary>
		UserControl FindSubContainerControl(TreeNode treeNode)
		{
			switch (treeNode.Name)
			{
				// EXTRACT
				case "tree_extract_text_as_txt": return new PropertiesExtractTextAsTXT(this);
				case "tree_extract_text_as_csv": return new PropertiesExtractTextAsCSV(this);
				case "tree_extract_text_as_xls": return new PropertiesExtractTextAsXLS(this);
				case "tree_extract_text_as_xml": return new PropertiesExtractTextAsXML(this);
				case "tree_extract_text_as_json": return new PropertiesExtractTextAsJSON(this);
				case "tree_extract_images": return new PropertiesExtractImages(this);
				case "tree_extract_attachments": return new PropertiesExtractAttachments(this);
				case "tree_extract_xfa_form": return new PropertiesExtractXFAForm(this);
				case "tree_extract_xfdf": return new PropertiesExtractXFDF(this);
				case "tree_extract_multimedia": return new PropertiesExtractMultimedia(this);

				// CONVERT
				case "tree_convert_to_html": return new PropertiesConvertToHTML(this);
				case "tree_convert_to_raster": return new PropertiesConvertToRasterImage(this);
				case "tree_convert_to_mtiff": return new PropertiesConvertToMutipageTIFF(this);
				case "tree_convert_to_vector": return new PropertiesConvertToVectorImage(this);

				// UTILITIES
				case "tree_utility_find_text": return new PropertiesFindText(this);
				case "tree_utility_doc_info": return new PropertiesUtilityDocumentInfo(this);
				case "tree_utility_detect_tables": return new PropertiesUtilityDetectTables(this);
				case "tree_utility_split": return new PropertiesUtilitySplit(this);
				case "tree_utility_merge": return new PropertiesUtilityMerge(this);
				case "tree_utility_rotate": return new PropertiesUtilityRotate(this);
				case "tree_make_searchable": return new PropertiesMakeSearchable(this);
				case "tree_make_unsearchable": return new PropertiesMakeUnsearchable(this);
				case "tree_utility_stamp": return new PropertiesUtilityStamper(this);

			}
			return null;
		}

		/// <summary>
		/// Handles the MouseClick of treeMenu: to display associated user control.
		/// </summary>
		private void treeMenu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// select the node
			treeMenu.SelectedNode = e.Node;

			// display related user control
			ShowFloatingContainer(e.Node);
		}

		/// <summary>
		/// Changing the selection by mouse raises both this handler and NodeMouseClick, so the
		/// panel can be built twice. The click handler also covers clicks on an already selected
		/// node, which raise no AfterSelect.
		/// </summary>
		private void treeMenu_AfterSelect(object sender, TreeViewEventArgs e)
		{
			ShowFloatingContainer(e.Node);
		}

		/// <summary>
		/// Replaces the container's panel, updates the viewer background, and rebuilds the help
		/// label for the node.
		/// </summary>
		private void ShowFloatingContainer(TreeNode node)
		{
			UserControl control = FindSubContainerControl(node);

			if (control == null)
			{
				if (floatingContainer != null)
				{
					floatingContainer.Hide();
					floatingContainer = null;
				}
			}
			else
			{
				// show container
				if (floatingContainer == null || floatingContainer.IsDisposed)
				{
					floatingContainer = new FloatingContainer();
				}

				// FindSubContainerControl returns a new instance each time, so when the container
				// already holds a control this test is true and the panel is replaced.
				if (floatingContainer.Controls.Count == 0 || control != floatingContainer.Controls[0])
				{
					// set visible user control
					control.Dock = DockStyle.Fill;

					floatingContainer.Controls.Clear();
					floatingContainer.Controls.Add(control);
					// The minimum size is reset to zero so ClientSize can shrink below the
					// previous panel's minimum. It is then locked to the new window size.
					floatingContainer.MinimumSize = new Size(0, 0);
					floatingContainer.ClientSize = control.MinimumSize;
					floatingContainer.MinimumSize = floatingContainer.Size;
					floatingContainer.Text = control.AccessibleDescription;
				}

				// position
				var controlLocation = pdfViewer.Location;
				// pdfViewer.Location is relative to this form's client area; at design size
				// (240,25) puts the container at (255,65).
				controlLocation.Offset(15, 40);
				floatingContainer.Location = controlLocation;

				if (!floatingContainer.Visible)
				{
					floatingContainer.Show(this);
				}
			}

			// Choosing any feature other than the stamper removes the stamp and puts the viewer
			// back into panning.
			if(control is PropertiesUtilityStamper == false)
			{
				HideStamp();
			}

			// Only the TXT extraction feature shows the background image on a white viewer.
			if (node.Name == "tree_extract_text_as_txt")
			{
				pdfViewer.BackColor = Color.White;
				pdfViewer.BackgroundImage = Resources.pdfsource;
			}
			else
			{
				pdfViewer.BackColor = SystemColors.AppWorkspace;
				pdfViewer.BackgroundImage = null;
			}

			// help
			linkLabelHelpLink.Links.Clear();
			string description;
			documentationLinks.TryGetValue(node.Name, out description);
			if (description != null)
			{
				Match match = Regex.Match(description, @"\{\w+ \[.*?\]\((.*?)\)\}");
				while (match.Success)
				{
					string matchText = match.Value;
					int matchIndex = match.Index;
					int matchLength = match.Length;

					// extract link and URL
					string linkText = Regex.Match(matchText, @"\[.*?\]").Value.Trim('[', ']');
					string linkUrl = Regex.Match(matchText, @"\(.*?\)").Value.Trim('(', ')');

					// build new string
					description = description.Substring(0, matchIndex) + linkText + description.Substring(matchIndex + matchLength, description.Length - matchIndex - matchLength);
					linkLabelHelpLink.Links.Add(matchIndex, linkText.Length, linkUrl);

					// get next match
					match = Regex.Match(description, @"\{\w+ \[.*?\]\((.*?)\)\}");
				}
			}
			// A node with no entry sets the text to null, which leaves the label empty.
			linkLabelHelpLink.Text = description;
		}

		private void linkLabelHelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// LinkData holds the url captured above, and Process.Start hands it to the shell.
				Process.Start((string)e.Link.LinkData);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName);
			}
		}

		/// <summary>
		/// Handles the Click event of tsbAbout: to display 'About' dialog box.
		/// </summary>
		private void tsbAbout_Click(object sender, EventArgs e)
		{
			using (var aboutForm = new AboutForm())
			{
				aboutForm.ShowDialog();
			}
		}

		public void ClearSelection()
		{
			pdfViewer.ClearSelection();
		}

		/// <summary>
		/// Handles the Click event of tsbPreferences: to display preferences dialog box.
		/// </summary>
		private void tsbPreferences_Click(object sender, EventArgs e)
		{
			using (var preferencesForm = new Preferences())
			{
				preferencesForm.ShowDialog();
			}
		}

		/// <summary>
		/// Replaces symbols forbidden for use in path.
		/// </summary>
		/// <param name="path">Path to process. </param>
		/// <returns>Correct path name. </returns>
		internal string ToCorrectPath(string path)
		{
			// Each run of non-word characters becomes one underscore, so "C:\docs\a b.pdf" becomes
			// "C_docs_a_b_pdf".
			return Regex.Replace(path, @"[\W\\\.]+", "_");
		}

		/// <summary>
		/// Overlays are drawn in this order: table, search results, OCR, stamp, then columns. Later
		/// ones paint over earlier ones.
		/// </summary>
		private void pdfViewer_CustomPaint(object sender, PaintEventArgs e)
		{
			if (!DetectedTableRectangle.IsEmpty)
			{
				Rectangle tableRectangle = pdfViewer.TranslateRectangleFromPoinsToPixels(DetectedTableRectangle);

				// draw rectangle around the detected table:
				using (Pen pen = new Pen(Color.FromArgb(128, Color.DeepPink), 2))
				{
					pen.Alignment = PenAlignment.Inset;
					e.Graphics.DrawRectangle(pen, tableRectangle);
				}
			}

			// draw search results:
			if (LastSearchResults != null && LastSearchResults.Elements != null && LastSearchResults.Elements.Count > 1)
			{
				// Each found element gets a blue outline, with its bounds converted from points to
				// pixels.
				foreach (ISearchResultElement foundElement in LastSearchResults.Elements)
				{
					Rectangle rect = pdfViewer.TranslateRectangleFromPoinsToPixels(foundElement.Bounds);

					e.Graphics.DrawRectangle(Pens.Blue, rect);
				}
			}

			// draw OCR:
			if (OCRResults != null && OCRResults.Count > 0)
			{
				// Saving and restoring the graphics state keeps the ClearType hint from carrying
				// over into the later overlays.
				GraphicsState state = e.Graphics.Save();

				e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
				foreach (OCRCell cell in OCRResults)
				{
					Rectangle rect = pdfViewer.TranslateRectangleFromPoinsToPixels(new RectangleF((float)cell.X, (float)cell.Y, (float)cell.Width, (float)cell.Height));

					using (Brush brush = new SolidBrush(Color.FromArgb(196, Color.White)))
					{
						e.Graphics.FillRectangle(brush, rect);
					}

					using (Pen pen = new Pen(Color.FromArgb(64, Color.BlueViolet)))
					{
						e.Graphics.DrawRectangle(pen, rect);
					}

					var stringFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Center;
					stringFormat.Trimming = StringTrimming.None;

					// A cell counts as vertical when its height exceeds three times its width; a
					// 10x40 box is vertical and its text runs top to bottom.
					bool isVertical = rect.Height > rect.Width && rect.Height > rect.Width * 3;
					if (isVertical)
					{
						stringFormat.FormatFlags = stringFormat.FormatFlags | StringFormatFlags.DirectionVertical;
					}

					// Font size follows the cell's height (its width if vertical) scaled by the
					// zoom. A cell 12 high at Scale 150 gives 18 pt, and the size never goes below
					// 1.
					float size = (float)((isVertical ? cell.Width : cell.Height) * (double)pdfViewer.Scale / 100);
					if (size < 1f) size = 1f;
					using (Font font = new Font(FontFamily.GenericSansSerif, size, FontStyle.Regular, GraphicsUnit.Point))
					{
						e.Graphics.DrawString(cell.Text, font, Brushes.BlueViolet, rect, stringFormat);
					}
				}

				e.Graphics.Restore(state);
			}

			// image stamping:
			if (StampImage != null && !StampRectangle.IsEmpty)
			{
				// make it transparent by the top-left color:
				Bitmap bitmap = (Bitmap)StampImage;
				// A clone is changed so StampImage keeps its colors. The clone is disposed after
				// drawing, but the stored image is not.
				if (MakeStampImageTransparent)
				{
					bitmap = (Bitmap)StampImage.Clone();
					Color topLeftColor = bitmap.GetPixel(0, 0);
					bitmap.MakeTransparent(topLeftColor);
				}

				// draw
				Rectangle stampRectangle = pdfViewer.TranslateRectangleToViewport(StampRectangle);
				e.Graphics.DrawImage(bitmap, stampRectangle);
				if (bitmap != StampImage)
				{
					bitmap.Dispose();
				}
			}

			// extraction columns:
			if (ShowExtractionColumns && ExtractionColumns != null && ExtractionColumns.Length > 0)
			{
				using (Pen pen = new Pen(Color.FromArgb(128, Color.Green)))
				{
					foreach (double column in ExtractionColumns)
					{
						float verticalPos = (float)column;
						// Each column becomes a line from y 0 to the page height in points. For
						// example, column 200 runs from (200,0) to (200,height), converted to
						// pixels.
						float pageHeight = pdfViewer.GetPageRectangle().Height;
						var pointStart = pdfViewer.TranslatePointFromPoinsToPixels(new PointF(verticalPos, 0));
						var pointEnd = pdfViewer.TranslatePointFromPoinsToPixels(new PointF(verticalPos, pageHeight));
						e.Graphics.DrawLine(pen, pointStart, pointEnd);
					}
				}
			}
		}

		/// <summary>
		/// Provides a custom context menu for the PDF viewer's control.
		/// </summary>
		private void pdfViewer_ValidateContextMenu(object sender, ContextMenuStrip cm)
		{
			// Items are appended to the viewer's menu each time it is validated. They are enabled
			// only when a document is loaded and checked to show the current state.
			var item = new ToolStripMenuItem("Show &Text", null, OnContextMenuItemShowTextClicked)
			{
				Enabled = pdfViewer.IsDocumentLoaded,
				Checked = pdfViewer.ShowTextObjects
			};

			var item2 = new ToolStripMenuItem("Show &Images", null, OnContextMenuItemShowImagesClicked)
			{
				Enabled = pdfViewer.IsDocumentLoaded,
				Checked = pdfViewer.ShowImageObjects
			};

			var item3 = new ToolStripMenuItem("Show &Vectors", null, OnContextMenuItemShowVectorsClicked)
			{
				Enabled = pdfViewer.IsDocumentLoaded,
				Checked = pdfViewer.ShowVectorObjects
			};

			var item4 = new ToolStripMenuItem("Show Extraction &Columns", null, OnContextMenuItemShowExtractionColumnsClicked)
			{
				Enabled = pdfViewer.IsDocumentLoaded,
				Checked = this.ShowExtractionColumns
			};

			cm.Items.Add(new ToolStripSeparator());
			cm.Items.Add(item);
			cm.Items.Add(item2);
			cm.Items.Add(item3);

			cm.Items.Add(new ToolStripSeparator());
			cm.Items.Add(item4);
		}

		private void OnContextMenuItemShowTextClicked(object sender, EventArgs ev)
		{
			pdfViewer.ShowTextObjects = !pdfViewer.ShowTextObjects;
		}

		private void OnContextMenuItemShowImagesClicked(object sender, EventArgs ev)
		{
			pdfViewer.ShowImageObjects = !pdfViewer.ShowImageObjects;
		}

		private void OnContextMenuItemShowVectorsClicked(object sender, EventArgs ev)
		{
			pdfViewer.ShowVectorObjects = !pdfViewer.ShowVectorObjects;
		}

		/// <summary>
		/// The viewer does not know about this flag, so it must be redrawn for the columns to
		/// appear or vanish.
		/// </summary>
		private void OnContextMenuItemShowExtractionColumnsClicked(object sender, EventArgs ev)
		{
			ShowExtractionColumns = !ShowExtractionColumns;
			InvalidatePdfViewerControl();
		}

		/// <summary>
		/// Handles the Click event of the tutorial button: to launch tutorial in default browser program.
		/// </summary>
		private void linkLabelTutorialLink_LinkClicked(object sender, EventArgs e)
		{
			// Opens illustrations\index.htm next to the assembly if it exists, otherwise the web
			// address, through the shell.
			var proc = new Process();

			string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string file = Path.Combine(path, @"illustrations\index.htm");
			if (File.Exists(file))
				proc.StartInfo.FileName = file;
			else
				proc.StartInfo.FileName = "https://docs.example/pdf-multitool/";
			proc.StartInfo.UseShellExecute = true;

			try
			{
				proc.Start();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName);
			}
		}

		/// <summary>
		/// The designer also attaches this to the viewer's CurrentPageIndexChanged, so turning a
		/// page clears all overlays. Unlike HideStamp, it leaves the selection and mouse mode as
		/// they are.
		/// </summary>
		private void toolStripButtonClearHighlights_Click(object sender, EventArgs e)
		{
			LastSearchResults = null;
			OCRResults = null;
			StampImage = null;
			DetectedTableRectangle = RectangleF.Empty;
			ExtractionColumns = null;
			InvalidatePdfViewerControl();
		}

		private void pdfViewer_SelectionChanged(object sender, EventArgs e)
		{
			if (StampImage != null)
			{
				// While a stamp is shown, it follows the first selection rectangle. An empty
				// selection leaves it where it was.
				Rectangle[] selections = pdfViewer.Selection;

				// move to first:
				if (selections.Length > 0)
				{
					StampRectangle = selections[0];
					InvalidatePdfViewerControl();
				}
			}
		}

		/// <summary>
		/// Any previous stamp is disposed first. If the image fails to load, StampImage stays null
		/// and the viewer settings are left unchanged.
		/// </summary>
		public void ShowStamp(string imageFile, Rectangle rectangle)
		{
			if (StampImage != null)
			{
				StampImage.Dispose();
			}

			StampImage = null;
			StampRectangle = Rectangle.Empty;
			try
			{
				StampImage = Image.FromFile(imageFile);
			}
			catch
			{
			}

			if (StampImage != null)
			{
				// zero rectangle, init to 100,100:
				if (rectangle.IsEmpty)
				{
					// An empty rectangle places the image at its natural size, at pixel 100,100.
					rectangle = new Rectangle(100, 100, StampImage.Width, StampImage.Height);
				}

				StampRectangle = rectangle;
				// The viewer is set to one resizable selection that keeps its aspect ratio.
				// Dragging it raises SelectionChanged, which moves the stamp.
				pdfViewer.Selection = new[] {StampRectangle};
				pdfViewer.MultiSelectMode = false;
				pdfViewer.AllowResizeSelectionRectangles = true;
				pdfViewer.ClearSelectionOnClick = false;
				pdfViewer.MouseMode = MouseMode.Selection;
				pdfViewer.KeepAspectRatio = KeepAspectRatioOptions.EnableResizing;
				InvalidatePdfViewerControl();
			}
		}

		/// <summary>
		/// Reverses ShowStamp: disposes the image, clears the selection, and returns to panning
		/// with resizing off and clicks clearing the selection.
		/// </summary>
		public void HideStamp()
		{
			if (StampImage != null)
			{
				StampImage.Dispose();
			}
			StampImage = null;
			StampRectangle = Rectangle.Empty;

			pdfViewer.ClearSelection();
			pdfViewer.MultiSelectMode = false;
			pdfViewer.AllowResizeSelectionRectangles = false;
			pdfViewer.ClearSelectionOnClick = true;
			pdfViewer.MouseMode = MouseMode.Panning;
			pdfViewer.KeepAspectRatio = KeepAspectRatioOptions.No;

			InvalidatePdfViewerControl();
		}

		public void InvalidatePdfViewerControl()
		{
			// Refresh repaints at once, which raises CustomPaint and redraws the overlays.
			pdfViewer.Refresh();
		}

		/// <summary>
		/// Predicate for RemoveAll, true for entries equal to the current pdfFile.
		/// </summary>
		private bool removeFilterForRecent(string element)
		{
			return element == pdfFile;
		}

		/// <summary>
		/// Rebuilds the drop-down each time it opens. If the list is empty, a single disabled
		/// placeholder item is added.
		/// </summary>
		void tsbRecent_DropDownOpening(object sender, EventArgs e)
		{
			tsbRecent.DropDownItems.Clear();
			for (int i = 0; i < recentDocumentList.Count; i++)
			{
				tsbRecent.DropDownItems.Add(recentDocumentList[i]).Click += delegate(object sender2, EventArgs e2)
				{
					// The handler reads the path from Tag rather than from the loop index, so each
					// item opens its own path. For a file that no longer exists, answering Yes
					// removes it from the list.
					string recentFile = (string)((ToolStripItem)sender2).Tag;
					if (File.Exists(recentFile))
					{
						OpenFile(recentFile);
					}
					else if (MessageBox.Show(String.Format("Are you sure to load file from \"{0}\"?", recentFile), Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						recentDocumentList.RemoveAll(element => element == recentFile);
					}
				};
				// The item just added is the last one, so its Tag gets the path for index i.
				tsbRecent.DropDownItems[tsbRecent.DropDownItems.Count - 1].Tag = recentDocumentList[i];
			}
			if (tsbRecent.DropDownItems.Count == 0)
				tsbRecent.DropDownItems.Add("(no recent documents)").Enabled = false;
		}

		/// <summary>
		/// Rotates the preview image.
		/// </summary>
		/// <param name="rotatePageToAngle">Angle to rotate the page.</param>
		public void RotatePreviewImage(int rotatePageToAngle)
		{
			// Rotate image in PDF Viewer to the same direction
			// as the text rotation of the exported images.
			int pageRotation = rotatePageToAngle;

			// Only 90, 180 and 270 call a viewer rotation. Any other value, 0 included, does
			// nothing.
			switch (pageRotation)
			{
				case 90:
					pdfViewer.RotateRight();
					break;

				case 180:
					pdfViewer.Rotate180();
					break;

				case 270:
					pdfViewer.RotateLeft();
					break;
			}
		}
		
		/// <summary>
		/// Disposes the designer's component container, which owns the image list, then the form's
		/// controls through the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
