/*
 * A WinForms panel that scans the loaded document with chosen OCR settings, shows the progress
 * messages in a list and keeps the outcome in static ExportSettings state, so it survives the
 * panel being rebuilt. A scan runs in one go on the UI thread: OnScanClick builds an
 * OcrPageSettings, wires its events, loads the file, then calls DetectBestSettings for the current
 * page. OnProgress pumps messages with Application.DoEvents, which lets a Cancel click set a flag
 * that is handed back through the ref cancel argument. The Actions menu turns the stored result
 * into one of several filter settings and then selects a matching node in the main form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Text;

internal sealed class OcrPanel : UserControl, IExportPanel, IContainerControl
{
	/// <summary>
	/// Supplies the document state, path, password, page index and node lookup; its DocumentChanged
	/// event is hooked in the constructor.
	/// </summary>
	private readonly MainForm mainForm;
	/// <summary>
	/// Set by the Close button while a scan runs, read in OnProgress, cleared in the scan's finally
	/// block.
	/// </summary>
	private bool cancelRequested;
	/// <summary>
	/// Limits the OK/Cancel prompt in OnPasswordRequested to once per scan; reset when a scan
	/// starts.
	/// </summary>
	private bool warningShown;
	/// <summary>
	/// Running number for progress lines rewritten as "Match N"; reset when a scan starts.
	/// </summary>
	private int matchCount;

	public OcrPanel(MainForm owner)
	{
		this.mainForm = owner;

		InitializeComponent();

		languagePicker.Language = ExportSettings.OcrLanguage;

		// The handlers are already wired, so setting Text raises TextChanged, which writes the
		// same number back into ExportSettings.OcrResolution.
		resolutionComboBox.Text = ExportSettings.OcrResolution.ToString( System.Globalization.CultureInfo.InvariantCulture );

		// Restores the previous scan's log and selects its last line so the list scrolls to the
		// end.
		if(ExportSettings.ScanLog != null)
		{
			foreach(var filename in ExportSettings.ScanLog)
			{
				resultsListBox.Items.Add(filename);
			}

			if(resultsListBox.Items.Count > 0)
			{
				resultsListBox.SelectedIndex = resultsListBox.Items.Count - 1;
			}
		}

		// Actions stays disabled until a scan has stored a result.
		actionsButton.Enabled = ExportSettings.ScanResult != null;

		scanPanel.BackColor = (mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red);
		mainForm.DocumentChanged += this.OnDocumentChanged;
	}

	private void OnDocumentChanged(object sender, EventArgs e)
	{
		scanPanel.BackColor = (mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red);
	}

	private void OnLanguageChanged(object sender, EventArgs e)
	{
		ExportSettings.OcrLanguage = languagePicker.Language;
	}

	private void OnResolutionSelected(object sender, EventArgs e)
	{
		// Raised when one of the listed values is picked; each of them is a plain integer string
		// such as "300".
		ExportSettings.OcrResolution = Convert.ToInt32( resolutionComboBox.Text );
	}

	private void OnResolutionTextChanged(object sender, EventArgs e)
	{
		int resolution;
		// Typed text that doesn't parse leaves the last good resolution in place.
		if (int.TryParse(resolutionComboBox.Text, out resolution))
			ExportSettings.OcrResolution = resolution;
	}

	private void ApplyPassword(OcrPageSettings doc)
	{
		doc.Password = mainForm.DocumentPassword;
		doc.PromptForPassword = false;
	}

	private void ApplyOcrSettings(OcrPageSettings doc)
	{
		// A null language becomes an empty string.
		doc.OCRLanguage = ( string.IsNullOrEmpty(ExportSettings.OcrLanguage) ) ? "" : ExportSettings.OcrLanguage;
		doc.OCRResolution = ExportSettings.OcrResolution;
		doc.UseFileImages = true;

		// OCR data is read from an "OCR" folder next to the executable.
		string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
		doc.DataFolder = Path.Combine( exeDir , "OCR" );
	}

	private void OnScanClick(object sender, EventArgs e)
	{
		bool success = mainForm.IsDocumentLoaded;

		// With no document loaded, the user is offered the open dialog, and the method returns
		// without scanning whatever they choose.
		if (!success)
		{
			if (MessageBox.Show("", AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
				mainForm.OnOpenClick(this, EventArgs.Empty);
			return;
		}

		mainForm.Cursor = Cursors.WaitCursor;
		warningShown = false;
		resultsListBox.Items.Clear();
		// OnCloseClick compares against this exact text to tell cancel from close.
		closeButton.Text = "&Cancel";
		closeButton.Focus();
		progressBar.Visible = true;
		scanButton.Enabled = false;
		actionsButton.Enabled = false;
		matchCount = 0;

		// Cleared first, so a failed scan leaves no result and Actions stays disabled.
		ExportSettings.ScanResult = null;
		ExportSettings.ScanLog = null;

		using (OcrPageSettings doc = new OcrPageSettings(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
		{
			try
			{
				// Hooked before loading, so progress during the load is reported too.
				doc.Progress += this.OnProgress;
				doc.ParsingError += this.OnPasswordRequested;

				// The password must be set before LoadDocumentFromFile; with prompting turned off,
				// no dialog appears.
				ApplyPassword(doc);

				doc.LoadDocumentFromFile(mainForm.DocumentPath);

				// OCR settings are applied after the load.
				ApplyOcrSettings(doc);

				ExportSettings.ScanResult = doc.DetectBestSettings( mainForm.CurrentPageIndex );
				// Snapshot of every line OnProgress added, saved for the next time the panel is
				// built.
				ExportSettings.ScanLog = resultsListBox.Items.Cast<string>().ToArray();
			}
			catch (EncryptedDocumentException)
			{
				MessageBox.Show("Client error. Save the current matches to a file, restart the application, and try again.", AccessibleDescription);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, AccessibleDescription);
			}
			finally
			{
				// Runs on success, error or cancel: it unhooks the events and restores the idle UI
				// before the using block disposes doc.
				doc.Progress -= this.OnProgress;
				doc.ParsingError -= this.OnPasswordRequested;

				mainForm.Cursor = Cursors.Default;
				closeButton.Text = "&Close";
				progressBar.Visible = false;
				scanButton.Enabled = true;
				cancelRequested = false;

				if (ExportSettings.ScanResult != null)
					actionsButton.Enabled = true;
			}
		}
	}

	private void OnCloseClick(object sender, EventArgs e)
	{
		if (closeButton.Text == "&Cancel")
		{
			cancelRequested = true;
		}
		else
		{
			// FindForm returns null if the panel has no parent form, hence the null-conditional
			// call.
			Form f = this.FindForm();
			f?.Close();
		}
	}

	private void OnProgress(object sender, string text, double progress, ref bool cancel)
	{
		// Lines containing "Found:" are counted below but not listed.
		bool add = !text.Contains("Found:");

		// Any message containing one of these three markers is shown as a numbered match; for
		// example, the third such message becomes "Match 3". The counter also advances for
		// messages that aren't listed.
		if(new string[]{ "%u", "number", "louhet" }.Any( n=> text.Contains(n) ))
		{
			text = string.Format("Match {0}" , ++matchCount );
		}

		if(add)
		{
			resultsListBox.Items.Add(text);
			resultsListBox.SelectedIndex = resultsListBox.Items.Count - 1;
		}

		// Rounds away from zero, so 49.5 becomes 50; progress must lie within the bar's range,
		// which defaults to 0–100.
		progressBar.Value = (int)Math.Round(progress,MidpointRounding.AwayFromZero);
		progressBar.Refresh();
		// Lets queued UI events, including a Cancel click, run during the synchronous scan.
		Application.DoEvents();

		if(cancelRequested)
			cancel = true;
	}

	private void OnPasswordRequested(object sender, string msg, ref bool cancel)
	{
		// After the first prompt, later events continue without asking.
		if (warningShown)
		{
			cancel = false;
		}
		else
		{
			warningShown = true;
			// Any answer other than OK cancels the operation.
			cancel = MessageBox.Show("Please note!\n\nThis operating may take a long time.\n\nPress Cancel button to stop the process.\n\nPress OK button to proceed.", Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OKCancel) != DialogResult.OK;
		}
	}

	private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			System.Diagnostics.Process.Start("https://www.examplesoftware.example/products/desktop/pdfmultitoolsdk.html");
		}
		catch (Exception e2)
		{
			MessageBox.Show(e2.Message);
		}
	}

	public string GetDisplayText(bool a, bool b, bool c)
	{
		return null;
	}

	public void SetDisplayText(string text)
	{
	}

	public UserControl GetView()
	{
		return this;
	}

	public void ResetView()
	{
	}

	public bool IsBusy
	{
		get
		{
			return false;
		}
	}

	private void OnActionsClick(object sender, EventArgs e)
	{
		// Guard against a click before any result exists.
		if (ExportSettings.ScanResult == null)
			return;

		// The menu is rebuilt on each click, and each item reads ScanResult only when clicked.
		var menu = new System.Windows.Forms.ContextMenuStrip();

		menu.Items.Add("Copy to clipboard").Click += (s, args) => Clipboard.SetText( ExportSettings.ScanResult.Serialize(null,true,false,true) ); 
		menu.Items.Add("Select all rubbish findings").Click += new EventHandler(SelectRubbishFindings);
		menu.Items.Add("Select all order numbers").Click += new EventHandler(SelectOrderNumbers);
		menu.Items.Add("Select all interchange numbers").Click += new EventHandler(SelectInterchangeNumbers);
		menu.Items.Add("Select all i-markets numbers").Click += new EventHandler(SelectMarketNumbers);
		menu.Items.Add("Select all invalid findings").Click += new EventHandler(SelectInvalidFindings);
		menu.Items.Add("Select all (!) findings").Click += new EventHandler(SelectAllFindings);
		menu.Items.Add("Select all suspect findings").Click += new EventHandler(SelectSuspectFindings);

		// Opens just below the button.
		menu.Show(actionsButton, 0, actionsButton.Height);
	}

	#region Designer

	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OcrPanel));
		this.scanPanel = new System.Windows.Forms.Panel();
		this.scanButton = new System.Windows.Forms.Button();
		this.closeButton = new System.Windows.Forms.Button();
		this.footerLinkLabel = new System.Windows.Forms.LinkLabel();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.languagePicker = new LanguagePicker();
		this.resolutionComboBox = new System.Windows.Forms.ComboBox();
		this.actionsButton = new System.Windows.Forms.Button();
		this.resultsListBox = new System.Windows.Forms.ListBox();
		this.descriptionLabel = new System.Windows.Forms.Label();
		this.progressBar = new System.Windows.Forms.ProgressBar();
		this.ocrLabel = new System.Windows.Forms.Label();
		this.resolutionLabel = new System.Windows.Forms.Label();
		this.scanPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// bp
		// 
		this.scanPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.scanPanel.BackColor = System.Drawing.Color.LimeGreen;
		this.scanPanel.Controls.Add(this.scanButton);
		this.scanPanel.Location = new System.Drawing.Point(382, 632);
		this.scanPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.scanPanel.Name = "bp";
		this.scanPanel.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
		this.scanPanel.Size = new System.Drawing.Size(118, 42);
		this.scanPanel.TabIndex = 0;
		// 
		// bq
		// 
		this.scanButton.Dock = System.Windows.Forms.DockStyle.Fill;
		this.scanButton.Location = new System.Drawing.Point(3, 3);
		this.scanButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.scanButton.Name = "bq";
		this.scanButton.Size = new System.Drawing.Size(112, 36);
		this.scanButton.TabIndex = 0;
		this.scanButton.Text = "&Scan";
		this.toolTip.SetToolTip(this.scanButton, "Scanning the PDF document is not required for the dashboard queries to work.");
		this.scanButton.UseVisualStyleBackColor = true;
		this.scanButton.Click += new System.EventHandler(this.OnScanClick);
		// 
		// bs
		// 
		this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.closeButton.Location = new System.Drawing.Point(510, 635);
		this.closeButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.closeButton.Name = "bs";
		this.closeButton.Size = new System.Drawing.Size(112, 35);
		this.closeButton.TabIndex = 4;
		this.closeButton.Text = "Close";
		this.toolTip.SetToolTip(this.closeButton, "Close this tab and the document dashboard, too");
		this.closeButton.UseVisualStyleBackColor = true;
		this.closeButton.Click += new System.EventHandler(this.OnCloseClick);
		// 
		// st
		// 
		this.footerLinkLabel.BackColor = System.Drawing.Color.DarkGray;
		this.footerLinkLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.footerLinkLabel.ForeColor = System.Drawing.Color.White;
		this.footerLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(66, 10);
		this.footerLinkLabel.Location = new System.Drawing.Point(0, 685);
		this.footerLinkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.footerLinkLabel.Name = "st";
		this.footerLinkLabel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
		this.footerLinkLabel.Size = new System.Drawing.Size(630, 29);
		this.footerLinkLabel.TabIndex = 37;
		this.footerLinkLabel.TabStop = true;
		this.footerLinkLabel.Text = "Copyright © 2026 Example Software, Inc. All rights reserved.";
		this.footerLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.footerLinkLabel.UseCompatibleTextRendering = true;
		this.footerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
		// 
		// be
		// 
		this.languagePicker.Font = new System.Drawing.Font("Segoe UI", 8.25F);
		this.languagePicker.Location = new System.Drawing.Point(142, 91);
		this.languagePicker.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.languagePicker.Name = "be";
		this.languagePicker.Size = new System.Drawing.Size(218, 32);
		this.languagePicker.TabIndex = 0;
		this.toolTip.SetToolTip(this.languagePicker, "OCR is required only when the target PDF document contains text as scanned page " +
    "images.");
		this.languagePicker.LanguageChanged += new System.EventHandler(this.OnLanguageChanged);
		// 
		// uc
		// 
		this.resolutionComboBox.Font = new System.Drawing.Font("Segoe UI", 8.25F);
		this.resolutionComboBox.FormattingEnabled = true;
		this.resolutionComboBox.Items.AddRange(new object[] {
        "100",
        "150",
        "200",
        "240",
        "300",
        "600",
        "1200",
        "2400"});
		this.resolutionComboBox.Location = new System.Drawing.Point(142, 132);
		this.resolutionComboBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.resolutionComboBox.Name = "uc";
		this.resolutionComboBox.Size = new System.Drawing.Size(216, 28);
		this.resolutionComboBox.TabIndex = 45;
		this.toolTip.SetToolTip(this.resolutionComboBox, "Choose a higher value for better accuracy, or a lower value for faster processing" +
    "");
		this.resolutionComboBox.SelectedIndexChanged += new System.EventHandler(this.OnResolutionSelected);
		this.resolutionComboBox.TextChanged += new System.EventHandler(this.OnResolutionTextChanged);
		// 
		// ud
		// 
		this.actionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.actionsButton.Font = new System.Drawing.Font("Segoe UI", 8.25F);
		this.actionsButton.Location = new System.Drawing.Point(12, 634);
		this.actionsButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.actionsButton.Name = "ud";
		this.actionsButton.Size = new System.Drawing.Size(142, 38);
		this.actionsButton.TabIndex = 47;
		this.actionsButton.Text = "Actions";
		this.actionsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.actionsButton.UseVisualStyleBackColor = true;
		this.actionsButton.Click += new System.EventHandler(this.OnActionsClick);
		// 
		// oe
		// 
		this.resultsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.resultsListBox.FormattingEnabled = true;
		this.resultsListBox.IntegralHeight = false;
		this.resultsListBox.ItemHeight = 20;
		this.resultsListBox.Items.AddRange(new object[] {
        "All the numbers containing only alphanumeric characters"});
		this.resultsListBox.Location = new System.Drawing.Point(12, 174);
		this.resultsListBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.resultsListBox.Name = "oe";
		this.resultsListBox.Size = new System.Drawing.Size(604, 447);
		this.resultsListBox.TabIndex = 3;
		// 
		// oj
		// 
		this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
		this.descriptionLabel.Location = new System.Drawing.Point(12, 12);
		this.descriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel.Name = "oj";
		this.descriptionLabel.Size = new System.Drawing.Size(606, 74);
		this.descriptionLabel.TabIndex = 39;
		this.descriptionLabel.Text = resources.GetString("gcw.Text");
		// 
		// vo
		// 
		this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.progressBar.Location = new System.Drawing.Point(0, 679);
		this.progressBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.progressBar.Name = "vo";
		this.progressBar.Size = new System.Drawing.Size(630, 6);
		this.progressBar.Step = 1;
		this.progressBar.TabIndex = 40;
		this.progressBar.Visible = false;
		// 
		// zx
		// 
		this.ocrLabel.AutoSize = true;
		this.ocrLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
		this.ocrLabel.Location = new System.Drawing.Point(12, 95);
		this.ocrLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.ocrLabel.Name = "zx";
		this.ocrLabel.Size = new System.Drawing.Size(124, 20);
		this.ocrLabel.TabIndex = 44;
		this.ocrLabel.Text = "Needs OCR?";
		// 
		// aaa
		// 
		this.resolutionLabel.AutoSize = true;
		this.resolutionLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
		this.resolutionLabel.Location = new System.Drawing.Point(12, 137);
		this.resolutionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.resolutionLabel.Name = "aaa";
		this.resolutionLabel.Size = new System.Drawing.Size(130, 20);
		this.resolutionLabel.TabIndex = 46;
		this.resolutionLabel.Text = "OCR Resolution";
		// 
		// bt
		// 
		this.AccessibleDescription = "Scan PDF";
		this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Controls.Add(this.actionsButton);
		this.Controls.Add(this.resolutionLabel);
		this.Controls.Add(this.resolutionComboBox);
		this.Controls.Add(this.ocrLabel);
		this.Controls.Add(this.languagePicker);
		this.Controls.Add(this.progressBar);
		this.Controls.Add(this.descriptionLabel);
		this.Controls.Add(this.resultsListBox);
		this.Controls.Add(this.footerLinkLabel);
		this.Controls.Add(this.closeButton);
		this.Controls.Add(this.scanPanel);
		this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
		this.MinimumSize = new System.Drawing.Size(630, 714);
		this.Name = "bt";
		this.Size = new System.Drawing.Size(630, 714);
		this.scanPanel.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// Each Select handler follows the same pattern: find the first node whose label begins with a
	/// fixed text, store the serialized result in its own filter setting, then select that node. If
	/// no node matches, nothing is stored.
	/// </summary>
	private void SelectRubbishFindings(object sender, EventArgs e)
	{
		var ntn = mainForm.FindNodes("Cost centers ",true);
		if(ntn.Length > 0)
		{
			ExportSettings.RubbishFilter = ExportSettings.ScanResult.Serialize(null,true,false,true);
			mainForm.SelectNode(ntn[0]);
		}
	}

	private void SelectOrderNumbers(object sender, EventArgs e)
	{
		var ntn = this.mainForm.FindNodes("First cost center ",true);
		if(ntn.Length > 0)
		{
			ExportSettings.OrderNumberFilter = ExportSettings.ScanResult.Serialize(null,true,false,true);
			this.mainForm.SelectNode(ntn[0]);
		}
	}

	private void SelectInterchangeNumbers(object sender, EventArgs e)
	{
		var ntn = this.mainForm.FindNodes("Second cost center ",true);
		if(ntn.Length > 0)
		{
			ExportSettings.InterchangeNumberFilter = ExportSettings.ScanResult.Serialize(null,true,false,true);
			this.mainForm.SelectNode(ntn[0]);
		}
	}

	private void SelectMarketNumbers(object sender, EventArgs e)
	{
		var ntn = mainForm.FindNodes("Third cost center ",true);
		if(ntn.Length > 0)
		{
			ExportSettings.MarketNumberFilter = ExportSettings.ScanResult.Serialize(null,true,false,true);
			this.mainForm.SelectNode(ntn[0]);
		}
	}

	private void SelectInvalidFindings(object sender, EventArgs e)
	{
		var ntn = mainForm.FindNodes("Not matching ",true);
		if(ntn.Length > 0)
		{
			ExportSettings.InvalidFilter = ExportSettings.ScanResult.Serialize(null,true,false,true);
			this.mainForm.SelectNode(ntn[0]);
		}
	}

	private void SelectAllFindings(object sender, EventArgs e)
	{
		var ntn = this.mainForm.FindNodes("All ",true);
		if(ntn.Length > 0)
		{
			// Unlike the other handlers, this one stores the collection from BuildFilters rather
			// than serialized text.
			ExportSettings.AllFindings = ExportSettings.ScanResult.BuildFilters().GetCollection();
			this.mainForm.SelectNode(ntn[0]);
		}
	}

	private void SelectSuspectFindings(object sender, EventArgs e)
	{
		var ntn = this.mainForm.FindNodes("Possible ",true);
		if(ntn.Length > 0)
		{
			ExportSettings.SuspectFilter = ExportSettings.ScanResult.Serialize(null,true,false,true);
			this.mainForm.SelectNode(ntn[0]);
		}
	}

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel scanPanel;
	private System.Windows.Forms.Button scanButton;
	private System.Windows.Forms.Button closeButton;
	private System.Windows.Forms.LinkLabel footerLinkLabel;
	private System.Windows.Forms.ToolTip toolTip;
	private System.Windows.Forms.ListBox resultsListBox;
	private System.Windows.Forms.Label descriptionLabel;
	private System.Windows.Forms.ProgressBar progressBar;
	private LanguagePicker languagePicker;
	private System.Windows.Forms.Label ocrLabel;
	private System.Windows.Forms.Label resolutionLabel;
	private System.Windows.Forms.ComboBox resolutionComboBox;
	private System.Windows.Forms.Button actionsButton;

	#endregion
}
