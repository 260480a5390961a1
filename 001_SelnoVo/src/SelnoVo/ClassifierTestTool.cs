/*
 * A window for testing document-classification rules: the rules are edited in a grid, and you run
 * them against one document or against every matching file in a folder. A directory tree picks the
 * target. A file goes to the document viewer, and a folder fills a virtual file grid from the
 * panels list. Rules live in a DataTable bound to tableViewer. They are loaded, saved, exported
 * and fed to the classifier through the parser alias. The form also reads and writes
 * AppStartup.MainConfig, so that the last target and the last rules file come back the next time
 * it opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Bytescout.PDFExtractor;
using Bytescout.PDFViewer;
using DataTableRuleParser = ChannelWriter;
using BlockDescriptor = Worksheet;
using Classifier = PdfExtractor;
using TableViewer = NavigableDataGridView;

namespace SelnoVo
{
	/// <summary>
	/// Closing the window by the user only hides it, so one instance and its state can be shown
	/// again.
	/// </summary>
	public class ClassifierTestTool : Form
	{
		private const int MAX_TABLE_COLUMNS = 3;
		/// <summary>
		/// The two fixed leading grid columns (rule ID and type) use one string for Name,
		/// DataPropertyName and header, which is what binds them to the DataTable columns.
		/// </summary>
		private readonly DataGridViewTextBoxColumn colRuleID = new DataGridViewTextBoxColumn();
		private readonly DataGridViewTextBoxColumn colFieldType = new DataGridViewTextBoxColumn();
		/// <summary>
		/// Value columns added after the two fixed ones, in order. Its count gives the numeric
		/// suffix of the next column's name.
		/// </summary>
		private readonly List<DataGridViewTextBoxColumn> lstColumns = new List<DataGridViewTextBoxColumn>();
		/// <summary>
		/// One entry per listed folder file: [0] is the FileInfo and [1] is the joined matched rule
		/// IDs. [1] is null for a file not yet run and "" for a file that matched nothing.
		/// </summary>
		private List<object[]> panels = new List<object[]>();
		/// <summary>
		/// Set by grid edits and row add or delete, and cleared by load, reset and successful save.
		/// While it is set, replacing or closing the rules asks whether to save.
		/// </summary>
		private bool isDirty;
		/// <summary>
		/// Once the user answers Yes to a save prompt, later prompts are skipped and treated as Yes
		/// until the rules are reset or reloaded.
		/// </summary>
		private bool justSaved;
		/// <summary>
		/// Path of the current target, either a single file or a folder; btnRun_Click branches on
		/// which of the two exists.
		/// </summary>
		private string lastObjectFileName;
		/// <summary>
		/// Null while the rules have no file yet, which makes SaveRulesFile ask for a name.
		/// </summary>
		private string rulesFileName;
		private IContainer components;
		private SplitContainer splitMain;
		private DirectoryTree directoryTree;
		private PDFViewerControl pdfViewer;
		private SplitContainer splitRules;
		private TableViewer tableViewer;
		private ToolStrip toolStrip1;
		private ToolStripButton btnLoadRules;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton runButton;
		private ToolStripButton openPDF;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSplitButton btnSave;
		private ToolStripMenuItem saveAsMenu;
		private ToolStripSplitButton btnNew;
		private ToolStripMenuItem newMenu;
		private TabControl tabs;
		private TabPage tabTable;
		private TabPage tabText;
		private Button btnSaveText;
		private ToolStripSplitButton btnExport;
		private ToolStripMenuItem exportMenu;
		private ToolStripButton helpButton;
		private Label lblLeftPanelCaption;
		private Label lblRightPanelCaption;
		private DataGridView gridFiles;
		private DataGridViewTextBoxColumn imgColFile;
		private DataGridViewTextBoxColumn imgColPage;
		private TextBox txtResult;

		public ClassifierTestTool()
		{
			// The grid columns are created here before ResetTable binds a DataTable.
			// AutoGenerateColumns is off, so only these columns show.
			InitializeComponent();
			pdfViewer.RegistrationName = "";
			pdfViewer.RegistrationKey = "";
			string text;
			colRuleID.Name = text = (colRuleID.DataPropertyName = StringTable.Get(14483));
			colRuleID.HeaderText = text;
			colRuleID.ValueType = typeof(string);
			colRuleID.Width = 150;
			colFieldType.HeaderText = text = (colFieldType.DataPropertyName = StringTable.Get(14505));
			colFieldType.Name = text;
			colFieldType.ValueType = typeof(string);
			colFieldType.Width = 60;
			tableViewer.AutoGenerateColumns = false;
			tableViewer.Columns.AddRange(new DataGridViewColumn[2] { colRuleID, colFieldType });
			// Adds three value columns, so a fresh table has 5 grid columns: ID, type, and values
			// 1 to 3.
			int num = 0;
			while (num < 3)
			{
				AddTableColumn();
				num++;
			}
			ResetTable();
		}

		protected override void OnLoad(EventArgs e)
		{
			UpdateTitle();
			ShowViewer(true);
			// Restores the last target without firing directoryTreeSelectChanged. The actual open
			// is queued with BeginInvoke so that it runs after loading finishes.
			if (!string.IsNullOrEmpty(AppStartup.MainConfig.ClassifierToolLastObject))
			{
				if (File.Exists(AppStartup.MainConfig.ClassifierToolLastObject) || Directory.Exists(AppStartup.MainConfig.ClassifierToolLastObject))
				{
					try
					{
						directoryTree.SelectedNodeChanged -= directoryTreeSelectChanged;
						directoryTree.Select(AppStartup.MainConfig.ClassifierToolLastObject);
						// Lets the tree handle the selection while the handler is still detached.
						Application.DoEvents();
						if (File.Exists(AppStartup.MainConfig.ClassifierToolLastObject))
						{
							ShowViewer(true);
							BeginInvoke((Delegate)new MethodInvoker(SetLastPDFFile));
						}
						else
						{
							ShowViewer(false);
							BeginInvoke((Delegate)new MethodInvoker(SetLastPDFFolder));
						}
					}
					finally
					{
						directoryTree.SelectedNodeChanged += directoryTreeSelectChanged;
					}
				}
			}
			// The last rules file is also opened through BeginInvoke. If there is none, the table
			// starts from the built-in template.
			if (!string.IsNullOrEmpty(AppStartup.MainConfig.ClassifierToolLastRules) && File.Exists(AppStartup.MainConfig.ClassifierToolLastRules))
			{
				try
				{
					BeginInvoke((Delegate)new MethodInvoker(OpenLastRulesFile));
				}
				finally
				{
					directoryTree.SelectedNodeChanged += directoryTreeSelectChanged;
				}
			}
			else
			{
				ResetDocument();
			}
			// Owner must be set before the form is shown. The window is inset by 100 px
			// horizontally and 50 px vertically on each side of the owner.
			Rectangle bounds = Owner.Bounds;
			this.Bounds = new Rectangle(bounds.X + 100, bounds.Y + 50, bounds.Width - 200, bounds.Height - 100);
			base.OnLoad(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// A Cancel answer aborts the close. Yes saves to the current name, prompting only when
			// there is none.
			if (isDirty)
			{
				DialogResult dialogResult = HandleSaveRuleFileButtonState();
				if (dialogResult == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
				if (dialogResult == DialogResult.Yes)
				{
					SaveRulesFile(rulesFileName, false);
				}
				isDirty = false;
			}
			// Only a user close is turned into a hide after saving the config; other close reasons
			// let the form close.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				AppStartup.MainConfig.Save();
				e.Cancel = true;
				Hide();
			}
		}

		/// <summary>
		/// Shows a Yes/No/Cancel prompt naming the rules file, or a default label when there is
		/// none. A previous Yes (justSaved) returns Yes without asking.
		/// </summary>
		private DialogResult HandleSaveRuleFileButtonState()
		{
			if (justSaved)
			{
				return DialogResult.Yes;
			}
			string text = ((rulesFileName != null) ? Path.GetFileNameWithoutExtension(rulesFileName) : StringTable.Get(14511));
			DialogResult dialogResult = MessageBox.Show(StringTable.Get(14524) + text + StringTable.Get(14559), this.ProductName, MessageBoxButtons.YesNoCancel);
			if (dialogResult == DialogResult.Yes)
			{
				justSaved = true;
			}
			return dialogResult;
		}

		private void btnLoadObject_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Title = StringTable.Get(14550);
				openFileDialog.Filter = StringTable.Get(14564);
				// Uses the folder of the last file, or the last folder itself, as the starting
				// directory.
				openFileDialog.InitialDirectory = GetLastLoadedDirectory(lastObjectFileName);
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// Selecting the file in the tree triggers directoryTreeSelectChanged, which
					// does the actual open.
					directoryTree.Select(openFileDialog.FileName);
					Application.DoEvents();
				}
			}
		}

		private void btnNewRules_Click(object sender, EventArgs e)
		{
			if (isDirty)
			{
				DialogResult dialogResult = HandleSaveRuleFileButtonState();
				if (dialogResult == DialogResult.Cancel)
				{
					return;
				}
				if (dialogResult == DialogResult.Yes)
				{
					SaveRulesFile(rulesFileName, false);
				}
			}
			ResetTable();
		}

		private void btnLoadRules_Click(object sender, EventArgs e)
		{
			if (isDirty)
			{
				DialogResult dialogResult = HandleSaveRuleFileButtonState();
				if (dialogResult == DialogResult.Cancel)
				{
					return;
				}
				if (dialogResult == DialogResult.Yes)
				{
					SaveRulesFile(rulesFileName, false);
				}
			}
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Title = StringTable.Get(14752);
				openFileDialog.Filter = StringTable.Get(14782);
				openFileDialog.InitialDirectory = AppStartup.MainConfig.ClassifierToolLastRulesFolder;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					OpenRulesFile(openFileDialog.FileName);
					tableViewer.Focus();
				}
			}
		}

		private void btnSaveRules_Click(object sender, EventArgs e)
		{
			SaveRulesFile(rulesFileName);
		}

		private void btnSaveRulesAs_Click(object sender, EventArgs e)
		{
			SaveRulesFile(rulesFileName, true);
		}

		private void btnRun_Click(object sender, EventArgs eventArgs)
		{
			// Commits any cell still being edited so that the DataTable holds it before it is
			// serialized.
			tableViewer.EndEdit(DataGridViewDataErrorContexts.Commit);
			DataTable dataTable = (DataTable)tableViewer.DataSource;
			this.Cursor = Cursors.WaitCursor;
			UseWaitCursor = true;
			toolStrip1.Enabled = false;
			txtResult.Text = string.Empty;
			Application.DoEvents();
			string item = string.Empty;
			try
			{
				using (DataTableRuleParser dataTableRuleParser = new DataTableRuleParser())
				{
					dataTableRuleParser.SetDataTable(dataTable);
					MemoryStream memoryStream = new MemoryStream();
					// Serializes the rule table into memory, and the classifier loads its patterns
					// from that stream.
					dataTableRuleParser.Write(memoryStream, 0, StringTable.Get(14631));
					using (Classifier classifier = new Classifier())
					{
						classifier.OCRMode = OCRMode.Auto;
						classifier.CacheFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), StringTable.Get(14649));
						classifier.OCRMaximizeCPUUtilization = true;
						classifier.LoadPatterns(memoryStream, true);
						ResetCellColors();
						Application.DoEvents();
						// An existing file is matched alone. Otherwise lastObjectFileName is
						// treated as a folder, and every listed file in panels is matched.
						if (File.Exists(lastObjectFileName))
						{
							string[] matchingRuleIDs = classifier.MatchFile(lastObjectFileName);
							tableViewer.ClearSelection();
							// Every rule-ID cell is first painted pink. Then each returned ID
							// turns the first row with that exact ID green, so a rule that did not
							// match stays pink.
							for (int i = 0; i < dataTable.Rows.Count; i++)
							{
								tableViewer[0, i].Style.BackColor = Color.LightPink;
							}
							foreach (string s in matchingRuleIDs)
							{
								int num = -1;
								for (int j = 0; j < dataTable.Rows.Count; j++)
								{
									string text = dataTable.Rows[j][0] as string;
									if (text == s)
									{
										num = j;
										break;
									}
								}
								if (num != -1)
								{
									tableViewer[0, num].Style.BackColor = Color.LightGreen;
								}
							}
							tableViewer.Refresh();
							StringBuilder stringBuilder = new StringBuilder();
							string[] array = matchingRuleIDs;
							foreach (string text2 in array)
							{
								stringBuilder.Append(StringTable.Get(14644) + text2 + StringTable.Get(14688));
							}
							// Drops the final character that the last appended suffix left, so the
							// list does not end with a trailing separator.
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Length--;
							}
							item = string.Format(StringTable.Get(14706), lastObjectFileName, Path.GetFileName(lastObjectFileName), string.Join(StringTable.Get(15092), matchingRuleIDs.Select((string s) => StringTable.Get(8711) + s + StringTable.Get(8711))), stringBuilder);
						}
						else
						{
							if (panels.Count > 0)
							{
								// Clears earlier results so the file names show grey until each
								// file is matched again.
								foreach (object[] item2 in panels)
								{
									item2[1] = null;
								}
								gridFiles.Refresh();
								Application.DoEvents();
							}
							StringBuilder stringBuilder2 = new StringBuilder();
							StringBuilder stringBuilder3 = new StringBuilder();
							// The padding width is the longest file name plus one. For example,
							// names of 5 and 9 characters give 10, so "a.pdf" is padded with 5
							// spaces and the match lists line up.
							int num2 = panels.Count > 0 ? panels.Max((object[] x) => ((FileInfo)x[0]).Name.Length + 1) : 0;
							stringBuilder2.AppendLine(StringTable.Get(14857) + lastObjectFileName + StringTable.Get(14851)).AppendLine();
							for (int k = 0; k < panels.Count; k++)
							{
								FileInfo fileInfo = (FileInfo)panels[k][0];
								// Files that no longer exist are skipped and keep a null result.
								if (fileInfo.Exists)
								{
									string[] matchingRuleIDs2 = classifier.MatchFile(fileInfo.FullName);
									StringBuilder stringBuilder4 = new StringBuilder();
									string[] array2 = matchingRuleIDs2;
									foreach (string text3 in array2)
									{
										stringBuilder4.Append(StringTable.Get(14644) + text3 + StringTable.Get(14688));
									}
									if (stringBuilder4.Length > 0)
									{
										stringBuilder4.Length--;
									}
									stringBuilder2.AppendLine(fileInfo.Name.PadRight(num2) + StringTable.Get(14853) + string.Join(StringTable.Get(15092), matchingRuleIDs2.Select((string s) => StringTable.Get(8729) + s + StringTable.Get(8729))));
									stringBuilder3.AppendLine(string.Format(StringTable.Get(14854), fileInfo.FullName, fileInfo.Name, string.Join(StringTable.Get(15092), matchingRuleIDs2.Select((string s) => StringTable.Get(8731) + s + StringTable.Get(8731))), stringBuilder4));
									panels[k][1] = ((matchingRuleIDs2 == null || matchingRuleIDs2.Length == 0) ? "" : string.Join(StringTable.Get(15092), matchingRuleIDs2));
									// Moves the file grid's current cell to this row, and DoEvents
									// repaints the grid between files.
									gridFiles.CurrentCell = gridFiles.Rows[k].Cells[0];
									Application.DoEvents();
								}
							}
							// The summary holds one padded line per file, then a second section
							// with one formatted block per file.
							stringBuilder2.AppendLine().AppendLine().AppendLine(StringTable.Get(15256))
								.AppendLine(stringBuilder3.ToString());
							item = stringBuilder2.ToString();
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName);
			}
			finally
			{
				this.Cursor = Cursors.Default;
				UseWaitCursor = false;
				toolStrip1.Enabled = true;
				AdjustButtonStates();
			}
			// These run after the finally block. After an exception, item is still empty, so the
			// results tab shows blank text.
			tabs.SelectedIndex = 1;
			txtResult.Text = item;
		}

		/// <summary>
		/// Restores the rule-ID column to the grid's default background, removing the pink and
		/// green match marks.
		/// </summary>
		private void ResetCellColors()
		{
			foreach (DataGridViewRow row in tableViewer.Rows)
			{
				row.Cells[0].Style.BackColor = tableViewer.DefaultCellStyle.BackColor;
			}
		}

		private void newMenu_Click(object sender, EventArgs e)
		{
			if (isDirty)
			{
				DialogResult dialogResult = HandleSaveRuleFileButtonState();
				if (dialogResult == DialogResult.Cancel)
				{
					return;
				}
				if (dialogResult == DialogResult.Yes)
				{
					SaveRulesFile(rulesFileName, false);
				}
			}
			ResetDocument();
		}

		/// <summary>
		/// Loads a built-in rule template from a string table entry through the parser's avpu
		/// method and fills the grid with it, so a new document starts with sample rules and no
		/// file name.
		/// </summary>
		private void ResetDocument()
		{
			string s = StringTable.Get(15255);
			using (MemoryStream memoryStream = new MemoryStream(Encoding.Default.GetBytes(s)))
			{
				using (DataTableRuleParser dataTableRuleParser = new DataTableRuleParser())
				{
					dataTableRuleParser.avpu(memoryStream, FileFormat.Auto, StringTable.Get(9218));
					FillRuleTable(dataTableRuleParser);
				}
			}
			isDirty = false;
			justSaved = false;
			UpdateTitle();
			AdjustButtonStates();
		}

		private void directoryTreeSelectChanged(object sender, TreeViewEventArgs e)
		{
			// Reselecting the current target does nothing. Otherwise match colours are cleared and
			// a file or a folder is opened.
			DirectoryTreeItem tag = (DirectoryTreeItem)e.Node.Tag;
			string text = tag.path;
			if (text == lastObjectFileName)
			{
				return;
			}
			ResetCellColors();
			if (!tag.isDirectory)
			{
				ShowViewer(true);
				OpenObject(text);
				return;
			}
			ShowViewer(false);
			LoadObject(text);
		}

		private void ShowViewer(bool showPdf)
		{
			// Always switches to the first tab, where the document viewer and the file grid share
			// space. Only one of them is shown and it fills the tab, and a call for the one
			// already visible does no more.
			tabs.SelectedIndex = 0;
			try
			{
				splitRules.Panel2.SuspendLayout();
				if (showPdf)
				{
					if (pdfViewer.Visible)
					{
						return;
					}
					pdfViewer.Dock = DockStyle.Fill;
					gridFiles.Hide();
					pdfViewer.Show();
				}
				else
				{
					if (gridFiles.Visible)
					{
						return;
					}
					gridFiles.Dock = DockStyle.Fill;
					pdfViewer.Hide();
					gridFiles.Show();
				}
			}
			finally
			{
				splitRules.Panel2.ResumeLayout(false);
			}
		}

		private void UpdateTitle()
		{
			// The title joins the rules file name, the target name and a fixed suffix, with a
			// separator between them. Missing items fall back to placeholder strings.
			string result = (string.IsNullOrEmpty(rulesFileName) ? StringTable.Get(9220) : Path.GetFileName(rulesFileName));
			string result2;
			if (File.Exists(lastObjectFileName))
			{
				result2 = Path.GetFileName(lastObjectFileName);
			}
			else if (Directory.Exists(lastObjectFileName))
			{
				result2 = Path.GetFileName(lastObjectFileName);
			}
			else
			{
				result2 = StringTable.Get(9237);
			}
			string result3 = StringTable.Get(9256);
			this.Text = result + StringTable.Get(9279) + result2 + StringTable.Get(9279) + result3;
		}

		private void AdjustButtonStates()
		{
			// Run needs a target. Export and save need more than one grid row. Saving results
			// needs the first listed file to have a result.
			runButton.Enabled = !string.IsNullOrEmpty(lastObjectFileName);
			btnSave.Enabled = tableViewer.Rows.Count > 1;
			btnExport.Enabled = tableViewer.Rows.Count > 1;
			btnSaveText.Enabled = panels != null && panels.Count > 0 && panels[0][1] != null;
		}

		private void OpenObject(string fileName)
		{
			toolStrip1.Enabled = false;
			this.UseWaitCursor = true;
			pdfViewer.Cursor = Cursors.WaitCursor;
			try
			{
				// If the viewer rejects the file, the exception skips the next two lines, so the
				// previous target stays current.
				pdfViewer.InputFile = fileName;
				lastObjectFileName = fileName;
				AppStartup.MainConfig.ClassifierToolLastObject = fileName;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName);
			}
			finally
			{
				this.UseWaitCursor = false;
				pdfViewer.Cursor = Cursors.Default;
				toolStrip1.Enabled = true;
			}
			UpdateTitle();
			AdjustButtonStates();
		}

		private void LoadObject(string path)
		{
			// Allowed extensions, compared against the lower-cased extension of each file.
			List<string> obj = new List<string>();
			obj.Add(StringTable.Get(9267));
			obj.Add(StringTable.Get(9270));
			obj.Add(StringTable.Get(9293));
			obj.Add(StringTable.Get(9280));
			obj.Add(StringTable.Get(9286));
			obj.Add(StringTable.Get(9309));
			obj.Add(StringTable.Get(9296));
			obj.Add(StringTable.Get(9302));
			lastObjectFileName = path;
			AppStartup.MainConfig.ClassifierToolLastObject = path;
			panels.Clear();
			if (!string.IsNullOrEmpty(path))
			{
				// Lists only the top level of the folder. The folder must exist, or GetFiles
				// throws here uncaught.
				FileInfo[] files = new DirectoryInfo(path).GetFiles();
				for (int i = 0; i < files.Length; i++)
				{
					FileInfo fileInfo = files[i];
					string text = fileInfo.Extension.ToLower();
					if (obj.Contains(text))
					{
						panels.Add(new object[2] { fileInfo, null });
					}
				}
			}
			// The file grid is in virtual mode, so setting RowCount is enough; cells are then
			// pulled from panels by GridFiles_CellValueNeeded.
			gridFiles.RowCount = panels.Count;
			UpdateTitle();
			AdjustButtonStates();
		}

		private void ResetTable()
		{
			// Builds an empty table with the two fixed columns and one extra column for each grid
			// column past index 1. Five grid columns give extra columns with suffixes 1 to 3. The
			// method also forgets the file name and the dirty flag.
			DataTable dataTable = new DataTable(StringTable.Get(9325));
			dataTable.Columns.Add(new DataColumn
			{
				DataType = typeof(string),
				ColumnName = StringTable.Get(9341)
			});
			dataTable.Columns.Add(new DataColumn
			{
				DataType = typeof(string),
				ColumnName = StringTable.Get(9331)
			});
			for (int num = 2; num < tableViewer.Columns.Count; num++)
			{
				if (num >= dataTable.Columns.Count)
				{
					dataTable.Columns.Add(new DataColumn
					{
						DataType = typeof(string),
						ColumnName = StringTable.Get(9609) + (num - 1).ToString()
					});
				}
			}
			tableViewer.DataSource = dataTable;
			isDirty = false;
			justSaved = false;
			rulesFileName = null;
			UpdateTitle();
			AdjustButtonStates();
		}

		private void OpenRulesFile(string fileName)
		{
			using (DataTableRuleParser dataTableRuleParser = new DataTableRuleParser())
			{
				// FillRuleTable calls ResetTable, which clears rulesFileName, so the name is set
				// only after filling.
				dataTableRuleParser.avpu(fileName, FileFormat.Auto, StringTable.Get(9605));
				FillRuleTable(dataTableRuleParser);
			}
			rulesFileName = fileName;
			AppStartup.MainConfig.ClassifierToolLastRules = fileName;
			AppStartup.MainConfig.ClassifierToolLastRulesFolder = Path.GetDirectoryName(fileName);
			isDirty = false;
			justSaved = false;
			UpdateTitle();
			AdjustButtonStates();
		}

		private void SaveRulesFile(string fileName, bool forceQuestion = false)
		{
			// Asks for a path when there is no name yet or when Save As forces it. Cancelling
			// returns without saving and leaves isDirty unchanged.
			if (fileName == null || forceQuestion)
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.Title = StringTable.Get(9607);
				saveFileDialog.Filter = StringTable.Get(9616);
				saveFileDialog.FilterIndex = 2;
				saveFileDialog.DefaultExt = StringTable.Get(9497);
				saveFileDialog.FileName = ((fileName != null) ? Path.GetFileName(fileName) : StringTable.Get(9500));
				saveFileDialog.OverwritePrompt = true;
				saveFileDialog.InitialDirectory = AppStartup.MainConfig.ClassifierToolLastRulesFolder;
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				fileName = saveFileDialog.FileName;
				AppStartup.MainConfig.ClassifierToolLastRules = fileName;
				AppStartup.MainConfig.ClassifierToolLastRulesFolder = Path.GetDirectoryName(fileName);
			}
			using (DataTableRuleParser dataTableRuleParser = new DataTableRuleParser())
			{
				dataTableRuleParser.SetDataTable((DataTable)tableViewer.DataSource);
				dataTableRuleParser.Write(fileName, 0, StringTable.Get(9504));
			}
			rulesFileName = fileName;
			isDirty = false;
			UpdateTitle();
		}

		private int AddTableColumn()
		{
			DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			string text;
			// Column number is the count of value columns plus one. With three value columns, the
			// next one gets suffix 4.
			dataGridViewTextBoxColumn.Name = text = (dataGridViewTextBoxColumn.DataPropertyName = StringTable.Get(9506) + (lstColumns.Count + 1).ToString());
			dataGridViewTextBoxColumn.HeaderText = text;
			dataGridViewTextBoxColumn.ValueType = typeof(string);
			dataGridViewTextBoxColumn.Width = 120;
			lstColumns.Add(dataGridViewTextBoxColumn);
			return tableViewer.Columns.Add(dataGridViewTextBoxColumn);
		}

		/// <summary>
		/// Rebuilds the table from the parser's first worksheet, one row per sheet row, and adds
		/// columns as needed.
		/// </summary>
		private void FillRuleTable(DataTableRuleParser drp)
		{
			ResetTable();
			BlockDescriptor blockDescriptor = drp.Worksheets[0];
			for (int row = 0; row <= blockDescriptor.LastRowIndex; row++)
			{
				List<object> list = new List<object>();
				list.Add(blockDescriptor.GetCell(row, 0).Text);
				// If sheet column 1 holds one of the two type keywords (any case), it becomes the
				// type and values start at column 2. Otherwise the default type is used and column
				// 1 is read as the first value.
				string text = StringTable.Get(9534);
				string text2 = blockDescriptor.GetCell(row, 1).Text.Trim();
				int num = 1;
				if (string.Compare(text2, StringTable.Get(9523), StringComparison.OrdinalIgnoreCase) == 0)
				{
					text = StringTable.Get(9523);
					num = 2;
				}
				else if (string.Compare(text2, StringTable.Get(9534), StringComparison.OrdinalIgnoreCase) == 0)
				{
					text = StringTable.Get(9534);
					num = 2;
				}
				list.Add(text);
				// Blank values are dropped and the rest shift left. For example, the cells [R1, a,
				// "", b] with no type keyword give [R1, default type, a, b, ""].
				for (int i = num; i <= blockDescriptor.LastColumnIndex; i++)
				{
					string text3 = blockDescriptor.GetCell(row, i).Text.Trim();
					if (!string.IsNullOrEmpty(text3))
					{
						list.Add(text3);
					}
				}
				// The trailing empty cell keeps a blank column after the last value for new input.
				list.Add("");
				DataTable dataTable = (DataTable)tableViewer.DataSource;
				// Adds data columns and grid columns until the row fits. A row of 6 items on a
				// 5-column table adds one data column, whose suffix is 4.
				for (int j = 2; j < list.Count; j++)
				{
					if (j >= dataTable.Columns.Count)
					{
						DataColumnCollection columns = dataTable.Columns;
						DataColumn dataColumn = new DataColumn();
						dataColumn.DataType = typeof(string);
						int num2 = j;
						dataColumn.ColumnName = StringTable.Get(9527) + (num2 - 1).ToString();
						columns.Add(dataColumn);
					}
					if (j >= tableViewer.Columns.Count)
					{
						AddTableColumn();
					}
				}
				dataTable.Rows.Add(list.ToArray());
			}
			int k = 0;
			while (k < tableViewer.RowCount)
			{
				DataGridViewCell dataGridViewCell = tableViewer[1, k];
				// The type column is coloured by value: the first keyword gets AliceBlue, and
				// anything else gets LightYellow.
				dataGridViewCell.Style.BackColor = ((dataGridViewCell.Value as string == StringTable.Get(9523)) ? Color.AliceBlue : Color.LightYellow);
				k++;
			}
		}

		private void tableViewer_CellValueChanged(object sender, DataGridViewCellEventArgs eventArgs)
		{
			if (eventArgs.ColumnIndex != 1)
			{
				return;
			}
			DataGridViewCell dataGridViewCell = tableViewer[eventArgs.ColumnIndex, eventArgs.RowIndex];
			dataGridViewCell.Style.BackColor = ((dataGridViewCell.Value as string == StringTable.Get(9539)) ? Color.AliceBlue : Color.LightYellow);
		}

		/// <summary>
		/// Clicking the type column never opens an editor. It switches the cell between two values
		/// and cancels the edit, and CellValueChanged then recolours it.
		/// </summary>
		private void tableViewer_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs eventArgs)
		{
			if (eventArgs.ColumnIndex != 1)
			{
				return;
			}
			string value = tableViewer[eventArgs.ColumnIndex, eventArgs.RowIndex].Value as string;
			value = ((value == StringTable.Get(9543)) ? StringTable.Get(9560) : StringTable.Get(9543));
			tableViewer[eventArgs.ColumnIndex, eventArgs.RowIndex].Value = value;
			eventArgs.Cancel = true;
		}

		private void tableViewer_CellEndEdit(object sender, DataGridViewCellEventArgs eventArgs)
		{
			// Typing into the last column adds one grid column and one data column, so an empty
			// column stays at the end. The data column's suffix is the edited column index;
			// editing column 4 gives suffix 4.
			if (eventArgs.ColumnIndex == tableViewer.Columns.Count - 1)
			{
				if (!string.IsNullOrEmpty(tableViewer[eventArgs.ColumnIndex, eventArgs.RowIndex].Value as string))
				{
					AddTableColumn();
					DataTable obj = (DataTable)tableViewer.DataSource;
					DataColumnCollection columns = obj.Columns;
					DataColumn dataColumn = new DataColumn();
					dataColumn.DataType = typeof(string);
					dataColumn.ColumnName = StringTable.Get(9564) + eventArgs.ColumnIndex.ToString();
					columns.Add(dataColumn);
				}
			}
			isDirty = true;
			AdjustButtonStates();
		}

		private void tableViewer_UserAddedRow(object sender, DataGridViewRowEventArgs e)
		{
			isDirty = true;
			AdjustButtonStates();
		}

		private void tableViewer_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
			isDirty = true;
			AdjustButtonStates();
		}

		private void tableViewer_UserAddedRowDefaults(object sender, DataGridViewRowEventArgs e)
		{
			// New rows start with a preset value in the named column.
			e.Row.Cells[StringTable.Get(9576)].Value = StringTable.Get(9582);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// F5 is consumed even while Run is disabled. Escape hides the form without the save
			// prompt that closing gives.
			if (keyData == Keys.F5)
			{
				if (runButton.Enabled)
				{
					btnRun_Click(this, EventArgs.Empty);
				}
				return true;
			}
			if (keyData == Keys.Escape)
			{
				Hide();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		private void GridFiles_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			// Rows outside panels get no value, since the row count can briefly differ from the
			// list.
			if (e.RowIndex < 0 || e.RowIndex >= panels.Count)
			{
				return;
			}
			object[] array = panels[e.RowIndex];
			if (e.ColumnIndex == 0)
			{
				e.Value = ((FileInfo)array[0]).Name;
			}
			else if (e.ColumnIndex == 1)
			{
				e.Value = array[1] ?? "";
			}
		}

		private void GridFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex >= 0 && e.RowIndex < panels.Count && e.ColumnIndex == 0)
			{
				// File names with no run result (null) are drawn in grey.
				e.CellStyle.ForeColor = ((panels[e.RowIndex][1] == null) ? SystemColors.GrayText : SystemColors.WindowText);
			}
		}

		/// <summary>
		/// Serializes the table to memory and decodes it as UTF-8. Csv2Table.ConvertCsv2HtmlTable
		/// converts the text, which is wrapped in two fixed strings and put on the clipboard as
		/// text.
		/// </summary>
		private void CopyAsTable_Click(object sender, EventArgs e)
		{
			try
			{
				using (DataTableRuleParser dataTableRuleParser = new DataTableRuleParser())
				{
					dataTableRuleParser.SetDataTable((DataTable)tableViewer.DataSource);
					using (MemoryStream memoryStream = new MemoryStream())
					{
						dataTableRuleParser.Write(memoryStream, 0, StringTable.Get(9571));
						string text = Encoding.UTF8.GetString(memoryStream.ToArray());
						text = Csv2Table.ConvertCsv2HtmlTable(text);
						Clipboard.SetText(StringTable.Get(9573) + text + StringTable.Get(9913));
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName);
			}
		}

		private void CopyAsCSV_Click(object sender, EventArgs e)
		{
			try
			{
				using (DataTableRuleParser dataTableRuleParser = new DataTableRuleParser())
				{
					dataTableRuleParser.SetDataTable((DataTable)tableViewer.DataSource);
					using (MemoryStream memoryStream = new MemoryStream())
					{
						dataTableRuleParser.Write(memoryStream, 0, StringTable.Get(9916));
						Clipboard.SetText(Encoding.UTF8.GetString(memoryStream.ToArray()));
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName);
			}
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			// Launches the help target through the shell, and any launch failure is shown in a
			// message box.
			Process process = new Process();
			process.StartInfo.FileName = StringTable.Get(9918);
			process.StartInfo.UseShellExecute = true;
			try
			{
				process.Start();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName);
			}
		}

		private void tableViewer_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
		}

		private void directoryTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs eventArgs)
		{
			// Only a right click on a file node opens the menu. Its single item starts a process,
			// with the file path between two fixed strings as its argument.
			if (eventArgs.Button != MouseButtons.Right)
			{
				return;
			}
			DirectoryTreeItem tag = eventArgs.Node.Tag as DirectoryTreeItem;
			if (tag == null || tag.isDirectory)
			{
				return;
			}
			string path = tag.path;
			if (!string.IsNullOrEmpty(path))
			{
				ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
				contextMenuStrip.Items.Add(new ToolStripMenuItem(StringTable.Get(9962), null, (object s, EventArgs args) => Process.Start(new ProcessStartInfo
				{
					FileName = StringTable.Get(8733),
					Arguments = StringTable.Get(8724) + path + StringTable.Get(8741)
				})));
				contextMenuStrip.Show(directoryTree, eventArgs.Location);
			}
		}

		private void saveTextButton_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title = StringTable.Get(9981);
			saveFileDialog.Filter = StringTable.Get(9736);
			saveFileDialog.DefaultExt = StringTable.Get(9761);
			saveFileDialog.FileName = StringTable.Get(9764);
			saveFileDialog.OverwritePrompt = true;
			// The dialog starts in the last target's folder, or in the last folder itself.
			saveFileDialog.InitialDirectory = GetLastLoadedDirectory(AppStartup.MainConfig.ClassifierToolLastObject);
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				File.WriteAllText(saveFileDialog.FileName, txtResult.Text);
			}
		}

		/// <summary>
		/// For an existing file, returns its folder. Anything else is returned unchanged:
		/// "C:\docs\a.pdf" gives "C:\docs", while a folder or a missing path comes back as is.
		/// </summary>
		private string GetLastLoadedDirectory(string p)
		{
			if (string.IsNullOrEmpty(p))
			{
				return p;
			}
			if (File.Exists(p))
			{
				return Path.GetDirectoryName(p);
			}
			return p;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires their events. The document viewer and the
		/// file grid are both placed hidden on the first tab, and ShowViewer later shows one of
		/// them docked to fill it.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
			this.splitMain = new SplitContainer();
			this.directoryTree = new DirectoryTree();
			this.lblLeftPanelCaption = new Label();
			this.splitRules = new SplitContainer();
			this.tableViewer = new TableViewer();
			this.lblRightPanelCaption = new Label();
			this.tabs = new TabControl();
			this.tabTable = new TabPage();
			this.pdfViewer = new PDFViewerControl();
			this.gridFiles = new DataGridView();
			this.imgColFile = new DataGridViewTextBoxColumn();
			this.imgColPage = new DataGridViewTextBoxColumn();
			this.tabText = new TabPage();
			this.btnSaveText = new Button();
			this.txtResult = new TextBox();
			this.toolStrip1 = new ToolStrip();
			this.openPDF = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.btnNew = new ToolStripSplitButton();
			this.newMenu = new ToolStripMenuItem();
			this.btnLoadRules = new ToolStripButton();
			this.btnSave = new ToolStripSplitButton();
			this.saveAsMenu = new ToolStripMenuItem();
			this.btnExport = new ToolStripSplitButton();
			this.exportMenu = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.runButton = new ToolStripButton();
			this.helpButton = new ToolStripButton();
			((ISupportInitialize)this.splitMain).BeginInit();
			this.splitMain.Panel1.SuspendLayout();
			this.splitMain.Panel2.SuspendLayout();
			this.splitMain.SuspendLayout();
			((ISupportInitialize)this.splitRules).BeginInit();
			this.splitRules.Panel1.SuspendLayout();
			this.splitRules.Panel2.SuspendLayout();
			this.splitRules.SuspendLayout();
			((ISupportInitialize)this.tableViewer).BeginInit();
			this.tabs.SuspendLayout();
			this.tabTable.SuspendLayout();
			((ISupportInitialize)this.gridFiles).BeginInit();
			this.tabText.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			this.splitMain.Dock = DockStyle.Fill;
			this.splitMain.Location = new Point(0, 34);
			this.splitMain.Margin = new Padding(4, 5, 4, 5);
			this.splitMain.Name = StringTable.Get(9802);
			this.splitMain.Panel1.Controls.Add(this.directoryTree);
			this.splitMain.Panel1.Controls.Add(this.lblLeftPanelCaption);
			this.splitMain.Panel2.Controls.Add(this.splitRules);
			this.splitMain.Size = new Size(1580, 937);
			this.splitMain.SplitterDistance = 339;
			this.splitMain.SplitterWidth = 6;
			this.splitMain.TabIndex = 0;
			this.splitMain.TabStop = false;
			this.directoryTree.Dock = DockStyle.Fill;
			this.directoryTree.Location = new Point(0, 35);
			this.directoryTree.Margin = new Padding(6, 8, 6, 8);
			this.directoryTree.Name = StringTable.Get(9818);
			this.directoryTree.SelectedPath = null;
			this.directoryTree.Size = new Size(339, 902);
			this.directoryTree.TabIndex = 0;
			this.directoryTree.SelectedNodeChanged += new TreeViewEventHandler(this.directoryTreeSelectChanged);
			this.directoryTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.directoryTree_NodeMouseClick);
			this.lblLeftPanelCaption.BackColor = Color.SteelBlue;
			this.lblLeftPanelCaption.Dock = DockStyle.Top;
			this.lblLeftPanelCaption.ForeColor = Color.White;
			this.lblLeftPanelCaption.Location = new Point(0, 0);
			this.lblLeftPanelCaption.Margin = new Padding(4, 0, 4, 0);
			this.lblLeftPanelCaption.Name = StringTable.Get(9836);
			this.lblLeftPanelCaption.Size = new Size(339, 35);
			this.lblLeftPanelCaption.TabIndex = 1;
			this.lblLeftPanelCaption.Text = StringTable.Get(9829);
			this.lblLeftPanelCaption.TextAlign = ContentAlignment.MiddleLeft;
			this.splitRules.Dock = DockStyle.Fill;
			this.splitRules.FixedPanel = FixedPanel.Panel1;
			this.splitRules.Location = new Point(0, 0);
			this.splitRules.Margin = new Padding(4, 5, 4, 5);
			this.splitRules.Name = StringTable.Get(10126);
			this.splitRules.Orientation = Orientation.Horizontal;
			this.splitRules.Panel1.Controls.Add(this.tableViewer);
			this.splitRules.Panel1.Controls.Add(this.lblRightPanelCaption);
			this.splitRules.Panel2.Controls.Add(this.tabs);
			this.splitRules.Size = new Size(1235, 937);
			this.splitRules.SplitterDistance = 220;
			this.splitRules.SplitterWidth = 6;
			this.splitRules.TabIndex = 6;
			this.splitRules.TabStop = false;
			this.tableViewer.AllowUserToResizeRows = false;
			this.tableViewer.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			this.tableViewer.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.tableViewer.Dock = DockStyle.Fill;
			this.tableViewer.Location = new Point(0, 35);
			this.tableViewer.Margin = new Padding(4, 5, 4, 5);
			this.tableViewer.MultiSelect = false;
			this.tableViewer.Name = StringTable.Get(10142);
			this.tableViewer.RowHeadersVisible = false;
			this.tableViewer.RowHeadersWidth = 62;
			this.tableViewer.Size = new Size(1235, 185);
			this.tableViewer.TabIndex = 1;
			this.tableViewer.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.tableViewer_CellBeginEdit);
			this.tableViewer.CellEndEdit += new DataGridViewCellEventHandler(this.tableViewer_CellEndEdit);
			this.tableViewer.CellValueChanged += new DataGridViewCellEventHandler(this.tableViewer_CellValueChanged);
			this.tableViewer.DefaultValuesNeeded += new DataGridViewRowEventHandler(this.tableViewer_UserAddedRowDefaults);
			this.tableViewer.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.tableViewer_RowPrePaint);
			this.tableViewer.UserAddedRow += new DataGridViewRowEventHandler(this.tableViewer_UserAddedRow);
			this.tableViewer.UserDeletedRow += new DataGridViewRowEventHandler(this.tableViewer_UserDeletedRow);
			this.lblRightPanelCaption.BackColor = Color.SteelBlue;
			this.lblRightPanelCaption.Dock = DockStyle.Top;
			this.lblRightPanelCaption.ForeColor = Color.White;
			this.lblRightPanelCaption.Location = new Point(0, 0);
			this.lblRightPanelCaption.Margin = new Padding(4, 0, 4, 0);
			this.lblRightPanelCaption.Name = StringTable.Get(10155);
			this.lblRightPanelCaption.Size = new Size(1235, 35);
			this.lblRightPanelCaption.TabIndex = 2;
			this.lblRightPanelCaption.Text = StringTable.Get(10144);
			this.lblRightPanelCaption.TextAlign = ContentAlignment.MiddleLeft;
			this.tabs.Controls.Add(this.tabTable);
			this.tabs.Controls.Add(this.tabText);
			this.tabs.Dock = DockStyle.Fill;
			this.tabs.Location = new Point(0, 0);
			this.tabs.Margin = new Padding(4, 5, 4, 5);
			this.tabs.Name = StringTable.Get(10206);
			this.tabs.SelectedIndex = 0;
			this.tabs.ShowToolTips = true;
			this.tabs.Size = new Size(1235, 711);
			this.tabs.TabIndex = 2;
			this.tabs.TabStop = false;
			this.tabTable.Controls.Add(this.pdfViewer);
			this.tabTable.Controls.Add(this.gridFiles);
			this.tabTable.Location = new Point(4, 29);
			this.tabTable.Margin = new Padding(4, 5, 4, 5);
			this.tabTable.Name = StringTable.Get(10219);
			this.tabTable.Padding = new Padding(4, 5, 4, 5);
			this.tabTable.Size = new Size(1227, 678);
			this.tabTable.TabIndex = 0;
			this.tabTable.Text = StringTable.Get(10237);
			this.tabTable.ToolTipText = StringTable.Get(9989);
			this.tabTable.UseVisualStyleBackColor = true;
			this.pdfViewer.BackColor = SystemColors.AppWorkspace;
			this.pdfViewer.DisplayAttachments = false;
			this.pdfViewer.Location = new Point(9, 9);
			this.pdfViewer.Margin = new Padding(4, 5, 4, 5);
			this.pdfViewer.Name = StringTable.Get(10024);
			this.pdfViewer.RegistrationKey = null;
			this.pdfViewer.RegistrationName = null;
			this.pdfViewer.ResetRotationOnPageChange = true;
			this.pdfViewer.Size = new Size(316, 220);
			this.pdfViewer.TabIndex = 5;
			this.pdfViewer.TabStop = false;
			this.pdfViewer.Visible = false;
			this.gridFiles.AllowUserToAddRows = false;
			this.gridFiles.AllowUserToDeleteRows = false;
			this.gridFiles.AllowUserToOrderColumns = true;
			this.gridFiles.AllowUserToResizeRows = false;
			alternatingCellStyle.BackColor = Color.WhiteSmoke;
			this.gridFiles.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
			this.gridFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridFiles.Columns.AddRange(new DataGridViewColumn[] { this.imgColFile, this.imgColPage });
			this.gridFiles.Location = new Point(334, 9);
			this.gridFiles.Margin = new Padding(4, 5, 4, 5);
			this.gridFiles.MultiSelect = false;
			this.gridFiles.Name = StringTable.Get(10021);
			this.gridFiles.RowHeadersVisible = false;
			this.gridFiles.RowHeadersWidth = 62;
			this.gridFiles.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.gridFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.gridFiles.ShowCellErrors = false;
			this.gridFiles.ShowEditingIcon = false;
			this.gridFiles.ShowRowErrors = false;
			this.gridFiles.Size = new Size(316, 220);
			this.gridFiles.StandardTab = true;
			this.gridFiles.TabIndex = 5;
			this.gridFiles.VirtualMode = true;
			this.gridFiles.Visible = false;
			this.gridFiles.CellFormatting += new DataGridViewCellFormattingEventHandler(this.GridFiles_CellFormatting);
			this.gridFiles.CellValueNeeded += new DataGridViewCellValueEventHandler(this.GridFiles_CellValueNeeded);
			this.imgColFile.HeaderText = StringTable.Get(10033);
			this.imgColFile.MinimumWidth = 8;
			this.imgColFile.Name = StringTable.Get(10033);
			this.imgColFile.ReadOnly = true;
			this.imgColFile.Width = 200;
			this.imgColPage.HeaderText = StringTable.Get(10036);
			this.imgColPage.MinimumWidth = 8;
			this.imgColPage.Name = StringTable.Get(10036);
			this.imgColPage.ReadOnly = true;
			this.imgColPage.Width = 400;
			this.tabText.Controls.Add(this.btnSaveText);
			this.tabText.Controls.Add(this.txtResult);
			this.tabText.Location = new Point(4, 29);
			this.tabText.Margin = new Padding(4, 5, 4, 5);
			this.tabText.Name = StringTable.Get(10060);
			this.tabText.Padding = new Padding(4, 5, 4, 5);
			this.tabText.Size = new Size(1226, 555);
			this.tabText.TabIndex = 1;
			this.tabText.Text = StringTable.Get(10073);
			this.tabText.UseVisualStyleBackColor = true;
			this.btnSaveText.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSaveText.Location = new Point(1044, 503);
			this.btnSaveText.Margin = new Padding(4, 5, 4, 5);
			this.btnSaveText.Name = StringTable.Get(10089);
			this.btnSaveText.Size = new Size(141, 35);
			this.btnSaveText.TabIndex = 3;
			this.btnSaveText.Text = StringTable.Get(10087);
			this.btnSaveText.UseVisualStyleBackColor = true;
			this.btnSaveText.Click += new EventHandler(this.saveTextButton_Click);
			this.txtResult.Dock = DockStyle.Fill;
			this.txtResult.Font = new Font(StringTable.Get(10099), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			this.txtResult.Location = new Point(4, 5);
			this.txtResult.Margin = new Padding(4, 5, 4, 5);
			this.txtResult.Multiline = true;
			this.txtResult.Name = StringTable.Get(8330);
			this.txtResult.ReadOnly = true;
			this.txtResult.ScrollBars = ScrollBars.Both;
			this.txtResult.Size = new Size(1218, 545);
			this.txtResult.TabIndex = 4;
			this.toolStrip1.ImageScalingSize = new Size(24, 24);
			this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.openPDF, this.toolStripSeparator1, this.btnNew, this.btnLoadRules, this.btnSave, this.btnExport, this.toolStripSeparator2, this.runButton, this.helpButton });
			this.toolStrip1.Location = new Point(0, 0);
			this.toolStrip1.Name = StringTable.Get(8324);
			this.toolStrip1.Padding = new Padding(0, 0, 3, 0);
			this.toolStrip1.Size = new Size(1580, 34);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = StringTable.Get(8324);
			this.openPDF.Image = Properties.Resources.OpenDocument;
			this.openPDF.ImageTransparentColor = Color.Magenta;
			this.openPDF.Name = StringTable.Get(8337);
			this.openPDF.Padding = new Padding(0, 0, 5, 0);
			this.openPDF.Size = new Size(177, 29);
			this.openPDF.Text = StringTable.Get(8353);
			this.openPDF.ToolTipText = StringTable.Get(8382);
			this.openPDF.Click += new EventHandler(this.btnLoadObject_Click);
			this.toolStripSeparator1.Name = StringTable.Get(8396);
			this.toolStripSeparator1.Size = new Size(6, 34);
			this.btnNew.DropDownItems.AddRange(new ToolStripItem[] { this.newMenu });
			this.btnNew.Image = Properties.Resources.NewRules;
			this.btnNew.ImageTransparentColor = Color.Magenta;
			this.btnNew.Margin = new Padding(5, 1, 0, 2);
			this.btnNew.Name = StringTable.Get(8400);
			this.btnNew.Size = new Size(139, 31);
			this.btnNew.Text = StringTable.Get(8428);
			this.btnNew.ToolTipText = StringTable.Get(8422);
			this.btnNew.ButtonClick += new EventHandler(this.btnNewRules_Click);
			this.newMenu.Name = StringTable.Get(8206);
			this.newMenu.Size = new Size(220, 34);
			this.newMenu.Text = StringTable.Get(8223);
			this.newMenu.ToolTipText = StringTable.Get(8234);
			this.newMenu.Click += new EventHandler(this.newMenu_Click);
			this.btnLoadRules.Image = Properties.Resources.OpenRules;
			this.btnLoadRules.ImageTransparentColor = Color.Magenta;
			this.btnLoadRules.Margin = new Padding(5, 1, 0, 2);
			this.btnLoadRules.Name = StringTable.Get(8240);
			this.btnLoadRules.Padding = new Padding(0, 0, 5, 0);
			this.btnLoadRules.Size = new Size(131, 31);
			this.btnLoadRules.Text = StringTable.Get(8271);
			this.btnLoadRules.ToolTipText = StringTable.Get(8283);
			this.btnLoadRules.Click += new EventHandler(this.btnLoadRules_Click);
			this.btnSave.DropDownItems.AddRange(new ToolStripItem[] { this.saveAsMenu });
			this.btnSave.Enabled = false;
			this.btnSave.Image = Properties.Resources.SaveRules;
			this.btnSave.ImageTransparentColor = Color.Magenta;
			this.btnSave.Margin = new Padding(0, 1, 5, 2);
			this.btnSave.Name = StringTable.Get(8300);
			this.btnSave.Size = new Size(141, 31);
			this.btnSave.Text = StringTable.Get(8315);
			this.btnSave.ToolTipText = StringTable.Get(8311);
			this.btnSave.ButtonClick += new EventHandler(this.btnSaveRules_Click);
			this.saveAsMenu.Name = StringTable.Get(8600);
			this.saveAsMenu.Size = new Size(188, 34);
			this.saveAsMenu.Text = StringTable.Get(8616);
			this.saveAsMenu.ToolTipText = StringTable.Get(8613);
			this.saveAsMenu.Click += new EventHandler(this.btnSaveRulesAs_Click);
			this.btnExport.DropDownItems.AddRange(new ToolStripItem[] { this.exportMenu });
			this.btnExport.Enabled = false;
			this.btnExport.Image = Properties.Resources.CopyTable;
			this.btnExport.ImageTransparentColor = Color.Magenta;
			this.btnExport.Margin = new Padding(0, 1, 5, 2);
			this.btnExport.Name = StringTable.Get(8642);
			this.btnExport.Size = new Size(342, 31);
			this.btnExport.Text = StringTable.Get(8657);
			this.btnExport.ToolTipText = StringTable.Get(8692);
			this.btnExport.ButtonClick += new EventHandler(this.CopyAsTable_Click);
			this.exportMenu.Name = StringTable.Get(8504);
			this.exportMenu.Size = new Size(257, 34);
			this.exportMenu.Text = StringTable.Get(8500);
			this.exportMenu.ToolTipText = StringTable.Get(8518);
			this.exportMenu.Click += new EventHandler(this.CopyAsCSV_Click);
			this.toolStripSeparator2.Name = StringTable.Get(8560);
			this.toolStripSeparator2.Size = new Size(6, 34);
			this.runButton.Enabled = false;
			this.runButton.Image = Properties.Resources.Run;
			this.runButton.ImageTransparentColor = Color.Magenta;
			this.runButton.Margin = new Padding(5, 1, 0, 2);
			this.runButton.Name = StringTable.Get(8836);
			this.runButton.Size = new Size(151, 31);
			this.runButton.Text = StringTable.Get(8861);
			this.runButton.ToolTipText = StringTable.Get(8876);
			this.runButton.Click += new EventHandler(this.btnRun_Click);
			this.helpButton.Alignment = ToolStripItemAlignment.Right;
			this.helpButton.Image = Properties.Resources.Help;
			this.helpButton.ImageTransparentColor = Color.Magenta;
			this.helpButton.Name = StringTable.Get(8921);
			this.helpButton.Size = new Size(77, 29);
			this.helpButton.Text = StringTable.Get(8936);
			this.helpButton.Click += new EventHandler(this.helpButton_Click);
			this.AutoScaleDimensions = new SizeF(144f, 144f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(1580, 971);
			this.Controls.Add(this.splitMain);
			this.Controls.Add(this.toolStrip1);
			this.Margin = new Padding(4, 5, 4, 5);
			this.Name = StringTable.Get(8943);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringTable.Get(8944);
			this.splitMain.Panel1.ResumeLayout(false);
			this.splitMain.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitMain).EndInit();
			this.splitMain.ResumeLayout(false);
			this.splitRules.Panel1.ResumeLayout(false);
			this.splitRules.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitRules).EndInit();
			this.splitRules.ResumeLayout(false);
			((ISupportInitialize)this.tableViewer).EndInit();
			this.tabs.ResumeLayout(false);
			this.tabTable.ResumeLayout(false);
			((ISupportInitialize)this.gridFiles).EndInit();
			this.tabText.ResumeLayout(false);
			this.tabText.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void SetLastPDFFile()
		{
			// Queued from OnLoad with BeginInvoke, so the document opens after the form has
			// finished loading.
			OpenObject(AppStartup.MainConfig.ClassifierToolLastObject);
		}

		private void SetLastPDFFolder()
		{
			LoadObject(AppStartup.MainConfig.ClassifierToolLastObject);
		}

		private void OpenLastRulesFile()
		{
			// Lets pending queued work, such as restoring the target, finish before the table is
			// rebuilt from the last rules file.
			Application.DoEvents();
			OpenRulesFile(AppStartup.MainConfig.ClassifierToolLastRules);
		}
	}
}
