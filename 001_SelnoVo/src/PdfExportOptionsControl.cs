using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Media;
using System.Reflection;
using System.Windows.Forms;
using Bytescout.PDFRenderer;
using Bytescout.PDFViewer;

sealed class PdfExportOptionsControl : UserControl, IExportPanel, IContainerControl, ElementBase
{
	private readonly MainForm mainForm;
	private ImageRenderOptions renderOptions;
	private bool passwordPrompted;

	private IContainer components;
	private Label resolutionLabel;
	private ComboBox resolutionComboBox;
	private Label jpegQualityHintLabel;
	private Label jpegQualityLabel;
	private Label tiffCompressionLabel;
	private Label formatLabel;
	private NumericUpDown jpegQualityUpDown;
	private ComboBox tiffCompressionComboBox;
	private ComboBox formatComboBox;
	private Panel savePanel;
	private Button saveButton;
	private RadioButton currentPageRadioButton;
	private Button closeButton;
	private Label selectionLabel;
	private GroupBox selectionGroupBox;
	private ContextMenuStrip selectionContextMenu;
	private ToolStripMenuItem selectionMenuHeader;
	private ToolStripSeparator selectionMenuSeparator;
	private ToolStripMenuItem copySelectionFormat1MenuItem;
	private ToolStripMenuItem copySelectionFormat2MenuItem;
	private ToolStripMenuItem copySelectionFormat3MenuItem;
	private ToolTip toolTip;
	private LinkLabel footerLinkLabel;
	private Panel copyPanel;
	private Button copyButton;
	private CheckBox renderTextCheckBox;
	private CheckBox renderImagesCheckBox;
	private CheckBox renderVectorsCheckBox;
	private CheckBox multipageTiffCheckBox;
	private NumericUpDown fromPageUpDown;
	private Label pageRangeSeparatorLabel;
	private NumericUpDown toPageUpDown;
	private RadioButton pageRangeRadioButton;
	private Button previewButton;

	public PdfExportOptionsControl(MainForm owner)
	{
		mainForm = owner;
		mainForm.SelectionChanged += OnSelectionChanged;
		mainForm.DocumentChanged += OnDocumentChanged;
		renderOptions = CreateRenderOptions();

		LoadSettings(ExportSettings.SettingsXml);



		InitializeComponent();

		RectangleF[] selection = mainForm.SelectionInPoints;
		selectionLabel.Text = selection.Length == 0
			? StringDecoder.Lookup("", 57966)
			: string.Format(StringDecoder.Lookup("", 57770),
				new object[4]
				{
					selection[0].Left.ToString(StringDecoder.Lookup("", 63175), CultureInfo.InvariantCulture),
					selection[0].Top.ToString(StringDecoder.Lookup("", 63175), CultureInfo.InvariantCulture),
					selection[0].Width.ToString(StringDecoder.Lookup("", 63175), CultureInfo.InvariantCulture),
					selection[0].Height.ToString(StringDecoder.Lookup("", 63175), CultureInfo.InvariantCulture)
				});



		currentPageRadioButton.Checked = ExportSettings.CurrentPageOnly;
		pageRangeRadioButton.Checked = !ExportSettings.CurrentPageOnly;



		fromPageUpDown.Maximum = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
		fromPageUpDown.Value = 1;
		fromPageUpDown.Enabled = pageRangeRadioButton.Checked;

		toPageUpDown.Maximum = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
		toPageUpDown.Value = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
		toPageUpDown.Enabled = pageRangeRadioButton.Checked;



		copyButton.Enabled = ExportSettings.CurrentPageOnly;



		savePanel.BackColor = copyPanel.BackColor =
			mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			SaveSettingsToStore();

			mainForm.SelectionChanged -= OnSelectionChanged;
			mainForm.DocumentChanged -= OnDocumentChanged;
			components?.Dispose();
		}

		base.Dispose(disposing);
	}

	private void UpdateControls()
	{
		resolutionComboBox.Text = ExportSettings.Resolution.ToString(CultureInfo.InvariantCulture);
		formatComboBox.SelectedIndex = (int)ExportSettings.Format;
		jpegQualityUpDown.Value = renderOptions.JPEGQuality;

		tiffCompressionComboBox.SelectedIndex = (int)renderOptions.TIFFCompression;
		jpegQualityUpDown.Enabled = ExportSettings.Format == OutputFormat.JPEG || ExportSettings.Format == OutputFormat.TIFF && renderOptions.TIFFCompression == TIFFCompression.JPEG;
		tiffCompressionComboBox.Enabled = ExportSettings.Format == OutputFormat.TIFF;
		multipageTiffCheckBox.Checked = ExportSettings.MultipageTiff;

		renderTextCheckBox.Checked = renderOptions.RenderTextObjects;
		renderImagesCheckBox.Checked = renderOptions.RenderImageObjects;
		renderVectorsCheckBox.Checked = renderOptions.RenderVectorObjects;
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		if (Visible)
		{
			UpdateControls();
		}

		base.OnVisibleChanged(e);
	}

	private void OnSelectionChanged(object _, SelectionChange __, int ___)
	{
		RectangleF[] selection = mainForm.SelectionInPoints;
		selectionLabel.Text = mainForm.SelectionInPoints.Length == 0
			? StringDecoder.Lookup("", 57607)
			: string.Format(StringDecoder.Lookup("", 60901),
				new object[4]
				{
					selection[0].Left.ToString(StringDecoder.Lookup("", 58290), CultureInfo.InvariantCulture),
					selection[0].Top.ToString(StringDecoder.Lookup("", 58290), CultureInfo.InvariantCulture),
					selection[0].Width.ToString(StringDecoder.Lookup("", 58290), CultureInfo.InvariantCulture),
					selection[0].Height.ToString(StringDecoder.Lookup("", 58290), CultureInfo.InvariantCulture)
				});


	}

	private void OnDocumentChanged(object _, EventArgs __)
	{
		if (mainForm.IsDocumentLoaded)
		{
			fromPageUpDown.Maximum = mainForm.PageCount;
			fromPageUpDown.Value = 1;
			toPageUpDown.Maximum = mainForm.PageCount;
			toPageUpDown.Value = mainForm.PageCount;
		}
		else
		{
			fromPageUpDown.Maximum = 1;
			fromPageUpDown.Value = 1;
			toPageUpDown.Maximum = 1;
			toPageUpDown.Value = 1;
		}

		savePanel.BackColor = copyPanel.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
	}

	private void OnCurrentPageClick(object _, EventArgs __)
	{
		currentPageRadioButton.Checked = true;
		pageRangeRadioButton.Checked = false;
		fromPageUpDown.Enabled = false;
		toPageUpDown.Enabled = false;

		ExportSettings.CurrentPageOnly = true;
		copyButton.Enabled = true;
	}

	private void OnPageRangeClick(object _, EventArgs __)
	{
		currentPageRadioButton.Checked = false;
		pageRangeRadioButton.Checked = true;
		fromPageUpDown.Enabled = true;
		toPageUpDown.Enabled = true;

		ExportSettings.CurrentPageOnly = false;
		copyButton.Enabled = false;
	}

	private void OnResolutionSelectedIndexChanged(object _, EventArgs __)
	{
		ExportSettings.Resolution = Convert.ToInt32(resolutionComboBox.Text);
	}

	private void OnResolutionTextChanged(object _, EventArgs __)
	{
		int resolution;
		if (int.TryParse(resolutionComboBox.Text, out resolution))
		{
			ExportSettings.Resolution = resolution;
		}
	}

	private void OnFormatChanged(object _, EventArgs __)
	{
		ExportSettings.Format = (OutputFormat)formatComboBox.SelectedIndex;
		jpegQualityUpDown.Enabled = ExportSettings.Format == OutputFormat.JPEG || ExportSettings.Format == OutputFormat.TIFF && renderOptions.TIFFCompression == TIFFCompression.JPEG;
		tiffCompressionComboBox.Enabled = ExportSettings.Format == OutputFormat.TIFF;
	}

	private void OnJpegQualityChanged(object _, EventArgs __)
	{
		renderOptions.JPEGQuality = (int)jpegQualityUpDown.Value;
	}

	private void OnTiffCompressionChanged(object _, EventArgs __)
	{
		renderOptions.TIFFCompression = (TIFFCompression)tiffCompressionComboBox.SelectedIndex;
		jpegQualityUpDown.Enabled = ExportSettings.Format == OutputFormat.JPEG || ExportSettings.Format == OutputFormat.TIFF && renderOptions.TIFFCompression == TIFFCompression.JPEG;
	}

	private string GetExtension(OutputFormat format)
	{
		switch (format)
		{
			case OutputFormat.PNG:
				return StringDecoder.Lookup("", 60635);
			case OutputFormat.JPEG:
				return StringDecoder.Lookup("", 59022);
			case OutputFormat.BMP:
				return StringDecoder.Lookup("", 63375);
			case OutputFormat.TIFF:
				return StringDecoder.Lookup("", 57897);
			case OutputFormat.GIF:
				return StringDecoder.Lookup("", 62461);
			default:
				return "";
		}
	}

	private string GetFilter(OutputFormat format)
	{
		switch (format)
		{
			case OutputFormat.PNG:
				return StringDecoder.Lookup("", 57479);
			case OutputFormat.JPEG:
				return StringDecoder.Lookup("", 63415);
			case OutputFormat.BMP:
				return StringDecoder.Lookup("", 57495);
			case OutputFormat.TIFF:
				return StringDecoder.Lookup("", 57622);
			case OutputFormat.GIF:
				return StringDecoder.Lookup("", 58322);
			default:
				return "";
		}
	}

	private void OnMultipageTiffChanged(object _, EventArgs __)
	{
		ExportSettings.MultipageTiff = multipageTiffCheckBox.Checked;
	}

	private void OnRenderTextChanged(object _, EventArgs __)
	{
		renderOptions.RenderTextObjects = renderTextCheckBox.Checked;
	}

	private void OnRenderImagesChanged(object _, EventArgs __)
	{
		renderOptions.RenderImageObjects = renderImagesCheckBox.Checked;
	}

	private void OnRenderVectorsChanged(object _, EventArgs __)
	{
		renderOptions.RenderVectorObjects = renderVectorsCheckBox.Checked;
	}

	private void ApplyPassword(PdfImageExporter exporter)
	{
		exporter.DocumentPassword = mainForm.DocumentPassword;
	}

	private void ApplySelection(PdfImageExporter exporter)
	{
		if (mainForm.SelectionInPoints.Length != 0)
		{
			exporter.SetPageBounds(mainForm.SelectionInPoints[0]);
		}
	}

	private string BuildFileName(int pageIndex = -1)
	{
		string name = Path.GetFileNameWithoutExtension(mainForm.DocumentPath);
		string extension = GetExtension(ExportSettings.Format);
		int pageCount = mainForm.PageCount;
		int digits = pageCount.ToString().Length;

		if (pageIndex != -1)
		{
			return string.Format(StringDecoder.Lookup("", 59847), name, FormatPageNumber(pageIndex + 1, digits), extension);
		}
		else
		{
			if (ExportSettings.CurrentPageOnly)
			{
				return string.Format(StringDecoder.Lookup("", 59847), name, FormatPageNumber(mainForm.CurrentPageIndex + 1, digits), extension);
			}
			else
			{
				if (fromPageUpDown.Value == 1 && toPageUpDown.Value == pageCount)
				{
					return name + extension;
				}
				else
				{
					return string.Format(StringDecoder.Lookup("", 59386), name, FormatPageNumber((int)fromPageUpDown.Value, digits), FormatPageNumber((int)toPageUpDown.Value, digits), extension);
				}
			}
		}
	}

	
	private void RunExport(ExportAction action)
	{
		if (!mainForm.IsDocumentLoaded)
		{
			DialogResult answer = MessageBox.Show(StringDecoder.Lookup("", 62123), AccessibleDescription, MessageBoxButtons.YesNo);

			if (answer == DialogResult.Yes)
			{
				mainForm.OnOpenClick(this, EventArgs.Empty);
			}

			return;
		}

		string filePath = "";
		string folder = "";
		Image image = null;

		if (action == ExportAction.Save)
		{
			// Save

			if (ExportSettings.CurrentPageOnly || (ExportSettings.Format == OutputFormat.TIFF && ExportSettings.MultipageTiff))
			{
				// Save to file
				SaveFileDialog saveDialog = new SaveFileDialog();
				saveDialog.Title = StringDecoder.Lookup("", 60233);
				saveDialog.Filter = GetFilter(ExportSettings.Format);
				saveDialog.FilterIndex = 1;
				saveDialog.DefaultExt = GetExtension(ExportSettings.Format);
				saveDialog.FileName = BuildFileName();
				saveDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;

				if (saveDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				filePath = saveDialog.FileName;
				folder = Path.GetDirectoryName(filePath);
				AppStartup.MainConfig.LastSaveFolder = folder;
			}
			else
			{
				// Not save to file
				FolderPickerDialog folderPicker = new FolderPickerDialog
				{
					Title = StringDecoder.Lookup("", 59292),
					InitialFolder = AppStartup.MainConfig.LastSaveFolder
				};

				if (!folderPicker.Show())
				{
					return;
				}

				folder = folderPicker.SelectedFolder;
				AppStartup.MainConfig.LastSaveFolder = folder;
			}
		}

		mainForm.Cursor = Cursors.WaitCursor;
		passwordPrompted = false;
		mainForm.SetStatusText(StringDecoder.Lookup("", 62378));

		Stopwatch stopwatch = Stopwatch.StartNew();
		PdfImageExporter exporter = new PdfImageExporter(AppStartup.TertiaryLabel, AppStartup.QuaternaryLabel);

		try
		{
			saveButton.Enabled = false;
			exporter.PasswordRequested += OnPasswordRequested;
			ApplyPassword(exporter);

			exporter.OpenFile(mainForm.DocumentPath);
			ApplySelection(exporter);

			if (action == ExportAction.Save)
			{
				if (ExportSettings.CurrentPageOnly) // Page - Save
				{
					exporter.Export(filePath, ExportSettings.Format, mainForm.CurrentPageIndex, (float)ExportSettings.Resolution, renderOptions);
				}
				else
				{
					int firstPage = (int)fromPageUpDown.Value - 1;
					int lastPage = (int)toPageUpDown.Value - 1;

					if (ExportSettings.Format == OutputFormat.TIFF && ExportSettings.MultipageTiff) // Pages - Multipage TIFF
					{
						exporter.ExportPages(filePath, firstPage, lastPage, (float)ExportSettings.Resolution, renderOptions);
					}
					else // Pages - Save
					{
						for (int page = firstPage; page <= lastPage; page++)
						{
							if (mainForm.SelectionInPoints.Length != 0)
							{
								exporter.SetPageBounds(mainForm.SelectionInPoints[0]);
							}

							// Build file name
							filePath = Path.Combine(folder, BuildFileName(page));

							exporter.Export(filePath, ExportSettings.Format, page, (float)ExportSettings.Resolution, renderOptions);
						}
					}
				}
			}
			else if (action == ExportAction.CopyToClipboard || action == ExportAction.Preview)
			{
				image = exporter.RenderImage(mainForm.CurrentPageIndex, (float)ExportSettings.Resolution, renderOptions);
			}

			mainForm.SetStatusText(string.Format(StringDecoder.Lookup("", 62951), stopwatch.Elapsed.TotalSeconds));
		}
		catch (Exception exception)
		{
			mainForm.SetStatusText(StringDecoder.Lookup("", 59135));
			MessageBox.Show(exception.Message, AccessibleDescription);
			return;
		}
		finally
		{
			exporter.PasswordRequested -= OnPasswordRequested;
			exporter.Dispose();
			mainForm.Cursor = Cursors.Default;
			saveButton.Enabled = true;
		}

		if (action == ExportAction.Save)
		{
			if (AppStartup.MainConfig.OpenOutputFile && !string.IsNullOrEmpty(filePath)) // Open file
			{
				Process.Start(filePath);
			}

			if (AppStartup.MainConfig.OpenOutputFolder) // Open folder
			{
				Process.Start(AppStartup.MainConfig.LastSaveFolder);
			}
		}
		else if (action == ExportAction.CopyToClipboard && image != null)
		{
			Clipboard.SetImage(image);
		}
		else if (action == ExportAction.Preview && image != null)
		{
			// Preview
			using (ImagePreviewForm preview = new ImagePreviewForm(false))
			{
				preview.PreviewImage = image;
				if (preview.ShowDialog() == DialogResult.OK)
				{
					// Save As
					SaveFileDialog saveAsDialog = new SaveFileDialog();
					saveAsDialog.Title = StringDecoder.Lookup("", 61855);
					saveAsDialog.Filter = StringDecoder.Lookup("", 58694);
					saveAsDialog.DefaultExt = StringDecoder.Lookup("", 62287);
					saveAsDialog.FileName = StringDecoder.Lookup("", 58155);
					saveAsDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;

					using (SaveFileDialog dialog = saveAsDialog)
					{
						if (dialog.ShowDialog() == DialogResult.OK)
						{
							AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(dialog.FileName);

							try
							{
								image.Save(dialog.FileName, ImageFormat.Png);
							}
							catch (Exception exception)
							{
								MessageBox.Show(exception.Message, StringDecoder.Lookup("", 61855));
							}
						}
					}
				}
			}

			image.Dispose();
			return;
		}
	}

	private void OnSaveClick(object _, EventArgs __)
	{
		RunExport(ExportAction.Save);
	}

	private void OnCopyClick(object _, EventArgs __)
	{
		RunExport(ExportAction.CopyToClipboard);
	}

	private void OnCloseClick(object _, EventArgs __)
	{
		// Close form
		FindForm()?.Close();
	}

	private void OnSelectionMenuOpening(object _, CancelEventArgs a)
	{
		RectangleF[] c = mainForm.SelectionInPoints;
		if (c.Length == 0)
		{
			a.Cancel = true;

			return;
		}

		copySelectionFormat1MenuItem.Text = string.Format(StringDecoder.Lookup("", 61537),
			new object[4]
			{
				c[0].Left.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Top.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Width.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Height.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture)
			});

		copySelectionFormat2MenuItem.Text = string.Format(StringDecoder.Lookup("", 59877),
			new object[4]
			{
				c[0].Left.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Top.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Width.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Height.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture)
			});

		copySelectionFormat3MenuItem.Text = string.Format(StringDecoder.Lookup("", 59400),
			new object[4]
			{
				c[0].Left.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Top.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Width.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture),
				c[0].Height.ToString(StringDecoder.Lookup("", 60166), CultureInfo.InvariantCulture)
			});
	}

	private void OnCopySelectionFormat1Click(object _, EventArgs __)
	{
		RectangleF[] selection = mainForm.SelectionInPoints;

		Clipboard.SetText(string.Format(StringDecoder.Lookup("", 62978),
			new object[4]
			{
				selection[0].Left.ToString(StringDecoder.Lookup("", 59113), CultureInfo.InvariantCulture),
				selection[0].Top.ToString(StringDecoder.Lookup("", 59113), CultureInfo.InvariantCulture),
				selection[0].Width.ToString(StringDecoder.Lookup("", 59113), CultureInfo.InvariantCulture),
				selection[0].Height.ToString(StringDecoder.Lookup("", 59113), CultureInfo.InvariantCulture)
			}));

		SystemSounds.Beep.Play();
	}

	private void OnCopySelectionFormat2Click(object _, EventArgs __)
	{
		RectangleF[] selection = mainForm.SelectionInPoints;

		Clipboard.SetText(string.Format(StringDecoder.Lookup("", 60122),
			new object[4]
			{
				selection[0].Left.ToString(StringDecoder.Lookup("", 60429), CultureInfo.InvariantCulture),
				selection[0].Top.ToString(StringDecoder.Lookup("", 60429), CultureInfo.InvariantCulture),
				selection[0].Width.ToString(StringDecoder.Lookup("", 60429), CultureInfo.InvariantCulture),
				selection[0].Height.ToString(StringDecoder.Lookup("", 60429), CultureInfo.InvariantCulture)
			}));

		SystemSounds.Beep.Play();
	}

	private void OnCopySelectionFormat3Click(object _, EventArgs __)
	{
		RectangleF[] selection = mainForm.SelectionInPoints;

		Clipboard.SetText(string.Format(StringDecoder.Lookup("", 62077),
			new object[4]
			{
				selection[0].Left.ToString(StringDecoder.Lookup("", 62578), CultureInfo.InvariantCulture),
				selection[0].Top.ToString(StringDecoder.Lookup("", 62578), CultureInfo.InvariantCulture),
				selection[0].Width.ToString(StringDecoder.Lookup("", 62578), CultureInfo.InvariantCulture),
				selection[0].Height.ToString(StringDecoder.Lookup("", 62578), CultureInfo.InvariantCulture)
			}));

		SystemSounds.Beep.Play();
	}

	private void OnSelectionLabelClick(object _, EventArgs __)
	{
		selectionLabel.ContextMenuStrip.Show(MousePosition);
	}

	private void OnPasswordRequested(object _, string __, ref bool cancel)
	{
		if (!passwordPrompted)
		{
			passwordPrompted = true;

			cancel = MessageBox.Show(StringDecoder.Lookup("", 57953),
				Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.OKCancel) != DialogResult.OK;
		}
		else
		{
			cancel = false;
		}
	}

	private void OnFooterLinkClicked(object _, LinkLabelLinkClickedEventArgs __)
	{
		try
		{
			Process.Start(StringDecoder.Lookup("", 63702));
		}
		catch (Exception exception)
		{
			MessageBox.Show(exception.Message);
		}
	}

	public string SerializeSettings(bool a, bool b, bool c)
	{
		using (PdfImageExporter exporter = new PdfImageExporter(AppStartup.TertiaryLabel, AppStartup.QuaternaryLabel))
		{
			return exporter.ExportXml(StringDecoder.Lookup("", 59619), renderOptions, a, b, c);
		}
	}

	public void LoadSettings(string settings)
	{
		if (!string.IsNullOrEmpty(settings))
		{
			using (PdfImageExporter exporter = new PdfImageExporter(AppStartup.TertiaryLabel, AppStartup.QuaternaryLabel))
			{
				exporter.LoadFonts(settings, renderOptions);
			}
		}
	}

	public UserControl GetHostControl()
	{
		return this;
	}

	public void SaveSettingsToStore()
	{
		ExportSettings.SettingsXml = SerializeSettings(false, false, true);
	}

	public bool IsReady => true;

	private ImageRenderOptions CreateRenderOptions()
	{
		return new ImageRenderOptions();
	}

	public object GetRenderOptions()
	{
		ImageRenderOptions result = renderOptions;
		return result;
	}

	public void ResetRenderOptions()
	{
		renderOptions = CreateRenderOptions();
		ExportSettings.SettingsXml = SerializeSettings(false, false, true);
	}

	private void OnPreviewClick(object _, EventArgs __)
	{
		RunExport(ExportAction.Preview);
	}

	private void InitializeComponent()
	{
		components = new Container();
		resolutionLabel = new Label();
		resolutionComboBox = new ComboBox();
		jpegQualityHintLabel = new Label();
		jpegQualityLabel = new Label();
		tiffCompressionLabel = new Label();
		formatLabel = new Label();
		jpegQualityUpDown = new NumericUpDown();
		tiffCompressionComboBox = new ComboBox();
		formatComboBox = new ComboBox();
		savePanel = new Panel();
		saveButton = new Button();
		currentPageRadioButton = new RadioButton();
		closeButton = new Button();
		selectionLabel = new Label();
		selectionContextMenu = new ContextMenuStrip(components);
		selectionMenuHeader = new ToolStripMenuItem();
		selectionMenuSeparator = new ToolStripSeparator();
		copySelectionFormat1MenuItem = new ToolStripMenuItem();
		copySelectionFormat2MenuItem = new ToolStripMenuItem();
		copySelectionFormat3MenuItem = new ToolStripMenuItem();
		selectionGroupBox = new GroupBox();
		toolTip = new ToolTip(components);
		copyButton = new Button();
		renderTextCheckBox = new CheckBox();
		renderImagesCheckBox = new CheckBox();
		renderVectorsCheckBox = new CheckBox();
		multipageTiffCheckBox = new CheckBox();
		fromPageUpDown = new NumericUpDown();
		toPageUpDown = new NumericUpDown();
		pageRangeRadioButton = new RadioButton();
		previewButton = new Button();
		footerLinkLabel = new LinkLabel();
		copyPanel = new Panel();
		pageRangeSeparatorLabel = new Label();
		((ISupportInitialize)jpegQualityUpDown).BeginInit();
		savePanel.SuspendLayout();
		selectionContextMenu.SuspendLayout();
		selectionGroupBox.SuspendLayout();
		((ISupportInitialize)fromPageUpDown).BeginInit();
		((ISupportInitialize)toPageUpDown).BeginInit();
		copyPanel.SuspendLayout();
		SuspendLayout();

		// resolutionLabel
		resolutionLabel.AutoSize = true;
		resolutionLabel.Location = new Point(12, 112);
		resolutionLabel.Margin = new Padding(4, 0, 4, 0);
		resolutionLabel.Name = StringDecoder.Lookup("", 57821);
		resolutionLabel.Size = new Size(120, 20);
		resolutionLabel.TabIndex = 23;
		resolutionLabel.Text = StringDecoder.Lookup("", 58297);

		// resolutionComboBox
		resolutionComboBox.FormattingEnabled = true;
		resolutionComboBox.Items.AddRange(new object[]
		{
			StringDecoder.Lookup("", 60988),
			StringDecoder.Lookup("", 59378),
			StringDecoder.Lookup("", 57943),
			StringDecoder.Lookup("", 60840),
			StringDecoder.Lookup("", 61269),
			StringDecoder.Lookup("", 58633),
			StringDecoder.Lookup("", 62975),
			StringDecoder.Lookup("", 59435)
		});
		resolutionComboBox.Location = new Point(174, 108);
		resolutionComboBox.Margin = new Padding(4, 5, 4, 5);
		resolutionComboBox.Name = StringDecoder.Lookup("", 59851);
		resolutionComboBox.Size = new Size(133, 28);
		resolutionComboBox.TabIndex = 4;
		toolTip.SetToolTip(resolutionComboBox, StringDecoder.Lookup("", 59016));
		resolutionComboBox.SelectedIndexChanged += OnResolutionSelectedIndexChanged;
		resolutionComboBox.TextChanged += OnResolutionTextChanged;

		// jpegQualityHintLabel
		jpegQualityHintLabel.AutoSize = true;
		jpegQualityHintLabel.Location = new Point(254, 194);
		jpegQualityHintLabel.Margin = new Padding(4, 0, 4, 0);
		jpegQualityHintLabel.Name = StringDecoder.Lookup("", 60081);
		jpegQualityHintLabel.Size = new Size(224, 20);
		jpegQualityHintLabel.TabIndex = 22;
		jpegQualityHintLabel.Text = StringDecoder.Lookup("", 58205);

		// jpegQualityLabel
		jpegQualityLabel.AutoSize = true;
		jpegQualityLabel.Location = new Point(10, 194);
		jpegQualityLabel.Margin = new Padding(4, 0, 4, 0);
		jpegQualityLabel.Name = StringDecoder.Lookup("", 60502);
		jpegQualityLabel.Size = new Size(122, 20);
		jpegQualityLabel.TabIndex = 21;
		jpegQualityLabel.Text = StringDecoder.Lookup("", 62831);

		// tiffCompressionLabel
		tiffCompressionLabel.AutoSize = true;
		tiffCompressionLabel.Location = new Point(10, 235);
		tiffCompressionLabel.Margin = new Padding(4, 0, 4, 0);
		tiffCompressionLabel.Name = StringDecoder.Lookup("", 62861);
		tiffCompressionLabel.Size = new Size(137, 20);
		tiffCompressionLabel.TabIndex = 20;
		tiffCompressionLabel.Text = StringDecoder.Lookup("", 61203);

		// formatLabel
		formatLabel.AutoSize = true;
		formatLabel.Location = new Point(12, 154);
		formatLabel.Margin = new Padding(4, 0, 4, 0);
		formatLabel.Name = StringDecoder.Lookup("", 58672);
		formatLabel.Size = new Size(155, 20);
		formatLabel.TabIndex = 19;
		formatLabel.Text = StringDecoder.Lookup("", 62744);

		// jpegQualityUpDown
		jpegQualityUpDown.Location = new Point(174, 191);
		jpegQualityUpDown.Margin = new Padding(4, 5, 4, 5);
		jpegQualityUpDown.Name = StringDecoder.Lookup("", 58745);
		jpegQualityUpDown.Size = new Size(72, 26);
		jpegQualityUpDown.TabIndex = 6;
		toolTip.SetToolTip(jpegQualityUpDown, StringDecoder.Lookup("", 59811));
		jpegQualityUpDown.ValueChanged += OnJpegQualityChanged;

		// tiffCompressionComboBox
		tiffCompressionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		tiffCompressionComboBox.FormattingEnabled = true;
		tiffCompressionComboBox.Items.AddRange(new object[]
		{
			StringDecoder.Lookup("", 60995),
			StringDecoder.Lookup("", 58464),
			StringDecoder.Lookup("", 59526),
			StringDecoder.Lookup("", 61524),
			StringDecoder.Lookup("", 62737),
			StringDecoder.Lookup("", 57873)
		});
		tiffCompressionComboBox.Location = new Point(172, 231);
		tiffCompressionComboBox.Margin = new Padding(4, 5, 4, 5);
		tiffCompressionComboBox.Name = StringDecoder.Lookup("", 57920);
		tiffCompressionComboBox.Size = new Size(133, 28);
		tiffCompressionComboBox.TabIndex = 7;
		toolTip.SetToolTip(tiffCompressionComboBox, StringDecoder.Lookup("", 59774));
		tiffCompressionComboBox.SelectedIndexChanged += OnTiffCompressionChanged;

		// formatComboBox
		formatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		formatComboBox.FormattingEnabled = true;
		formatComboBox.Items.AddRange(new object[]
		{
			StringDecoder.Lookup("", 59518),
			StringDecoder.Lookup("", 62737),
			StringDecoder.Lookup("", 61697),
			StringDecoder.Lookup("", 60125),
			StringDecoder.Lookup("", 57919)
		});
		formatComboBox.Location = new Point(174, 149);
		formatComboBox.Margin = new Padding(4, 5, 4, 5);
		formatComboBox.Name = StringDecoder.Lookup("", 63513);
		formatComboBox.Size = new Size(133, 28);
		formatComboBox.TabIndex = 5;
		toolTip.SetToolTip(formatComboBox, StringDecoder.Lookup("", 62158));
		formatComboBox.SelectedIndexChanged += OnFormatChanged;

		// savePanel
		savePanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		savePanel.BackColor = Color.LimeGreen;
		savePanel.Controls.Add(saveButton);
		savePanel.Location = new Point(336, 563);
		savePanel.Margin = new Padding(4, 5, 4, 5);
		savePanel.Name = StringDecoder.Lookup("", 58103);
		savePanel.Padding = new Padding(3, 3, 3, 3);
		savePanel.Size = new Size(165, 42);
		savePanel.TabIndex = 11;

		// saveButton
		saveButton.Dock = DockStyle.Fill;
		saveButton.Location = new Point(3, 3);
		saveButton.Margin = new Padding(4, 5, 4, 5);
		saveButton.Name = StringDecoder.Lookup("", 61146);
		saveButton.Size = new Size(159, 36);
		saveButton.TabIndex = 0;
		saveButton.Text = StringDecoder.Lookup("", 59751);
		toolTip.SetToolTip(saveButton, StringDecoder.Lookup("", 61369));
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += OnSaveClick;

		// currentPageRadioButton
		currentPageRadioButton.AutoCheck = false;
		currentPageRadioButton.AutoSize = true;
		currentPageRadioButton.Location = new Point(12, 12);
		currentPageRadioButton.Margin = new Padding(4, 5, 4, 5);
		currentPageRadioButton.Name = StringDecoder.Lookup("", 61122);
		currentPageRadioButton.Size = new Size(183, 24);
		currentPageRadioButton.TabIndex = 0;
		currentPageRadioButton.TabStop = true;
		currentPageRadioButton.Text = StringDecoder.Lookup("", 59351);
		toolTip.SetToolTip(currentPageRadioButton, StringDecoder.Lookup("", 61105));
		currentPageRadioButton.UseVisualStyleBackColor = true;
		currentPageRadioButton.Click += OnCurrentPageClick;

		// closeButton
		closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		closeButton.Location = new Point(510, 566);
		closeButton.Margin = new Padding(4, 5, 4, 5);
		closeButton.Name = StringDecoder.Lookup("", 61550);
		closeButton.Size = new Size(112, 35);
		closeButton.TabIndex = 12;
		closeButton.Text = StringDecoder.Lookup("", 58857);
		toolTip.SetToolTip(closeButton, StringDecoder.Lookup("", 61156));
		closeButton.UseVisualStyleBackColor = true;
		closeButton.Click += OnCloseClick;

		// selectionLabel
		selectionLabel.ContextMenuStrip = selectionContextMenu;
		selectionLabel.Dock = DockStyle.Fill;
		selectionLabel.Font = new Font(StringDecoder.Lookup("", 59982), 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
		selectionLabel.ForeColor = SystemColors.GrayText;
		selectionLabel.Location = new Point(9, 25);
		selectionLabel.Margin = new Padding(4, 0, 4, 0);
		selectionLabel.Name = StringDecoder.Lookup("", 57825);
		selectionLabel.Size = new Size(588, 48);
		selectionLabel.TabIndex = 14;
		selectionLabel.TextAlign = ContentAlignment.MiddleLeft;
		toolTip.SetToolTip(selectionLabel, StringDecoder.Lookup("", 57401));
		selectionLabel.Click += OnSelectionLabelClick;

		// selectionContextMenu
		selectionContextMenu.ImageScalingSize = new Size(24, 24);
		selectionContextMenu.Items.AddRange(new ToolStripItem[]
		{
			selectionMenuHeader,
			selectionMenuSeparator,
			copySelectionFormat1MenuItem,
			copySelectionFormat2MenuItem,
			copySelectionFormat3MenuItem
		});
		selectionContextMenu.Name = StringDecoder.Lookup("", 61175);
		selectionContextMenu.Size = new Size(236, 138);
		selectionContextMenu.Opening += OnSelectionMenuOpening;

		// selectionMenuHeader
		selectionMenuHeader.Enabled = false;
		selectionMenuHeader.Name = StringDecoder.Lookup("", 57410);
		selectionMenuHeader.Size = new Size(235, 32);
		selectionMenuHeader.Text = StringDecoder.Lookup("", 58850);

		// selectionMenuSeparator
		selectionMenuSeparator.Name = StringDecoder.Lookup("", 60424);
		selectionMenuSeparator.Size = new Size(232, 6);

		// copySelectionFormat1MenuItem
		copySelectionFormat1MenuItem.Name = StringDecoder.Lookup("", 61912);
		copySelectionFormat1MenuItem.Size = new Size(235, 32);
		copySelectionFormat1MenuItem.Text = StringDecoder.Lookup("", 58254);
		copySelectionFormat1MenuItem.Click += OnCopySelectionFormat1Click;

		// copySelectionFormat2MenuItem
		copySelectionFormat2MenuItem.Name = StringDecoder.Lookup("", 57429);
		copySelectionFormat2MenuItem.Size = new Size(235, 32);
		copySelectionFormat2MenuItem.Text = StringDecoder.Lookup("", 59979);
		copySelectionFormat2MenuItem.Click += OnCopySelectionFormat2Click;

		// copySelectionFormat3MenuItem
		copySelectionFormat3MenuItem.Name = StringDecoder.Lookup("", 61869);
		copySelectionFormat3MenuItem.Size = new Size(235, 32);
		copySelectionFormat3MenuItem.Text = StringDecoder.Lookup("", 62279);
		copySelectionFormat3MenuItem.Click += OnCopySelectionFormat3Click;

		// selectionGroupBox
		selectionGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		selectionGroupBox.Controls.Add(selectionLabel);
		selectionGroupBox.Font = new Font(StringDecoder.Lookup("", 59982), 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
		selectionGroupBox.Location = new Point(12, 452);
		selectionGroupBox.Margin = new Padding(4, 5, 4, 5);
		selectionGroupBox.Name = StringDecoder.Lookup("", 58809);
		selectionGroupBox.Padding = new Padding(9, 5, 9, 9);
		selectionGroupBox.Size = new Size(606, 82);
		selectionGroupBox.TabIndex = 9;
		selectionGroupBox.TabStop = false;
		selectionGroupBox.Text = StringDecoder.Lookup("", 58697);

		// copyButton
		copyButton.Dock = DockStyle.Fill;
		copyButton.Location = new Point(3, 3);
		copyButton.Margin = new Padding(4, 5, 4, 5);
		copyButton.Name = StringDecoder.Lookup("", 57702);
		copyButton.Size = new Size(159, 36);
		copyButton.TabIndex = 0;
		copyButton.Text = StringDecoder.Lookup("", 60226);
		toolTip.SetToolTip(copyButton, StringDecoder.Lookup("", 58807));
		copyButton.UseVisualStyleBackColor = true;
		copyButton.Click += OnCopyClick;

		// renderTextCheckBox
		renderTextCheckBox.AutoSize = true;
		renderTextCheckBox.Location = new Point(12, 332);
		renderTextCheckBox.Margin = new Padding(4, 5, 4, 5);
		renderTextCheckBox.Name = StringDecoder.Lookup("", 59582);
		renderTextCheckBox.Size = new Size(118, 24);
		renderTextCheckBox.TabIndex = 9;
		renderTextCheckBox.Text = StringDecoder.Lookup("", 62127);
		toolTip.SetToolTip(renderTextCheckBox, StringDecoder.Lookup("", 61271));
		renderTextCheckBox.UseVisualStyleBackColor = true;
		renderTextCheckBox.CheckedChanged += OnRenderTextChanged;

		// renderImagesCheckBox
		renderImagesCheckBox.AutoSize = true;
		renderImagesCheckBox.Location = new Point(12, 368);
		renderImagesCheckBox.Margin = new Padding(4, 5, 4, 5);
		renderImagesCheckBox.Name = StringDecoder.Lookup("", 62063);
		renderImagesCheckBox.Size = new Size(143, 24);
		renderImagesCheckBox.TabIndex = 10;
		renderImagesCheckBox.Text = StringDecoder.Lookup("", 59708);
		toolTip.SetToolTip(renderImagesCheckBox, StringDecoder.Lookup("", 61020));
		renderImagesCheckBox.UseVisualStyleBackColor = true;
		renderImagesCheckBox.CheckedChanged += OnRenderImagesChanged;

		// renderVectorsCheckBox
		renderVectorsCheckBox.AutoSize = true;
		renderVectorsCheckBox.Location = new Point(12, 403);
		renderVectorsCheckBox.Margin = new Padding(4, 5, 4, 5);
		renderVectorsCheckBox.Name = StringDecoder.Lookup("", 58538);
		renderVectorsCheckBox.Size = new Size(190, 24);
		renderVectorsCheckBox.TabIndex = 11;
		renderVectorsCheckBox.Text = StringDecoder.Lookup("", 58943);
		toolTip.SetToolTip(renderVectorsCheckBox, StringDecoder.Lookup("", 58943));
		renderVectorsCheckBox.UseVisualStyleBackColor = true;
		renderVectorsCheckBox.CheckedChanged += OnRenderVectorsChanged;

		// multipageTiffCheckBox
		multipageTiffCheckBox.AutoSize = true;
		multipageTiffCheckBox.Location = new Point(12, 283);
		multipageTiffCheckBox.Margin = new Padding(4, 5, 4, 5);
		multipageTiffCheckBox.Name = StringDecoder.Lookup("", 60830);
		multipageTiffCheckBox.Size = new Size(142, 24);
		multipageTiffCheckBox.TabIndex = 8;
		multipageTiffCheckBox.Text = StringDecoder.Lookup("", 58423);
		toolTip.SetToolTip(multipageTiffCheckBox, StringDecoder.Lookup("", 60449));
		multipageTiffCheckBox.UseVisualStyleBackColor = true;
		multipageTiffCheckBox.CheckedChanged += OnMultipageTiffChanged;

		// fromPageUpDown
		fromPageUpDown.Location = new Point(234, 48);
		fromPageUpDown.Margin = new Padding(4, 5, 4, 5);
		fromPageUpDown.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
		fromPageUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		fromPageUpDown.Name = StringDecoder.Lookup("", 62312);
		fromPageUpDown.Size = new Size(66, 26);
		fromPageUpDown.TabIndex = 2;
		toolTip.SetToolTip(fromPageUpDown, StringDecoder.Lookup("", 61948));
		fromPageUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });

		// toPageUpDown
		toPageUpDown.Location = new Point(342, 48);
		toPageUpDown.Margin = new Padding(4, 5, 4, 5);
		toPageUpDown.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
		toPageUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		toPageUpDown.Name = StringDecoder.Lookup("", 59281);
		toPageUpDown.Size = new Size(66, 26);
		toPageUpDown.TabIndex = 3;
		toolTip.SetToolTip(toPageUpDown, StringDecoder.Lookup("", 58360));
		toPageUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });

		// pageRangeRadioButton
		pageRangeRadioButton.AutoCheck = false;
		pageRangeRadioButton.AutoSize = true;
		pageRangeRadioButton.Location = new Point(12, 48);
		pageRangeRadioButton.Margin = new Padding(4, 5, 4, 5);
		pageRangeRadioButton.Name = StringDecoder.Lookup("", 63446);
		pageRangeRadioButton.Size = new Size(210, 24);
		pageRangeRadioButton.TabIndex = 1;
		pageRangeRadioButton.TabStop = true;
		pageRangeRadioButton.Text = StringDecoder.Lookup("", 63161);
		toolTip.SetToolTip(pageRangeRadioButton, StringDecoder.Lookup("", 57376));
		pageRangeRadioButton.UseVisualStyleBackColor = true;
		pageRangeRadioButton.Click += OnPageRangeClick;

		// previewButton
		previewButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		previewButton.Image = SelnoVo.Properties.Resources.bqgy;
		previewButton.Location = new Point(4, 563);
		previewButton.Margin = new Padding(4, 5, 4, 5);
		previewButton.Name = StringDecoder.Lookup("", 57678);
		previewButton.Size = new Size(136, 42);
		previewButton.TabIndex = 42;
		previewButton.Text = StringDecoder.Lookup("", 63151);
		previewButton.TextAlign = ContentAlignment.MiddleRight;
		previewButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		toolTip.SetToolTip(previewButton, StringDecoder.Lookup("", 58804));
		previewButton.UseVisualStyleBackColor = true;
		previewButton.Click += OnPreviewClick;

		// footerLinkLabel
		footerLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		footerLinkLabel.BackColor = Color.DarkGray;
		footerLinkLabel.ForeColor = Color.White;
		footerLinkLabel.LinkArea = new LinkArea(65, 10);
		footerLinkLabel.Location = new Point(0, 617);
		footerLinkLabel.Margin = new Padding(4, 0, 4, 0);
		footerLinkLabel.Name = StringDecoder.Lookup("", 58843);
		footerLinkLabel.Padding = new Padding(8, 0, 0, 0);
		footerLinkLabel.Size = new Size(630, 29);
		footerLinkLabel.TabIndex = 29;
		footerLinkLabel.TabStop = true;
		footerLinkLabel.Text = StringDecoder.Lookup("", 58665);
		footerLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
		footerLinkLabel.UseCompatibleTextRendering = true;
		footerLinkLabel.LinkClicked += OnFooterLinkClicked;

		// copyPanel
		copyPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		copyPanel.BackColor = Color.LimeGreen;
		copyPanel.Controls.Add(copyButton);
		copyPanel.Location = new Point(162, 563);
		copyPanel.Margin = new Padding(4, 5, 4, 5);
		copyPanel.Name = StringDecoder.Lookup("", 62027);
		copyPanel.Padding = new Padding(3, 3, 3, 3);
		copyPanel.Size = new Size(165, 42);
		copyPanel.TabIndex = 10;

		// pageRangeSeparatorLabel
		pageRangeSeparatorLabel.AutoSize = true;
		pageRangeSeparatorLabel.Location = new Point(309, 51);
		pageRangeSeparatorLabel.Margin = new Padding(4, 0, 4, 0);
		pageRangeSeparatorLabel.Name = StringDecoder.Lookup("", 60938);
		pageRangeSeparatorLabel.Size = new Size(23, 20);
		pageRangeSeparatorLabel.TabIndex = 36;
		pageRangeSeparatorLabel.Text = StringDecoder.Lookup("", 60787);

		// PdfExportOptionsControl
		AccessibleDescription = StringDecoder.Lookup("", 59127);
		AutoScaleDimensions = new SizeF(144f, 144f);
		AutoScaleMode = AutoScaleMode.Dpi;
		Controls.Add(previewButton);
		Controls.Add(fromPageUpDown);
		Controls.Add(pageRangeSeparatorLabel);
		Controls.Add(toPageUpDown);
		Controls.Add(pageRangeRadioButton);
		Controls.Add(multipageTiffCheckBox);
		Controls.Add(renderVectorsCheckBox);
		Controls.Add(renderImagesCheckBox);
		Controls.Add(renderTextCheckBox);
		Controls.Add(copyPanel);
		Controls.Add(footerLinkLabel);
		Controls.Add(selectionGroupBox);
		Controls.Add(closeButton);
		Controls.Add(currentPageRadioButton);
		Controls.Add(savePanel);
		Controls.Add(resolutionLabel);
		Controls.Add(resolutionComboBox);
		Controls.Add(jpegQualityHintLabel);
		Controls.Add(jpegQualityLabel);
		Controls.Add(tiffCompressionLabel);
		Controls.Add(formatLabel);
		Controls.Add(jpegQualityUpDown);
		Controls.Add(tiffCompressionComboBox);
		Controls.Add(formatComboBox);
		Margin = new Padding(4, 5, 4, 5);
		MinimumSize = new Size(630, 646);
		Name = StringDecoder.Lookup("", 60469);
		Padding = new Padding(8, 8, 8, 8);
		Size = new Size(630, 646);
		((ISupportInitialize)jpegQualityUpDown).EndInit();
		savePanel.ResumeLayout(false);
		selectionContextMenu.ResumeLayout(false);
		selectionGroupBox.ResumeLayout(false);
		((ISupportInitialize)fromPageUpDown).EndInit();
		((ISupportInitialize)toPageUpDown).EndInit();
		copyPanel.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}

	internal static string FormatPageNumber(int number, int digits)
	{
		return string.Format(string.Format(StringDecoder.Lookup("", 61617), digits), number);
	}
}
