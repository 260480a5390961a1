/*
 * Edits table-detection settings held in config and searches the open PDF for tables one at a time
 * with a Bytescout TableDetector. Settings controls write to config on Validating, and the
 * Validated handlers also restart the search and clear the highlighted table. Find creates a
 * detector for the current file if none exists, copies every setting into it, and applies the
 * first viewer selection as the search area. It then calls FindTable on the current page or
 * FindNextTable, depending on isNewSearch. Selection and document changes dispose the detector so
 * the next Find reloads the file, and the preset menu hands the found rectangle to another tool as
 * its selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SelnoVo.Properties;
using Bytescout.PDFExtractor;
using SelnoVo.UtilityForms;

namespace SelnoVo
{
	/// <summary>
	/// Hosted by the main form; reads and writes the shared config and the main form's selection,
	/// detected rectangle and page index.
	/// </summary>
	public class PropertiesUtilityDetectTables : UserControl, IPropertiesUtility
	{
		/// <summary>
		/// Reads and writes config directly; no control in this panel is bound to it.
		/// </summary>
		public int TableXMinIntersectionRequiredInPercents
		{
			get { return config.DetectTableMinIntersectionRequiredInPercents; }
			set { config.DetectTableMinIntersectionRequiredInPercents = value; }
		}

		private readonly MainForm mainForm;
		/// <summary>
		/// Created on the first Find and reused so FindNextTable can continue from the last hit;
		/// disposed and set to null when the selection or document changes.
		/// </summary>
		private TableDetector tableDetector;
		/// <summary>
		/// True makes the next Find start on the current page with FindTable; false makes it
		/// continue with FindNextTable.
		/// </summary>
		private bool isNewSearch = true;

		private IContainer components;
		private Label lblMinCols;
		private Label lblMinRows;
		private NumericUpDown tbxFactor;
		private Label lblFactor;
		private Panel panelTableColor;
		private Button tsbFindTables;
		private Button btnClose;
		private GroupBox groupBoxSelection;
		private Label lblSelection;
		private Button tsbDetectTableSelection;
		private ContextMenuStrip cmuDetectTableSelection;
		private ToolStripMenuItem tsmiSelectionPreset1;
		private ToolStripMenuItem tsmiSelectionPreset2;
		private ToolStripMenuItem tsmiSelectionPreset4;
		private ToolStripMenuItem tsmiSelectionPreset3;
		private NumericUpDown tbxMinCols;
		private NumericUpDown tbxMinRows;
		private NumericUpDown tbxMaxWrongRowsSkipped;
		private Label lblMaxWrongRowsSkipped;
		private NumericUpDown tbxMinRowBreaksBetweenTables;
		private Label lblMinRowBreaksBetweenTables;
		private Label lblFooter;
		private ToolTip toolTip;
		private ComboBox cbxLineGroupingMode;
		private Label lblLineGroupingMode;
		private Label lblColumnDetectionMode;
		private ComboBox cbxColumnDetectionMode;
		private Button btnHelp;
		private ToolStripMenuItem tsmiSelectionPreset5;

		#region Constructor

		public PropertiesUtilityDetectTables(MainForm mainForm)
		{
			// save context
			this.mainForm = mainForm;

			// Design Code will be here
			InitializeComponent();

			// initialize UI
			tbxMinCols.Value = config.DetectTableMinCols;
			// NumericUpDown.Value throws if config holds a value outside the control's
			// Minimum..Maximum, e.g. 0 for min rows, whose Minimum is 1.
			tbxMinRows.Value = config.DetectTableMinRows;
			tbxMaxWrongRowsSkipped.Value = config.DetectTableMaxWrongRowsSkipped;
			tbxMinRowBreaksBetweenTables.Value = config.DetectTableMinRowBreaksBetweenTables;
			tbxFactor.Value = (decimal)config.DetectTableDetectNewColumnBySpacesRatio;

			// init column detection mode
			foreach (ColumnDetectionMode columnDetectionMode
				in Enum.GetValues(typeof(ColumnDetectionMode)))
			{
				// Items are added in enum value order, so a combo index equals the enum's int
				// value only while the values run 0, 1, 2… without gaps; both SelectedIndex
				// assignments and both change handlers rely on this.
				this.cbxColumnDetectionMode.Items.Add(mainForm.Translate(columnDetectionMode.ToString()));
			}
			// Setting SelectedIndex raises SelectedIndexChanged, which writes the same value back
			// to config.
			cbxColumnDetectionMode.SelectedIndex = (int)config.DetectTableColumnDetectionMode;

			// init line grouping mode
			foreach (LineGroupingMode lineGroupingMode in Enum.GetValues(typeof(LineGroupingMode)))
			{
				this.cbxLineGroupingMode.Items.Add(mainForm.Translate(lineGroupingMode.ToString()));
			}
			cbxLineGroupingMode.SelectedIndex = (int)config.DetectTableLineGroupingMode;

			// initialize detected table rectangle
			RectangleF rectangle = mainForm.DetectedTableRectangle;
			// Coordinates use "0.##" with the invariant culture, so 36.456 shows as "36.46" and 72
			// as "72", with a dot on any locale.
			lblSelection.Text = rectangle.IsEmpty
				? Resources.utility_detect_selection_auto
				: String.Format(
				Resources.utility_detect_selection_manual,
				rectangle.Left.ToString("0.##", CultureInfo.InvariantCulture),
				rectangle.Top.ToString("0.##", CultureInfo.InvariantCulture),
				rectangle.Width.ToString("0.##", CultureInfo.InvariantCulture),
				rectangle.Height.ToString("0.##", CultureInfo.InvariantCulture));

			// initialize highlight table color indicator
			panelTableColor.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			// track main form changes
			this.mainForm.SelectionChanged += new EventHandler(mainForm_SelectionChanged);
			this.mainForm.DocumentChanged += new EventHandler(mainForm_DocumentChanged);
			this.mainForm.CurrentPageIndexChanged += new EventHandler(mainForm_CurrentPageIndexChanged);
		}

		/// <summary>
		/// Dropping the detector makes the next Find load the file again and start a new search.
		/// </summary>
		private void mainForm_SelectionChanged(object sender, EventArgs e)
		{
			isNewSearch = true;
			if (tableDetector != null)
			{
				tableDetector.Dispose();
			}
			tableDetector = null;
		}

		private void mainForm_DocumentChanged(object sender, EventArgs e)
		{
			// Green marks a loaded document and red none; the colour shows as a 2-pixel border
			// around the Find button.
			panelTableColor.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
			isNewSearch = true;
			if (tableDetector != null)
			{
				tableDetector.Dispose();
			}
			tableDetector = null;
		}

		/// <summary>
		/// Keeps the detector, since the document is unchanged; only the search restarts, on the
		/// newly shown page.
		/// </summary>
		private void mainForm_CurrentPageIndexChanged(object sender, EventArgs e)
		{
			isNewSearch = true;
			lblSelection.Text = Resources.utility_detect_selection_auto;
		}

		#endregion

		#region Data validation

		private void tbxMinCols_Validating(object sender, CancelEventArgs e)
		{
			config.DetectTableMinCols = (int)tbxMinCols.Value;
		}

		/// <summary>
		/// Changing a limit makes earlier hits meaningless, so the search restarts and the
		/// highlight is cleared and redrawn.
		/// </summary>
		private void tbxMinCols_Validated(object sender, EventArgs e)
		{
			isNewSearch = true;
			mainForm.DetectedTableRectangle = RectangleF.Empty;
			mainForm.InvalidatePdfViewerControl();
			lblSelection.Text = Resources.utility_detect_selection_auto;
		}

		private void tbxMinRows_Validating(object sender, CancelEventArgs e)
		{
			config.DetectTableMinRows = (int)tbxMinRows.Value;
		}

		private void tbxMinRows_Validated(object sender, EventArgs e)
		{
			isNewSearch = true;
			mainForm.DetectedTableRectangle = RectangleF.Empty;
			mainForm.InvalidatePdfViewerControl();
			lblSelection.Text = Resources.utility_detect_selection_auto;
		}

		/// <summary>
		/// TryParse uses the current culture; on failure Cancel keeps focus in the box and
		/// Validated is not raised.
		/// </summary>
		private void tbxFactor_Validating(object sender, CancelEventArgs e)
		{
			decimal factor;
			if (Decimal.TryParse(tbxFactor.Text, out factor))
			{
				config.DetectTableDetectNewColumnBySpacesRatio = (float)factor;
			}
			else
			{
				e.Cancel = true;
			}
		}

		private void tbxFactor_Validated(object sender, EventArgs e)
		{
			isNewSearch = true;
			mainForm.DetectedTableRectangle = RectangleF.Empty;
			mainForm.InvalidatePdfViewerControl();
			lblSelection.Text = Resources.utility_detect_selection_auto;
		}

		#endregion

		private void tsbDetectTableSelection_Click(object sender, EventArgs e)
		{
			// Opens the preset menu just below the button.
			cmuDetectTableSelection.Show(tsbDetectTableSelection, 0, tsbDetectTableSelection.Height);
		}

		#region Context Menu for selection presets

		/// <summary>
		/// Switches the main form to the tool whose tree node has this key, searching all levels;
		/// with no such node nothing changes.
		/// </summary>
		private void tsmiSelectionPreset1_Click(object sender, EventArgs e)
		{
			TreeNode[] nodes = mainForm.treeMenu.Nodes.Find("PAGE_EDIT", true);
			if (nodes.Length > 0)
			{
				mainForm.treeMenu.SelectedNode = nodes[0];
				// Copied before the property is cleared on the next line, so the found area is
				// still passed on.
				RectangleF selection = mainForm.DetectedTableRectangle;
				mainForm.DetectedTableRectangle = RectangleF.Empty; // clean up before set
				// notify only suggestion that we should set selection
				mainForm.SelectionInPoints = new[] { selection };
			}
		}

		/// <summary>
		/// Same flow as the first preset, aimed at the split tool's node.
		/// </summary>
		private void tsmiSelectionPreset2_Click(object sender, EventArgs e)
		{
			TreeNode[] nodes = mainForm.treeMenu.Nodes.Find("PAGE_SPLIT", true);
			if (nodes.Length > 0)
			{
				mainForm.treeMenu.SelectedNode = nodes[0];
				RectangleF selection = mainForm.DetectedTableRectangle;
				mainForm.DetectedTableRectangle = RectangleF.Empty; // clean up before set
				// notify only suggestion that we should set selection
				mainForm.SelectionInPoints = new[] { selection };
			}
		}

		/// <summary>
		/// Same flow, aimed at the crop tool's node.
		/// </summary>
		private void tsmiSelectionPreset3_Click(object sender, EventArgs e)
		{
			TreeNode[] nodes = mainForm.treeMenu.Nodes.Find("PAGE_CROP", true);
			if (nodes.Length > 0)
			{
				mainForm.treeMenu.SelectedNode = nodes[0];
				RectangleF selection = mainForm.DetectedTableRectangle;
				mainForm.DetectedTableRectangle = RectangleF.Empty; // clean up before set
				// notify only suggestion that we should set selection
				mainForm.SelectionInPoints = new[] { selection };
			}
		}

		/// <summary>
		/// Same flow, aimed at the text-extract tool's node.
		/// </summary>
		private void tsmiSelectionPreset4_Click(object sender, EventArgs e)
		{
			TreeNode[] nodes = mainForm.treeMenu.Nodes.Find("TEXT_EXTRACT", true);
			if (nodes.Length > 0)
			{
				mainForm.treeMenu.SelectedNode = nodes[0];
				RectangleF selection = mainForm.DetectedTableRectangle;
				mainForm.DetectedTableRectangle = RectangleF.Empty; // clean up before set
				// notify only suggestion that we should set selection
				mainForm.SelectionInPoints = new[] { selection };
			}
		}

		/// <summary>
		/// Same flow, aimed at the set-region tool's node.
		/// </summary>
		private void tsmiSelectionPreset5_Click(object sender, EventArgs e)
		{
			TreeNode[] nodes = mainForm.treeMenu.Nodes.Find("PAGE_SET_REGION", true);
			if (nodes.Length > 0)
			{
				mainForm.treeMenu.SelectedNode = nodes[0];
				RectangleF selection = mainForm.DetectedTableRectangle;
				mainForm.DetectedTableRectangle = RectangleF.Empty; // clean up before set
				// notify only suggestion that we should set selection
				mainForm.SelectionInPoints = new[] { selection };
			}
		}

		#endregion

		/// <summary>
		/// No Validated handler is wired here, so the search is not restarted; the next Find still
		/// applies the new value.
		/// </summary>
		private void tbxMaxRowsSkipped_Validating(object sender, CancelEventArgs e)
		{
			config.DetectTableMaxWrongRowsSkipped = (int)tbxMaxWrongRowsSkipped.Value;
		}

		/// <summary>
		/// Like the previous handler, this only stores the value and leaves the running search as
		/// it is.
		/// </summary>
		private void tbxMinRowBreaksBetweenTables_Validating(object sender, CancelEventArgs e)
		{
			config.DetectTableMinRowBreaksBetweenTables = (int)tbxMinRowBreaksBetweenTables.Value;
		}

		private void cbxLineGroupingMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Stores the mode only; the next Find copies it to the detector without restarting the
			// search.
			config.DetectTableLineGroupingMode = (LineGroupingMode)cbxLineGroupingMode.SelectedIndex;
		}

		private void cbxColumnDetectionMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			config.DetectTableColumnDetectionMode = (ColumnDetectionMode)cbxColumnDetectionMode.SelectedIndex;
		}

		private void tsbFindTables_Click(object sender, EventArgs e)
		{
			// With no document the user may open one, but the method returns either way, so Find
			// must be clicked again.
			if (!mainForm.IsDocumentLoaded)
			{
				DialogResult dialogResult = MessageBox.Show(Resources.NoOpenDocument, this.AccessibleDescription, MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
					mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty);
				}
				return;
			}

			// initialize tableDetector, if needed
			if (tableDetector == null)
			{
				// The file is loaded once per detector; Password must be set before loading so
				// encrypted files can be opened.
				tableDetector = new TableDetector("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY");
				tableDetector.Password = mainForm.Password; // set current password for opened document, if it is encrypted, if any
				tableDetector.LoadDocumentFromFile(mainForm.PDFFile);
			}
			// Settings are copied on every click, so edits made since the last search take effect.
			tableDetector.DetectionMinNumberOfColumns = config.DetectTableMinCols;
			tableDetector.DetectionMinNumberOfRows = config.DetectTableMinRows;
			tableDetector.DetectionMaxNumberOfInvalidSubsequentRowsAllowed = config.DetectTableMaxWrongRowsSkipped;
			tableDetector.DetectionMinNumberOfLineBreaksBetweenTables = config.DetectTableMinRowBreaksBetweenTables;
			tableDetector.ColumnDetectionMode = config.DetectTableColumnDetectionMode;
			tableDetector.LineGroupingMode = config.DetectTableLineGroupingMode;
			tableDetector.DetectNewColumnBySpacesRatio = config.DetectTableDetectNewColumnBySpacesRatio;

			// Only the first selection rectangle is used; without one the area is reset so an
			// earlier area does not linger.
			if (mainForm.SelectionInPoints.Length > 0)
			{
				// there is an selection in PDF, then apply it to Table Area detector
				tableDetector.SetExtractionArea(mainForm.SelectionInPoints[0]);
			}
			else
			{
				tableDetector.ResetExtractionArea();
			}

			// search only one table
			RectangleF tableRectangle;
			// Saved so the view can be returned to this page once a table is found.
			int pageIndexNow = mainForm.CurrentPageIndex;
			int pageCount = tableDetector.GetPageCount();
			// The finally block restores the cursor even when the detector throws.
			mainForm.Cursor = Cursors.WaitCursor;
			bool isFound;
			try
			{
				if (isNewSearch)
				{
					isFound = tableDetector.FindTable(mainForm.CurrentPageIndex, out tableRectangle);
				}
				else
				{
					isFound = tableDetector.FindNextTable(out tableRectangle);
				}
			}
			finally
			{
				mainForm.Cursor = Cursors.Default;
			}

			if (isFound)
			{
				// stay on the same page
				mainForm.CurrentPageIndexChanged -= new EventHandler(mainForm_CurrentPageIndexChanged);
				mainForm.CurrentPageIndex = pageIndexNow;
				mainForm.CurrentPageIndexChanged += new EventHandler(mainForm_CurrentPageIndexChanged);

				// update selection
				mainForm.DetectedTableRectangle = tableRectangle;
				mainForm.InvalidatePdfViewerControl();

				// next time search next table
				isNewSearch = false;

				// display table rectangle
				lblSelection.Text = String.Format(
					Resources.utility_detect_selection_manual,
					tableRectangle.Left.ToString("0.##", CultureInfo.InvariantCulture),
					tableRectangle.Top.ToString("0.##", CultureInfo.InvariantCulture),
					tableRectangle.Width.ToString("0.##", CultureInfo.InvariantCulture),
					tableRectangle.Height.ToString("0.##", CultureInfo.InvariantCulture));
				// Returning here skips the reset below, so the next click continues the search.
				return;
			}
			else
			{
				// no table found
				mainForm.DetectedTableRectangle = RectangleF.Empty;
				mainForm.InvalidatePdfViewerControl();
			}
			lblSelection.Text = Resources.utility_detect_selection_auto;

			isNewSearch = true;
		}

		/// <summary>
		/// Closes whichever form hosts this panel; does nothing when it is not on a form.
		/// </summary>
		private void toolStripSearchContentWindowClose_Click(object sender, EventArgs e)
		{
			Form form = FindForm();
			if (form != null)
			{
				form.Close();
			}
		}

		private void pbxHelp_Click(object sender, EventArgs e)
		{
			// The using block disposes the modal help form after it closes.
			using (FormHelpForImageOutput form = new FormHelpForImageOutput(this))
			{
				form.ShowDialog();
			}
		}

		#region Disposal management

		protected override void Dispose(bool disposing)
		{
			// Disposes only designer components; the form calls this itself when it closes.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// The Find button fills panelTableColor, whose 2-pixel padding leaves the coloured border
		/// visible. Validated handlers are wired only for min rows, min columns and the ratio.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.lblMinCols = new Label();
			this.lblMinRows = new Label();
			this.tbxFactor = new NumericUpDown();
			this.lblFactor = new Label();
			this.panelTableColor = new Panel();
			this.tsbFindTables = new Button();
			this.btnClose = new Button();
			this.groupBoxSelection = new GroupBox();
			this.tsbDetectTableSelection = new Button();
			this.lblSelection = new Label();
			this.cmuDetectTableSelection = new ContextMenuStrip(this.components);
			this.tsmiSelectionPreset1 = new ToolStripMenuItem();
			this.tsmiSelectionPreset2 = new ToolStripMenuItem();
			this.tsmiSelectionPreset3 = new ToolStripMenuItem();
			this.tsmiSelectionPreset4 = new ToolStripMenuItem();
			this.tsmiSelectionPreset5 = new ToolStripMenuItem();
			this.tbxMinCols = new NumericUpDown();
			this.tbxMinRows = new NumericUpDown();
			this.tbxMaxWrongRowsSkipped = new NumericUpDown();
			this.lblMaxWrongRowsSkipped = new Label();
			this.tbxMinRowBreaksBetweenTables = new NumericUpDown();
			this.lblMinRowBreaksBetweenTables = new Label();
			this.lblFooter = new Label();
			this.toolTip = new ToolTip(this.components);
			this.cbxLineGroupingMode = new ComboBox();
			this.lblLineGroupingMode = new Label();
			this.lblColumnDetectionMode = new Label();
			this.cbxColumnDetectionMode = new ComboBox();
			this.btnHelp = new Button();
			((ISupportInitialize)(this.tbxFactor)).BeginInit();
			this.panelTableColor.SuspendLayout();
			this.groupBoxSelection.SuspendLayout();
			this.cmuDetectTableSelection.SuspendLayout();
			((ISupportInitialize)(this.tbxMinCols)).BeginInit();
			((ISupportInitialize)(this.tbxMinRows)).BeginInit();
			((ISupportInitialize)(this.tbxMaxWrongRowsSkipped)).BeginInit();
			((ISupportInitialize)(this.tbxMinRowBreaksBetweenTables)).BeginInit();
			this.SuspendLayout();
			// 
			// lblMinCols
			// 
			this.lblMinCols.AutoSize = true;
			this.lblMinCols.Location = new Point(63, 36);
			this.lblMinCols.Name = "lblMinCols";
			this.lblMinCols.Size = new Size(66, 13);
			this.lblMinCols.TabIndex = 3;
			this.lblMinCols.Text = "Min. columns";
			// 
			// lblMinRows
			// 
			this.lblMinRows.AutoSize = true;
			this.lblMinRows.Location = new Point(63, 10);
			this.lblMinRows.Name = "lblMinRows";
			this.lblMinRows.Size = new Size(49, 13);
			this.lblMinRows.TabIndex = 1;
			this.lblMinRows.Text = "Min. rows";
			// 
			// tbxFactor
			// 
			this.tbxFactor.DecimalPlaces = 2;
			this.tbxFactor.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.tbxFactor.Location = new Point(8, 120);
			this.tbxFactor.Name = "tbxFactor";
			this.tbxFactor.Size = new Size(49, 20);
			this.tbxFactor.TabIndex = 8;
			this.toolTip.SetToolTip(this.tbxFactor, "Ratio of spaces that starts a new column");
			this.tbxFactor.Validating += new CancelEventHandler(this.tbxFactor_Validating);
			this.tbxFactor.Validated += new EventHandler(this.tbxFactor_Validated);
			// 
			// lblFactor
			// 
			this.lblFactor.AutoSize = true;
			this.lblFactor.Location = new Point(63, 122);
			this.lblFactor.Name = "lblFactor";
			this.lblFactor.Size = new Size(144, 13);
			this.lblFactor.TabIndex = 9;
			this.lblFactor.Text = "New column by spaces ratio";
			this.toolTip.SetToolTip(this.lblFactor, "Affects how text is split into columns and rows");
			// 
			// panelTableColor
			// 
			this.panelTableColor.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.panelTableColor.BackColor = Color.LimeGreen;
			this.panelTableColor.Controls.Add(this.tsbFindTables);
			this.panelTableColor.Location = new Point(244, 298);
			this.panelTableColor.Name = "panelTableColor";
			this.panelTableColor.Padding = new Padding(2);
			this.panelTableColor.Size = new Size(111, 27);
			this.panelTableColor.TabIndex = 15;
			// 
			// tsbFindTables
			// 
			this.tsbFindTables.Dock = DockStyle.Fill;
			this.tsbFindTables.Location = new Point(2, 2);
			this.tsbFindTables.Name = "tsbFindTables";
			this.tsbFindTables.Size = new Size(107, 23);
			this.tsbFindTables.TabIndex = 0;
			this.tsbFindTables.Text = "Find Table";
			this.toolTip.SetToolTip(this.tsbFindTables, "Find the next table in the document");
			this.tsbFindTables.UseVisualStyleBackColor = true;
			this.tsbFindTables.Click += new EventHandler(this.tsbFindTables_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnClose.Location = new Point(361, 300);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.TabIndex = 16;
			this.btnClose.Text = "Close";
			this.toolTip.SetToolTip(this.btnClose, "Close this tool");
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.toolStripSearchContentWindowClose_Click);
			// 
			// groupBoxSelection
			// 
			this.groupBoxSelection.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.groupBoxSelection.Controls.Add(this.tsbDetectTableSelection);
			this.groupBoxSelection.Controls.Add(this.lblSelection);
			this.groupBoxSelection.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.groupBoxSelection.Location = new Point(8, 218);
			this.groupBoxSelection.Name = "groupBoxSelection";
			this.groupBoxSelection.Padding = new Padding(6, 3, 6, 6);
			this.groupBoxSelection.Size = new Size(428, 58);
			this.groupBoxSelection.TabIndex = 14;
			this.groupBoxSelection.TabStop = false;
			this.groupBoxSelection.Text = "Detected table";
			// 
			// tsbDetectTableSelection
			// 
			this.tsbDetectTableSelection.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.tsbDetectTableSelection.Location = new Point(262, 25);
			this.tsbDetectTableSelection.Name = "tsbDetectTableSelection";
			this.tsbDetectTableSelection.Size = new Size(157, 23);
			this.tsbDetectTableSelection.TabIndex = 1;
			this.tsbDetectTableSelection.Text = "Use area in...";
			this.toolTip.SetToolTip(this.tsbDetectTableSelection, "Pass the detected table area to another tool");
			this.tsbDetectTableSelection.UseVisualStyleBackColor = true;
			this.tsbDetectTableSelection.Click += new EventHandler(this.tsbDetectTableSelection_Click);
			// 
			// lblSelection
			// 
			this.lblSelection.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblSelection.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.lblSelection.ForeColor = SystemColors.GrayText;
			this.lblSelection.Location = new Point(6, 17);
			this.lblSelection.Name = "lblSelection";
			this.lblSelection.Size = new Size(250, 35);
			this.lblSelection.TabIndex = 0;
			this.lblSelection.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.lblSelection, "Area of the detected table in points");
			// 
			// cmuDetectTableSelection
			// 
			this.cmuDetectTableSelection.Items.AddRange(new ToolStripItem[] {
				this.tsmiSelectionPreset1,
				this.tsmiSelectionPreset2,
				this.tsmiSelectionPreset3,
				this.tsmiSelectionPreset4,
				this.tsmiSelectionPreset5});
			this.cmuDetectTableSelection.Name = "cmuDetectTableSelection";
			this.cmuDetectTableSelection.Size = new Size(155, 114);
			// 
			// tsmiSelectionPreset1
			// 
			this.tsmiSelectionPreset1.Name = "tsmiSelectionPreset1";
			this.tsmiSelectionPreset1.Size = new Size(154, 22);
			this.tsmiSelectionPreset1.Text = "PAGE_EDIT";
			this.tsmiSelectionPreset1.Click += new EventHandler(this.tsmiSelectionPreset1_Click);
			// 
			// tsmiSelectionPreset2
			// 
			this.tsmiSelectionPreset2.Name = "tsmiSelectionPreset2";
			this.tsmiSelectionPreset2.Size = new Size(154, 22);
			this.tsmiSelectionPreset2.Text = "PAGE_SPLIT";
			this.tsmiSelectionPreset2.Click += new EventHandler(this.tsmiSelectionPreset2_Click);
			// 
			// tsmiSelectionPreset3
			// 
			this.tsmiSelectionPreset3.Name = "tsmiSelectionPreset3";
			this.tsmiSelectionPreset3.Size = new Size(154, 22);
			this.tsmiSelectionPreset3.Text = "PAGE_CROP";
			this.tsmiSelectionPreset3.Click += new EventHandler(this.tsmiSelectionPreset3_Click);
			// 
			// tsmiSelectionPreset4
			// 
			this.tsmiSelectionPreset4.Name = "tsmiSelectionPreset4";
			this.tsmiSelectionPreset4.Size = new Size(154, 22);
			this.tsmiSelectionPreset4.Text = "TEXT_EXTRACT";
			this.tsmiSelectionPreset4.Click += new EventHandler(this.tsmiSelectionPreset4_Click);
			// 
			// tsmiSelectionPreset5
			// 
			this.tsmiSelectionPreset5.Name = "tsmiSelectionPreset5";
			this.tsmiSelectionPreset5.Size = new Size(154, 22);
			this.tsmiSelectionPreset5.Text = "PAGE_SET_REGION";
			this.tsmiSelectionPreset5.Click += new EventHandler(this.tsmiSelectionPreset5_Click);
			// 
			// tbxMinCols
			// 
			this.tbxMinCols.Location = new Point(8, 34);
			this.tbxMinCols.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.tbxMinCols.Name = "tbxMinCols";
			this.tbxMinCols.Size = new Size(49, 20);
			this.tbxMinCols.TabIndex = 2;
			this.toolTip.SetToolTip(this.tbxMinCols, "Minimum number of columns in a table");
			this.tbxMinCols.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.tbxMinCols.Validating += new CancelEventHandler(this.tbxMinCols_Validating);
			this.tbxMinCols.Validated += new EventHandler(this.tbxMinCols_Validated);
			// 
			// tbxMinRows
			// 
			this.tbxMinRows.Location = new Point(8, 8);
			this.tbxMinRows.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.tbxMinRows.Name = "tbxMinRows";
			this.tbxMinRows.Size = new Size(49, 20);
			this.tbxMinRows.TabIndex = 0;
			this.toolTip.SetToolTip(this.tbxMinRows, "Minimum number of rows in a table");
			this.tbxMinRows.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.tbxMinRows.Validating += new CancelEventHandler(this.tbxMinRows_Validating);
			this.tbxMinRows.Validated += new EventHandler(this.tbxMinRows_Validated);
			// 
			// tbxMaxWrongRowsSkipped
			// 
			this.tbxMaxWrongRowsSkipped.Location = new Point(8, 64);
			this.tbxMaxWrongRowsSkipped.Name = "tbxMaxWrongRowsSkipped";
			this.tbxMaxWrongRowsSkipped.Size = new Size(49, 20);
			this.tbxMaxWrongRowsSkipped.TabIndex = 4;
			this.toolTip.SetToolTip(this.tbxMaxWrongRowsSkipped, "Maximum number of invalid rows allowed in a row");
			this.tbxMaxWrongRowsSkipped.Validating += new CancelEventHandler(this.tbxMaxRowsSkipped_Validating);
			// 
			// lblMaxWrongRowsSkipped
			// 
			this.lblMaxWrongRowsSkipped.AutoSize = true;
			this.lblMaxWrongRowsSkipped.Location = new Point(63, 66);
			this.lblMaxWrongRowsSkipped.Name = "lblMaxWrongRowsSkipped";
			this.lblMaxWrongRowsSkipped.Size = new Size(124, 13);
			this.lblMaxWrongRowsSkipped.TabIndex = 5;
			this.lblMaxWrongRowsSkipped.Text = "Max. invalid rows skipped";
			this.toolTip.SetToolTip(this.lblMaxWrongRowsSkipped, "Invalid rows that may be skipped inside a table");
			// 
			// tbxMinRowBreaksBetweenTables
			// 
			this.tbxMinRowBreaksBetweenTables.Location = new Point(8, 90);
			this.tbxMinRowBreaksBetweenTables.Name = "tbxMinRowBreaksBetweenTables";
			this.tbxMinRowBreaksBetweenTables.Size = new Size(49, 20);
			this.tbxMinRowBreaksBetweenTables.TabIndex = 6;
			this.toolTip.SetToolTip(this.tbxMinRowBreaksBetweenTables, "Minimum number of line breaks between tables");
			this.tbxMinRowBreaksBetweenTables.Validating += new CancelEventHandler(this.tbxMinRowBreaksBetweenTables_Validating);
			// 
			// lblMinRowBreaksBetweenTables
			// 
			this.lblMinRowBreaksBetweenTables.AutoSize = true;
			this.lblMinRowBreaksBetweenTables.Location = new Point(63, 92);
			this.lblMinRowBreaksBetweenTables.Name = "lblMinRowBreaksBetweenTables";
			this.lblMinRowBreaksBetweenTables.Size = new Size(153, 13);
			this.lblMinRowBreaksBetweenTables.TabIndex = 7;
			this.lblMinRowBreaksBetweenTables.Text = "Min. line breaks between tables";
			this.toolTip.SetToolTip(this.lblMinRowBreaksBetweenTables, "Line breaks needed to separate two tables");
			// 
			// lblFooter
			// 
			this.lblFooter.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblFooter.BackColor = Color.DarkGray;
			this.lblFooter.ForeColor = Color.White;
			this.lblFooter.Location = new Point(0, 332);
			this.lblFooter.Name = "lblFooter";
			this.lblFooter.Padding = new Padding(5, 0, 0, 0);
			this.lblFooter.Size = new Size(444, 23);
			this.lblFooter.TabIndex = 39;
			this.lblFooter.Text = "Detect Tables";
			this.lblFooter.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// cbxLineGroupingMode
			// 
			this.cbxLineGroupingMode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.cbxLineGroupingMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbxLineGroupingMode.Font = new Font("Tahoma", 8.25F);
			this.cbxLineGroupingMode.FormattingEnabled = true;
			this.cbxLineGroupingMode.Location = new Point(143, 180);
			this.cbxLineGroupingMode.Name = "cbxLineGroupingMode";
			this.cbxLineGroupingMode.Size = new Size(284, 21);
			this.cbxLineGroupingMode.TabIndex = 13;
			this.toolTip.SetToolTip(this.cbxLineGroupingMode, "How text lines are grouped");
			this.cbxLineGroupingMode.SelectedIndexChanged += new EventHandler(this.cbxLineGroupingMode_SelectedIndexChanged);
			// 
			// lblLineGroupingMode
			// 
			this.lblLineGroupingMode.AutoSize = true;
			this.lblLineGroupingMode.Location = new Point(5, 183);
			this.lblLineGroupingMode.Name = "lblLineGroupingMode";
			this.lblLineGroupingMode.Size = new Size(105, 13);
			this.lblLineGroupingMode.TabIndex = 12;
			this.lblLineGroupingMode.Text = "Line grouping mode:";
			this.toolTip.SetToolTip(this.lblLineGroupingMode, "Affects how text is split into columns and rows");
			// 
			// lblColumnDetectionMode
			// 
			this.lblColumnDetectionMode.AutoSize = true;
			this.lblColumnDetectionMode.Location = new Point(5, 156);
			this.lblColumnDetectionMode.Name = "lblColumnDetectionMode";
			this.lblColumnDetectionMode.Size = new Size(123, 13);
			this.lblColumnDetectionMode.TabIndex = 10;
			this.lblColumnDetectionMode.Text = "Column detection mode:";
			this.toolTip.SetToolTip(this.lblColumnDetectionMode, "How table columns are recognized");
			// 
			// cbxColumnDetectionMode
			// 
			this.cbxColumnDetectionMode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.cbxColumnDetectionMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbxColumnDetectionMode.Font = new Font("Tahoma", 8.25F);
			this.cbxColumnDetectionMode.FormattingEnabled = true;
			this.cbxColumnDetectionMode.Location = new Point(143, 153);
			this.cbxColumnDetectionMode.Name = "cbxColumnDetectionMode";
			this.cbxColumnDetectionMode.Size = new Size(284, 21);
			this.cbxColumnDetectionMode.TabIndex = 11;
			this.toolTip.SetToolTip(this.cbxColumnDetectionMode, "Method used to detect table columns");
			this.cbxColumnDetectionMode.SelectedIndexChanged += new EventHandler(this.cbxColumnDetectionMode_SelectedIndexChanged);
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnHelp.Image = Resources.help;
			this.btnHelp.Location = new Point(8, 298);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new Size(27, 27);
			this.btnHelp.TabIndex = 40;
			this.toolTip.SetToolTip(this.btnHelp, "Help");
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new EventHandler(this.pbxHelp_Click);
			// 
			// PropertiesUtilityDetectTables
			// 
			this.AccessibleDescription = "Detect Tables";
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.lblColumnDetectionMode);
			this.Controls.Add(this.cbxColumnDetectionMode);
			this.Controls.Add(this.lblLineGroupingMode);
			this.Controls.Add(this.cbxLineGroupingMode);
			this.Controls.Add(this.lblFooter);
			this.Controls.Add(this.tbxMinRows);
			this.Controls.Add(this.lblMinRowBreaksBetweenTables);
			this.Controls.Add(this.tbxMaxWrongRowsSkipped);
			this.Controls.Add(this.tbxMinRowBreaksBetweenTables);
			this.Controls.Add(this.tbxMinCols);
			this.Controls.Add(this.groupBoxSelection);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.panelTableColor);
			this.Controls.Add(this.lblMaxWrongRowsSkipped);
			this.Controls.Add(this.lblFactor);
			this.Controls.Add(this.tbxFactor);
			this.Controls.Add(this.lblMinRows);
			this.Controls.Add(this.lblMinCols);
			this.MinimumSize = new Size(444, 355);
			this.Name = "PropertiesUtilityDetectTables";
			this.Padding = new Padding(5);
			this.Size = new Size(444, 355);
			((ISupportInitialize)(this.tbxFactor)).EndInit();
			this.panelTableColor.ResumeLayout(false);
			this.groupBoxSelection.ResumeLayout(false);
			this.cmuDetectTableSelection.ResumeLayout(false);
			((ISupportInitialize)(this.tbxMinCols)).EndInit();
			((ISupportInitialize)(this.tbxMinRows)).EndInit();
			((ISupportInitialize)(this.tbxMaxWrongRowsSkipped)).EndInit();
			((ISupportInitialize)(this.tbxMinRowBreaksBetweenTables)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
