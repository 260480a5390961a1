using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Bytescout.PDFExtractor;

internal sealed class XfaExportPanel : UserControl, IExportPanel
{
	private readonly MainForm mainForm;
	private bool warningShown;

	private IContainer components;
	private Panel okPanel;
	private Button saveButton;
	private Button closeButton;
	private Label infoLabel;

	private LinkLabel adLinkLabel;

	private ToolTip toolTip;

	public XfaExportPanel(MainForm owner) 
	{
		this.mainForm = owner;
		this.InitializeComponent();
		this.okPanel.BackColor = (this.mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red);
		this.UpdateStatus();
		this.mainForm.DocumentChanged += new EventHandler(OnDocumentChanged);
	}

	private void OnDocumentChanged(object sender, EventArgs e)
	{
		this.okPanel.BackColor = (this.mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red);
		this.UpdateStatus();
	}

	private void UpdateStatus()
	{
		if (this.mainForm.IsDocumentLoaded)
		{
			this.mainForm.Cursor = Cursors.WaitCursor;
			try
			{
				using (XfaContentIndex extractor = new XfaContentIndex(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
				{
					extractor.Password = this.mainForm.DocumentPassword;
					extractor.LoadDocumentFromFile(this.mainForm.DocumentPath);

					if (extractor.CountFields(null) == 0)
						this.infoLabel.Text = "This file doesn't hold XFA content";
					else
						this.infoLabel.Text = "Found: " + extractor.CountFields(null) + " xfa section(s).. ready to save";
				}
			}
			catch
			{
			}
			finally
			{
				this.mainForm.Cursor = Cursors.Default;
			}
		}
		else
			this.infoLabel.Text = "PDF file is unavailable.";
	}

	private void OnSaveClick(object sender, EventArgs e)
	{
		bool flag = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

		if (this.mainForm.IsDocumentLoaded)
		{
			this.warningShown = false;
		}
		else
		{
			if (MessageBox.Show("Preview file directly?" + Environment.NewLine + "(select No to save the file)", this.AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
				this.mainForm.OnOpenClick(this, EventArgs.Empty);
			return;
		}

		XfaContentIndex extractor = new XfaContentIndex(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
		try
		{
			this.saveButton.Enabled = false;
			extractor.ParsingError += new ExtractorBase.ParsingErrorEventHandler(OnWarning);
			extractor.Password = this.mainForm.DocumentPassword;
			if (flag)
				extractor.CheckPermissions = false;

			extractor.LoadDocumentFromFile(this.mainForm.DocumentPath);

			if (extractor.CountFields(null) > 0)
			{
				FolderPickerDialog folderDialog = new FolderPickerDialog();
				folderDialog.Title = "Select folder for XFA sections";
				folderDialog.InitialFolder = AppStartup.MainConfig.LastSaveFolder;

				if (folderDialog.Show())
				{
					AppStartup.MainConfig.LastSaveFolder = folderDialog.SelectedFolder;

					this.mainForm.Cursor = Cursors.WaitCursor;
					this.mainForm.SetStatusText("Saving PDF xfa sections to files.. ");
					Stopwatch stopwatch = Stopwatch.StartNew();

					foreach (XFAFormContentType current in Enum.GetValues(typeof(XFAFormContentType)))
					{
						int num = extractor.CountFields(current);
						for (int i = 0; i < num; i++)
						{
							string fileName = Path.Combine(folderDialog.SelectedFolder, current + i.ToString() + ".xsl");
							extractor.MatchesText(current, i, fileName);
						}
					}

					this.mainForm.SetStatusText(string.Format("Done in {0:N2} seconds", stopwatch.Elapsed.TotalSeconds));
					if (AppStartup.MainConfig.OpenOutputFolder)
						Process.Start(folderDialog.SelectedFolder);
				}
			}
			else
				MessageBox.Show("This file has no XFA content!", this.AccessibleDescription);
		}
		catch (EncryptedDocumentException)
		{
			this.mainForm.SetStatusText("Failed");
			MessageBox.Show("File was cancelled or not loaded", this.AccessibleDescription);
		}
		catch (Exception ex)
		{
			this.mainForm.SetStatusText("Failed");
			MessageBox.Show(ex.Message, this.AccessibleDescription);
		}
		finally
		{
			extractor.Dispose();
			this.mainForm.Cursor = Cursors.Default;
			this.saveButton.Enabled = true;
		}
	}

	private void OnCloseClick(object sender, EventArgs e) => this.FindForm()?.Close();

	private void OnWarning(object sender, string message, ref bool cancel)
	{
		if (this.warningShown)
		{
			cancel = false;
			return;
		}

		this.warningShown = true;
		string text = string.Format(@"This file was not correctly closed by previous application or is corrupt.{0}{0}It is recommended not to use this file in other applications.{0}The extraction can result into invalid data!{0}{0}Extract anyway?", Environment.NewLine);
		string name = Assembly.GetExecutingAssembly().GetName().Name;

		cancel = (MessageBox.Show(text, name, MessageBoxButtons.OKCancel) != DialogResult.OK);
	}

	private void OnAdLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
	{
		try 
		{
			Process.Start("https://maker.example/products/developer/pdfxtractorsdk/vbnetrestapi.html?embedded=1");
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}

	public string GetSummary(bool first, bool second, bool third) => null;

	public void SetMessage(string message)
	{ }

	public UserControl GetHostControl() => this;

	public void ResetState()
	{ }

	public bool IsBusy => false;

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
			this.components.Dispose();

		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		this.okPanel = new Panel();
		this.saveButton = new Button();
		this.closeButton = new Button();
		this.infoLabel = new Label();
		this.adLinkLabel = new LinkLabel();
		this.toolTip = new ToolTip(this.components);
		this.okPanel.SuspendLayout();
		this.SuspendLayout();
		this.okPanel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.okPanel.BackColor = Color.LimeGreen;
		this.okPanel.Controls.Add(this.saveButton);
		this.okPanel.Location = new Point(374, 206);
		this.okPanel.Margin = new Padding(4, 5, 4, 5);
		this.okPanel.Name = "okpnl";
		this.okPanel.Padding = new Padding(3, 3, 3, 3);
		this.okPanel.Size = new Size(118, 42);
		this.okPanel.TabIndex = 3;
		this.saveButton.Dock = DockStyle.Fill;
		this.saveButton.Location = new Point(3, 3);
		this.saveButton.Margin = new Padding(4, 5, 4, 5);
		this.saveButton.Name = "okbtn";
		this.saveButton.Size = new Size(112, 36);
		this.saveButton.TabIndex = 0;
		this.saveButton.Text = "&Save";
		this.toolTip.SetToolTip(this.saveButton, "Save xfa content to folder");
		this.saveButton.UseVisualStyleBackColor = true;
		this.saveButton.Click += new EventHandler(OnSaveClick);
		this.closeButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.closeButton.Location = new Point(501, 209);
		this.closeButton.Margin = new Padding(4, 5, 4, 5);
		this.closeButton.Name = "closebtn";
		this.closeButton.Size = new Size(112, 35);
		this.closeButton.TabIndex = 28;
		this.closeButton.Text = "&Close";
		this.toolTip.SetToolTip(this.closeButton, "Close this view");
		this.closeButton.UseVisualStyleBackColor = true;
		this.closeButton.Click += new EventHandler(OnCloseClick);
		this.infoLabel.AutoSize = true;
		this.infoLabel.Location = new Point(12, 12);
		this.infoLabel.Margin = new Padding(4, 0, 4, 0);
		this.infoLabel.Name = "pinfo";
		this.infoLabel.Size = new Size(328, 20);
		this.infoLabel.TabIndex = 29;
		this.infoLabel.Text = "Extract PDF file XFA content (as a zip file)";
		this.adLinkLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		this.adLinkLabel.BackColor = Color.DarkGray;
		this.adLinkLabel.ForeColor = Color.White;
		this.adLinkLabel.LinkArea = new LinkArea(66, 10);
		this.adLinkLabel.Location = new Point(0, 260);
		this.adLinkLabel.Margin = new Padding(4, 0, 4, 0);
		this.adLinkLabel.Name = "linkLabel1";
		this.adLinkLabel.Padding = new Padding(8, 0, 0, 0);
		this.adLinkLabel.Size = new Size(626, 29);
		this.adLinkLabel.TabIndex = 37;
		this.adLinkLabel.TabStop = true;
		this.adLinkLabel.Text = "Don't want ads? Visit http://maker.example/ and download Free Developer Edition!";
		this.adLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.adLinkLabel.UseCompatibleTextRendering = true;
		this.adLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnAdLinkClicked);
		this.AccessibleDescription = "Extract PDF XFA";
		this.AutoScaleDimensions = new SizeF(144f, 144f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.Controls.Add(this.adLinkLabel);
		this.Controls.Add(this.infoLabel);
		this.Controls.Add(this.closeButton);
		this.Controls.Add(this.okPanel);
		this.Margin = new Padding(4, 5, 4, 5);
		this.MinimumSize = new Size(626, 289);
		this.Name = "h16eui";
		this.Padding = new Padding(8);
		this.Size = new Size(626, 289);
		this.okPanel.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
