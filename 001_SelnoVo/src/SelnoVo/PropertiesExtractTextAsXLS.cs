/*
 * Shows a settings panel that exports tables from the PDF open in the main form to an XLS or XLSX
 * spreadsheet. The constructor copies values from the shared AppStartup.MainConfig into the
 * controls. Each change handler writes its control straight back to that config, so the export
 * reads the config rather than the controls, except for the page range spinners. The panel also
 * listens to the main form's selection and document events to keep the area label, page limits and
 * button colour current. Export and the debug image button each build a Bytescout extractor, copy
 * settings and filters onto it, load the document file, then write output and optionally open it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Drawing;
using System.Media;
using Bytescout.PDFExtractor;

namespace SelnoVo
{
	/// <summary>
	/// Keeps no settings of its own; the choices live in AppStartup.MainConfig, so a new instance
	/// of the panel shows the last choices again.
	/// </summary>
	internal class PropertiesExtractTextAsXLS : UserControl, ILoadableUserControl
	{
		/// <summary>
		/// Supplies the document path, password, page count, current page index and selection
		/// rectangles that every export uses.
		/// </summary>
		private readonly MainForm _mainForm;

		/// <summary>
		/// Container that owns toolTip and contextMenuStrip, which InitializeComponent creates with
		/// it; Dispose releases it.
		/// </summary>
		private IContainer components;
		private Button btnExportToXLS;
		private Label lblExtractionArea;
		private GroupBox groupBoxExtractionArea;
		private Panel panelButtons;
		private Button btnClose;
		/// <summary>
		/// These few controls are public, so code holding this panel, such as DialogOCRSettings
		/// which receives it, can reach them.
		/// </summary>
		public NumericUpDown nudSpaceRatioBetweenColumns;
		public CheckBox cbPreserveFormatting;
		public Label label1;
		private Label lblPageRangeDash;
		private NumericUpDown numPageTo;
		private NumericUpDown numPageFrom;
		private RadioButton rbPages;
		private RadioButton rbCurrentPageOnly;
		private ToolTip toolTip;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem menuItemHeader;
		private ToolStripSeparator menuItemSeparator;
		private ToolStripMenuItem menuItemSelection;
		private ToolStripMenuItem menuItemCopySelection;
		private ToolStripMenuItem menuItemCopySelectionImage;
		public CheckBox cbAutoAlignColumnsToHeader;
		private GroupBox groupBoxOCR;
		private Label lblOCRResolution;
		private ComboBox edOCRResolution;
		private Label lblLanguage;
		private ComboBox cmbLanguage;
		private Label lblOCRMode;
		private ComboBox cmbOCRMode;
		private Label lblTitle;
		public CheckBox cbTrimSpaces;
		private Label lblLineGroupingMode;
		private ComboBox cmbLineGroupingMode;
		private Label lblColumnDetectionMode;
		private ComboBox cmbColumnDetectionMode;
		private Button btnOCRSettings;
		private Button btnSaveDebugOCRImage;
		private CheckBox cbMedian;
		private CheckBox cbRemoveLinesVertical;
		private CheckBox cbDilate;
		private CheckBox cbDeskew;
		private Label lblFilters;
		private CheckBox cbGammaCorrection;
		private CheckBox cbRemoveLinesHorizontal;

		/// <summary>
		/// Reads and writes the shared config directly, so a value set here persists like the other
		/// settings; this panel itself never reads it.
		/// </summary>
		public int TableXMinIntersectionRequiredInPercents
		{
			get { return AppStartup.MainConfig.TableXMinIntersectionRequiredInPercents; }
			set { AppStartup.MainConfig.TableXMinIntersectionRequiredInPercents = value; }
		}

		/// <summary>
		/// Used only to pop up the OCR hint after an export, apart from the hover tips held by
		/// toolTip.
		/// </summary>
		private ToolTip _tooltip = new ToolTip();

		/// <summary>
		/// InitializeComponent must run first because it creates the controls and wires their
		/// change handlers; as a result, any assignment below that changes a control's value also
		/// fires its handler, which writes the same value back into the config.
		/// </summary>
		public PropertiesExtractTextAsXLS(MainForm mainForm)
		{
			_mainForm = mainForm;

			InitializeComponent();

			// common  settings
			nudSpaceRatioBetweenColumns.Value = (decimal)AppStartup.MainConfig.DetectNewColumnBySpacesRatio;
			cbPreserveFormatting.Checked = AppStartup.MainConfig.PreserveFormattingOnTextExtraction;
			cbTrimSpaces.Checked = AppStartup.MainConfig.TrimSpaces;

			// Column detection mode
			foreach (ColumnDetectionMode mode in Enum.GetValues(typeof(ColumnDetectionMode)))
				cmbColumnDetectionMode.Items.Add(Localization.Translate(mode.ToString()));

			// SelectedIndex is taken as the enum's integer value, and the handler casts the index
			// back. This holds only while the enum's values run 0, 1, 2 in order, since
			// Enum.GetValues lists them by value; e.g. a config value of 2 selects the third
			// translated item.
			cmbColumnDetectionMode.SelectedIndex = (int)AppStartup.MainConfig.ColumnDetectionMode;

			// Line grouping mode
			foreach (LineGroupingMode mode in Enum.GetValues(typeof(LineGroupingMode)))
				cmbLineGroupingMode.Items.Add(Localization.Translate(mode.ToString()));

			cmbLineGroupingMode.SelectedIndex = (int)AppStartup.MainConfig.LineGroupingMode;

			// setting for OCR
			foreach (OCRMode mode in Enum.GetValues(typeof(OCRMode)))
				cmbOCRMode.Items.Add(Localization.Translate(mode.ToString()));

			cmbOCRMode.SelectedIndex = (int)AppStartup.MainConfig.OCRMode;

			// _ocrLanguages is declared further down, but as a field initializer it is filled
			// before this constructor body runs; combo item i always stands for code
			// _ocrLanguages[i].
			foreach (string language in _ocrLanguages)
				cmbLanguage.Items.Add(OCRLanguages.GetLabelByCode(language));

			// IndexOf returns -1 for a code that is not in the list, which leaves no language
			// selected.
			cmbLanguage.SelectedIndex = _ocrLanguages.IndexOf(AppStartup.MainConfig.OCRLanguage);

			// Setting Text fires TextChanged, which parses the text and stores the same number
			// back.
			edOCRResolution.Text = AppStartup.MainConfig.OCRResolution.ToString(CultureInfo.InvariantCulture);

			// OCR pre-processor filters
			cbDeskew.Checked = AppStartup.MainConfig.UseFilterDeskew;
			cbDilate.Checked = AppStartup.MainConfig.UseFilterDilate;
			cbRemoveLinesVertical.Checked = AppStartup.MainConfig.UseFilterRemoveLinesVertical;
			cbRemoveLinesHorizontal.Checked = AppStartup.MainConfig.UseFilterRemoveLinesHorizontal;
			cbMedian.Checked = AppStartup.MainConfig.UseFilterMedian;
			cbGammaCorrection.Checked = AppStartup.MainConfig.UseFilterGammaCorrection;

			// extraction area
			lblExtractionArea.Text = _mainForm.SelectionInPoints.Length > 0
				? string.Format("{0:0.00},{1:0.00} {2:0.00}x{3:0.00}",
					_mainForm.SelectionInPoints[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Height.ToString("0.00", CultureInfo.InvariantCulture))
				: "n/a";

			// page selection
			rbCurrentPageOnly.Checked = AppStartup.MainConfig.ExtractCurrentPageOnly;
			// Both radio buttons have AutoCheck off, so their states are set explicitly here and
			// in the click handlers; the range spinners are enabled only in range mode.
			rbPages.Checked = !AppStartup.MainConfig.ExtractCurrentPageOnly;

			// With no document the range collapses to 1..1, because Minimum is 1 from
			// InitializeComponent. Maximum is set before Value so that Value never falls outside
			// the range.
			numPageFrom.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			numPageFrom.Value = 1;
			numPageFrom.Enabled = rbPages.Checked;
			numPageTo.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			numPageTo.Value = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			numPageTo.Enabled = rbPages.Checked;

			// events
			panelButtons.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			// After construction these keep the area label, the page limits and the button colour
			// in step with the main form.
			_mainForm.SelectionChanged += OnMainFormSelectionChanged;
			_mainForm.DocumentChanged += OnMainFormDocumentChanged;
		}

		/// <summary>
		/// Shows only the first selection rectangle. Each number is already a two-decimal invariant
		/// string, so the {n:0.00} specifiers, which do not apply to string arguments, change
		/// nothing. E.g. Left 12.5, Top 30, Width 100, Height 40.25 gives "12.50,30.00
		/// 100.00x40.25"; an empty selection shows "n/a".
		/// </summary>
		void OnMainFormSelectionChanged(object sender, Bytescout.PDFViewer.SelectionChange change, int index)
		{
			var selection = _mainForm.SelectionInPoints;
			lblExtractionArea.Text = _mainForm.SelectionInPoints.Length > 0
				? string.Format("{0:0.00},{1:0.00} {2:0.00}x{3:0.00}",
					selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
					selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
					selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
					selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture))
				: "n/a";
		}

		/// <summary>
		/// Resets the page range to the whole new document, e.g. a 12-page file gives 1 to 12, or
		/// to 1..1 when nothing is loaded. It also paints the export panel green when a document is
		/// loaded and red otherwise.
		/// </summary>
		void OnMainFormDocumentChanged(object sender, EventArgs e)
		{
			if (_mainForm.IsDocumentLoaded)
			{
				// Maximum comes first, because assigning a Value above the current Maximum throws,
				// while lowering Maximum clamps an existing Value.
				numPageFrom.Maximum = _mainForm.PageCount;
				numPageFrom.Value = 1;
				numPageTo.Maximum = _mainForm.PageCount;
				numPageTo.Value = _mainForm.PageCount;
			}
			else
			{
				numPageFrom.Maximum = 1;
				numPageFrom.Value = 1;
				numPageTo.Maximum = 1;
				numPageTo.Value = 1;
			}

			panelButtons.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
		}

		/// <summary>
		/// This handler and the ones below each copy one control into MainConfig at once; there is
		/// no apply step, so the next export sees the change.
		/// </summary>
		void OnDetectNewColumnBySpacesRatioValueChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.DetectNewColumnBySpacesRatio = (float)nudSpaceRatioBetweenColumns.Value;
		}

		void OnPreserveFormattingOnTextExtraction(object sender, EventArgs e)
		{
			AppStartup.MainConfig.PreserveFormattingOnTextExtraction = cbPreserveFormatting.Checked;
		}

		void OnTrimSpacesCheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.TrimSpaces = cbTrimSpaces.Checked;
		}

		void OnAutoAlignColumnsToHeaderCheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.AutoAlignColumnsToHeader = cbAutoAlignColumnsToHeader.Checked;
		}

		void OnColumnDetectionModeSelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.ColumnDetectionMode = (ColumnDetectionMode)cmbColumnDetectionMode.SelectedIndex;
		}

		void OnLineGroupingModeSelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.LineGroupingMode = (LineGroupingMode)cmbLineGroupingMode.SelectedIndex;
		}

		void OnOCRModeSelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCRMode = (OCRMode)cmbOCRMode.SelectedIndex;
		}

		/// <summary>
		/// Maps the index back to a language code through _ocrLanguages, whose order matches the
		/// combo items.
		/// </summary>
		void OnLanguageSelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCRLanguage = _ocrLanguages[cmbLanguage.SelectedIndex];
		}

		/// <summary>
		/// Picking a preset fires both this handler and OnOCRResolutionTextChanged, so the same
		/// value is stored twice.
		/// </summary>
		void OnOCRResolutionValueChanged(object sender, EventArgs e)
		{
			int resolution;
			if (int.TryParse(edOCRResolution.Text, out resolution))
				AppStartup.MainConfig.OCRResolution = resolution;
		}

		/// <summary>
		/// Runs on each keystroke, so typing 300 stores 3, then 30, then 300. Text that is not an
		/// integer, such as "" or "3O0", leaves the last stored value in place.
		/// </summary>
		void OnOCRResolutionTextChanged(object sender, EventArgs e)
		{
			int resolution;
			if (int.TryParse(edOCRResolution.Text, out resolution))
				AppStartup.MainConfig.OCRResolution = resolution;
		}

		void OnFilterDeskewCheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.UseFilterDeskew = cbDeskew.Checked;
		}

		void OnFilterDilateCheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.UseFilterDilate = cbDilate.Checked;
		}

		void OnFilterRemoveLinesVerticalCheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.UseFilterRemoveLinesVertical = cbRemoveLinesVertical.Checked;
		}

		void OnFilterRemoveLinesHorizontalCheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.UseFilterRemoveLinesHorizontal = cbRemoveLinesHorizontal.Checked;
		}

		void OnFilterMedianCheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.UseFilterMedian = cbMedian.Checked;
		}

		void OnFilterGammaCorrectionCheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.UseFilterGammaCorrection = cbGammaCorrection.Checked;
		}

		/// <summary>
		/// AutoCheck is off, so this handler does the checking itself: it sets both radio buttons,
		/// disables the range spinners and records current-page mode. The export reads that mode
		/// from the config, not from the buttons.
		/// </summary>
		void OnRadioButtonCurrentPageOnlyClick(object sender, EventArgs e)
		{
			rbCurrentPageOnly.Checked = true;
			rbPages.Checked = false;
			numPageFrom.Enabled = false;
			numPageTo.Enabled = false;

			AppStartup.MainConfig.ExtractCurrentPageOnly = true;
		}

		/// <summary>
		/// Mirror of the current-page handler: the spinners become editable and their values are
		/// used as the export range.
		/// </summary>
		void OnRadioButtonPagesClick(object sender, EventArgs e)
		{
			rbCurrentPageOnly.Checked = false;
			rbPages.Checked = true;
			numPageFrom.Enabled = true;
			numPageTo.Enabled = true;

			AppStartup.MainConfig.ExtractCurrentPageOnly = false;
		}

		/// <summary>
		/// The dialog receives this panel and is shown modally; the using block disposes it once it
		/// closes.
		/// </summary>
		void OnButtonOCRSettingsClick(object sender, EventArgs e)
		{
			using (var oocrsettings = new DialogOCRSettings(this))
				oocrsettings.ShowDialog();
		}

		/// <summary>
		/// Checks that a document is loaded and that the page range is in order, then asks for a
		/// target file. It builds an XLSExtractor from MainConfig, writes one page or a range, and
		/// may write a .settings file, open the output and show an OCR hint. Any exception is shown
		/// in a message box, and the wait cursor is restored in every case.
		/// </summary>
		void OnButtonExportToXlsClick(object sender, EventArgs e)
		{
			// Read at click time, before any dialog, because ModifierKeys reports the live
			// keyboard state and the key may be released by the time the file is saved; a
			// shift-click adds the .settings file.
			bool shiftKeyPressed = (ModifierKeys & Keys.Shift) != 0;

			if (!_mainForm.IsDocumentLoaded)
			{
				DialogResult result = MessageBox.Show("It is first necessary to open the PDF file.\r\nDo you want to open a file now?", AccessibleDescription, MessageBoxButtons.YesNo);
				// On Yes the main form's open action runs, but this method still returns, so the
				// user must click export again once a file is loaded.
				if (result == DialogResult.Yes)
					_mainForm.OnOpenClick(this, EventArgs.Empty);
				return;
			}

			// Both spinners share minimum 1 and the document's page count as maximum, so only
			// their order needs checking; e.g. 5 to 3 is refused.
			if (numPageFrom.Value > numPageTo.Value)
			{
				MessageBox.Show("Please specify valid range of pages");
				return;
			}

			// The file name defaults to the PDF's name with .xls, e.g. report.pdf gives
			// report.xls, and the dialog starts in the last used save folder.
			var sfd = new SaveFileDialog
				          {
					          Title = "Save as XLS or XLSX File",
					          Filter = "Excel 97-2003 Spreadsheet (*.xls)|*.xls|Excel 2007 Spreadsheet (*.xlsx)|*.xlsx|Excel Spreadsheet (*.xls;*.xlsx)|*.xls;*.xlsx|All Files|*.*",
					          DefaultExt = ".xls",
					          AddExtension = true,
							  FileName = Path.GetFileNameWithoutExtension(_mainForm.DocumentPath) + ".xls",
							  InitialDirectory = AppStartup.MainConfig.LastSaveFolder
				          };

			if (sfd.ShowDialog() != DialogResult.OK)
				return;

			// Stored before extraction, so the folder is kept even if the export then fails; the
			// open-folder option below also uses it.
			AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(sfd.FileName);

			_mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				using (var tableExtractor = new XLSExtractor("REGISTRATION_NAME", "REGISTRATION_KEY"))
				{
					tableExtractor.DetectNewColumnBySpacesRatio = AppStartup.MainConfig.DetectNewColumnBySpacesRatio;
					tableExtractor.PreserveFormattingOnTextExtraction = AppStartup.MainConfig.PreserveFormattingOnTextExtraction;
					tableExtractor.TrimSpaces = AppStartup.MainConfig.TrimSpaces;
					tableExtractor.AutoAlignColumnsToHeader = AppStartup.MainConfig.AutoAlignColumnsToHeader;
					tableExtractor.ColumnDetectionMode = AppStartup.MainConfig.ColumnDetectionMode;
					tableExtractor.LineGroupingMode = AppStartup.MainConfig.LineGroupingMode;

					string fileName = sfd.FileName;
					string extension = Path.GetExtension(fileName);

					// FilterIndex counts from 1. The first two filters force the format and fix
					// the extension, e.g. the XLSX filter with report.xls saves report.xlsx. A
					// name with no extension gives "", which also triggers the change.
					if (sfd.FilterIndex < 3)
					{
						if (sfd.FilterIndex == 1)
						{
							tableExtractor.OutputFormat = SpreadseetOutputFormat.XLS;
							if (extension.ToLower() != ".xls")
							{
								extension = ".xls";
								fileName = Path.ChangeExtension(fileName, extension);
							}
						}
						else if (sfd.FilterIndex == 2)
						{
							tableExtractor.OutputFormat = SpreadseetOutputFormat.XLSX;
							if (extension.ToLower() != ".xlsx")
							{
								extension = ".xlsx";
								fileName = Path.ChangeExtension(fileName, extension);
							}
						}
					}
					else
					{
						// For the combined and All Files filters the name decides the format: a
						// .xls ending in any letter case, e.g. Data.XLS, gives XLS. Anything else,
						// such as data.csv, gives XLSX without renaming the file.
						tableExtractor.OutputFormat = sfd.FileName.EndsWith(".xls", true, CultureInfo.InvariantCulture) ? SpreadseetOutputFormat.XLS : SpreadseetOutputFormat.XLSX;
					}

					// The main form's document password is handed on for loading the same file.
					tableExtractor.Password = _mainForm.DocumentPassword;

					// OCR
					tableExtractor.OCRMode = AppStartup.MainConfig.OCRMode;
					tableExtractor.OCRLanguage = AppStartup.MainConfig.OCRLanguage;
					tableExtractor.OCRResolution = AppStartup.MainConfig.OCRResolution;

					// Each filter is added only when its config flag is set, in a fixed order from
					// deskew to gamma correction.
					if (AppStartup.MainConfig.UseFilterDeskew)
						tableExtractor.OCRImagePreprocessingFilters.AddDeskew();

					if (AppStartup.MainConfig.UseFilterDilate)
						tableExtractor.OCRImagePreprocessingFilters.AddDilate();

					if (AppStartup.MainConfig.UseFilterRemoveLinesVertical)
						tableExtractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();

					if (AppStartup.MainConfig.UseFilterRemoveLinesHorizontal)
						tableExtractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();

					if (AppStartup.MainConfig.UseFilterMedian)
						tableExtractor.OCRImagePreprocessingFilters.AddMedian();

					if (AppStartup.MainConfig.UseFilterGammaCorrection)
						tableExtractor.OCRImagePreprocessingFilters.AddGammaCorrection();

					// Only the first selection rectangle limits extraction; with no selection no
					// area is set.
					if (_mainForm.SelectionInPoints.Length > 0)
						tableExtractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);

					tableExtractor.LoadDocumentFromFile(_mainForm.DocumentPath);

					if (AppStartup.MainConfig.ExtractCurrentPageOnly)
					{
						tableExtractor.SavePageToXLSFile(_mainForm.CurrentPageIndex, fileName);
						// Only in current-page mode are the extractor's column values handed to
						// the main form as page guides, followed by a viewer refresh.
						_mainForm.PageGuides = tableExtractor.CustomColumnsValues;
						_mainForm.RefreshViewer();
					}
					else
					{
						// The spinners show 1-based page numbers; subtracting 1 gives the indices
						// passed here, e.g. pages 2 to 5 become 1 and 4.
						tableExtractor.SaveToXLSFile((int)numPageFrom.Value - 1, (int)numPageTo.Value - 1, fileName);
					}

					// The .settings file sits next to the output, e.g. out.xls gives
					// out.xls.settings, and records the extractor's values after configuration;
					// Password is always written as an empty string.
					if (shiftKeyPressed)
					{
						// save .settings file
						var settings = new IniFile();
						settings.SetKeyValue("Settings", "DetectNewColumnBySpacesRatio", Convert.ToString(tableExtractor.DetectNewColumnBySpacesRatio));
						settings.SetKeyValue("Settings", "PreserveFormattingOnTextExtraction", Convert.ToString(tableExtractor.PreserveFormattingOnTextExtraction));
						settings.SetKeyValue("Settings", "TrimSpaces", Convert.ToString(tableExtractor.TrimSpaces));
						settings.SetKeyValue("Settings", "AutoAlignColumnsToHeader", Convert.ToString(tableExtractor.AutoAlignColumnsToHeader));
						settings.SetKeyValue("Settings", "ColumnDetectionMode", Convert.ToString(tableExtractor.ColumnDetectionMode));
						settings.SetKeyValue("Settings", "LineGroupingMode", Convert.ToString(tableExtractor.LineGroupingMode));
						settings.SetKeyValue("Settings", "OutputFormat", Convert.ToString(tableExtractor.OutputFormat));
						settings.SetKeyValue("Settings", "Password", "");
						settings.SetKeyValue("Settings", "OCRMode", Convert.ToString(tableExtractor.OCRMode));
						settings.SetKeyValue("Settings", "OCRLanguage", Convert.ToString(tableExtractor.OCRLanguage));
						settings.SetKeyValue("Settings", "OCRResolution", Convert.ToString(tableExtractor.OCRResolution));
						settings.Save(fileName + ".settings");
					}

					// Process.Start opens a file or folder path with its associated program; a
					// failure here reaches the catch below after the spreadsheet is already
					// written.
					if (AppStartup.MainConfig.OpenOutputFile)
						Process.Start(fileName);

					if (AppStartup.MainConfig.OpenOutputFolder)
						Process.Start(AppStartup.MainConfig.LastSaveFolder);

					// The hint appears only for a current-page export with OCR off when the
					// extractor's text-object flag is set for that page; it is anchored to the OCR
					// mode combo and closes after 6000 ms.
					if (AppStartup.MainConfig.ExtractCurrentPageOnly && tableExtractor.OCRMode == OCRMode.Off && tableExtractor.GetTextObjectFlag(_mainForm.CurrentPageIndex))
						_tooltip.Show("This document might require OCR. Consider use OCR engine.\r\nPlease setup OCR Settings and select OCR Mode: On - always, or OnWhenNeeded", cmbOCRMode, cmbOCRMode.Location, 6000);
				}
			}
			catch (Exception err)
			{
				// Any failure, including a failed load or write, is shown with the panel's
				// AccessibleDescription as the caption.
				MessageBox.Show(err.Message, AccessibleDescription);
			}
			finally
			{
				_mainForm.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Closes the form that hosts the panel; with no parent form nothing happens.
		/// </summary>
		void OnButtonCloseClick(object sender, EventArgs e)
		{
			var form = FindForm();
			if (form != null)
				form.Close();
		}

		/// <summary>
		/// Cancelling when there is no selection stops the menu from showing, so the copy handlers
		/// below, which index selection[0], run only if a selection existed when the menu opened.
		/// The arguments are two-decimal strings, so the {n:0} specifiers have no effect and
		/// captions show values like 12.50.
		/// </summary>
		void OnContextMenuStripOpening(object sender, CancelEventArgs e)
		{
			var selection = _mainForm.SelectionInPoints;
			if (selection.Length == 0)
			{
				e.Cancel = true;
				return;
			}

			menuItemSelection.Text = string.Format("{0:0},{1:0} {2:0}x{3:0}",
				selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture));
			menuItemCopySelection.Text = string.Format("-add_recive_extractor_text_specific_area_points {0:0},{1:0} {2:0}x{3:0}",
				selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture));
			menuItemCopySelectionImage.Text = string.Format("-add_recive_extractor_text_specific_area_image {0:0},{1:0} {2:0}x{3:0}",
				selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Builds the command from the selection at click time, not from the caption set when the
		/// menu opened, and beeps to confirm the copy.
		/// </summary>
		void OnMenuItemCopySelectionClick(object sender, EventArgs e)
		{
			var selection = _mainForm.SelectionInPoints;
			Clipboard.SetText(string.Format("-add_recive_extractor_text_area_points {0:0},{1:0} {2:0}x{3:0}",
				selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// Works like the points handler above but copies the area-image command text.
		/// </summary>
		void OnMenuItemCopySelectionImageClick(object sender, EventArgs e)
		{
			var selection = _mainForm.SelectionInPoints;
			Clipboard.SetText(string.Format("-add_recive_extractor_text_area_image {0:0},{1:0} {2:0}x{3:0}",
				selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// Bound to menuItemSelection, whose caption shows the bare coordinates; this handler
		/// copies them as an extract-specific-area command.
		/// </summary>
		void OnMenuItemCopyExtractTextCommandClick(object sender, EventArgs e)
		{
			var selection = _mainForm.SelectionInPoints;
			Clipboard.SetText(string.Format("-extractor_extract_specific_area {0:0},{1:0} {2:0}x{3:0}",
				selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
				selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}
		
		/// <summary>
		/// A left click opens the label's context menu at the mouse, so the Opening check above
		/// still decides whether the menu appears.
		/// </summary>
		void OnLabelExtractionAreaClick(object sender, EventArgs e)
		{
			lblExtractionArea.ContextMenuStrip.Show(Control.MousePosition);
		}

		/// <summary>
		/// Builds a TextExtractor with the password, OCR resolution, filters and selection area
		/// used by the export. It loads the document and saves the current page as an image to the
		/// chosen file; errors show in a message box and the cursor is restored afterwards.
		/// </summary>
		void OnButtonSaveDebugOCRImageClick(object sender, EventArgs e)
		{
			var sfd = new SaveFileDialog
				          {
					          Title = "Save as PNG Image", 
							  Filter = "PNG Image File (*.png)|*.png|All Files|*.*", 
							  DefaultExt = ".png", 
							  FileName = "debug.png", 
							  InitialDirectory = AppStartup.MainConfig.LastSaveFolder
				          };

			if (sfd.ShowDialog() != DialogResult.OK)
				return;

			AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(sfd.FileName);

			_mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				using (var tableExtractor = new TextExtractor("REGISTRATION_NAME", "REGISTRATION_KEY"))
				{
					tableExtractor.Password = _mainForm.DocumentPassword;

					tableExtractor.OCRResolution = AppStartup.MainConfig.OCRResolution;

					if (AppStartup.MainConfig.UseFilterDeskew)
						tableExtractor.OCRImagePreprocessingFilters.AddDeskew();

					if (AppStartup.MainConfig.UseFilterDilate)
						tableExtractor.OCRImagePreprocessingFilters.AddDilate();

					if (AppStartup.MainConfig.UseFilterRemoveLinesVertical)
						tableExtractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();

					if (AppStartup.MainConfig.UseFilterRemoveLinesHorizontal)
						tableExtractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();

					if (AppStartup.MainConfig.UseFilterMedian)
						tableExtractor.OCRImagePreprocessingFilters.AddMedian();

					if (AppStartup.MainConfig.UseFilterGammaCorrection)
						tableExtractor.OCRImagePreprocessingFilters.AddGammaCorrection();

					if (_mainForm.SelectionInPoints.Length > 0)
						tableExtractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);

					tableExtractor.LoadDocumentFromFile(_mainForm.DocumentPath);

					// OCR mode and language are not set on this extractor.
					tableExtractor.SavePageImage(_mainForm.CurrentPageIndex, sfd.FileName);

					if (AppStartup.MainConfig.OpenOutputFile)
						Process.Start(sfd.FileName);

					if (AppStartup.MainConfig.OpenOutputFolder)
						Process.Start(AppStartup.MainConfig.LastSaveFolder);
				}
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message, "Exception");
			}
			finally
			{
				_mainForm.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Initialized as a field, so it is ready before the constructor body; its order sets the
		/// language combo's items and the index mapping.
		/// </summary>
		readonly List<string> _ocrLanguages = OCRLanguages.GetAvailableLanguages();

		/// <summary>
		/// Disposes the components container, which holds toolTip and contextMenuStrip, then lets
		/// the base class dispose the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates every control, lays them out and wires each change handler; because the wiring
		/// happens here, the constructor's later assignments of config values fire those handlers.
		/// Both radio buttons have AutoCheck off, and both page spinners start at 1..1, which the
		/// constructor widens.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(PropertiesExtractTextAsXLS));
			btnExportToXLS = new Button();
			lblExtractionArea = new Label();
			contextMenuStrip = new ContextMenuStrip(components);
			menuItemHeader = new ToolStripMenuItem();
			menuItemSeparator = new ToolStripSeparator();
			menuItemSelection = new ToolStripMenuItem();
			menuItemCopySelection = new ToolStripMenuItem();
			menuItemCopySelectionImage = new ToolStripMenuItem();
			groupBoxExtractionArea = new GroupBox();
			panelButtons = new Panel();
			btnClose = new Button();
			nudSpaceRatioBetweenColumns = new NumericUpDown();
			cbPreserveFormatting = new CheckBox();
			label1 = new Label();
			lblPageRangeDash = new Label();
			numPageTo = new NumericUpDown();
			numPageFrom = new NumericUpDown();
			rbPages = new RadioButton();
			rbCurrentPageOnly = new RadioButton();
			toolTip = new ToolTip(components);
			cbAutoAlignColumnsToHeader = new CheckBox();
			cmbOCRMode = new ComboBox();
			edOCRResolution = new ComboBox();
			cmbLanguage = new ComboBox();
			cbTrimSpaces = new CheckBox();
			lblLineGroupingMode = new Label();
			cmbLineGroupingMode = new ComboBox();
			lblColumnDetectionMode = new Label();
			cmbColumnDetectionMode = new ComboBox();
			btnOCRSettings = new Button();
			btnSaveDebugOCRImage = new Button();
			cbMedian = new CheckBox();
			cbRemoveLinesVertical = new CheckBox();
			cbDilate = new CheckBox();
			cbDeskew = new CheckBox();
			cbGammaCorrection = new CheckBox();
			cbRemoveLinesHorizontal = new CheckBox();
			groupBoxOCR = new GroupBox();
			lblFilters = new Label();
			lblOCRMode = new Label();
			lblOCRResolution = new Label();
			lblLanguage = new Label();
			lblTitle = new Label();
			contextMenuStrip.SuspendLayout();
			groupBoxExtractionArea.SuspendLayout();
			panelButtons.SuspendLayout();
			((ISupportInitialize)nudSpaceRatioBetweenColumns).BeginInit();
			((ISupportInitialize)numPageTo).BeginInit();
			((ISupportInitialize)numPageFrom).BeginInit();
			groupBoxOCR.SuspendLayout();
			SuspendLayout();
			// 
			// btnExportToXLS
			// 
			btnExportToXLS.Dock = DockStyle.Fill;
			btnExportToXLS.Location = new Point(2, 2);
			btnExportToXLS.Name = "btnExportToXLS";
			btnExportToXLS.Size = new Size(106, 23);
			btnExportToXLS.TabIndex = 0;
			btnExportToXLS.Text = "Export to XLS";
			toolTip.SetToolTip(btnExportToXLS, "Extract table data to XLS or XLSX spreadsheet");
			btnExportToXLS.UseVisualStyleBackColor = true;
			btnExportToXLS.Click += OnButtonExportToXlsClick;
			// 
			// lblExtractionArea
			// 
			lblExtractionArea.ContextMenuStrip = contextMenuStrip;
			lblExtractionArea.Dock = DockStyle.Fill;
			lblExtractionArea.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			lblExtractionArea.ForeColor = SystemColors.GrayText;
			lblExtractionArea.Location = new Point(6, 17);
			lblExtractionArea.Name = "lblExtractionArea";
			lblExtractionArea.Size = new Size(391, 41);
			lblExtractionArea.TabIndex = 14;
			lblExtractionArea.TextAlign = ContentAlignment.MiddleLeft;
			toolTip.SetToolTip(lblExtractionArea, "Selected extraction area. Click to copy its coordinates");
			lblExtractionArea.Click += OnLabelExtractionAreaClick;
			// 
			// contextMenuStrip
			// 
			contextMenuStrip.Items.AddRange(new ToolStripItem[] {
				menuItemHeader,
				menuItemSeparator,
				menuItemSelection,
				menuItemCopySelection,
				menuItemCopySelectionImage});
			contextMenuStrip.Name = "contextMenuStrip";
			contextMenuStrip.Size = new Size(175, 98);
			contextMenuStrip.Opening += OnContextMenuStripOpening;
			// 
			// menuItemHeader
			// 
			menuItemHeader.Enabled = false;
			menuItemHeader.Name = "menuItemHeader";
			menuItemHeader.Size = new Size(174, 22);
			menuItemHeader.Text = "Copy to clipboard:";
			// 
			// menuItemSeparator
			// 
			menuItemSeparator.Name = "menuItemSeparator";
			menuItemSeparator.Size = new Size(171, 6);
			// 
			// menuItemSelection
			// 
			menuItemSelection.Name = "menuItemSelection";
			menuItemSelection.Size = new Size(174, 22);
			menuItemSelection.Text = "Area";
			menuItemSelection.Click += OnMenuItemCopyExtractTextCommandClick;
			// 
			// menuItemCopySelection
			// 
			menuItemCopySelection.Name = "menuItemCopySelection";
			menuItemCopySelection.Size = new Size(174, 22);
			menuItemCopySelection.Text = "Area points";
			menuItemCopySelection.Click += OnMenuItemCopySelectionClick;
			// 
			// menuItemCopySelectionImage
			// 
			menuItemCopySelectionImage.Name = "menuItemCopySelectionImage";
			menuItemCopySelectionImage.Size = new Size(174, 22);
			menuItemCopySelectionImage.Text = "Area image";
			menuItemCopySelectionImage.Click += OnMenuItemCopySelectionImageClick;
			// 
			// groupBoxExtractionArea
			// 
			groupBoxExtractionArea.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBoxExtractionArea.Controls.Add(lblExtractionArea);
			groupBoxExtractionArea.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			groupBoxExtractionArea.Location = new Point(8, 319);
			groupBoxExtractionArea.Name = "groupBoxExtractionArea";
			groupBoxExtractionArea.Padding = new Padding(6, 3, 6, 6);
			groupBoxExtractionArea.Size = new Size(403, 64);
			groupBoxExtractionArea.TabIndex = 10;
			groupBoxExtractionArea.TabStop = false;
			groupBoxExtractionArea.Text = "Extraction Area";
			// 
			// panelButtons
			// 
			panelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			panelButtons.BackColor = Color.LimeGreen;
			panelButtons.Controls.Add(btnExportToXLS);
			panelButtons.Location = new Point(220, 458);
			panelButtons.Name = "panelButtons";
			panelButtons.Padding = new Padding(2);
			panelButtons.Size = new Size(110, 27);
			panelButtons.TabIndex = 16;
			// 
			// btnClose
			// 
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.Location = new Point(336, 460);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(75, 23);
			btnClose.TabIndex = 17;
			btnClose.Text = "Close";
			toolTip.SetToolTip(btnClose, "Close this panel");
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += OnButtonCloseClick;
			// 
			// nudSpaceRatioBetweenColumns
			// 
			nudSpaceRatioBetweenColumns.DecimalPlaces = 2;
			nudSpaceRatioBetweenColumns.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			nudSpaceRatioBetweenColumns.Location = new Point(8, 8);
			nudSpaceRatioBetweenColumns.Name = "nudSpaceRatioBetweenColumns";
			nudSpaceRatioBetweenColumns.Size = new Size(50, 20);
			nudSpaceRatioBetweenColumns.TabIndex = 0;
			toolTip.SetToolTip(nudSpaceRatioBetweenColumns, "Ratio of space width used to detect a new column");
			nudSpaceRatioBetweenColumns.Value = new decimal(new int[] { 1, 0, 0, 0 });
			nudSpaceRatioBetweenColumns.ValueChanged += OnDetectNewColumnBySpacesRatioValueChanged;
			// 
			// cbPreserveFormatting
			// 
			cbPreserveFormatting.AutoSize = true;
			cbPreserveFormatting.CheckAlign = ContentAlignment.TopLeft;
			cbPreserveFormatting.Location = new Point(8, 34);
			cbPreserveFormatting.Name = "cbPreserveFormatting";
			cbPreserveFormatting.Size = new Size(137, 17);
			cbPreserveFormatting.TabIndex = 2;
			cbPreserveFormatting.Text = "Preserve formatting";
			cbPreserveFormatting.TextAlign = ContentAlignment.TopLeft;
			toolTip.SetToolTip(cbPreserveFormatting, "Preserve text formatting in the output");
			cbPreserveFormatting.UseVisualStyleBackColor = true;
			cbPreserveFormatting.CheckedChanged += OnPreserveFormattingOnTextExtraction;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(64, 10);
			label1.Name = "label1";
			label1.Size = new Size(147, 13);
			label1.TabIndex = 1;
			label1.Text = "Space ratio between columns";
			toolTip.SetToolTip(label1, "Ratio of space width used to detect a new column");
			// 
			// lblPageRangeDash
			// 
			lblPageRangeDash.AutoSize = true;
			lblPageRangeDash.Location = new Point(202, 418);
			lblPageRangeDash.Name = "lblPageRangeDash";
			lblPageRangeDash.Size = new Size(16, 13);
			lblPageRangeDash.TabIndex = 14;
			lblPageRangeDash.Text = "-";
			// 
			// numPageTo
			// 
			numPageTo.Location = new Point(224, 416);
			numPageTo.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			numPageTo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			numPageTo.Name = "numPageTo";
			numPageTo.Size = new Size(44, 20);
			numPageTo.TabIndex = 15;
			toolTip.SetToolTip(numPageTo, "Last page");
			numPageTo.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// numPageFrom
			// 
			numPageFrom.Location = new Point(152, 416);
			numPageFrom.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			numPageFrom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			numPageFrom.Name = "numPageFrom";
			numPageFrom.Size = new Size(44, 20);
			numPageFrom.TabIndex = 13;
			toolTip.SetToolTip(numPageFrom, "First page");
			numPageFrom.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// rbPages
			// 
			rbPages.AutoCheck = false;
			rbPages.AutoSize = true;
			rbPages.Location = new Point(8, 416);
			rbPages.Name = "rbPages";
			rbPages.Size = new Size(138, 17);
			rbPages.TabIndex = 12;
			rbPages.TabStop = true;
			rbPages.Text = "Pages range:";
			toolTip.SetToolTip(rbPages, "Extract from the specified range of pages");
			rbPages.UseVisualStyleBackColor = true;
			rbPages.Click += OnRadioButtonPagesClick;
			// 
			// rbCurrentPageOnly
			// 
			rbCurrentPageOnly.AutoCheck = false;
			rbCurrentPageOnly.AutoSize = true;
			rbCurrentPageOnly.Location = new Point(8, 393);
			rbCurrentPageOnly.Name = "rbCurrentPageOnly";
			rbCurrentPageOnly.Size = new Size(121, 17);
			rbCurrentPageOnly.TabIndex = 11;
			rbCurrentPageOnly.TabStop = true;
			rbCurrentPageOnly.Text = "Current page only";
			toolTip.SetToolTip(rbCurrentPageOnly, "Extract from the current page only");
			rbCurrentPageOnly.UseVisualStyleBackColor = true;
			rbCurrentPageOnly.Click += OnRadioButtonCurrentPageOnlyClick;
			// 
			// cbAutoAlignColumnsToHeader
			// 
			cbAutoAlignColumnsToHeader.AutoSize = true;
			cbAutoAlignColumnsToHeader.CheckAlign = ContentAlignment.TopLeft;
			cbAutoAlignColumnsToHeader.Location = new Point(8, 80);
			cbAutoAlignColumnsToHeader.Name = "cbAutoAlignColumnsToHeader";
			cbAutoAlignColumnsToHeader.Size = new Size(183, 17);
			cbAutoAlignColumnsToHeader.TabIndex = 4;
			cbAutoAlignColumnsToHeader.Text = "Auto align columns to header";
			cbAutoAlignColumnsToHeader.TextAlign = ContentAlignment.TopLeft;
			toolTip.SetToolTip(cbAutoAlignColumnsToHeader, "Automatically align columns to the table header");
			cbAutoAlignColumnsToHeader.UseVisualStyleBackColor = true;
			cbAutoAlignColumnsToHeader.CheckedChanged += OnAutoAlignColumnsToHeaderCheckedChanged;
			// 
			// cmbOCRMode
			// 
			cmbOCRMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmbOCRMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbOCRMode.Font = new Font("Microsoft Sans Serif", 8.25F);
			cmbOCRMode.FormattingEnabled = true;
			cmbOCRMode.Location = new Point(69, 20);
			cmbOCRMode.Name = "cmbOCRMode";
			cmbOCRMode.Size = new Size(328, 21);
			cmbOCRMode.TabIndex = 0;
			toolTip.SetToolTip(cmbOCRMode, resources.GetString("cmbOCRMode.ToolTip"));
			cmbOCRMode.SelectedIndexChanged += OnOCRModeSelectedIndexChanged;
			// 
			// edOCRResolution
			// 
			edOCRResolution.Font = new Font("Microsoft Sans Serif", 8.25F);
			edOCRResolution.FormattingEnabled = true;
			edOCRResolution.Items.AddRange(new object[] {
				"72",
				"96",
				"150",
				"200",
				"300",
				"400",
				"600",
				"800"});
			edOCRResolution.Location = new Point(69, 74);
			edOCRResolution.Name = "edOCRResolution";
			edOCRResolution.Size = new Size(97, 21);
			edOCRResolution.TabIndex = 2;
			toolTip.SetToolTip(edOCRResolution, "Resolution (DPI) used for OCR");
			edOCRResolution.SelectedIndexChanged += OnOCRResolutionValueChanged;
			edOCRResolution.TextChanged += OnOCRResolutionTextChanged;
			// 
			// cmbLanguage
			// 
			cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbLanguage.Font = new Font("Microsoft Sans Serif", 8.25F);
			cmbLanguage.FormattingEnabled = true;
			cmbLanguage.Location = new Point(69, 47);
			cmbLanguage.Name = "cmbLanguage";
			cmbLanguage.Size = new Size(97, 21);
			cmbLanguage.TabIndex = 1;
			toolTip.SetToolTip(cmbLanguage, "Language used for OCR");
			cmbLanguage.SelectedIndexChanged += OnLanguageSelectedIndexChanged;
			// 
			// cbTrimSpaces
			// 
			cbTrimSpaces.AutoSize = true;
			cbTrimSpaces.CheckAlign = ContentAlignment.TopLeft;
			cbTrimSpaces.Location = new Point(8, 57);
			cbTrimSpaces.Name = "cbTrimSpaces";
			cbTrimSpaces.Size = new Size(83, 17);
			cbTrimSpaces.TabIndex = 3;
			cbTrimSpaces.Text = "Trim spaces";
			cbTrimSpaces.TextAlign = ContentAlignment.TopLeft;
			toolTip.SetToolTip(cbTrimSpaces, "Trim leading and trailing spaces");
			cbTrimSpaces.UseVisualStyleBackColor = true;
			cbTrimSpaces.CheckedChanged += OnTrimSpacesCheckedChanged;
			// 
			// lblLineGroupingMode
			// 
			lblLineGroupingMode.AutoSize = true;
			lblLineGroupingMode.Location = new Point(5, 133);
			lblLineGroupingMode.Name = "lblLineGroupingMode";
			lblLineGroupingMode.Size = new Size(105, 13);
			lblLineGroupingMode.TabIndex = 7;
			lblLineGroupingMode.Text = "Line grouping mode:";
			toolTip.SetToolTip(lblLineGroupingMode, "How text lines are grouped into rows");
			// 
			// cmbLineGroupingMode
			// 
			cmbLineGroupingMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmbLineGroupingMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbLineGroupingMode.Font = new Font("Microsoft Sans Serif", 8.25F);
			cmbLineGroupingMode.FormattingEnabled = true;
			cmbLineGroupingMode.Location = new Point(134, 130);
			cmbLineGroupingMode.Name = "cmbLineGroupingMode";
			cmbLineGroupingMode.Size = new Size(271, 21);
			cmbLineGroupingMode.TabIndex = 8;
			toolTip.SetToolTip(cmbLineGroupingMode, "How text lines are grouped into rows");
			cmbLineGroupingMode.SelectedIndexChanged += OnLineGroupingModeSelectedIndexChanged;
			// 
			// lblColumnDetectionMode
			// 
			lblColumnDetectionMode.AutoSize = true;
			lblColumnDetectionMode.Location = new Point(5, 106);
			lblColumnDetectionMode.Name = "lblColumnDetectionMode";
			lblColumnDetectionMode.Size = new Size(123, 13);
			lblColumnDetectionMode.TabIndex = 5;
			lblColumnDetectionMode.Text = "Column detection mode:";
			toolTip.SetToolTip(lblColumnDetectionMode, "How columns are detected");
			// 
			// cmbColumnDetectionMode
			// 
			cmbColumnDetectionMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cmbColumnDetectionMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbColumnDetectionMode.Font = new Font("Microsoft Sans Serif", 8.25F);
			cmbColumnDetectionMode.FormattingEnabled = true;
			cmbColumnDetectionMode.Location = new Point(134, 103);
			cmbColumnDetectionMode.Name = "cmbColumnDetectionMode";
			cmbColumnDetectionMode.Size = new Size(271, 21);
			cmbColumnDetectionMode.TabIndex = 6;
			toolTip.SetToolTip(cmbColumnDetectionMode, "How columns are detected");
			cmbColumnDetectionMode.SelectedIndexChanged += OnColumnDetectionModeSelectedIndexChanged;
			// 
			// btnOCRSettings
			// 
			btnOCRSettings.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnOCRSettings.Image = Properties.Resources.OCRSettingsIcon;
			btnOCRSettings.Location = new Point(8, 458);
			btnOCRSettings.Name = "btnOCRSettings";
			btnOCRSettings.Size = new Size(27, 27);
			btnOCRSettings.TabIndex = 36;
			toolTip.SetToolTip(btnOCRSettings, "OCR settings");
			btnOCRSettings.UseVisualStyleBackColor = true;
			btnOCRSettings.Click += OnButtonOCRSettingsClick;
			// 
			// btnSaveDebugOCRImage
			// 
			btnSaveDebugOCRImage.Font = new Font("Microsoft Sans Serif", 8.25F);
			btnSaveDebugOCRImage.Image = Properties.Resources.DebugImageIcon;
			btnSaveDebugOCRImage.Location = new Point(9, 122);
			btnSaveDebugOCRImage.Name = "btnSaveDebugOCRImage";
			btnSaveDebugOCRImage.Size = new Size(23, 23);
			btnSaveDebugOCRImage.TabIndex = 15;
			toolTip.SetToolTip(btnSaveDebugOCRImage, "Save the image prepared for OCR");
			btnSaveDebugOCRImage.UseVisualStyleBackColor = true;
			btnSaveDebugOCRImage.Click += OnButtonSaveDebugOCRImageClick;
			// 
			// cbMedian
			// 
			cbMedian.AutoSize = true;
			cbMedian.Font = new Font("Microsoft Sans Serif", 8.25F);
			cbMedian.Location = new Point(197, 103);
			cbMedian.Name = "cbMedian";
			cbMedian.Size = new Size(61, 17);
			cbMedian.TabIndex = 13;
			cbMedian.Text = "Median";
			toolTip.SetToolTip(cbMedian, "Apply median filter");
			cbMedian.UseVisualStyleBackColor = true;
			cbMedian.CheckedChanged += OnFilterMedianCheckedChanged;
			// 
			// cbRemoveLinesVertical
			// 
			cbRemoveLinesVertical.AutoSize = true;
			cbRemoveLinesVertical.Font = new Font("Microsoft Sans Serif", 8.25F);
			cbRemoveLinesVertical.Location = new Point(69, 126);
			cbRemoveLinesVertical.Name = "cbRemoveLinesVertical";
			cbRemoveLinesVertical.Size = new Size(132, 17);
			cbRemoveLinesVertical.TabIndex = 12;
			cbRemoveLinesVertical.Text = "Remove vertical lines";
			toolTip.SetToolTip(cbRemoveLinesVertical, "Remove vertical lines");
			cbRemoveLinesVertical.UseVisualStyleBackColor = true;
			cbRemoveLinesVertical.CheckedChanged += OnFilterRemoveLinesVerticalCheckedChanged;
			// 
			// cbDilate
			// 
			cbDilate.AutoSize = true;
			cbDilate.Font = new Font("Microsoft Sans Serif", 8.25F);
			cbDilate.Location = new Point(140, 103);
			cbDilate.Name = "cbDilate";
			cbDilate.Size = new Size(53, 17);
			cbDilate.TabIndex = 11;
			cbDilate.Text = "Dilate";
			toolTip.SetToolTip(cbDilate, "Apply dilate filter");
			cbDilate.UseVisualStyleBackColor = true;
			cbDilate.CheckedChanged += OnFilterDilateCheckedChanged;
			// 
			// cbDeskew
			// 
			cbDeskew.AutoSize = true;
			cbDeskew.Font = new Font("Microsoft Sans Serif", 8.25F);
			cbDeskew.Location = new Point(69, 103);
			cbDeskew.Name = "cbDeskew";
			cbDeskew.Size = new Size(65, 17);
			cbDeskew.TabIndex = 10;
			cbDeskew.Text = "Deskew";
			toolTip.SetToolTip(cbDeskew, "Straighten skewed images");
			cbDeskew.UseVisualStyleBackColor = true;
			cbDeskew.CheckedChanged += OnFilterDeskewCheckedChanged;
			// 
			// cbGammaCorrection
			// 
			cbGammaCorrection.AutoSize = true;
			cbGammaCorrection.Font = new Font("Microsoft Sans Serif", 8.25F);
			cbGammaCorrection.Location = new Point(264, 103);
			cbGammaCorrection.Name = "cbGammaCorrection";
			cbGammaCorrection.Size = new Size(62, 17);
			cbGammaCorrection.TabIndex = 16;
			cbGammaCorrection.Text = "Gamma";
			toolTip.SetToolTip(cbGammaCorrection, "Apply gamma correction");
			cbGammaCorrection.UseVisualStyleBackColor = true;
			cbGammaCorrection.CheckedChanged += OnFilterGammaCorrectionCheckedChanged;
			// 
			// cbRemoveLinesHorizontal
			// 
			cbRemoveLinesHorizontal.AutoSize = true;
			cbRemoveLinesHorizontal.Font = new Font("Microsoft Sans Serif", 8.25F);
			cbRemoveLinesHorizontal.Location = new Point(207, 126);
			cbRemoveLinesHorizontal.Name = "cbRemoveLinesHorizontal";
			cbRemoveLinesHorizontal.Size = new Size(144, 17);
			cbRemoveLinesHorizontal.TabIndex = 17;
			cbRemoveLinesHorizontal.Text = "Remove horizontal lines";
			toolTip.SetToolTip(cbRemoveLinesHorizontal, "Remove horizontal lines");
			cbRemoveLinesHorizontal.UseVisualStyleBackColor = true;
			cbRemoveLinesHorizontal.CheckedChanged += OnFilterRemoveLinesHorizontalCheckedChanged;
			// 
			// groupBoxOCR
			// 
			groupBoxOCR.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBoxOCR.Controls.Add(cbRemoveLinesHorizontal);
			groupBoxOCR.Controls.Add(cbGammaCorrection);
			groupBoxOCR.Controls.Add(btnSaveDebugOCRImage);
			groupBoxOCR.Controls.Add(cbMedian);
			groupBoxOCR.Controls.Add(cbRemoveLinesVertical);
			groupBoxOCR.Controls.Add(cbDilate);
			groupBoxOCR.Controls.Add(cbDeskew);
			groupBoxOCR.Controls.Add(lblFilters);
			groupBoxOCR.Controls.Add(lblOCRMode);
			groupBoxOCR.Controls.Add(cmbOCRMode);
			groupBoxOCR.Controls.Add(lblOCRResolution);
			groupBoxOCR.Controls.Add(edOCRResolution);
			groupBoxOCR.Controls.Add(lblLanguage);
			groupBoxOCR.Controls.Add(cmbLanguage);
			groupBoxOCR.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			groupBoxOCR.Location = new Point(8, 160);
			groupBoxOCR.Name = "groupBoxOCR";
			groupBoxOCR.Size = new Size(403, 153);
			groupBoxOCR.TabIndex = 9;
			groupBoxOCR.TabStop = false;
			groupBoxOCR.Text = "OCR";
			// 
			// lblFilters
			// 
			lblFilters.AutoSize = true;
			lblFilters.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblFilters.Location = new Point(6, 104);
			lblFilters.Name = "lblFilters";
			lblFilters.Size = new Size(34, 13);
			lblFilters.TabIndex = 14;
			lblFilters.Text = "Filters:";
			// 
			// lblOCRMode
			// 
			lblOCRMode.AutoSize = true;
			lblOCRMode.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblOCRMode.Location = new Point(6, 23);
			lblOCRMode.Name = "lblOCRMode";
			lblOCRMode.Size = new Size(52, 13);
			lblOCRMode.TabIndex = 7;
			lblOCRMode.Text = "Mode:";
			// 
			// lblOCRResolution
			// 
			lblOCRResolution.AutoSize = true;
			lblOCRResolution.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblOCRResolution.Location = new Point(6, 77);
			lblOCRResolution.Name = "lblOCRResolution";
			lblOCRResolution.Size = new Size(57, 13);
			lblOCRResolution.TabIndex = 3;
			lblOCRResolution.Text = "Resolution:";
			// 
			// lblLanguage
			// 
			lblLanguage.AutoSize = true;
			lblLanguage.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblLanguage.Location = new Point(6, 50);
			lblLanguage.Name = "lblLanguage";
			lblLanguage.Size = new Size(55, 13);
			lblLanguage.TabIndex = 1;
			lblLanguage.Text = "Language:";
			// 
			// lblTitle
			// 
			lblTitle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lblTitle.BackColor = Color.DarkGray;
			lblTitle.ForeColor = Color.White;
			lblTitle.Location = new Point(0, 493);
			lblTitle.Name = "lblTitle";
			lblTitle.Padding = new Padding(5, 0, 0, 0);
			lblTitle.Size = new Size(419, 23);
			lblTitle.TabIndex = 35;
			lblTitle.Text = "Extract Text as XLS";
			lblTitle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PropertiesExtractTextAsXLS
			// 
			AccessibleDescription = "Extract Text as XLS";
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(btnOCRSettings);
			Controls.Add(lblColumnDetectionMode);
			Controls.Add(cmbColumnDetectionMode);
			Controls.Add(lblLineGroupingMode);
			Controls.Add(cmbLineGroupingMode);
			Controls.Add(cbTrimSpaces);
			Controls.Add(lblTitle);
			Controls.Add(groupBoxOCR);
			Controls.Add(cbAutoAlignColumnsToHeader);
			Controls.Add(nudSpaceRatioBetweenColumns);
			Controls.Add(cbPreserveFormatting);
			Controls.Add(label1);
			Controls.Add(btnClose);
			Controls.Add(numPageTo);
			Controls.Add(panelButtons);
			Controls.Add(lblPageRangeDash);
			Controls.Add(numPageFrom);
			Controls.Add(rbPages);
			Controls.Add(rbCurrentPageOnly);
			Controls.Add(groupBoxExtractionArea);
			MinimumSize = new Size(419, 516);
			Name = "PropertiesExtractTextAsXLS";
			Padding = new Padding(5);
			Size = new Size(419, 516);
			contextMenuStrip.ResumeLayout(false);
			groupBoxExtractionArea.ResumeLayout(false);
			panelButtons.ResumeLayout(false);
			((ISupportInitialize)nudSpaceRatioBetweenColumns).EndInit();
			((ISupportInitialize)numPageTo).EndInit();
			((ISupportInitialize)numPageFrom).EndInit();
			groupBoxOCR.ResumeLayout(false);
			groupBoxOCR.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
