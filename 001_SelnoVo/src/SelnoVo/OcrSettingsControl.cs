using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bytescout.PDFExtractor;
using Bytescout.PDFViewer;

namespace SelnoVo
{
	internal sealed class OcrSettingsControl : UserControl, IExportPanel, IContainerControl, IContainerHost, ElementBase
	{
		private readonly MainForm mainForm;

		private SearchablePdfMaker pdfMaker;

		private bool cancelRequested;

		private bool overwriteAsked;

		private IContainer components;

		private Button saveButton;

		private Panel savePanel;

		private Button closeButton;

		private Label toLabel;

		private NumericUpDown pagesToUpDown;

		private NumericUpDown pagesFromUpDown;

		private RadioButton customPagesRadio;

		private RadioButton allPagesRadio;

		private ToolTip toolTip;

		private GroupBox ocrOptionsGroup;

		private Label resolutionLabel;

		private ComboBox resolutionComboBox;

		private Label languageLabel;

		private LanguagePicker languagePicker;

		private LinkLabel supportLink;

		private Panel executePanel;

		private Button executeButton;

		private GroupBox pageAreaGroup;

		private Label pageAreaLabel;

		private ContextMenuStrip pageAreaMenu;

		private ToolStripMenuItem fromPreviewMenuItem;

		private ToolStripSeparator pageAreaSeparator;

		private ToolStripMenuItem loadFromFileMenuItem;

		private ToolStripMenuItem restoreDefaultMenuItem;

		private ToolStripMenuItem doNotRestrictMenuItem;

		private Button removeResultsButton;

		private CheckBox detectRotationCheckBox;

		private ProgressBar progressBar;

		private CheckBox discardTextCheckBox;

		private FilterEditor filterEditor;

		private Label preprocessLabel;

		private Button informationButton;

		private readonly ToolTip messageToolTip = new ToolTip();

		public OcrSettingsControl(MainForm owner)
		{
			mainForm = owner;
			mainForm.SelectionChanged += OnSelectionChanged;
			mainForm.DocumentChanged += OnDocumentChanged;
			mainForm.CurrentPageIndexChanged += OnCurrentPageIndexChanged;
			pdfMaker = CreatePdfMaker();
			SetOcrLanguage(ExportSettings.OcrSettingsDescription);
			InitializeComponent();
			filterEditor.PreviewEnabled = mainForm.IsDocumentLoaded;
			filterEditor.Host = this;
			RectangleF[] selection = mainForm.SelectionInPoints;
			if (selection.Length != 0)
			{
				pdfMaker.SetExtractionArea(selection[0]);
			}
			else
			{
				pdfMaker.ResetExtractionArea();
			}
			pageAreaLabel.Text = ((selection.Length == 0) ? "Page area to OCR: Whole page" : $"Page area to OCR: ({selection[0].Left.ToString("r", CultureInfo.InvariantCulture)}, {selection[0].Top.ToString("r", CultureInfo.InvariantCulture)}) / ({selection[0].Width.ToString("r", CultureInfo.InvariantCulture)} x {selection[0].Height.ToString("r", CultureInfo.InvariantCulture)})");
			allPagesRadio.Checked = ExportSettings.OcrAllPages;
			customPagesRadio.Checked = !ExportSettings.OcrAllPages;
			pagesFromUpDown.Maximum = (mainForm.IsDocumentLoaded ? mainForm.PageCount : 1);
			pagesFromUpDown.Value = 1m;
			pagesFromUpDown.Enabled = customPagesRadio.Checked;
			pagesToUpDown.Maximum = (mainForm.IsDocumentLoaded ? mainForm.PageCount : 1);
			pagesToUpDown.Value = (mainForm.IsDocumentLoaded ? mainForm.PageCount : 1);
			pagesToUpDown.Enabled = customPagesRadio.Checked;
			executePanel.BackColor = (mainForm.IsDocumentLoaded ? Color.BlueViolet : Color.Red);
			savePanel.BackColor = (mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red);
			removeResultsButton.Enabled = mainForm.TextBlocks != null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SaveDescription();
				pdfMaker.ProgressChanged -= OnProgressChanged;
				pdfMaker.OutputFileExists -= OnOutputFileExists;
				pdfMaker.Dispose();
				mainForm.SelectionChanged -= OnSelectionChanged;
				mainForm.DocumentChanged -= OnDocumentChanged;
				mainForm.CurrentPageIndexChanged -= OnCurrentPageIndexChanged;
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		private void LoadSettingsToControls()
		{
			languagePicker.Language = pdfMaker.OCRLanguage;
			resolutionComboBox.Text = pdfMaker.OCRResolution.ToString(CultureInfo.InvariantCulture);
			detectRotationCheckBox.Checked = pdfMaker.OCRDetectPageRotation;
			filterEditor.Filters = new ImagePreprocessingFiltersCollection(pdfMaker.OCRImagePreprocessingFilters);
			discardTextCheckBox.Checked = pdfMaker.DiscardExistingDocumentText;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				LoadSettingsToControls();
			}
			base.OnVisibleChanged(e);
		}

		private void OnSelectionChanged(object sender, SelectionChange change, int pageIndex)
		{
			RectangleF[] selection = mainForm.SelectionInPoints;
			if (selection.Length != 0)
			{
				pdfMaker.SetExtractionArea(selection[0]);
			}
			else
			{
				pdfMaker.ResetExtractionArea();
			}
			pageAreaLabel.Text = ((selection.Length == 0) ? "Page area to OCR: Whole page" : $"Page area to OCR: ({selection[0].Left.ToString("r", CultureInfo.InvariantCulture)}, {selection[0].Top.ToString("r", CultureInfo.InvariantCulture)}) / ({selection[0].Width.ToString("r", CultureInfo.InvariantCulture)} x {selection[0].Height.ToString("r", CultureInfo.InvariantCulture)})");
		}

		private void OnDocumentChanged(object sender, EventArgs e)
		{
			if (mainForm.IsDocumentLoaded)
			{
				pagesFromUpDown.Maximum = mainForm.PageCount;
				pagesFromUpDown.Value = 1m;
				pagesToUpDown.Maximum = mainForm.PageCount;
				pagesToUpDown.Value = mainForm.PageCount;
			}
			else
			{
				pagesFromUpDown.Maximum = 1m;
				pagesFromUpDown.Value = 1m;
				pagesToUpDown.Maximum = 1m;
				pagesToUpDown.Value = 1m;
			}
			filterEditor.PreviewEnabled = mainForm.IsDocumentLoaded;
			executePanel.BackColor = (mainForm.IsDocumentLoaded ? Color.BlueViolet : Color.Red);
			savePanel.BackColor = (mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red);
			removeResultsButton.Enabled = mainForm.TextBlocks != null;
		}

		private void OnCurrentPageIndexChanged(object sender, EventArgs e)
		{
			removeResultsButton.Enabled = mainForm.TextBlocks != null;
		}

		private void OnLanguageChanged(object sender, EventArgs e)
		{
			pdfMaker.OCRLanguage = languagePicker.Language;
		}

		private void OnResolutionSelectedIndexChanged(object sender, EventArgs e)
		{
			if (int.TryParse(resolutionComboBox.Text, out int resolution))
			{
				pdfMaker.OCRResolution = resolution;
			}
		}

		private void OnResolutionTextChanged(object sender, EventArgs e)
		{
			if (int.TryParse(resolutionComboBox.Text, out int resolution))
			{
				pdfMaker.OCRResolution = resolution;
			}
		}

		private void OnDetectRotationCheckedChanged(object sender, EventArgs e)
		{
			pdfMaker.OCRDetectPageRotation = detectRotationCheckBox.Checked;
		}

		private void OnFiltersChanged(object sender, EventArgs e)
		{
			pdfMaker.OCRImagePreprocessingFilters.Clear();
			pdfMaker.OCRImagePreprocessingFilters.AddRange(filterEditor.Filters);
		}

		private void OnDiscardTextCheckedChanged(object sender, EventArgs e)
		{
			pdfMaker.DiscardExistingDocumentText = discardTextCheckBox.Checked;
		}

		private void OnAllPagesClick(object sender, EventArgs e)
		{
			ExportSettings.OcrAllPages = (allPagesRadio.Checked = true);
			customPagesRadio.Checked = false;
			pagesFromUpDown.Enabled = (pagesToUpDown.Enabled = false);
		}

		private void OnCustomPagesClick(object sender, EventArgs e)
		{
			ExportSettings.OcrAllPages = (allPagesRadio.Checked = false);
			customPagesRadio.Checked = true;
			pagesFromUpDown.Enabled = (pagesToUpDown.Enabled = true);
		}

		private void OnPagesFromValueChanged(object sender, EventArgs e)
		{
			ExportSettings.OcrStartPage = (int)pagesFromUpDown.Value - 1;
		}

		private void OnPagesToValueChanged(object sender, EventArgs e)
		{
			ExportSettings.OcrEndPage = (int)pagesToUpDown.Value - 1;
		}

		private void OnExecuteClick(object sender, EventArgs e)
		{
			if (!mainForm.IsDocumentLoaded)
			{
				DialogResult dialogResult = MessageBox.Show("Whole document OCR is selected on the Preview tab." + Environment.NewLine + Environment.NewLine + "Whole documents OCR may take a long time." + Environment.NewLine + "Are you sure you want to continue?", AccessibleDescription, MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
					mainForm.OnOpenClick(this, EventArgs.Empty);
				}
				return;
			}
			mainForm.Cursor = Cursors.WaitCursor;
			mainForm.SetStatusText("Running OCR...");
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				closeButton.Text = "Cancel";
				closeButton.Focus();
				progressBar.Visible = true;
				pdfMaker.UseCachedResults = false;
				pdfMaker.LoadDocumentFromFile(mainForm.DocumentPath);
				RectangleF[] selection = mainForm.SelectionInPoints;
				if (selection.Length != 0)
				{
					pdfMaker.SetExtractionArea(selection[0]);
				}
				mainForm.TextBlocks = pdfMaker.RecognizeWords(mainForm.CurrentPageIndex, out var estimatedPageRotationAngle);
				if (pdfMaker.OCRDetectPageRotation)
				{
					int rotation = 0;
					switch (estimatedPageRotationAngle)
					{
					case 90:
						rotation = 270;
						break;
					case 180:
						rotation = 180;
						break;
					case 270:
						rotation = 90;
						break;
					}
					if (rotation != 0)
					{
						mainForm.RotatePage(rotation);
					}
				}
				mainForm.SetStatusText(string.Format("Finished OCR in {0:r} seconds.", stopwatch.Elapsed.TotalSeconds));
			}
			catch (OperationCancelledException)
			{
				mainForm.SetStatusText("The PDF Extractor SDK trial limit has been reached. It protects private data even after the Trial, so you can click the Save button to see how it works.");
				messageToolTip.Show("The PDF Extractor SDK trial limit has been reached. It protects private data even after the Trial, so you can click the Save button to see how it works.", mainForm, mainForm.PointToClient(Control.MousePosition), 6000);
			}
			catch (EncryptedDocumentException)
			{
				mainForm.SetStatusText("OCR could not run.");
				MessageBox.Show("You have no free memory to create or manipulate objects.", AccessibleDescription);
			}
			catch (Exception ex)
			{
				mainForm.SetStatusText("OCR could not run.");
				MessageBox.Show(ex.Message, AccessibleDescription);
			}
			finally
			{
				mainForm.Cursor = Cursors.Default;
				closeButton.Text = "Close";
				progressBar.Visible = false;
				mainForm.Refresh();
				removeResultsButton.Enabled = true;
				cancelRequested = false;
			}
		}

		private void OnRemoveResultsClick(object sender, EventArgs e)
		{
			mainForm.TextBlocks = null;
			mainForm.Refresh();
			removeResultsButton.Enabled = false;
		}

		private void OnSaveClick(object sender, EventArgs e)
		{
			if (!mainForm.IsDocumentLoaded)
			{
				DialogResult dialogResult = MessageBox.Show("Whole document OCR is selected on the Preview tab." + Environment.NewLine + Environment.NewLine + "Whole documents OCR may take a long time." + Environment.NewLine + "Are you sure you want to continue?", AccessibleDescription, MessageBoxButtons.YesNo);
				if (dialogResult == DialogResult.Yes)
				{
					mainForm.OnOpenClick(this, EventArgs.Empty);
				}
				return;
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title = "Select where to save the resulting PDF file...";
			saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
			saveFileDialog.DefaultExt = "pdf";
			saveFileDialog.FileName = Path.GetFileNameWithoutExtension(mainForm.DocumentPath) + "_ocred_vector.pdf";
			saveFileDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);
			mainForm.Cursor = Cursors.WaitCursor;
			overwriteAsked = false;
			mainForm.SetStatusText("Performing Vector Output OCR...");
			Stopwatch stopwatch = Stopwatch.StartNew();
			try
			{
				closeButton.Text = "Cancel";
				closeButton.Focus();
				progressBar.Visible = true;
				executeButton.Enabled = false;
				saveButton.Enabled = false;
				if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
				{
					pdfMaker.UseCachedResults = false;
				}
				pdfMaker.Password = mainForm.DocumentPassword;
				pdfMaker.LoadDocumentFromFile(mainForm.DocumentPath);
				RectangleF[] selection = mainForm.SelectionInPoints;
				if (selection.Length != 0)
				{
					pdfMaker.SetExtractionArea(selection[0]);
				}
				if (ExportSettings.OcrAllPages)
				{
					pdfMaker.Save(saveFileDialog.FileName, mainForm.CurrentPageIndex);
				}
				else
				{
					pdfMaker.Save(saveFileDialog.FileName, ExportSettings.OcrStartPage, ExportSettings.OcrEndPage);
				}
				mainForm.SetStatusText(string.Format("PDF rebuilt in {0:r} seconds.", stopwatch.Elapsed.TotalSeconds));
				if (AppStartup.MainConfig.OpenOutputFile)
				{
					Process.Start(saveFileDialog.FileName);
				}
				if (AppStartup.MainConfig.OpenOutputFolder)
				{
					Process.Start(AppStartup.MainConfig.LastSaveFolder);
				}
			}
			catch (OperationCancelledException)
			{
				mainForm.SetStatusText("The PDF Extractor SDK trial limit has been reached. It protects private data even after the Trial, so you can click the Save button to see how it works.");
				messageToolTip.Show("The PDF Extractor SDK trial limit has been reached. It protects private data even after the Trial, so you can click the Save button to see how it works.", mainForm, mainForm.PointToClient(Control.MousePosition), 6000);
			}
			catch (EncryptedDocumentException)
			{
				mainForm.SetStatusText("PDF could not be rebuilt.");
				MessageBox.Show("You have no free memory to create or manipulate objects.", AccessibleDescription);
			}
			catch (Exception ex)
			{
				mainForm.SetStatusText("PDF could not be rebuilt.");
				MessageBox.Show(ex.Message, AccessibleDescription);
			}
			finally
			{
				mainForm.Cursor = Cursors.Default;
				closeButton.Text = "Close";
				progressBar.Visible = false;
				executeButton.Enabled = true;
				saveButton.Enabled = true;
				cancelRequested = false;
			}
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			if (closeButton.Text == "Cancel")
			{
				cancelRequested = true;
			}
			else
			{
				FindForm()?.Close();
			}
		}

		private void OnPageAreaLabelClick(object sender, EventArgs e)
		{
			pageAreaLabel.ContextMenuStrip.Show(Control.MousePosition);
		}

		private void OnProgressChanged(object sender, ProgressStage stage, double progress, ref bool cancel)
		{
			progressBar.Value = (int)Math.Round(progress, MidpointRounding.AwayFromZero);
			progressBar.Refresh();
			Application.DoEvents();
			if (cancelRequested)
			{
				cancel = true;
			}
		}

		private void OnOutputFileExists(object sender, string fileName, ref bool cancel)
		{
			string text = "Are you sure you want to overwrite existing files?";
			string name = Assembly.GetExecutingAssembly().GetName().Name;
			if (!overwriteAsked)
			{
				overwriteAsked = true;
				cancel = MessageBox.Show(text, name, MessageBoxButtons.OKCancel) != DialogResult.OK;
			}
			else
			{
				cancel = false;
			}
		}

		private void OnSupportLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start("https://pledge.example/pdf-tools");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		public string BuildOcrDescription(bool includeLanguage, bool includeResolution, bool includeFilters)
		{
			return pdfMaker.CreateProfile("OCR", includeLanguage, includeResolution, includeFilters);
		}

		public UserControl GetUserControl()
		{
			return this;
		}

		public bool IsMultiPageDocument()
		{
			return mainForm.IsDocumentLoaded;
		}

		public void fqx(List<ImageFilter> filters)
		{
			OCRMode mode = (pdfMaker.DiscardExistingDocumentText ? OCRMode.TextFromImagesAndVectorsAndFonts : OCRMode.TextFromImagesOnly);
			mainForm.PreviewPreprocessedImage(filters, mode, pdfMaker.OCRResolution);
		}

		public void SaveDescription()
		{
			ExportSettings.OcrSettingsDescription = BuildOcrDescription(false, false, true);
		}

		public bool IsOcrSupported => true;

		private SearchablePdfMaker CreatePdfMaker()
		{
			SearchablePdfMaker maker = new SearchablePdfMaker(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel);
			maker.Password = mainForm.DocumentPassword;
			maker.ProgressChanged += OnProgressChanged;
			maker.OutputFileExists += OnOutputFileExists;
			maker.PageDataCaching = ExtractionMode.Default;
			maker.OutputFolder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "tessdata");
			maker.SkipPageLayout = true;
			return maker;
		}

		public void SetOcrLanguage(string description)
		{
			if (!string.IsNullOrEmpty(description))
			{
				pdfMaker?.LoadAndApplyProfiles(description);
			}
		}

		public object GetOcrProcessor()
		{
			return pdfMaker;
		}

		public void RecreateOcrProcessor()
		{
			if (pdfMaker != null)
			{
				pdfMaker.ProgressChanged -= OnProgressChanged;
				pdfMaker.OutputFileExists -= OnOutputFileExists;
				pdfMaker.Dispose();
			}
			pdfMaker = CreatePdfMaker();
			ExportSettings.OcrSettingsDescription = BuildOcrDescription(false, false, true);
		}

		private void OnInformationClick(object sender, EventArgs e)
		{
			TreeNode[] nodes = mainForm.FindNodes("Convert to Vector form", true);
			if (nodes.Length != 0)
			{
				mainForm.SelectNode(nodes[0]);
			}
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(OcrSettingsControl));
			saveButton = new Button();
			savePanel = new Panel();
			closeButton = new Button();
			toLabel = new Label();
			pagesToUpDown = new NumericUpDown();
			pagesFromUpDown = new NumericUpDown();
			customPagesRadio = new RadioButton();
			allPagesRadio = new RadioButton();
			toolTip = new ToolTip(components);
			resolutionComboBox = new ComboBox();
			languagePicker = new LanguagePicker();
			executeButton = new Button();
			pageAreaLabel = new Label();
			pageAreaMenu = new ContextMenuStrip(components);
			fromPreviewMenuItem = new ToolStripMenuItem();
			pageAreaSeparator = new ToolStripSeparator();
			loadFromFileMenuItem = new ToolStripMenuItem();
			restoreDefaultMenuItem = new ToolStripMenuItem();
			doNotRestrictMenuItem = new ToolStripMenuItem();
			removeResultsButton = new Button();
			detectRotationCheckBox = new CheckBox();
			discardTextCheckBox = new CheckBox();
			informationButton = new Button();
			ocrOptionsGroup = new GroupBox();
			preprocessLabel = new Label();
			filterEditor = new FilterEditor();
			resolutionLabel = new Label();
			languageLabel = new Label();
			supportLink = new LinkLabel();
			executePanel = new Panel();
			pageAreaGroup = new GroupBox();
			progressBar = new ProgressBar();
			savePanel.SuspendLayout();
			pagesToUpDown.BeginInit();
			pagesFromUpDown.BeginInit();
			pageAreaMenu.SuspendLayout();
			ocrOptionsGroup.SuspendLayout();
			executePanel.SuspendLayout();
			pageAreaGroup.SuspendLayout();
			SuspendLayout();
			saveButton.Dock = DockStyle.Fill;
			saveButton.Location = new Point(3, 3);
			saveButton.Margin = new Padding(4, 5, 4, 5);
			saveButton.Name = "bOutputSave";
			saveButton.Size = new Size(159, 36);
			saveButton.TabIndex = 0;
			saveButton.Text = "Save";
			toolTip.SetToolTip(saveButton, "Save output as a file");
			saveButton.UseVisualStyleBackColor = true;
			saveButton.Click += OnSaveClick;
			savePanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			savePanel.BackColor = Color.LimeGreen;
			savePanel.Controls.Add(saveButton);
			savePanel.Location = new Point(336, 472);
			savePanel.Margin = new Padding(4, 5, 4, 5);
			savePanel.Name = "pOutputPanelSave";
			savePanel.Padding = new Padding(3);
			savePanel.Size = new Size(165, 42);
			savePanel.TabIndex = 8;
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			closeButton.Location = new Point(510, 475);
			closeButton.Margin = new Padding(4, 5, 4, 5);
			closeButton.Name = "bCancel";
			closeButton.Size = new Size(112, 35);
			closeButton.TabIndex = 9;
			closeButton.Text = "Cancel";
			toolTip.SetToolTip(closeButton, "Close page");
			closeButton.UseVisualStyleBackColor = true;
			closeButton.Click += OnCloseClick;
			toLabel.AutoSize = true;
			toLabel.Location = new Point(303, 403);
			toLabel.Margin = new Padding(4, 0, 4, 0);
			toLabel.Name = "lTo";
			toLabel.Size = new Size(23, 20);
			toLabel.TabIndex = 4;
			toLabel.Text = "To";
			pagesToUpDown.Location = new Point(336, 400);
			pagesToUpDown.Margin = new Padding(4, 5, 4, 5);
			pagesToUpDown.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			pagesToUpDown.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
			pagesToUpDown.Name = "nudOutputPagesTo";
			pagesToUpDown.Size = new Size(66, 26);
			pagesToUpDown.TabIndex = 6;
			toolTip.SetToolTip(pagesToUpDown, "End page");
			pagesToUpDown.Value = new decimal(new int[4] { 1, 0, 0, 0 });
			pagesToUpDown.ValueChanged += OnPagesToValueChanged;
			pagesFromUpDown.Location = new Point(228, 400);
			pagesFromUpDown.Margin = new Padding(4, 5, 4, 5);
			pagesFromUpDown.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			pagesFromUpDown.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
			pagesFromUpDown.Name = "nudOutputPagesFrom";
			pagesFromUpDown.Size = new Size(66, 26);
			pagesFromUpDown.TabIndex = 5;
			toolTip.SetToolTip(pagesFromUpDown, "Start page");
			pagesFromUpDown.Value = new decimal(new int[4] { 1, 0, 0, 0 });
			pagesFromUpDown.ValueChanged += OnPagesFromValueChanged;
			customPagesRadio.AutoCheck = false;
			customPagesRadio.AutoSize = true;
			customPagesRadio.Location = new Point(12, 400);
			customPagesRadio.Margin = new Padding(4, 5, 4, 5);
			customPagesRadio.Name = "rbOutputPagesCustom";
			customPagesRadio.Size = new Size(212, 24);
			customPagesRadio.TabIndex = 4;
			customPagesRadio.TabStop = true;
			customPagesRadio.Text = "Pages range, inclusive:";
			toolTip.SetToolTip(customPagesRadio, "Save only a certain range of pages");
			customPagesRadio.UseVisualStyleBackColor = true;
			customPagesRadio.Click += OnCustomPagesClick;
			allPagesRadio.AutoCheck = false;
			allPagesRadio.AutoSize = true;
			allPagesRadio.Location = new Point(12, 365);
			allPagesRadio.Margin = new Padding(4, 5, 4, 5);
			allPagesRadio.Name = "rbOutputPagesAll";
			allPagesRadio.Size = new Size(185, 24);
			allPagesRadio.TabIndex = 3;
			allPagesRadio.TabStop = true;
			allPagesRadio.Text = "All pages of document";
			toolTip.SetToolTip(allPagesRadio, "Convert the whole document");
			allPagesRadio.UseVisualStyleBackColor = true;
			allPagesRadio.Click += OnAllPagesClick;
			resolutionComboBox.Font = new Font("Microsoft Sans Serif", 8.25f);
			resolutionComboBox.FormattingEnabled = true;
			resolutionComboBox.Items.AddRange(new object[8] { "75", "100", "150", "200", "300", "400", "500", "550" });
			resolutionComboBox.Location = new Point(104, 77);
			resolutionComboBox.Margin = new Padding(4, 5, 4, 5);
			resolutionComboBox.Name = "cbOCRResolution";
			resolutionComboBox.Size = new Size(176, 28);
			resolutionComboBox.TabIndex = 1;
			toolTip.SetToolTip(resolutionComboBox, "Choose resolution to estimate font size by");
			resolutionComboBox.SelectedIndexChanged += OnResolutionSelectedIndexChanged;
			resolutionComboBox.TextChanged += OnResolutionTextChanged;
			languagePicker.Font = new Font("Microsoft Sans Serif", 8.25f);
			languagePicker.Location = new Point(104, 35);
			languagePicker.Margin = new Padding(4, 5, 4, 5);
			languagePicker.Name = "ocrLanguageComboBoxControl";
			languagePicker.Size = new Size(178, 32);
			languagePicker.TabIndex = 0;
			toolTip.SetToolTip(languagePicker, componentResourceManager.GetString("ocrLanguageComboBoxControl.ToolTip"));
			languagePicker.LanguageChanged += OnLanguageChanged;
			executeButton.Dock = DockStyle.Fill;
			executeButton.Location = new Point(3, 3);
			executeButton.Margin = new Padding(4, 5, 4, 5);
			executeButton.Name = "bExcecutePreprocessing";
			executeButton.Size = new Size(159, 36);
			executeButton.TabIndex = 0;
			executeButton.Text = "Execute";
			toolTip.SetToolTip(executeButton, "Execute OCR preprocessing filters");
			executeButton.UseVisualStyleBackColor = true;
			executeButton.Click += OnExecuteClick;
			pageAreaLabel.ContextMenuStrip = pageAreaMenu;
			pageAreaLabel.Dock = DockStyle.Fill;
			pageAreaLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
			pageAreaLabel.ForeColor = SystemColors.GrayText;
			pageAreaLabel.Location = new Point(9, 25);
			pageAreaLabel.Margin = new Padding(4, 0, 4, 0);
			pageAreaLabel.Name = "lOCRPageArea";
			pageAreaLabel.Size = new Size(588, 54);
			pageAreaLabel.TabIndex = 0;
			pageAreaLabel.TextAlign = ContentAlignment.MiddleLeft;
			toolTip.SetToolTip(pageAreaLabel, "Page area to restrict from");
			pageAreaLabel.Click += OnPageAreaLabelClick;
			pageAreaMenu.ImageScalingSize = new Size(24, 24);
			pageAreaMenu.Items.AddRange(new ToolStripItem[5] { fromPreviewMenuItem, pageAreaSeparator, loadFromFileMenuItem, restoreDefaultMenuItem, doNotRestrictMenuItem });
			pageAreaMenu.Name = "cmsOCRPageArea";
			pageAreaMenu.Size = new Size(236, 138);
			fromPreviewMenuItem.Enabled = false;
			fromPreviewMenuItem.Name = "tsmiOCRPageAreaFromPreview";
			fromPreviewMenuItem.Size = new Size(235, 32);
			fromPreviewMenuItem.Text = "Get from Preview tab";
			pageAreaSeparator.Name = "toolStripSeparator21";
			pageAreaSeparator.Size = new Size(232, 6);
			loadFromFileMenuItem.Name = "tsmiOCRPageAreaLoad";
			loadFromFileMenuItem.Size = new Size(235, 32);
			loadFromFileMenuItem.Text = "Load from file...";
			restoreDefaultMenuItem.Name = "tsmiOCRPageAreaRestore";
			restoreDefaultMenuItem.Size = new Size(235, 32);
			restoreDefaultMenuItem.Text = "Restore default";
			doNotRestrictMenuItem.Name = "tsmiOCRPageAreaDoNotRestrict";
			doNotRestrictMenuItem.Size = new Size(235, 32);
			doNotRestrictMenuItem.Text = "Do not restrict";
			removeResultsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			removeResultsButton.Image = Properties.Resources.bqgd;
			removeResultsButton.Location = new Point(178, 475);
			removeResultsButton.Margin = new Padding(4, 5, 4, 5);
			removeResultsButton.Name = "bRemoveOcrResults";
			removeResultsButton.Size = new Size(38, 35);
			removeResultsButton.TabIndex = 7;
			toolTip.SetToolTip(removeResultsButton, "Remove OCR results");
			removeResultsButton.UseVisualStyleBackColor = true;
			removeResultsButton.Click += OnRemoveResultsClick;
			detectRotationCheckBox.AutoSize = true;
			detectRotationCheckBox.Font = new Font("Microsoft Sans Serif", 8.25f);
			detectRotationCheckBox.Location = new Point(14, 118);
			detectRotationCheckBox.Margin = new Padding(4, 5, 4, 5);
			detectRotationCheckBox.Name = "cbOcrDetectPageRotation";
			detectRotationCheckBox.Size = new Size(187, 24);
			detectRotationCheckBox.TabIndex = 2;
			detectRotationCheckBox.Text = "Detect page rotation";
			toolTip.SetToolTip(detectRotationCheckBox, "Detect page rotation");
			detectRotationCheckBox.UseVisualStyleBackColor = true;
			detectRotationCheckBox.CheckedChanged += OnDetectRotationCheckedChanged;
			discardTextCheckBox.AutoSize = true;
			discardTextCheckBox.Font = new Font("Microsoft Sans Serif", 8.25f);
			discardTextCheckBox.Location = new Point(12, 226);
			discardTextCheckBox.Margin = new Padding(4, 5, 4, 5);
			discardTextCheckBox.Name = "cbDiscardExistingDocumentText";
			discardTextCheckBox.Size = new Size(188, 24);
			discardTextCheckBox.TabIndex = 1;
			discardTextCheckBox.Text = "Discard OCR annotations";
			toolTip.SetToolTip(discardTextCheckBox, "Discard OCR annotations to make a copy of a current document with no OCR");
			discardTextCheckBox.UseVisualStyleBackColor = true;
			discardTextCheckBox.CheckedChanged += OnDiscardTextCheckedChanged;
			informationButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			informationButton.Font = new Font("Microsoft Sans Serif", 8.25f);
			informationButton.Location = new Point(454, 149);
			informationButton.Margin = new Padding(4, 5, 4, 5);
			informationButton.Name = "btnInformation";
			informationButton.Size = new Size(142, 38);
			informationButton.TabIndex = 43;
			informationButton.Text = "Information";
			informationButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			toolTip.SetToolTip(informationButton, "View detailed information on this feature");
			informationButton.UseVisualStyleBackColor = true;
			informationButton.Click += OnInformationClick;
			ocrOptionsGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			ocrOptionsGroup.Controls.Add(informationButton);
			ocrOptionsGroup.Controls.Add(preprocessLabel);
			ocrOptionsGroup.Controls.Add(filterEditor);
			ocrOptionsGroup.Controls.Add(detectRotationCheckBox);
			ocrOptionsGroup.Controls.Add(resolutionLabel);
			ocrOptionsGroup.Controls.Add(resolutionComboBox);
			ocrOptionsGroup.Controls.Add(languageLabel);
			ocrOptionsGroup.Controls.Add(languagePicker);
			ocrOptionsGroup.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
			ocrOptionsGroup.Location = new Point(12, 12);
			ocrOptionsGroup.Margin = new Padding(4, 5, 4, 5);
			ocrOptionsGroup.Name = "gbOCROptions";
			ocrOptionsGroup.Padding = new Padding(4, 5, 4, 5);
			ocrOptionsGroup.Size = new Size(606, 202);
			ocrOptionsGroup.TabIndex = 0;
			ocrOptionsGroup.TabStop = false;
			ocrOptionsGroup.Text = "OCR";
			preprocessLabel.AutoSize = true;
			preprocessLabel.Font = new Font("Microsoft Sans Serif", 8.25f);
			preprocessLabel.Location = new Point(9, 158);
			preprocessLabel.Margin = new Padding(4, 0, 4, 0);
			preprocessLabel.Name = "lPreprocess";
			preprocessLabel.Size = new Size(98, 20);
			preprocessLabel.TabIndex = 16;
			preprocessLabel.Text = "Preprocess:";
			filterEditor.AutoSize = true;
			filterEditor.Location = new Point(104, 149);
			filterEditor.Margin = new Padding(6, 8, 6, 8);
			filterEditor.Name = "preprocessingControl";
			filterEditor.PreviewEnabled = true;
			filterEditor.Size = new Size(296, 38);
			filterEditor.TabIndex = 15;
			filterEditor.FiltersChanged += OnFiltersChanged;
			resolutionLabel.AutoSize = true;
			resolutionLabel.Font = new Font("Microsoft Sans Serif", 8.25f);
			resolutionLabel.Location = new Point(9, 82);
			resolutionLabel.Margin = new Padding(4, 0, 4, 0);
			resolutionLabel.Name = "lOCRResolution";
			resolutionLabel.Size = new Size(88, 20);
			resolutionLabel.TabIndex = 3;
			resolutionLabel.Text = "Resolution:";
			languageLabel.AutoSize = true;
			languageLabel.Font = new Font("Microsoft Sans Serif", 8.25f);
			languageLabel.Location = new Point(9, 40);
			languageLabel.Margin = new Padding(4, 0, 4, 0);
			languageLabel.Name = "lOCRLanguage";
			languageLabel.Size = new Size(82, 20);
			languageLabel.TabIndex = 1;
			languageLabel.Text = "Language:";
			supportLink.BackColor = Color.DarkGray;
			supportLink.Dock = DockStyle.Bottom;
			supportLink.ForeColor = Color.White;
			supportLink.LinkArea = new LinkArea(66, 10);
			supportLink.Location = new Point(0, 525);
			supportLink.Margin = new Padding(4, 0, 4, 0);
			supportLink.Name = "lArticle4";
			supportLink.Padding = new Padding(8, 0, 0, 0);
			supportLink.Size = new Size(630, 29);
			supportLink.TabIndex = 36;
			supportLink.TabStop = true;
			supportLink.Text = "    PATREON • Your pledge lets us work on the software";
			supportLink.TextAlign = ContentAlignment.MiddleLeft;
			supportLink.UseCompatibleTextRendering = true;
			supportLink.LinkClicked += OnSupportLinkClicked;
			executePanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			executePanel.BackColor = Color.BlueViolet;
			executePanel.Controls.Add(executeButton);
			executePanel.Location = new Point(4, 472);
			executePanel.Margin = new Padding(4, 5, 4, 5);
			executePanel.Name = "pOutputPanelExecute";
			executePanel.Padding = new Padding(3);
			executePanel.Size = new Size(165, 42);
			executePanel.TabIndex = 6;
			pageAreaGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			pageAreaGroup.Controls.Add(pageAreaLabel);
			pageAreaGroup.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
			pageAreaGroup.Location = new Point(12, 265);
			pageAreaGroup.Margin = new Padding(4, 5, 4, 5);
			pageAreaGroup.Name = "gbOCRFilteringPageArea";
			pageAreaGroup.Padding = new Padding(9, 5, 9, 9);
			pageAreaGroup.Size = new Size(606, 88);
			pageAreaGroup.TabIndex = 2;
			pageAreaGroup.TabStop = false;
			pageAreaGroup.Text = "OCR page area to restrict from";
			progressBar.Dock = DockStyle.Bottom;
			progressBar.Location = new Point(0, 519);
			progressBar.Margin = new Padding(4, 5, 4, 5);
			progressBar.Name = "pbOCR";
			progressBar.Size = new Size(630, 6);
			progressBar.Step = 1;
			progressBar.TabIndex = 37;
			progressBar.Visible = false;
			AccessibleDescription = "Vector Form Output";
			AutoScaleDimensions = new SizeF(144f, 144f);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(discardTextCheckBox);
			Controls.Add(progressBar);
			Controls.Add(removeResultsButton);
			Controls.Add(pageAreaGroup);
			Controls.Add(executePanel);
			Controls.Add(supportLink);
			Controls.Add(ocrOptionsGroup);
			Controls.Add(pagesFromUpDown);
			Controls.Add(toLabel);
			Controls.Add(pagesToUpDown);
			Controls.Add(customPagesRadio);
			Controls.Add(allPagesRadio);
			Controls.Add(closeButton);
			Controls.Add(savePanel);
			Margin = new Padding(4, 5, 4, 5);
			MinimumSize = new Size(630, 554);
			Name = "ococOutputOCR";
			Size = new Size(630, 554);
			savePanel.ResumeLayout(false);
			pagesToUpDown.EndInit();
			pagesFromUpDown.EndInit();
			pageAreaMenu.ResumeLayout(false);
			ocrOptionsGroup.ResumeLayout(false);
			ocrOptionsGroup.PerformLayout();
			executePanel.ResumeLayout(false);
			pageAreaGroup.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
