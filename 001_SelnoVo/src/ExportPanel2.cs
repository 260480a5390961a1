/// <summary>
/// Lets the user export pages of the document open in MainForm to files through a PageRenderer,
/// either the current page to one file picked in a save dialog or a page range to one file per page
/// in a picked folder. The radio handlers write ExportSettings.ExportCurrentPageOnly, and
/// BuildOutputFileName and OnSaveClick read it back to choose their path. MainConfig.LastSaveFolder
/// seeds each dialog and is updated after it. DocumentChanged keeps the page spinners' limits in
/// step with the loaded document and turns the save panel green when a document is loaded and red
/// when none is.
/// </summary>
internal sealed class ExportPanel2 : System.Windows.Forms.UserControl, IExportPanel, System.Windows.Forms.IContainerControl
{
	private readonly MainForm mainForm;

	/// <summary>
	/// Cleared at the start of each save, so the password prompt shows at most once per export run.
	/// </summary>
	private bool passwordPrompted;

	private System.ComponentModel.IContainer components = null;

	private System.Windows.Forms.Panel saveButtonPanel;

	private System.Windows.Forms.Button saveButton;

	private System.Windows.Forms.RadioButton currentPageRadioButton;

	private System.Windows.Forms.Button closeButton;

	private System.Windows.Forms.LinkLabel linkLabel;

	private System.Windows.Forms.ToolTip toolTip;

	private System.Windows.Forms.NumericUpDown fromPageUpDown;

	private System.Windows.Forms.Label toLabel;

	private System.Windows.Forms.NumericUpDown toPageUpDown;

	private System.Windows.Forms.RadioButton pageRangeRadioButton;

	public ExportPanel2(MainForm a)
	{
		mainForm = a;
		InitializeComponent();
		currentPageRadioButton.Checked = ExportSettings.ExportCurrentPageOnly;
		pageRangeRadioButton.Checked = !ExportSettings.ExportCurrentPageOnly;
		// With no document loaded, both spinners collapse to the range 1..1. Their Minimum is
		// already 1 from InitializeComponent.
		fromPageUpDown.Maximum = (decimal)((!mainForm.IsDocumentLoaded) ? 1 : mainForm.PageCount);
		fromPageUpDown.Value = 1m;
		fromPageUpDown.Enabled = pageRangeRadioButton.Checked;
		toPageUpDown.Maximum = (decimal)((!mainForm.IsDocumentLoaded) ? 1 : mainForm.PageCount);
		toPageUpDown.Value = (decimal)((!mainForm.IsDocumentLoaded) ? 1 : mainForm.PageCount);
		toPageUpDown.Enabled = pageRangeRadioButton.Checked;
		saveButtonPanel.BackColor = (mainForm.IsDocumentLoaded ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red);
		mainForm.DocumentChanged += OnDocumentChanged;
	}

	private void OnDocumentChanged(object a, System.EventArgs b)
	{
		if (mainForm.IsDocumentLoaded)
		{
			// Maximum is raised before Value is assigned, because a NumericUpDown throws when
			// Value is set above Maximum.
			fromPageUpDown.Maximum = mainForm.PageCount;
			fromPageUpDown.Value = 1m;
			toPageUpDown.Maximum = mainForm.PageCount;
			toPageUpDown.Value = mainForm.PageCount;
		}
		else
		{
			fromPageUpDown.Maximum = 1m;
			fromPageUpDown.Value = 1m;
			toPageUpDown.Maximum = 1m;
			toPageUpDown.Value = 1m;
		}
		saveButtonPanel.BackColor = ((!mainForm.IsDocumentLoaded) ? System.Drawing.Color.Red : System.Drawing.Color.LimeGreen);
	}

	/// <summary>
	/// Both radio buttons have AutoCheck off, so these two handlers set both Checked states
	/// themselves and store the choice in ExportSettings.
	/// </summary>
	private void OnCurrentPageClick(object a, System.EventArgs b)
	{
		currentPageRadioButton.Checked = true;
		pageRangeRadioButton.Checked = false;
		fromPageUpDown.Enabled = false;
		toPageUpDown.Enabled = false;
		ExportSettings.ExportCurrentPageOnly = true;
	}

	private void OnPageRangeClick(object a, System.EventArgs b)
	{
		currentPageRadioButton.Checked = false;
		pageRangeRadioButton.Checked = true;
		fromPageUpDown.Enabled = true;
		toPageUpDown.Enabled = true;
		ExportSettings.ExportCurrentPageOnly = false;
	}

	/// <summary>
	/// The parameter is a zero-based page index, and -1 means the name is chosen from the settings.
	/// digits is the digit count of PageCount, so page numbers are formatted to one width: with 120
	/// pages, index 4 gives FormatPageNumber(5, 3).
	/// </summary>
	private string BuildOutputFileName(int a = -1)
	{
		string baseName = System.IO.Path.GetFileNameWithoutExtension(mainForm.DocumentPath);
		int pageCount = mainForm.PageCount;
		int digits = pageCount.ToString().Length;
		if (a != -1)
		{
			return string.Format(StringDecoder.Lookup("", 57850), baseName, FormatPageNumber(a + 1, digits), StringDecoder.Lookup("", 58005));
		}
		if (ExportSettings.ExportCurrentPageOnly)
		{
			return string.Format(StringDecoder.Lookup("", 57850), baseName, FormatPageNumber(mainForm.CurrentPageIndex + 1, digits), StringDecoder.Lookup("", 58005));
		}
		// A range covering every page gets the plain base name with no page suffix.
		if (fromPageUpDown.Value == 1m && toPageUpDown.Value == (decimal)pageCount)
		{
			return baseName + StringDecoder.Lookup("", 58005);
		}
		return string.Format(StringDecoder.Lookup("", 63244), baseName, FormatPageNumber((int)fromPageUpDown.Value, digits), FormatPageNumber((int)toPageUpDown.Value, digits), StringDecoder.Lookup("", 58005));
	}

	private void OnSaveClick(object a, System.EventArgs b)
	{
		// With no document loaded, the user is offered the open command, and the method returns
		// without exporting whatever they answer.
		if (!mainForm.IsDocumentLoaded)
		{
			if (System.Windows.Forms.MessageBox.Show(StringDecoder.Lookup("", 61911), AccessibleDescription, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
			{
				mainForm.OnOpenClick(this, System.EventArgs.Empty);
			}
			return;
		}
		string outputPath = string.Empty;
		string outputFolder = string.Empty;
		if (ExportSettings.ExportCurrentPageOnly)
		{
			System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			saveFileDialog.Title = StringDecoder.Lookup("", 61063);
			saveFileDialog.Filter = StringDecoder.Lookup("", 62906);
			saveFileDialog.DefaultExt = StringDecoder.Lookup("", 58751);
			saveFileDialog.FileName = BuildOutputFileName();
			saveFileDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
			if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			outputPath = saveFileDialog.FileName;
			AppStartup.MainConfig.LastSaveFolder = System.IO.Path.GetDirectoryName(outputPath);
		}
		else
		{
			FolderPickerDialog folderDialog = new FolderPickerDialog
			{
				Title = StringDecoder.Lookup("", 61083),
				InitialFolder = AppStartup.MainConfig.LastSaveFolder
			};
			if (!folderDialog.Show())
			{
				return;
			}
			outputFolder = folderDialog.SelectedFolder;
			AppStartup.MainConfig.LastSaveFolder = outputFolder;
		}
		mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		// The renderer opens the file again from DocumentPath with MainForm's password.
		passwordPrompted = false;
		mainForm.SetStatusText(StringDecoder.Lookup("", 61467));
		System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
		PageRenderer renderer = new PageRenderer(AppStartup.TertiaryLabel, AppStartup.QuaternaryLabel);
		try
		{
			saveButton.Enabled = false;
			// The handler is attached before OpenFile, so password requests raised while opening
			// reach it.
			renderer.PasswordRequested += OnPasswordRequested;
			renderer.DocumentPassword = mainForm.DocumentPassword;
			renderer.OpenFile(mainForm.DocumentPath);
			if (ExportSettings.ExportCurrentPageOnly)
			{
				renderer.RenderPageToFile(outputPath, mainForm.CurrentPageIndex, 300f);
			}
			else
			{
				// The spinners count from 1 and page indices from 0. From 3 to 5 renders indices
				// 2, 3 and 4, and BuildOutputFileName adds 1 back when naming each file. If From
				// exceeds To, the loop renders nothing.
				int firstPage = (int)(fromPageUpDown.Value - 1m);
				for (int page = firstPage, lastPage = (int)(toPageUpDown.Value - 1m); page <= lastPage; page++)
				{
					// outputPath is left holding the last file written, and that file is the one
					// opened afterwards.
					outputPath = System.IO.Path.Combine(outputFolder, BuildOutputFileName(page));
					renderer.RenderPageToFile(outputPath, page, 300f);
				}
			}
			mainForm.SetStatusText(string.Format(StringDecoder.Lookup("", 61652), stopwatch.Elapsed.TotalSeconds));
		}
		catch (System.Exception ex)
		{
			// Returning here skips opening the output, while the finally block still runs.
			mainForm.SetStatusText(StringDecoder.Lookup("", 61467));
			System.Windows.Forms.MessageBox.Show(ex.Message, AccessibleDescription);
			return;
		}
		finally
		{
			// Runs on success and on failure alike. It detaches the handler, disposes the renderer
			// and restores the cursor and the save button.
			renderer.PasswordRequested -= OnPasswordRequested;
			renderer.Dispose();
			mainForm.Cursor = System.Windows.Forms.Cursors.Default;
			saveButton.Enabled = true;
		}
		// The empty check covers a range whose loop never ran.
		if (AppStartup.MainConfig.OpenOutputFile && !string.IsNullOrEmpty(outputPath))
		{
			System.Diagnostics.Process.Start(outputPath);
		}
		if (AppStartup.MainConfig.OpenOutputFolder)
		{
			System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
		}
	}

	private void OnCloseClick(object a, System.EventArgs b)
	{
		FindForm()?.Close();
	}

	/// <summary>
	/// On the first request of a run, c is set true when the user does not press OK. Every later
	/// request in the same run sets c false without asking.
	/// </summary>
	private void OnPasswordRequested(object a, string b, ref bool c)
	{
		if (!passwordPrompted)
		{
			passwordPrompted = true;
			string message = StringDecoder.Lookup("", 61844);
			string name = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			c = !(System.Windows.Forms.MessageBox.Show(message, name, System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK);
		}
		else
		{
			c = false;
		}
	}

	private void OnLinkClicked(object a, System.Windows.Forms.LinkLabelLinkClickedEventArgs b)
	{
		try
		{
			System.Diagnostics.Process.Start(StringDecoder.Lookup("", 61253));
		}
		catch (System.Exception ex)
		{
			System.Windows.Forms.MessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// These interface members carry no behavior. BuildDescription returns null, SetStatus and
	/// Reset do nothing, and IsReadOnly is false.
	/// </summary>
	public string BuildDescription(bool a, bool b, bool c)
	{
		return null;
	}

	public void SetStatus(string a)
	{
	}

	public System.Windows.Forms.UserControl GetHostControl()
	{
		return this;
	}

	public void Reset()
	{
	}

	public bool IsReadOnly => false;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer-style layout. It turns AutoCheck off on both radio buttons and sets both spinners'
	/// Minimum, Maximum and Value to 1 until the constructor resizes them.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		saveButtonPanel = new System.Windows.Forms.Panel();
		saveButton = new System.Windows.Forms.Button();
		currentPageRadioButton = new System.Windows.Forms.RadioButton();
		closeButton = new System.Windows.Forms.Button();
		linkLabel = new System.Windows.Forms.LinkLabel();
		toolTip = new System.Windows.Forms.ToolTip(components);
		fromPageUpDown = new System.Windows.Forms.NumericUpDown();
		toPageUpDown = new System.Windows.Forms.NumericUpDown();
		pageRangeRadioButton = new System.Windows.Forms.RadioButton();
		toLabel = new System.Windows.Forms.Label();
		saveButtonPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)fromPageUpDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)toPageUpDown).BeginInit();
		SuspendLayout();
		saveButtonPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		saveButtonPanel.BackColor = System.Drawing.Color.LimeGreen;
		saveButtonPanel.Controls.Add(saveButton);
		saveButtonPanel.Location = new System.Drawing.Point(378, 180);
		saveButtonPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		saveButtonPanel.Name = StringDecoder.Lookup("", 62107);
		saveButtonPanel.Padding = new System.Windows.Forms.Padding(3);
		saveButtonPanel.Size = new System.Drawing.Size(118, 42);
		saveButtonPanel.TabIndex = 10;
		saveButton.Dock = System.Windows.Forms.DockStyle.Fill;
		saveButton.Location = new System.Drawing.Point(3, 3);
		saveButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		saveButton.Name = StringDecoder.Lookup("", 57952);
		saveButton.Size = new System.Drawing.Size(112, 36);
		saveButton.TabIndex = 0;
		saveButton.Text = StringDecoder.Lookup("", 57917);
		toolTip.SetToolTip(saveButton, StringDecoder.Lookup("", 62258));
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += OnSaveClick;
		currentPageRadioButton.AutoCheck = false;
		currentPageRadioButton.AutoSize = true;
		currentPageRadioButton.Location = new System.Drawing.Point(12, 12);
		currentPageRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		currentPageRadioButton.Name = StringDecoder.Lookup("", 63454);
		currentPageRadioButton.Size = new System.Drawing.Size(183, 24);
		currentPageRadioButton.TabIndex = 0;
		currentPageRadioButton.TabStop = true;
		currentPageRadioButton.Text = StringDecoder.Lookup("", 59977);
		toolTip.SetToolTip(currentPageRadioButton, StringDecoder.Lookup("", 61421));
		currentPageRadioButton.UseVisualStyleBackColor = true;
		currentPageRadioButton.Click += OnCurrentPageClick;
		closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		closeButton.Location = new System.Drawing.Point(506, 183);
		closeButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		closeButton.Name = StringDecoder.Lookup("", 59915);
		closeButton.Size = new System.Drawing.Size(112, 35);
		closeButton.TabIndex = 27;
		closeButton.Text = StringDecoder.Lookup("", 58656);
		toolTip.SetToolTip(closeButton, StringDecoder.Lookup("", 59070));
		closeButton.UseVisualStyleBackColor = true;
		closeButton.Click += OnCloseClick;
		linkLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		linkLabel.BackColor = System.Drawing.Color.DarkGray;
		linkLabel.ForeColor = System.Drawing.Color.White;
		linkLabel.LinkArea = new System.Windows.Forms.LinkArea(65, 10);
		linkLabel.Location = new System.Drawing.Point(0, 234);
		linkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		linkLabel.Name = StringDecoder.Lookup("", 61923);
		linkLabel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
		linkLabel.Size = new System.Drawing.Size(626, 29);
		linkLabel.TabIndex = 29;
		linkLabel.TabStop = true;
		linkLabel.Text = StringDecoder.Lookup("", 61409);
		linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		linkLabel.UseCompatibleTextRendering = true;
		linkLabel.LinkClicked += OnLinkClicked;
		fromPageUpDown.Location = new System.Drawing.Point(234, 48);
		fromPageUpDown.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		fromPageUpDown.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
		fromPageUpDown.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
		fromPageUpDown.Name = StringDecoder.Lookup("", 57910);
		fromPageUpDown.Size = new System.Drawing.Size(66, 26);
		fromPageUpDown.TabIndex = 38;
		toolTip.SetToolTip(fromPageUpDown, StringDecoder.Lookup("", 63266));
		fromPageUpDown.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		toPageUpDown.Location = new System.Drawing.Point(342, 48);
		toPageUpDown.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		toPageUpDown.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
		toPageUpDown.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
		toPageUpDown.Name = StringDecoder.Lookup("", 62896);
		toPageUpDown.Size = new System.Drawing.Size(66, 26);
		toPageUpDown.TabIndex = 39;
		toolTip.SetToolTip(toPageUpDown, StringDecoder.Lookup("", 60235));
		toPageUpDown.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		pageRangeRadioButton.AutoCheck = false;
		pageRangeRadioButton.AutoSize = true;
		pageRangeRadioButton.Location = new System.Drawing.Point(12, 48);
		pageRangeRadioButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		pageRangeRadioButton.Name = StringDecoder.Lookup("", 62086);
		pageRangeRadioButton.Size = new System.Drawing.Size(210, 24);
		pageRangeRadioButton.TabIndex = 37;
		pageRangeRadioButton.TabStop = true;
		pageRangeRadioButton.Text = StringDecoder.Lookup("", 61575);
		toolTip.SetToolTip(pageRangeRadioButton, StringDecoder.Lookup("", 58661));
		pageRangeRadioButton.UseVisualStyleBackColor = true;
		pageRangeRadioButton.Click += OnPageRangeClick;
		toLabel.AutoSize = true;
		toLabel.Location = new System.Drawing.Point(309, 51);
		toLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		toLabel.Name = StringDecoder.Lookup("", 62892);
		toLabel.Size = new System.Drawing.Size(23, 20);
		toLabel.TabIndex = 40;
		toLabel.Text = StringDecoder.Lookup("", 62725);
		AccessibleDescription = StringDecoder.Lookup("", 57560);
		AutoScaleDimensions = new System.Drawing.SizeF(144f, 144f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		Controls.Add(fromPageUpDown);
		Controls.Add(toLabel);
		Controls.Add(toPageUpDown);
		Controls.Add(pageRangeRadioButton);
		Controls.Add(linkLabel);
		Controls.Add(closeButton);
		Controls.Add(currentPageRadioButton);
		Controls.Add(saveButtonPanel);
		Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		MinimumSize = new System.Drawing.Size(630, 263);
		Name = StringDecoder.Lookup("", 59679);
		Padding = new System.Windows.Forms.Padding(8);
		Size = new System.Drawing.Size(630, 263);
		saveButtonPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)fromPageUpDown).EndInit();
		((System.ComponentModel.ISupportInitialize)toPageUpDown).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Builds the number in two passes. digits is first placed into a looked-up pattern to make a
	/// width-specific format string, and that string then formats pageNumber.
	/// </summary>
	internal static string FormatPageNumber(int pageNumber, int digits)
	{
		return string.Format(string.Format(StringDecoder.Lookup("", 58344), digits), pageNumber);
	}
}
