/*
 * Exports the PDF loaded in the main form to EMF vector images: either the current page to one
 * file chosen in a save dialog, or every page to numbered files in a chosen folder. The two radio
 * buttons have AutoCheck off, so their click handlers set both checked states themselves and store
 * the choice in Program.SingleVectorOutputFile, which the constructor reads back. The background
 * of the panel around the Convert button is green when a document is loaded and red otherwise, and
 * it is refreshed on the main form's DocumentChanged event. Converting loads the file with the
 * main form's password into a VectorRenderer, saves pages at 300, and then opens the output file
 * or folder if Settings asks for it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Bytescout.PDFRenderer;

namespace SelnoVo
{
	public class PropertiesConvertToVectorImage : UserControl
	{
		private readonly MainForm _mainForm;
		private System.ComponentModel.IContainer components;
		private Panel panel_exploreColor;
		private Button button_explorColor;
		private RadioButton radioButton_SingleEmf;
		private RadioButton radioButton_PerPageEmf;
		private Button button_Convert;
		private Label label14;
		private ToolTip toolTip;

		public PropertiesConvertToVectorImage(MainForm mainForm)
		{
			_mainForm = mainForm;
			this.InitializeComponent();
			// Restores the mode chosen earlier in the session, because AutoCheck is off and the
			// buttons would otherwise both start unchecked.
			radioButton_PerPageEmf.Checked = !Program.SingleVectorOutputFile;
			radioButton_SingleEmf.Checked = Program.SingleVectorOutputFile;
			panel_exploreColor.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
			_mainForm.DocumentChanged += mainForm_DocumentChanged;
		}

		private void mainForm_DocumentChanged(object sender, EventArgs e)
		{
			panel_exploreColor.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
		}

		private void radioButton_SingleEmf_Click(object sender, EventArgs e)
		{
			radioButton_PerPageEmf.Checked = false;
			radioButton_SingleEmf.Checked = true;
			Program.SingleVectorOutputFile = true;
		}

		private void radioButton_PerPageEmf_Click(object sender, EventArgs e)
		{
			radioButton_PerPageEmf.Checked = true;
			radioButton_SingleEmf.Checked = false;
			Program.SingleVectorOutputFile = false;
		}

		private void button_Convert_Click(object sender, EventArgs e)
		{
			// Holding Shift while clicking also writes a companion ".ini" file with a password
			// entry next to the output.
			bool createIniFile = (ModifierKeys & Keys.Shift) != 0;
			if(!_mainForm.IsDocumentLoaded)
			{
				// With no document loaded, the user is offered the open dialog, but the method
				// returns either way, so conversion needs a second click.
				if (MessageBox.Show(Resources.Text_NoFileIsLoaded, AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					_mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty);
				}
				return;
			}

			string finalFileName = "";
			string outputFolder = "";

			if (radioButton_SingleEmf.Checked)
			{
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Title = Resources.Text_OutputFile;
				dlg.Filter = Resources.Text_VectorOutputFilesFilter;
				dlg.DefaultExt = Resources.Extension_Emf;
				// The default name is the PDF's base name, the page suffix, the one-based page
				// number and the extension; for page index 2 of "report.pdf" the number part is
				// "3".
				dlg.FileName = Path.GetFileNameWithoutExtension(_mainForm.PDFFile) + Resources.Image_PageSuffix + (_mainForm.CurrentPageIndex + 1) + Resources.Extension_Emf;
				dlg.InitialDirectory = Settings.Instance.LastSaveFolder;
				if(dlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				finalFileName = dlg.FileName;
				// The remembered folder seeds the next dialog and is the folder opened afterwards
				// when OpenOutputFolder is set.
				Settings.Instance.LastSaveFolder = Path.GetDirectoryName(finalFileName);
			}
			else
			{
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				dlg.Description = Resources.Text_OutputFolder;
				dlg.SelectedPath = Settings.Instance.LastSaveFolder;
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				outputFolder = dlg.SelectedPath;
				Settings.Instance.LastSaveFolder = outputFolder;
			}

			// The renderer is created before the try blocks so the outer finally can always
			// dispose it, even when loading or saving throws.
			VectorRenderer vectorRenderer = new VectorRenderer(Resources.Document_Key, Resources.Product_Name);
			try
			{
				_mainForm.Cursor = Cursors.WaitCursor;
				try
				{
					vectorRenderer.Password = _mainForm.Password;
					vectorRenderer.LoadDocumentFromFile(_mainForm.PDFFile);

					if (radioButton_SingleEmf.Checked)
					{
						vectorRenderer.Save(finalFileName, _mainForm.CurrentPageIndex, 300f);
						if (createIniFile)
						{
							IniFile ini = new IniFile();
							ini.SetKeyValue(IniFile.Section_PdfPassword, IniFile.Item_Password, "");
							ini.Save(finalFileName + ".ini");
						}
					}
					else
					{
						// The zero pad is as wide as the page count, so 120 pages give "000" and
						// page 7 becomes "007", which keeps the files sorting in page order.
						string zeroString = new string('0', _mainForm.PageCount.ToString(CultureInfo.InvariantCulture).Length);
						for (int pageIndex = 0; pageIndex < _mainForm.PageCount; pageIndex++)
						{
							string outputFilename = Path.GetFileNameWithoutExtension(_mainForm.PDFFile) + Resources.Image_PageSuffix + (pageIndex + 1).ToString(zeroString) + Resources.Extension_Emf;
							outputFilename = Path.Combine(outputFolder, outputFilename);

							// The first page's path stands in for the whole set, naming the ini
							// file and being the file opened afterwards.
							if (pageIndex == 0)
							{
								finalFileName = outputFilename;
							}

							vectorRenderer.Save(outputFilename, pageIndex, 300f);
							if (createIniFile)
							{
								IniFile ini = new IniFile();
								ini.SetKeyValue(IniFile.Section_PdfPassword, IniFile.Item_Password, "");
								ini.Save(finalFileName + ".ini");
							}
						}
					}

					if (Settings.Instance.OpenOutputFile && !string.IsNullOrEmpty(finalFileName))
					{
						Process.Start(finalFileName);
					}

					if (Settings.Instance.OpenOutputFolder)
					{
						Process.Start(Settings.Instance.LastSaveFolder);
					}
				}
				catch (Exception ex)
				{
					// Errors are shown with the control's AccessibleDescription as the caption,
					// and pages already saved stay on disk.
					MessageBox.Show(ex.Message, AccessibleDescription);
				}
				finally
				{
					_mainForm.Cursor = Cursors.Default;
				}
			}
			finally
			{
				if (vectorRenderer != null) vectorRenderer.Dispose();
			}
		}

		/// <summary>
		/// Closes whichever form hosts this control.
		/// </summary>
		private void button_HelpForm_Click(object sender, EventArgs e)
		{
			Form form = this.FindForm();
			if (form != null)
			{
				form.Close();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel_exploreColor = new Panel();
			this.button_explorColor = new Button();
			this.radioButton_SingleEmf = new RadioButton();
			this.radioButton_PerPageEmf = new RadioButton();
			this.button_Convert = new Button();
			this.label14 = new Label();
			this.toolTip = new ToolTip(this.components);
			this.panel_exploreColor.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_exploreColor
			// 
			this.panel_exploreColor.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.panel_exploreColor.BackColor = Color.LimeGreen;
			this.panel_exploreColor.Controls.Add(this.button_explorColor);
			this.panel_exploreColor.Location = new System.Drawing.Point(168, 75);
			this.panel_exploreColor.Name = "panel_exploreColor";
			this.panel_exploreColor.Padding = new System.Windows.Forms.Padding(2);
			this.panel_exploreColor.Size = new System.Drawing.Size(79, 27);
			this.panel_exploreColor.TabIndex = 10;
			// 
			// button_explorColor
			// 
			this.button_explorColor.Dock = DockStyle.Fill;
			this.button_explorColor.Location = new System.Drawing.Point(2, 2);
			this.button_explorColor.Name = "button_explorColor";
			this.button_explorColor.Size = new System.Drawing.Size(75, 23);
			this.button_explorColor.TabIndex = 0;
			this.button_explorColor.Text = "Convert...";
			this.toolTip.SetToolTip(button_explorColor, "Press Shift key to generate IniString for converter console application");
			this.button_explorColor.UseVisualStyleBackColor = true;
			this.button_explorColor.Click += new System.EventHandler(this.button_Convert_Click);
			// 
			// radioButton_SingleEmf
			// 
			this.radioButton_SingleEmf.AutoCheck = false;
			this.radioButton_SingleEmf.AutoSize = true;
			this.radioButton_SingleEmf.Location = new System.Drawing.Point(8, 31);
			this.radioButton_SingleEmf.Name = "radioButton_SingleEmf";
			this.radioButton_SingleEmf.Size = new System.Drawing.Size(107, 17);
			this.radioButton_SingleEmf.TabIndex = 1;
			this.radioButton_SingleEmf.TabStop = true;
			this.radioButton_SingleEmf.Text = "Single EMF file";
			this.toolTip.SetToolTip(this.radioButton_SingleEmf, "All vector pages saved as EMF file");
			this.radioButton_SingleEmf.UseVisualStyleBackColor = true;
			this.radioButton_SingleEmf.Click += new System.EventHandler(this.radioButton_SingleEmf_Click);
			// 
			// radioButton_PerPageEmf
			// 
			this.radioButton_PerPageEmf.AutoCheck = false;
			this.radioButton_PerPageEmf.AutoSize = true;
			this.radioButton_PerPageEmf.Location = new System.Drawing.Point(8, 8);
			this.radioButton_PerPageEmf.Name = "radioButton_PerPageEmf";
			this.radioButton_PerPageEmf.Size = new System.Drawing.Size(125, 17);
			this.radioButton_PerPageEmf.TabIndex = 0;
			this.radioButton_PerPageEmf.TabStop = true;
			this.radioButton_PerPageEmf.Text = "Separate EMF files";
			this.toolTip.SetToolTip(this.radioButton_PerPageEmf, "All vector pages saved into separate EMF file in one folder");
			this.radioButton_PerPageEmf.UseVisualStyleBackColor = true;
			this.radioButton_PerPageEmf.Click += new System.EventHandler(this.radioButton_PerPageEmf_Click);
			// 
			// button_Convert
			// 
			this.button_Convert.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.button_Convert.Location = new System.Drawing.Point(253, 77);
			this.button_Convert.Name = "button_Convert";
			this.button_Convert.Size = new System.Drawing.Size(75, 23);
			this.button_Convert.TabIndex = 27;
			this.button_Convert.Text = "Close";
			this.toolTip.SetToolTip(this.button_Convert, "Close this form");
			this.button_Convert.UseVisualStyleBackColor = true;
			this.button_Convert.Click += new System.EventHandler(this.button_HelpForm_Click);
			// 
			// label14
			// 
			this.label14.Anchor = ((AnchorStyles) (((AnchorStyles.Bottom | AnchorStyles.Left)
			| AnchorStyles.Right)));
			this.label14.BackColor = Color.DarkGray;
			this.label14.ForeColor = Color.White;
			this.label14.Location = new System.Drawing.Point(0, 110);
			this.label14.Name = "label14";
			this.label14.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.label14.Size = new System.Drawing.Size(336, 23);
			this.label14.TabIndex = 29;
			this.label14.Text = "Output EMF file(s)";
			this.label14.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PropertiesConvertToVectorImage
			// 
			this.AccessibleDescription = "Convert PDF to EMF";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label14);
			this.Controls.Add(this.button_Convert);
			this.Controls.Add(this.radioButton_SingleEmf);
			this.Controls.Add(this.radioButton_PerPageEmf);
			this.Controls.Add(this.panel_exploreColor);
			this.MinimumSize = new System.Drawing.Size(336, 133);
			this.Name = "PropertiesExploreColor";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(336, 133);
			this.panel_exploreColor.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
