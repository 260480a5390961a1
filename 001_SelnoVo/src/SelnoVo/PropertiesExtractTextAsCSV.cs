/*
 * Provides a settings panel for exporting PDF text as CSV. Each control writes its value straight
 * into AppStartup.MainConfig, and the constructor reads that config back so the panel opens with
 * the last choices. The two action buttons build a fresh CSVExtractor from the config plus the
 * main form's document path, password, current page and first selection. One button saves CSV for
 * the current page or a page range to a file; the other copies the current page's CSV to the
 * clipboard. A third path renders the current page as an image through TextExtractor with the same
 * OCR filters. The panel subscribes to the main form's selection and document events in the
 * constructor and removes them in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Media;
using System.Windows.Forms;
using Bytescout.PDFExtractor;

namespace SelnoVo
{
	internal class PropertiesExtractTextAsCSV : UserControl, IPropertiesControl
	{
		/// <summary>
		/// The host window. Every action reads the document path, password, page index, page count
		/// and selection from it, and its events drive the selection label and the page-range
		/// limits.
		/// </summary>
		private readonly MainForm form;
		/// <summary>
		/// Holds language codes in the same order as the language combo's items, so a combo index
		/// maps directly to a code here and IndexOf maps a code back to an index.
		/// </summary>
		private List<string> availableOCRLanguagesCodes = OCRLanguages.GetAvailableLanguages();
		private IContainer components;
		private Button btn_apply;
		private Label selectionLabel;
		private GroupBox gb_selection;
		private Panel applyButtonContainer;
		private Button btnClose;
		public Label label1;
		public CheckBox cbPreserveFormatting;
		public NumericUpDown nudSpaceRatioBetweenColumns;
		public ComboBox cmbQuotationSymbol;
		public CheckBox cbTrimSpaces;
		public ComboBox cmbSeparatorSymbol;
		public Label label2;
		public Label label3;
		private RadioButton rbCurrentPage;
		private RadioButton rbPagesRange;
		private NumericUpDown nudFrom;
		private NumericUpDown nudTo;
		private Label lblTo;
		private ContextMenuStrip menu;
		private ToolStripMenuItem nameToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolTip tooltip;
		/// <summary>
		/// Kept apart from the designer's tooltip and used only for timed pop-up messages after an
		/// extraction, each shown for 6000 ms.
		/// </summary>
		private readonly ToolTip tooltip1 = new ToolTip();
		public CheckBox cbAutoAlignColumnsToHeader;
		private GroupBox gbOCR;
		private Label lblOCRPDFImageRenderingResolutionLabel;
		private ComboBox cbOCRTextRecognitionLanguage;
		private Label lblOCRLanguageLabel;
		private ComboBox cbOCRMode;
		private Label lblOCRUseOCRLabel;
		private ComboBox cbOCRPDFImageRenderingResolution;
		private Label lblOCRExpiredWarning;
		private Panel applyButtonContainer2;
		private Button btn_applyToAllPages2;
		private Label label4;
		private Label lblLineGroupingMode;
		private ComboBox cbLineGroupingMode;
		private Label lblColumnDetectionMode;
		private ComboBox cbColumnDetectionMode;
		private Button btnOCRDebugImageSave;
		private Button btnOCRImagePreprocessingSettings;
		private CheckBox cbOCR_AddDeskew;
		private CheckBox cbOCR_AddMedian;
		private CheckBox cbOCR_AddHorizontalLinesRemover;
		private CheckBox cbOCR_AddVerticalLinesRemover;
		private Label lblOCRFilters;
		private CheckBox cbOCR_AddDilate;
		private CheckBox cbOCR_AddGammaCorrection;

		/// <summary>
		/// Passes through to the shared config and has no control on this panel; both CSV
		/// extraction handlers copy it onto the extractor.
		/// </summary>
		public int TableXMinIntersectionRequiredInPercents
		{
			get { return AppStartup.MainConfig.TableXMinIntersectionRequiredInPercents; }
			set { AppStartup.MainConfig.TableXMinIntersectionRequiredInPercents = value; }
		}

		public PropertiesExtractTextAsCSV(MainForm mainForm)
		{
			form = mainForm;
			// Must run first because every line below assigns to controls it creates. Those
			// assignments fire the change handlers wired there, which write the same values
			// straight back into the config.
			InitializeComponent();

			cmbSeparatorSymbol.Text = AppStartup.MainConfig.CSVSeparatorChar;
			cmbQuotationSymbol.Text = AppStartup.MainConfig.CSVQuotationChar;
			nudSpaceRatioBetweenColumns.Value = (decimal)AppStartup.MainConfig.CSVSpacesRatio;
			cbPreserveFormatting.Checked = AppStartup.MainConfig.PreserveFormatting;
			cbTrimSpaces.Checked = AppStartup.MainConfig.TrimSpaces;
			cbAutoAlignColumnsToHeader.Checked = AppStartup.MainConfig.AutoAlignColumnsToHeader;

			// Items are added in the order Enum.GetValues returns them, and the selected index is
			// later cast straight back to the enum. This lines up only while the enum's values run
			// 0, 1, 2 and so on in that order; the same holds for the two loops below.
			foreach (var item in Enum.GetValues(typeof(ColumnDetectionMode)))
			{
				cbColumnDetectionMode.Items.Add(Localization.Translate(item.ToString()));
			}
			cbColumnDetectionMode.SelectedIndex = (int)AppStartup.MainConfig.ColumnDetectionMode;

			foreach (var item in Enum.GetValues(typeof(LineGroupingMode)))
			{
				cbLineGroupingMode.Items.Add(Localization.Translate(item.ToString()));
			}
			cbLineGroupingMode.SelectedIndex = (int)AppStartup.MainConfig.LineGroupingMode;

			foreach (var item in Enum.GetValues(typeof(OCRMode)))
			{
				cbOCRMode.Items.Add(Localization.Translate(item.ToString()));
			}
			cbOCRMode.SelectedIndex = (int)AppStartup.MainConfig.OCRMode;


			foreach (var language in availableOCRLanguagesCodes)
			{
				cbOCRTextRecognitionLanguage.Items.Add(OCRLanguages.GetLabelByCode(language));
			}
			// IndexOf gives -1 when the stored code is not among the available languages, and that
			// leaves nothing selected.
			cbOCRTextRecognitionLanguage.SelectedIndex = availableOCRLanguagesCodes.IndexOf(AppStartup.MainConfig.OCRLanguage);


			// Setting Text fires TextChanged, which parses the text back into the same config
			// value.
			cbOCRPDFImageRenderingResolution.Text = AppStartup.MainConfig.OCRPDFImageRenderingResolution.ToString(CultureInfo.InvariantCulture);

			cbOCR_AddDeskew.Checked = AppStartup.MainConfig.OCR_AddDeskew;
			cbOCR_AddDilate.Checked = AppStartup.MainConfig.OCR_AddDilate;
			cbOCR_AddVerticalLinesRemover.Checked = AppStartup.MainConfig.OCR_AddVerticalLinesRemover;
			cbOCR_AddHorizontalLinesRemover.Checked = AppStartup.MainConfig.OCR_AddHorizontalLinesRemover;
			cbOCR_AddMedian.Checked = AppStartup.MainConfig.OCR_AddMedian;
			cbOCR_AddGammaCorrection.Checked = AppStartup.MainConfig.OCR_AddGammaCorrection;

			// Only the first selection rectangle is shown, with two decimals in invariant culture:
			// a Left of 12.5 and a Top of 40 read as "12.50" and "40.00". With no selection the
			// label shows the entire-page text, which matches the extractors leaving their area
			// unset.
			var selections = form.SelectionInPoints;
			selectionLabel.Text = selections.Length > 0
				? string.Format(Resources.Strings.PropertiesExtractTextAsCSV_selectionLabel_Selection, selections[0].Left.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Top.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Width.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Height.ToString("0.00", CultureInfo.InvariantCulture))
				: Resources.Strings.PropertiesExtractTextAsCSV_selectionLabel_Entire_page;

			// The designer sets AutoCheck false on both radio buttons, so their checked state is
			// set by hand here and in the click handlers, and the two are kept opposite.
			rbCurrentPage.Checked = AppStartup.MainConfig.SaveOutputToCSVForCurrentPageOnly;
			rbPagesRange.Checked = !AppStartup.MainConfig.SaveOutputToCSVForCurrentPageOnly;
			// Maximum has to be raised before Value is set, because NumericUpDown rejects a Value
			// above Maximum. With no document loaded, the range collapses to 1..1.
			nudFrom.Maximum = (form.IsDocumentLoaded ? form.PageCount : 1);
			nudFrom.Value = 1;
			nudFrom.Enabled = rbPagesRange.Checked;
			nudTo.Maximum = (form.IsDocumentLoaded ? form.PageCount : 1);
			nudTo.Value = (form.IsDocumentLoaded ? form.PageCount : 1);
			nudTo.Enabled = rbPagesRange.Checked;

			// Both apply-button frames turn red when no document is loaded. The buttons stay
			// enabled and, when clicked, offer to open a document instead.
			applyButtonContainer.BackColor = applyButtonContainer2.BackColor = form.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			// These subscriptions keep the form pointing at this control; Dispose removes them.
			form.SelectionChanged += OnSelectionChanged;
			form.DocumentChanged += OnDocumentChanged;
		}

		/// <summary>
		/// Rebuilds the selection label the same way the constructor does whenever the viewer's
		/// selection changes. The change kind and the index are not used.
		/// </summary>
		private void OnSelectionChanged(object sender, Bytescout.PDFViewer.SelectionChange change, int index)
		{
			var selections = form.SelectionInPoints;
			selectionLabel.Text = selections.Length > 0
				? string.Format(Resources.Strings.PropertiesExtractTextAsCSV_selectionLabel_Selection, selections[0].Left.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Top.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Width.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Height.ToString("0.00", CultureInfo.InvariantCulture))
				: Resources.Strings.PropertiesExtractTextAsCSV_selectionLabel_Entire_page;
		}

		/// <summary>
		/// Resets the page range to cover the whole new document: a 12-page file gives From 1 and
		/// To 12, and with no document both fall back to 1. Assigning Maximum first clamps any old
		/// Value, so the Value assignments that follow are always in range.
		/// </summary>
		private void OnDocumentChanged(object sender, EventArgs e)
		{
			var b = form.IsDocumentLoaded;
			if (b)
			{
				nudFrom.Maximum = form.PageCount;
				nudFrom.Value = 1;
				nudTo.Maximum = form.PageCount;
				nudTo.Value = form.PageCount;
			} else
			{
				nudFrom.Maximum = 1;
				nudFrom.Value = 1;
				nudTo.Maximum = 1;
				nudTo.Value = 1;
			}
			applyButtonContainer.BackColor = applyButtonContainer2.BackColor = form.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
		}


		/// <summary>
		/// Validated fires when focus leaves the combo, so a typed separator reaches the config
		/// only then, not on each keystroke.
		/// </summary>
		private void cmbSeparatorSymbol_Validated(object sender, EventArgs e)
		{
			AppStartup.MainConfig.CSVSeparatorChar = cmbSeparatorSymbol.Text;
		}

		private void cmbQuotationSymbol_Validated(object sender, EventArgs e)
		{
			AppStartup.MainConfig.CSVQuotationChar = cmbQuotationSymbol.Text;
		}

		/// <summary>
		/// Stored as a float. The control shows two decimals and steps by 0.1.
		/// </summary>
		private void nudSpaceRatioBetweenColumns_ValueChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.CSVSpacesRatio = (float)nudSpaceRatioBetweenColumns.Value;
		}

		private void cbPreserveFormatting_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.PreserveFormatting = cbPreserveFormatting.Checked;
		}

		private void cbTrimSpaces_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.TrimSpaces = cbTrimSpaces.Checked;
		}

		/// <summary>
		/// Casts the index back to the enum, relying on the item order set up in the constructor.
		/// </summary>
		private void cbColumnDetectionMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.ColumnDetectionMode = (ColumnDetectionMode)cbColumnDetectionMode.SelectedIndex;
		}

		private void cbLineGroupingMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.LineGroupingMode = (LineGroupingMode)cbLineGroupingMode.SelectedIndex;
		}

		private void cbOCRMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCRMode = (OCRMode)cbOCRMode.SelectedIndex;
		}

		private void cbOCRTextRecognitionLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Looks up the code at the same position where its label was added in the constructor.
			AppStartup.MainConfig.OCRLanguage = availableOCRLanguagesCodes[cbOCRTextRecognitionLanguage.SelectedIndex];
		}

		/// <summary>
		/// Runs when a preset is picked from the list; every preset item is a whole number such as
		/// "150" or "300".
		/// </summary>
		private void cbOCRPDFImageRenderingResolution_SelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCRPDFImageRenderingResolution = Convert.ToInt32(cbOCRPDFImageRenderingResolution.Text);
		}


		/// <summary>
		/// Handles typed values. Text that does not parse as an integer, such as "30x", leaves the
		/// last valid resolution in the config.
		/// </summary>
		private void cbOCRPDFImageRenderingResolution_TextChanged(object sender, EventArgs e)
		{
			int resolution;
			if (int.TryParse(cbOCRPDFImageRenderingResolution.Text, out resolution))
				AppStartup.MainConfig.OCRPDFImageRenderingResolution = resolution;
		}


		private void cbOCR_AddDeskew_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCR_AddDeskew = cbOCR_AddDeskew.Checked;
		}

		private void cbOCR_AddDilate_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCR_AddDilate = cbOCR_AddDilate.Checked;
		}

		private void cbOCR_AddVerticalLinesRemover_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCR_AddVerticalLinesRemover = cbOCR_AddVerticalLinesRemover.Checked;
		}

		private void cbOCR_AddHorizontalLinesRemover_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCR_AddHorizontalLinesRemover = cbOCR_AddHorizontalLinesRemover.Checked;
		}

		private void cbOCR_AddMedian_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCR_AddMedian = cbOCR_AddMedian.Checked;
		}

		private void cbOCR_AddGammaCorrection_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OCR_AddGammaCorrection = cbOCR_AddGammaCorrection.Checked;
		}

		/// <summary>
		/// With AutoCheck off, a click does not change the radio state by itself. This handler sets
		/// both buttons, disables the range inputs and stores current-page mode.
		/// </summary>
		private void RbCurrentPage_Click(object sender, EventArgs e)
		{
			rbCurrentPage.Checked = true;
			rbPagesRange.Checked = false;
			nudFrom.Enabled = false;
			nudTo.Enabled = false;
			AppStartup.MainConfig.SaveOutputToCSVForCurrentPageOnly = true;
		}

		/// <summary>
		/// Mirrors the current-page handler: it enables the From/To inputs and switches the save to
		/// page-range mode.
		/// </summary>
		private void RbpageRange_Click(object sender, EventArgs e)
		{
			rbCurrentPage.Checked = false;
			rbPagesRange.Checked = true;
			nudFrom.Enabled = true;
			nudTo.Enabled = true;
			AppStartup.MainConfig.SaveOutputToCSVForCurrentPageOnly = false;
		}


		/// <summary>
		/// Saves CSV to a file the user picks. It requires a document, checks the range, asks for a
		/// path, configures and loads an extractor from the config, saves, then runs the optional
		/// extras. Holding Shift while clicking also writes the applied settings to an .ini file
		/// beside the CSV.
		/// </summary>
		private void btn_apply_Click(object sender, EventArgs e)
		{
			// Read at the very start so the Shift state is the one at the moment of the click,
			// before any dialog opens.
			bool shift = (ModifierKeys & Keys.Shift) != 0;

			// With no document, the user is offered the open dialog and the export is dropped
			// either way; they must click again after opening.
			if (!form.IsDocumentLoaded)
			{
				if (MessageBox.Show(Resources.Strings.common_open_document_warning_message, AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
					form.OnOpenClick(this, EventArgs.Empty);

				return;
			}

			// Checked even in current-page mode, where the range is not used; From 5 with To 3
			// stops here.
			if (nudFrom.Value > nudTo.Value)
			{
				MessageBox.Show(Resources.Strings.PropertiesExtractTextAsCSV_btn_apply_Click_nudTo_is_below_to_nudFrom);
				return;
			}

			bool autoMode = shift;

			#region Destination path

			var saveDialog = new SaveFileDialog();
			saveDialog.Title = Resources.Strings.common_SaveAs_dialog_title;
			saveDialog.Filter = Resources.Strings.PropertiesExtractTextAsCSV_btn_apply_Click_SaveAs_dialog_filter;
			saveDialog.DefaultExt = ".csv";
			// The suggested name uses the one-based page number: page index 0 of "report.pdf"
			// suggests "report_csv_page_1.csv".
			saveDialog.FileName = Path.GetFileNameWithoutExtension(form.DocumentPath) + "_csv_page_" + (form.CurrentPageIndex + 1) + ".csv";
			saveDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
			if (saveDialog.ShowDialog() != DialogResult.OK)
				return;

			// Remembered so the next save dialog starts here and the open-folder option opens this
			// folder.
			AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveDialog.FileName);

			#endregion

			// The finally block restores the cursor, so a failure does not leave the wait cursor
			// showing.
			form.Cursor = Cursors.WaitCursor;

			try
			{
				// A new extractor is made on each click and disposed at the end of the block, so
				// the filters added below never build up across runs.
				using (var extractor = new CSVExtractor("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
				{
					extractor.CSVSeparatorSymbol = AppStartup.MainConfig.CSVSeparatorChar;
					extractor.CSVQuotaionSymbol = AppStartup.MainConfig.CSVQuotationChar;
					extractor.DetectNewColumnBySpacesRatio = AppStartup.MainConfig.CSVSpacesRatio;
					extractor.PreserveFormattingOnTextExtraction = AppStartup.MainConfig.PreserveFormatting;
					extractor.TrimSpaces = AppStartup.MainConfig.TrimSpaces;
					extractor.ColumnDetectionMode = AppStartup.MainConfig.ColumnDetectionMode;
					extractor.LineGroupingMode = AppStartup.MainConfig.LineGroupingMode;
					extractor.AutoAlignColumnsToHeader = AppStartup.MainConfig.AutoAlignColumnsToHeader;
					extractor.TableXMinIntersectionRequiredInPercents = TableXMinIntersectionRequiredInPercents;
					extractor.Password = form.DocumentPassword;
					extractor.OCRMode = AppStartup.MainConfig.OCRMode;
					extractor.OCRLanguage = AppStartup.MainConfig.OCRLanguage;
					extractor.OCRResolution = AppStartup.MainConfig.OCRPDFImageRenderingResolution;
					// Each enabled filter is added in a fixed order: deskew, dilate, vertical line
					// removal, horizontal line removal, median, then gamma.
					if (AppStartup.MainConfig.OCR_AddDeskew)
						extractor.OCRImagePreprocessingFilters.AddDeskew();
					if (AppStartup.MainConfig.OCR_AddDilate)
						extractor.OCRImagePreprocessingFilters.AddDilate();
					if (AppStartup.MainConfig.OCR_AddVerticalLinesRemover)
						extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					if (AppStartup.MainConfig.OCR_AddHorizontalLinesRemover)
						extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
					if (AppStartup.MainConfig.OCR_AddMedian)
						extractor.OCRImagePreprocessingFilters.AddMedian();
					if (AppStartup.MainConfig.OCR_AddGammaCorrection)
						extractor.OCRImagePreprocessingFilters.AddGammaCorrection();

					// Only the first selection rectangle limits extraction; with no selection the
					// whole page is used.
					if (form.SelectionInPoints.Length > 0)
						extractor.SetExtractionArea(form.SelectionInPoints[0]);

					// Loading comes after all settings and the area have been applied.
					extractor.LoadDocumentFromFile(form.DocumentPath);

					// The From/To controls are one-based and the extractor takes zero-based
					// indexes, so From 2 and To 5 become 1 and 4. Only current-page mode passes
					// CustomColumnsValues to the viewer as page guides and repaints it.
					if (AppStartup.MainConfig.SaveOutputToCSVForCurrentPageOnly)
					{
						extractor.SavePageCSVToFile(form.CurrentPageIndex, saveDialog.FileName);
						form.PageGuides = extractor.CustomColumnsValues;
						form.RefreshViewer();
					}
					else
						extractor.SaveCSVToFile((int) nudFrom.Value - 1, (int) nudTo.Value - 1, saveDialog.FileName);

					// Values are read back from the extractor, not from CommonProperties, so the
					// file records what was actually applied; the password is left empty so it is
					// not kept in plain text.
					if (autoMode)
					{
						// saving settings into ini file
						var iniFile = new IniFile();

						iniFile.SetKeyValue("common_properties", "CSVSeparatorChar", Convert.ToString(extractor.CSVSeparatorSymbol));
						iniFile.SetKeyValue("common_properties", "CSVQuotationChar", Convert.ToString(extractor.CSVQuotaionSymbol));
						iniFile.SetKeyValue("common_properties", "CSVSpacesRatio", Convert.ToString(extractor.DetectNewColumnBySpacesRatio));
						iniFile.SetKeyValue("common_properties", "PreserveFormatting", Convert.ToString(extractor.PreserveFormattingOnTextExtraction));
						iniFile.SetKeyValue("common_properties", "TrimSpaces", Convert.ToString(extractor.TrimSpaces));
						iniFile.SetKeyValue("common_properties", "ColumnDetectionMode", Convert.ToString(extractor.ColumnDetectionMode));
						iniFile.SetKeyValue("common_properties", "LineGroupingMode", Convert.ToString(extractor.LineGroupingMode));
						iniFile.SetKeyValue("common_properties", "AutoAlignColumnsToHeader", Convert.ToString(extractor.AutoAlignColumnsToHeader));
						iniFile.SetKeyValue("common_properties", "Password", "");
						iniFile.SetKeyValue("common_properties", "OCRMode", Convert.ToString(extractor.OCRMode));
						iniFile.SetKeyValue("common_properties", "OCRLanguage", Convert.ToString(extractor.OCRLanguage));
						iniFile.SetKeyValue("common_properties", "OCRResolution", Convert.ToString(extractor.OCRResolution));

						// The settings file is named after the CSV with ".ini" appended, so
						// "out.csv" gets "out.csv.ini".
						iniFile.Save(saveDialog.FileName + ".ini");
					}

					// open output file
					if (AppStartup.MainConfig.OpenOutputFile)
						Process.Start(saveDialog.FileName);

					// Opens the folder stored above, which is the folder holding the CSV.
					if (AppStartup.MainConfig.OpenOutputFolder)
						Process.Start(AppStartup.MainConfig.LastSaveFolder);

					// The OCR hint appears only after a current-page save with OCR off, and only
					// when GetTextObjectFlag returns true for that page. It is anchored to the OCR
					// mode combo.
					if (AppStartup.MainConfig.SaveOutputToCSVForCurrentPageOnly && extractor.OCRMode == OCRMode.Off && extractor.GetTextObjectFlag(form.CurrentPageIndex))
					{
						tooltip1.Show(Resources.Strings.PropertiesExtractTextAsCSV_btn_apply_Click_ocr_recommendation, cbOCRMode, cbOCRMode.Location, 6000);
					}
				}
			} catch(Exception ex)
			{
				// Any exception from setup, loading or saving is shown in a message box captioned
				// with the panel's AccessibleDescription.
				MessageBox.Show(ex.Message, AccessibleDescription);
			} finally
			{
				form.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Extracts only the current page and puts its CSV on the clipboard; no file is written and
		/// the page-range settings are not read. The extractor setup repeats the one in
		/// btn_apply_Click line for line, so a new setting has to be added in both places.
		/// </summary>
		private void btn_applyToAllPages_Click(object sender, EventArgs e)
		{
			if (!form.IsDocumentLoaded)
			{
				if (MessageBox.Show(Resources.Strings.common_open_document_warning_message, AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
					form.OnOpenClick(this, EventArgs.Empty);
				return;
			}

			form.Cursor = Cursors.WaitCursor;

			try
			{
				using (var extractor = new CSVExtractor("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
				{
					extractor.CSVSeparatorSymbol = AppStartup.MainConfig.CSVSeparatorChar;
					extractor.CSVQuotaionSymbol = AppStartup.MainConfig.CSVQuotationChar;
					extractor.DetectNewColumnBySpacesRatio = AppStartup.MainConfig.CSVSpacesRatio;
					extractor.PreserveFormattingOnTextExtraction = AppStartup.MainConfig.PreserveFormatting;
					extractor.TrimSpaces = AppStartup.MainConfig.TrimSpaces;
					extractor.ColumnDetectionMode = AppStartup.MainConfig.ColumnDetectionMode;
					extractor.LineGroupingMode = AppStartup.MainConfig.LineGroupingMode;
					extractor.AutoAlignColumnsToHeader = AppStartup.MainConfig.AutoAlignColumnsToHeader;
					extractor.TableXMinIntersectionRequiredInPercents = TableXMinIntersectionRequiredInPercents;
					extractor.Password = form.DocumentPassword;
					extractor.OCRMode = AppStartup.MainConfig.OCRMode;
					extractor.OCRLanguage = AppStartup.MainConfig.OCRLanguage;
					extractor.OCRResolution = AppStartup.MainConfig.OCRPDFImageRenderingResolution;
					if (AppStartup.MainConfig.OCR_AddDeskew)
						extractor.OCRImagePreprocessingFilters.AddDeskew();
					if (AppStartup.MainConfig.OCR_AddDilate)
						extractor.OCRImagePreprocessingFilters.AddDilate();
					if (AppStartup.MainConfig.OCR_AddVerticalLinesRemover)
						extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					if (AppStartup.MainConfig.OCR_AddHorizontalLinesRemover)
						extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
					if (AppStartup.MainConfig.OCR_AddMedian)
						extractor.OCRImagePreprocessingFilters.AddMedian();
					if (AppStartup.MainConfig.OCR_AddGammaCorrection)
						extractor.OCRImagePreprocessingFilters.AddGammaCorrection();

					if (form.SelectionInPoints.Length > 0)
						extractor.SetExtractionArea(form.SelectionInPoints[0]);

					extractor.LoadDocumentFromFile(form.DocumentPath);

					var csv = extractor.GetCSVFromPage(form.CurrentPageIndex);
					// Clipboard.SetText throws on null or empty text, so an empty result leaves
					// the clipboard as it was.
					if (!string.IsNullOrEmpty(csv))
					{
						Clipboard.SetText(csv);
					}
					// Page guides are refreshed on every run here, whereas the file export
					// refreshes them only in current-page mode.
					form.PageGuides = extractor.CustomColumnsValues;
					form.RefreshViewer();

					// The hint condition still checks the saved current-page mode. Otherwise a
					// "ready for pasting" tip is shown at the mouse position, converted to the
					// form's client coordinates.
					if (AppStartup.MainConfig.SaveOutputToCSVForCurrentPageOnly && extractor.OCRMode == OCRMode.Off && extractor.GetTextObjectFlag(form.CurrentPageIndex))
					{
						tooltip1.Show(Resources.Strings.PropertiesExtractTextAsCSV_btn_apply_Click_ocr_recommendation, cbOCRMode, cbOCRMode.Location, 6000);
					} else
					{
						tooltip1.Show(Resources.Strings.PropertiesExtractTextAsCSV_btn_applyToAllPages_Click_ready_for_pasting, form, form.PointToClient(MousePosition), 6000);
					}
				}
			} catch(Exception ex)
			{
				MessageBox.Show(ex.Message, AccessibleDescription);
			} finally
			{
				form.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Closes whichever window hosts the panel; FindForm returns null when the control is not
		/// on a form. The local form here comes from FindForm and is not the form field.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			var form = FindForm();
			if (form != null)
				form.Close();
		}

		private void CbAutoAlignColumnsToHeader_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.AutoAlignColumnsToHeader = cbAutoAlignColumnsToHeader.Checked;
		}


		/// <summary>
		/// Cancelling when there is no selection keeps the menu closed, which is what lets the
		/// three click handlers below read selections[0] without a length check. Each item's label
		/// is formatted from the same four two-decimal values.
		/// </summary>
		private void menu_Opening(object sender, CancelEventArgs e)
		{
			var selections = form.SelectionInPoints;
			if (selections.Length == 0)
			{
				e.Cancel = true;
				return;
			}
			toolStripMenuItem1.Text = string.Format(Resources.Strings.PropertiesExtractTextAsCSV_Menu_CopyValuesToClipboard, selections[0].Left.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Top.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Width.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Height.ToString("0.00", CultureInfo.InvariantCulture));

			toolStripMenuItem2.Text = string.Format(Resources.Strings.PropertiesExtractTextAsCSV_Menu_CopyRectangle, selections[0].Left.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Top.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Width.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Height.ToString("0.00", CultureInfo.InvariantCulture));

			toolStripMenuItem3.Text = string.Format(Resources.Strings.PropertiesExtractTextAsCSV_Menu_CopyPoints, selections[0].Left.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Top.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Width.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Height.ToString("0.00", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Copies the first selection using a format string separate from the menu label's, then
		/// beeps to confirm; the two handlers below follow the same pattern.
		/// </summary>
		private void coordinateToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var selections = form.SelectionInPoints;
			Clipboard.SetText(string.Format(Resources.Strings.PropertiesExtractTextAsCSV_CopyValuesToClipboard, selections[0].Left.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Top.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Width.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Height.ToString("0.00", CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		private void formattedStringToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var selections = form.SelectionInPoints;
			Clipboard.SetText(string.Format(Resources.Strings.PropertiesExtractTextAsCSV_CopyRectangle, selections[0].Left.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Top.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Width.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Height.ToString("0.00", CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		private void wKTGeogCSToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var selections = form.SelectionInPoints;
			Clipboard.SetText(string.Format(Resources.Strings.PropertiesExtractTextAsCSV_CopyPoints, selections[0].Left.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Top.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Width.ToString("0.00", CultureInfo.InvariantCulture), selections[0].Height.ToString("0.00", CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// A left click on the label opens the same context menu a right click would, at the screen
		/// cursor position.
		/// </summary>
		private void gb_selection_Click(object sender, EventArgs e)
		{
			selectionLabel.ContextMenuStrip.Show(Cursor.Position);
		}

		/// <summary>
		/// Opens a modal dialog that is given this panel, and disposes it once it closes.
		/// </summary>
		private void btnOCRImagePreprocessingSettings_Click(object sender, EventArgs e)
		{
			using (var f = new PropertiesExtractTextAsCSV_imagePreprocessing(this))
			{
				f.ShowDialog();
			}
		}

		/// <summary>
		/// Saves an image of the current page with the OCR resolution, filters, password and first
		/// selection applied. OCR mode, language and the CSV settings are not passed to this
		/// extractor.
		/// </summary>
		private void btnOCRDebugImageSave_Click(object sender, EventArgs e)
		{
			var saveDialog = new SaveFileDialog();
			saveDialog.Title = Resources.Strings.CommonSaveFileDialogTitle;
			saveDialog.Filter = Resources.Strings.CommonSaveFileDialogJpegFilter;
			saveDialog.DefaultExt = ".jpeg";
			saveDialog.FileName = Resources.Strings.PropertiesExtractTextAsCSV_btnOCRDebugImageSave_Click_defaultFileName;
			saveDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
			if (saveDialog.ShowDialog() != DialogResult.OK)
				return;

			AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveDialog.FileName);

			form.Cursor = Cursors.WaitCursor;

			try
			{
				using (var extractor = new TextExtractor("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
				{
					extractor.Password = form.DocumentPassword;

					extractor.OCRResolution = AppStartup.MainConfig.OCRPDFImageRenderingResolution;
					if (AppStartup.MainConfig.OCR_AddDeskew)
						extractor.OCRImagePreprocessingFilters.AddDeskew();
					if (AppStartup.MainConfig.OCR_AddDilate)
						extractor.OCRImagePreprocessingFilters.AddDilate();
					if (AppStartup.MainConfig.OCR_AddVerticalLinesRemover)
						extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					if (AppStartup.MainConfig.OCR_AddHorizontalLinesRemover)
						extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
					if (AppStartup.MainConfig.OCR_AddMedian)
						extractor.OCRImagePreprocessingFilters.AddMedian();
					if (AppStartup.MainConfig.OCR_AddGammaCorrection)
						extractor.OCRImagePreprocessingFilters.AddGammaCorrection();


					if (form.SelectionInPoints.Length > 0)
						extractor.SetExtractionArea(form.SelectionInPoints[0]);

					extractor.LoadDocumentFromFile(form.DocumentPath);
					// Uses the zero-based current page index, as the CSV paths do.
					extractor.SavePageImage(form.CurrentPageIndex, saveDialog.FileName);

					// open output file
					if (AppStartup.MainConfig.OpenOutputFile)
						Process.Start(saveDialog.FileName);

					if (AppStartup.MainConfig.OpenOutputFolder)
						Process.Start(AppStartup.MainConfig.LastSaveFolder);
				}
			} catch(Exception ex)
			{
				// Uses a generic failure caption rather than the panel's AccessibleDescription.
				MessageBox.Show(ex.Message, Resources.Strings.CommonOperationFailedMessageBoxCaption);
			} finally
			{
				form.Cursor = Cursors.Default;
			}
		}


		/// <summary>
		/// Disposes the designer components. On explicit disposal only, it also detaches from the
		/// form's events so the form stops calling handlers on a disposed panel. When disposing is
		/// false, the form field is not touched.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			if (disposing)
			{
				form.SelectionChanged -= OnSelectionChanged;
				form.DocumentChanged -= OnDocumentChanged;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-generated layout. It wires every change handler above, sets AutoCheck false on
		/// both radio buttons, and bounds both page inputs to 1..1 until the constructor widens
		/// them. It also attaches the coordinate context menu to the selection label.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesExtractTextAsCSV));
			this.btn_apply = new System.Windows.Forms.Button();
			this.selectionLabel = new System.Windows.Forms.Label();
			this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.nameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.gb_selection = new System.Windows.Forms.GroupBox();
			this.applyButtonContainer = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cbPreserveFormatting = new System.Windows.Forms.CheckBox();
			this.nudSpaceRatioBetweenColumns = new System.Windows.Forms.NumericUpDown();
			this.cmbQuotationSymbol = new System.Windows.Forms.ComboBox();
			this.cbTrimSpaces = new System.Windows.Forms.CheckBox();
			this.cmbSeparatorSymbol = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.rbPagesRange = new System.Windows.Forms.RadioButton();
			this.rbCurrentPage = new System.Windows.Forms.RadioButton();
			this.nudFrom = new System.Windows.Forms.NumericUpDown();
			this.nudTo = new System.Windows.Forms.NumericUpDown();
			this.lblTo = new System.Windows.Forms.Label();
			this.tooltip = new System.Windows.Forms.ToolTip(this.components);
			this.cbAutoAlignColumnsToHeader = new System.Windows.Forms.CheckBox();
			this.cbOCRMode = new System.Windows.Forms.ComboBox();
			this.cbOCRPDFImageRenderingResolution = new System.Windows.Forms.ComboBox();
			this.cbOCRTextRecognitionLanguage = new System.Windows.Forms.ComboBox();
			this.btn_applyToAllPages2 = new System.Windows.Forms.Button();
			this.lblLineGroupingMode = new System.Windows.Forms.Label();
			this.cbLineGroupingMode = new System.Windows.Forms.ComboBox();
			this.lblColumnDetectionMode = new System.Windows.Forms.Label();
			this.cbColumnDetectionMode = new System.Windows.Forms.ComboBox();
			this.btnOCRImagePreprocessingSettings = new System.Windows.Forms.Button();
			this.btnOCRDebugImageSave = new System.Windows.Forms.Button();
			this.cbOCR_AddMedian = new System.Windows.Forms.CheckBox();
			this.cbOCR_AddVerticalLinesRemover = new System.Windows.Forms.CheckBox();
			this.cbOCR_AddDilate = new System.Windows.Forms.CheckBox();
			this.cbOCR_AddDeskew = new System.Windows.Forms.CheckBox();
			this.cbOCR_AddGammaCorrection = new System.Windows.Forms.CheckBox();
			this.cbOCR_AddHorizontalLinesRemover = new System.Windows.Forms.CheckBox();
			this.gbOCR = new System.Windows.Forms.GroupBox();
			this.lblOCRFilters = new System.Windows.Forms.Label();
			this.lblOCRUseOCRLabel = new System.Windows.Forms.Label();
			this.lblOCRPDFImageRenderingResolutionLabel = new System.Windows.Forms.Label();
			this.lblOCRLanguageLabel = new System.Windows.Forms.Label();
			this.lblOCRExpiredWarning = new System.Windows.Forms.Label();
			this.applyButtonContainer2 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.menu.SuspendLayout();
			this.gb_selection.SuspendLayout();
			this.applyButtonContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudSpaceRatioBetweenColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTo)).BeginInit();
			this.gbOCR.SuspendLayout();
			this.applyButtonContainer2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_apply
			// 
			this.btn_apply.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btn_apply.Location = new System.Drawing.Point(2, 2);
			this.btn_apply.Name = "btn_apply";
			this.btn_apply.Size = new System.Drawing.Size(106, 23);
			this.btn_apply.TabIndex = 0;
			this.btn_apply.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_ApplyToCurrentPage;
			this.tooltip.SetToolTip(this.btn_apply, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_ApplyToCurrentPage_tooltip);
			this.btn_apply.UseVisualStyleBackColor = true;
			this.btn_apply.Click += new System.EventHandler(this.btn_apply_Click);
			// 
			// selectionLabel
			// 
			this.selectionLabel.ContextMenuStrip = this.menu;
			this.selectionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.selectionLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.selectionLabel.Location = new System.Drawing.Point(6, 17);
			this.selectionLabel.Name = "selectionLabel";
			this.selectionLabel.Size = new System.Drawing.Size(397, 30);
			this.selectionLabel.TabIndex = 14;
			this.selectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tooltip.SetToolTip(this.selectionLabel, global::SelnoVo.Resources.Strings.click_here_to_copy_to_clipboard);
			this.selectionLabel.Click += new System.EventHandler(this.gb_selection_Click);
			// 
			// menu
			// 
			this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nameToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
			this.menu.Name = "menu";
			this.menu.Size = new System.Drawing.Size(175, 98);
			this.menu.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
			// 
			// nameToolStripMenuItem
			// 
			this.nameToolStripMenuItem.Enabled = false;
			this.nameToolStripMenuItem.Name = "nameToolStripMenuItem";
			this.nameToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.nameToolStripMenuItem.Text = global::SelnoVo.Resources.Strings.CoordinateExport_nameToolStripMenuItem;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(174, 22);
			this.toolStripMenuItem1.Text = global::SelnoVo.Resources.Strings.CoordinateToClipboardToolStripMenuItem;
			this.toolStripMenuItem1.Click += new System.EventHandler(this.coordinateToClipboardToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(174, 22);
			this.toolStripMenuItem2.Text = global::SelnoVo.Resources.Strings.FormattedStringToClipboardToolStripMenuItem;
			this.toolStripMenuItem2.Click += new System.EventHandler(this.formattedStringToClipboardToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(174, 22);
			this.toolStripMenuItem3.Text = global::SelnoVo.Resources.Strings.WKTGeogCSToClipboardToolStripMenuItem;
			this.toolStripMenuItem3.Click += new System.EventHandler(this.wKTGeogCSToClipboardToolStripMenuItem_Click);
			// 
			// gb_selection
			// 
			this.gb_selection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gb_selection.Controls.Add(this.selectionLabel);
			this.gb_selection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gb_selection.Location = new System.Drawing.Point(3, 379);
			this.gb_selection.Name = "gb_selection";
			this.gb_selection.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
			this.gb_selection.Size = new System.Drawing.Size(409, 53);
			this.gb_selection.TabIndex = 14;
			this.gb_selection.TabStop = false;
			this.gb_selection.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_selectionGroupBox;
			// 
			// applyButtonContainer
			// 
			this.applyButtonContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.applyButtonContainer.BackColor = System.Drawing.Color.LimeGreen;
			this.applyButtonContainer.Controls.Add(this.btn_apply);
			this.applyButtonContainer.Location = new System.Drawing.Point(221, 506);
			this.applyButtonContainer.Name = "applyButtonContainer";
			this.applyButtonContainer.Padding = new System.Windows.Forms.Padding(2);
			this.applyButtonContainer.Size = new System.Drawing.Size(110, 27);
			this.applyButtonContainer.TabIndex = 21;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(337, 508);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 22;
			this.btnClose.Text = "Close";
			this.tooltip.SetToolTip(this.btnClose, "Close this panel");
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(64, 68);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(147, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_LabelSpacesRatioBetweenColumns;
			this.tooltip.SetToolTip(this.label1, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_5);
			// 
			// cbPreserveFormatting
			// 
			this.cbPreserveFormatting.AutoSize = true;
			this.cbPreserveFormatting.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbPreserveFormatting.Location = new System.Drawing.Point(8, 92);
			this.cbPreserveFormatting.Name = "cbPreserveFormatting";
			this.cbPreserveFormatting.Size = new System.Drawing.Size(137, 17);
			this.cbPreserveFormatting.TabIndex = 6;
			this.cbPreserveFormatting.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_cbPreserveFormatting;
			this.cbPreserveFormatting.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.tooltip.SetToolTip(this.cbPreserveFormatting, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_6);
			this.cbPreserveFormatting.UseVisualStyleBackColor = true;
			this.cbPreserveFormatting.CheckedChanged += new System.EventHandler(this.cbPreserveFormatting_CheckedChanged);
			// 
			// nudSpaceRatioBetweenColumns
			// 
			this.nudSpaceRatioBetweenColumns.DecimalPlaces = 2;
			this.nudSpaceRatioBetweenColumns.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.nudSpaceRatioBetweenColumns.Location = new System.Drawing.Point(8, 66);
			this.nudSpaceRatioBetweenColumns.Name = "nudSpaceRatioBetweenColumns";
			this.nudSpaceRatioBetweenColumns.Size = new System.Drawing.Size(50, 20);
			this.nudSpaceRatioBetweenColumns.TabIndex = 4;
			this.tooltip.SetToolTip(this.nudSpaceRatioBetweenColumns, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_4);
			this.nudSpaceRatioBetweenColumns.ValueChanged += new System.EventHandler(this.nudSpaceRatioBetweenColumns_ValueChanged);
			// 
			// cmbQuotationSymbol
			// 
			this.cmbQuotationSymbol.Items.AddRange(new object[] {
            "",
            "'"});
			this.cmbQuotationSymbol.Location = new System.Drawing.Point(8, 35);
			this.cmbQuotationSymbol.Name = "cmbQuotationSymbol";
			this.cmbQuotationSymbol.Size = new System.Drawing.Size(50, 21);
			this.cmbQuotationSymbol.TabIndex = 2;
			this.tooltip.SetToolTip(this.cmbQuotationSymbol, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_1);
			this.cmbQuotationSymbol.Validated += new System.EventHandler(this.cmbQuotationSymbol_Validated);
			// 
			// cbTrimSpaces
			// 
			this.cbTrimSpaces.AutoSize = true;
			this.cbTrimSpaces.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbTrimSpaces.Location = new System.Drawing.Point(8, 115);
			this.cbTrimSpaces.Name = "cbTrimSpaces";
			this.cbTrimSpaces.Size = new System.Drawing.Size(83, 17);
			this.cbTrimSpaces.TabIndex = 7;
			this.cbTrimSpaces.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_cbTrimSpaces;
			this.cbTrimSpaces.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.tooltip.SetToolTip(this.cbTrimSpaces, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_7);
			this.cbTrimSpaces.UseVisualStyleBackColor = true;
			this.cbTrimSpaces.CheckedChanged += new System.EventHandler(this.cbTrimSpaces_CheckedChanged);
			// 
			// cmbSeparatorSymbol
			// 
			this.cmbSeparatorSymbol.Items.AddRange(new object[] {
            ",",
            "\\t",
            ";",
            "|"});
			this.cmbSeparatorSymbol.Location = new System.Drawing.Point(8, 8);
			this.cmbSeparatorSymbol.Name = "cmbSeparatorSymbol";
			this.cmbSeparatorSymbol.Size = new System.Drawing.Size(50, 21);
			this.cmbSeparatorSymbol.TabIndex = 0;
			this.tooltip.SetToolTip(this.cmbSeparatorSymbol, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_2);
			this.cmbSeparatorSymbol.Validated += new System.EventHandler(this.cmbSeparatorSymbol_Validated);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(64, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_LabelColumnDelimeter;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tooltip.SetToolTip(this.label2, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_2);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(64, 38);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_label3;
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tooltip.SetToolTip(this.label3, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_1);
			// 
			// rbPagesRange
			// 
			this.rbPagesRange.AutoCheck = false;
			this.rbPagesRange.AutoSize = true;
			this.rbPagesRange.Location = new System.Drawing.Point(8, 464);
			this.rbPagesRange.Name = "rbPagesRange";
			this.rbPagesRange.Size = new System.Drawing.Size(138, 17);
			this.rbPagesRange.TabIndex = 16;
			this.rbPagesRange.TabStop = true;
			this.rbPagesRange.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_Pages;
			this.tooltip.SetToolTip(this.rbPagesRange, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_15);
			this.rbPagesRange.UseVisualStyleBackColor = true;
			this.rbPagesRange.Click += new System.EventHandler(this.RbpageRange_Click);
			// 
			// rbCurrentPage
			// 
			this.rbCurrentPage.AutoCheck = false;
			this.rbCurrentPage.AutoSize = true;
			this.rbCurrentPage.Location = new System.Drawing.Point(8, 441);
			this.rbCurrentPage.Name = "rbCurrentPage";
			this.rbCurrentPage.Size = new System.Drawing.Size(121, 17);
			this.rbCurrentPage.TabIndex = 15;
			this.rbCurrentPage.TabStop = true;
			this.rbCurrentPage.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_CurrentPage;
			this.tooltip.SetToolTip(this.rbCurrentPage, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_16);
			this.rbCurrentPage.UseVisualStyleBackColor = true;
			this.rbCurrentPage.Click += new System.EventHandler(this.RbCurrentPage_Click);
			// 
			// nudFrom
			// 
			this.nudFrom.Location = new System.Drawing.Point(147, 464);
			this.nudFrom.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudFrom.Name = "nudFrom";
			this.nudFrom.Size = new System.Drawing.Size(44, 20);
			this.nudFrom.TabIndex = 17;
			this.tooltip.SetToolTip(this.nudFrom, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_17);
			this.nudFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// nudTo
			// 
			this.nudTo.Location = new System.Drawing.Point(219, 464);
			this.nudTo.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudTo.Name = "nudTo";
			this.nudTo.Size = new System.Drawing.Size(44, 20);
			this.nudTo.TabIndex = 19;
			this.tooltip.SetToolTip(this.nudTo, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_18);
			this.nudTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// lblTo
			// 
			this.lblTo.AutoSize = true;
			this.lblTo.Location = new System.Drawing.Point(197, 466);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(16, 13);
			this.lblTo.TabIndex = 18;
			this.lblTo.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_lblTo;
			// 
			// cbAutoAlignColumnsToHeader
			// 
			this.cbAutoAlignColumnsToHeader.AutoSize = true;
			this.cbAutoAlignColumnsToHeader.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbAutoAlignColumnsToHeader.Location = new System.Drawing.Point(8, 138);
			this.cbAutoAlignColumnsToHeader.Name = "cbAutoAlignColumnsToHeader";
			this.cbAutoAlignColumnsToHeader.Size = new System.Drawing.Size(183, 17);
			this.cbAutoAlignColumnsToHeader.TabIndex = 8;
			this.cbAutoAlignColumnsToHeader.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_cbAutoAlignColumnsToHeader;
			this.cbAutoAlignColumnsToHeader.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.tooltip.SetToolTip(this.cbAutoAlignColumnsToHeader, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_8);
			this.cbAutoAlignColumnsToHeader.UseVisualStyleBackColor = true;
			this.cbAutoAlignColumnsToHeader.CheckedChanged += new System.EventHandler(this.CbAutoAlignColumnsToHeader_CheckedChanged);
			// 
			// cbOCRMode
			// 
			this.cbOCRMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbOCRMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOCRMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCRMode.FormattingEnabled = true;
			this.cbOCRMode.Location = new System.Drawing.Point(69, 20);
			this.cbOCRMode.Name = "cbOCRMode";
			this.cbOCRMode.Size = new System.Drawing.Size(334, 21);
			this.cbOCRMode.TabIndex = 0;
			this.tooltip.SetToolTip(this.cbOCRMode, resources.GetString("cbOCRMode.ToolTip"));
			this.cbOCRMode.SelectedIndexChanged += new System.EventHandler(this.cbOCRMode_SelectedIndexChanged);
			// 
			// cbOCRPDFImageRenderingResolution
			// 
			this.cbOCRPDFImageRenderingResolution.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCRPDFImageRenderingResolution.FormattingEnabled = true;
			this.cbOCRPDFImageRenderingResolution.Items.AddRange(new object[] {
            "72",
            "96",
            "150",
            "200",
            "300",
            "400",
            "600",
            "800"});
			this.cbOCRPDFImageRenderingResolution.Location = new System.Drawing.Point(69, 74);
			this.cbOCRPDFImageRenderingResolution.Name = "cbOCRPDFImageRenderingResolution";
			this.cbOCRPDFImageRenderingResolution.Size = new System.Drawing.Size(97, 21);
			this.cbOCRPDFImageRenderingResolution.TabIndex = 2;
			this.tooltip.SetToolTip(this.cbOCRPDFImageRenderingResolution, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_3);
			this.cbOCRPDFImageRenderingResolution.SelectedIndexChanged += new System.EventHandler(this.cbOCRPDFImageRenderingResolution_SelectedIndexChanged);
			this.cbOCRPDFImageRenderingResolution.TextChanged += new System.EventHandler(this.cbOCRPDFImageRenderingResolution_TextChanged);
			// 
			// cbOCRTextRecognitionLanguage
			// 
			this.cbOCRTextRecognitionLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOCRTextRecognitionLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCRTextRecognitionLanguage.FormattingEnabled = true;
			this.cbOCRTextRecognitionLanguage.Location = new System.Drawing.Point(69, 47);
			this.cbOCRTextRecognitionLanguage.Name = "cbOCRTextRecognitionLanguage";
			this.cbOCRTextRecognitionLanguage.Size = new System.Drawing.Size(97, 21);
			this.cbOCRTextRecognitionLanguage.TabIndex = 1;
			this.tooltip.SetToolTip(this.cbOCRTextRecognitionLanguage, "Language used for text recognition");
			this.cbOCRTextRecognitionLanguage.SelectedIndexChanged += new System.EventHandler(this.cbOCRTextRecognitionLanguage_SelectedIndexChanged);
			// 
			// btn_applyToAllPages2
			// 
			this.btn_applyToAllPages2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btn_applyToAllPages2.Location = new System.Drawing.Point(2, 2);
			this.btn_applyToAllPages2.Name = "btn_applyToAllPages2";
			this.btn_applyToAllPages2.Size = new System.Drawing.Size(106, 23);
			this.btn_applyToAllPages2.TabIndex = 0;
			this.btn_applyToAllPages2.Text = global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_btn_applyToAllPages_Text;
			this.tooltip.SetToolTip(this.btn_applyToAllPages2, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_btn_applyToAllPages_tooltip);
			this.btn_applyToAllPages2.UseVisualStyleBackColor = true;
			this.btn_applyToAllPages2.Click += new System.EventHandler(this.btn_applyToAllPages_Click);
			// 
			// lblLineGroupingMode
			// 
			this.lblLineGroupingMode.AutoSize = true;
			this.lblLineGroupingMode.Location = new System.Drawing.Point(5, 191);
			this.lblLineGroupingMode.Name = "lblLineGroupingMode";
			this.lblLineGroupingMode.Size = new System.Drawing.Size(105, 13);
			this.lblLineGroupingMode.TabIndex = 11;
			this.lblLineGroupingMode.Text = "Line grouping mode";
			this.tooltip.SetToolTip(this.lblLineGroupingMode, "How text lines are grouped into table rows");
			// 
			// cbLineGroupingMode
			// 
			this.cbLineGroupingMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbLineGroupingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLineGroupingMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbLineGroupingMode.FormattingEnabled = true;
			this.cbLineGroupingMode.Location = new System.Drawing.Point(134, 188);
			this.cbLineGroupingMode.Name = "cbLineGroupingMode";
			this.cbLineGroupingMode.Size = new System.Drawing.Size(272, 21);
			this.cbLineGroupingMode.TabIndex = 12;
			this.tooltip.SetToolTip(this.cbLineGroupingMode, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_11);
			this.cbLineGroupingMode.SelectedIndexChanged += new System.EventHandler(this.cbLineGroupingMode_SelectedIndexChanged);
			// 
			// lblColumnDetectionMode
			// 
			this.lblColumnDetectionMode.AutoSize = true;
			this.lblColumnDetectionMode.Location = new System.Drawing.Point(5, 164);
			this.lblColumnDetectionMode.Name = "lblColumnDetectionMode";
			this.lblColumnDetectionMode.Size = new System.Drawing.Size(123, 13);
			this.lblColumnDetectionMode.TabIndex = 9;
			this.lblColumnDetectionMode.Text = "Column detection mode";
			this.tooltip.SetToolTip(this.lblColumnDetectionMode, "How table columns are detected");
			// 
			// cbColumnDetectionMode
			// 
			this.cbColumnDetectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbColumnDetectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbColumnDetectionMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbColumnDetectionMode.FormattingEnabled = true;
			this.cbColumnDetectionMode.Location = new System.Drawing.Point(134, 161);
			this.cbColumnDetectionMode.Name = "cbColumnDetectionMode";
			this.cbColumnDetectionMode.Size = new System.Drawing.Size(272, 21);
			this.cbColumnDetectionMode.TabIndex = 10;
			this.tooltip.SetToolTip(this.cbColumnDetectionMode, global::SelnoVo.Resources.Strings.PropertiesExtractTextAsCSV_tooltip_10);
			this.cbColumnDetectionMode.SelectedIndexChanged += new System.EventHandler(this.cbColumnDetectionMode_SelectedIndexChanged);
			// 
			// btnOCRImagePreprocessingSettings
			// 
			this.btnOCRImagePreprocessingSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOCRImagePreprocessingSettings.Image = global::SelnoVo.Properties.Resources.FiltersSettings;
			this.btnOCRImagePreprocessingSettings.Location = new System.Drawing.Point(8, 506);
			this.btnOCRImagePreprocessingSettings.Name = "btnOCRImagePreprocessingSettings";
			this.btnOCRImagePreprocessingSettings.Size = new System.Drawing.Size(27, 27);
			this.btnOCRImagePreprocessingSettings.TabIndex = 33;
			this.tooltip.SetToolTip(this.btnOCRImagePreprocessingSettings, "Additional image preprocessing filters");
			this.btnOCRImagePreprocessingSettings.UseVisualStyleBackColor = true;
			this.btnOCRImagePreprocessingSettings.Click += new System.EventHandler(this.btnOCRImagePreprocessingSettings_Click);
			// 
			// btnOCRDebugImageSave
			// 
			this.btnOCRDebugImageSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.btnOCRDebugImageSave.Image = global::SelnoVo.Properties.Resources.SaveDebugImage;
			this.btnOCRDebugImageSave.Location = new System.Drawing.Point(9, 122);
			this.btnOCRDebugImageSave.Name = "btnOCRDebugImageSave";
			this.btnOCRDebugImageSave.Size = new System.Drawing.Size(23, 23);
			this.btnOCRDebugImageSave.TabIndex = 15;
			this.tooltip.SetToolTip(this.btnOCRDebugImageSave, "Saves OCR debug image with found rows and high resolution preprocessed image");
			this.btnOCRDebugImageSave.UseVisualStyleBackColor = true;
			this.btnOCRDebugImageSave.Click += new System.EventHandler(this.btnOCRDebugImageSave_Click);
			// 
			// cbOCR_AddGammaCorrection
			// 
			this.cbOCR_AddGammaCorrection.AutoSize = true;
			this.cbOCR_AddGammaCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCR_AddGammaCorrection.Location = new System.Drawing.Point(266, 103);
			this.cbOCR_AddGammaCorrection.Name = "cbOCR_AddGammaCorrection";
			this.cbOCR_AddGammaCorrection.Size = new System.Drawing.Size(62, 17);
			this.cbOCR_AddGammaCorrection.TabIndex = 16;
			this.cbOCR_AddGammaCorrection.Text = "Gamma";
			this.tooltip.SetToolTip(this.cbOCR_AddGammaCorrection, "Gamma correction");
			this.cbOCR_AddGammaCorrection.UseVisualStyleBackColor = true;
			this.cbOCR_AddGammaCorrection.CheckedChanged += new System.EventHandler(this.cbOCR_AddGammaCorrection_CheckedChanged);
			// 
			// cbOCR_AddMedian
			// 
			this.cbOCR_AddMedian.AutoSize = true;
			this.cbOCR_AddMedian.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCR_AddMedian.Location = new System.Drawing.Point(199, 103);
			this.cbOCR_AddMedian.Name = "cbOCR_AddMedian";
			this.cbOCR_AddMedian.Size = new System.Drawing.Size(61, 17);
			this.cbOCR_AddMedian.TabIndex = 13;
			this.cbOCR_AddMedian.Text = "Defilter (Median filter)";
			this.tooltip.SetToolTip(this.cbOCR_AddMedian, "Adds Median filter to remove none distinct irregularities and defilter input imag" +
        "e");
			this.cbOCR_AddMedian.UseVisualStyleBackColor = true;
			this.cbOCR_AddMedian.CheckedChanged += new System.EventHandler(this.cbOCR_AddMedian_CheckedChanged);
			// 
			// cbOCR_AddHorizontalLinesRemover
			// 
			this.cbOCR_AddHorizontalLinesRemover.AutoSize = true;
			this.cbOCR_AddHorizontalLinesRemover.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCR_AddHorizontalLinesRemover.Location = new System.Drawing.Point(207, 126);
			this.cbOCR_AddHorizontalLinesRemover.Name = "cbOCR_AddHorizontalLinesRemover";
			this.cbOCR_AddHorizontalLinesRemover.Size = new System.Drawing.Size(144, 17);
			this.cbOCR_AddHorizontalLinesRemover.TabIndex = 17;
			this.cbOCR_AddHorizontalLinesRemover.Text = "Remove Horizontals";
			this.tooltip.SetToolTip(this.cbOCR_AddHorizontalLinesRemover, "Flood fill correction. Works only in Image area on page render stage. Before Text" +
        " areas recognition");
			this.cbOCR_AddHorizontalLinesRemover.UseVisualStyleBackColor = true;
			this.cbOCR_AddHorizontalLinesRemover.CheckedChanged += new System.EventHandler(this.cbOCR_AddHorizontalLinesRemover_CheckedChanged);
			// 
			// cbOCR_AddVerticalLinesRemover
			// 
			this.cbOCR_AddVerticalLinesRemover.AutoSize = true;
			this.cbOCR_AddVerticalLinesRemover.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCR_AddVerticalLinesRemover.Location = new System.Drawing.Point(69, 126);
			this.cbOCR_AddVerticalLinesRemover.Name = "cbOCR_AddVerticalLinesRemover";
			this.cbOCR_AddVerticalLinesRemover.Size = new System.Drawing.Size(132, 17);
			this.cbOCR_AddVerticalLinesRemover.TabIndex = 12;
			this.cbOCR_AddVerticalLinesRemover.Text = "Verts";
			this.tooltip.SetToolTip(this.cbOCR_AddVerticalLinesRemover, "Flood fill correction. Works only in Image area on page render stage. Before Text" +
        " areas recognition");
			this.cbOCR_AddVerticalLinesRemover.UseVisualStyleBackColor = true;
			this.cbOCR_AddVerticalLinesRemover.CheckedChanged += new System.EventHandler(this.cbOCR_AddVerticalLinesRemover_CheckedChanged);
			// 
			// cbOCR_AddDilate
			// 
			this.cbOCR_AddDilate.AutoSize = true;
			this.cbOCR_AddDilate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCR_AddDilate.Location = new System.Drawing.Point(140, 103);
			this.cbOCR_AddDilate.Name = "cbOCR_AddDilate";
			this.cbOCR_AddDilate.Size = new System.Drawing.Size(53, 17);
			this.cbOCR_AddDilate.TabIndex = 11;
			this.cbOCR_AddDilate.Text = "Dilation";
			this.tooltip.SetToolTip(this.cbOCR_AddDilate, "Dilation filter");
			this.cbOCR_AddDilate.UseVisualStyleBackColor = true;
			this.cbOCR_AddDilate.CheckedChanged += new System.EventHandler(this.cbOCR_AddDilate_CheckedChanged);
			// 
			// cbOCR_AddDeskew
			// 
			this.cbOCR_AddDeskew.AutoSize = true;
			this.cbOCR_AddDeskew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbOCR_AddDeskew.Location = new System.Drawing.Point(69, 103);
			this.cbOCR_AddDeskew.Name = "cbOCR_AddDeskew";
			this.cbOCR_AddDeskew.Size = new System.Drawing.Size(65, 17);
			this.cbOCR_AddDeskew.TabIndex = 10;
			this.cbOCR_AddDeskew.Text = "Deskew";
			this.tooltip.SetToolTip(this.cbOCR_AddDeskew, "Corrects tilt of page balanced by text rows of an image");
			this.cbOCR_AddDeskew.UseVisualStyleBackColor = true;
			this.cbOCR_AddDeskew.CheckedChanged += new System.EventHandler(this.cbOCR_AddDeskew_CheckedChanged);
			// 
			// gbOCR
			// 
			this.gbOCR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbOCR.Controls.Add(this.cbOCR_AddHorizontalLinesRemover);
			this.gbOCR.Controls.Add(this.cbOCR_AddGammaCorrection);
			this.gbOCR.Controls.Add(this.btnOCRDebugImageSave);
			this.gbOCR.Controls.Add(this.cbOCR_AddMedian);
			this.gbOCR.Controls.Add(this.cbOCR_AddVerticalLinesRemover);
			this.gbOCR.Controls.Add(this.cbOCR_AddDilate);
			this.gbOCR.Controls.Add(this.cbOCR_AddDeskew);
			this.gbOCR.Controls.Add(this.lblOCRFilters);
			this.gbOCR.Controls.Add(this.lblOCRUseOCRLabel);
			this.gbOCR.Controls.Add(this.cbOCRMode);
			this.gbOCR.Controls.Add(this.lblOCRPDFImageRenderingResolutionLabel);
			this.gbOCR.Controls.Add(this.cbOCRPDFImageRenderingResolution);
			this.gbOCR.Controls.Add(this.lblOCRLanguageLabel);
			this.gbOCR.Controls.Add(this.cbOCRTextRecognitionLanguage);
			this.gbOCR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gbOCR.Location = new System.Drawing.Point(3, 221);
			this.gbOCR.Name = "gbOCR";
			this.gbOCR.Size = new System.Drawing.Size(409, 152);
			this.gbOCR.TabIndex = 13;
			this.gbOCR.TabStop = false;
			this.gbOCR.Text = "OCR";
			// 
			// lblOCRFilters
			// 
			this.lblOCRFilters.AutoSize = true;
			this.lblOCRFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblOCRFilters.Location = new System.Drawing.Point(6, 104);
			this.lblOCRFilters.Name = "lblOCRFilters";
			this.lblOCRFilters.Size = new System.Drawing.Size(34, 13);
			this.lblOCRFilters.TabIndex = 14;
			this.lblOCRFilters.Text = "Filters";
			// 
			// lblOCRUseOCRLabel
			// 
			this.lblOCRUseOCRLabel.AutoSize = true;
			this.lblOCRUseOCRLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblOCRUseOCRLabel.Location = new System.Drawing.Point(6, 23);
			this.lblOCRUseOCRLabel.Name = "lblOCRUseOCRLabel";
			this.lblOCRUseOCRLabel.Size = new System.Drawing.Size(60, 13);
			this.lblOCRUseOCRLabel.TabIndex = 5;
			this.lblOCRUseOCRLabel.Text = "OCR Mode";
			// 
			// lblOCRPDFImageRenderingResolutionLabel
			// 
			this.lblOCRPDFImageRenderingResolutionLabel.AutoSize = true;
			this.lblOCRPDFImageRenderingResolutionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblOCRPDFImageRenderingResolutionLabel.Location = new System.Drawing.Point(6, 77);
			this.lblOCRPDFImageRenderingResolutionLabel.Name = "lblOCRPDFImageRenderingResolutionLabel";
			this.lblOCRPDFImageRenderingResolutionLabel.Size = new System.Drawing.Size(57, 13);
			this.lblOCRPDFImageRenderingResolutionLabel.TabIndex = 3;
			this.lblOCRPDFImageRenderingResolutionLabel.Text = "DPI";
			// 
			// lblOCRLanguageLabel
			// 
			this.lblOCRLanguageLabel.AutoSize = true;
			this.lblOCRLanguageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblOCRLanguageLabel.Location = new System.Drawing.Point(6, 50);
			this.lblOCRLanguageLabel.Name = "lblOCRLanguageLabel";
			this.lblOCRLanguageLabel.Size = new System.Drawing.Size(55, 13);
			this.lblOCRLanguageLabel.TabIndex = 1;
			this.lblOCRLanguageLabel.Text = "Language";
			// 
			// lblOCRExpiredWarning
			// 
			this.lblOCRExpiredWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblOCRExpiredWarning.BackColor = System.Drawing.Color.DarkGray;
			this.lblOCRExpiredWarning.ForeColor = System.Drawing.Color.White;
			this.lblOCRExpiredWarning.Location = new System.Drawing.Point(0, 541);
			this.lblOCRExpiredWarning.Name = "lblOCRExpiredWarning";
			this.lblOCRExpiredWarning.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.lblOCRExpiredWarning.Size = new System.Drawing.Size(420, 23);
			this.lblOCRExpiredWarning.TabIndex = 32;
			this.lblOCRExpiredWarning.Text = global::SelnoVo.Resources.Strings.common_text_extraction_expired_trial_warning;
			this.lblOCRExpiredWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// applyButtonContainer2
			// 
			this.applyButtonContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.applyButtonContainer2.BackColor = System.Drawing.Color.LimeGreen;
			this.applyButtonContainer2.Controls.Add(this.btn_applyToAllPages2);
			this.applyButtonContainer2.Location = new System.Drawing.Point(83, 506);
			this.applyButtonContainer2.Name = "applyButtonContainer2";
			this.applyButtonContainer2.Padding = new System.Windows.Forms.Padding(2);
			this.applyButtonContainer2.Size = new System.Drawing.Size(110, 27);
			this.applyButtonContainer2.TabIndex = 20;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.label4.Location = new System.Drawing.Point(199, 513);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(16, 13);
			this.label4.TabIndex = 22;
			this.label4.Text = "or";
			// 
			// PropertiesExtractTextAsCSV
			// 
			this.AccessibleDescription = "Extract text as CSV";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnOCRImagePreprocessingSettings);
			this.Controls.Add(this.lblColumnDetectionMode);
			this.Controls.Add(this.cbColumnDetectionMode);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.applyButtonContainer2);
			this.Controls.Add(this.lblOCRExpiredWarning);
			this.Controls.Add(this.gbOCR);
			this.Controls.Add(this.lblLineGroupingMode);
			this.Controls.Add(this.cbLineGroupingMode);
			this.Controls.Add(this.cbAutoAlignColumnsToHeader);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nudFrom);
			this.Controls.Add(this.lblTo);
			this.Controls.Add(this.cbPreserveFormatting);
			this.Controls.Add(this.nudSpaceRatioBetweenColumns);
			this.Controls.Add(this.cmbQuotationSymbol);
			this.Controls.Add(this.nudTo);
			this.Controls.Add(this.cbTrimSpaces);
			this.Controls.Add(this.rbPagesRange);
			this.Controls.Add(this.rbCurrentPage);
			this.Controls.Add(this.cmbSeparatorSymbol);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.applyButtonContainer);
			this.Controls.Add(this.gb_selection);
			this.MinimumSize = new System.Drawing.Size(420, 564);
			this.Name = "PropertiesExtractTextAsCSV";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(420, 564);
			this.menu.ResumeLayout(false);
			this.gb_selection.ResumeLayout(false);
			this.applyButtonContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudSpaceRatioBetweenColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTo)).EndInit();
			this.gbOCR.ResumeLayout(false);
			this.gbOCR.PerformLayout();
			this.applyButtonContainer2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
