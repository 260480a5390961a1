/*
 * Provides a panel of text-extraction options that reads its starting values from
 * AppStartup.MainConfig, and each control's change handler writes its new value straight back to
 * that shared config. Three actions build a fresh TextExtractor from the config and the main
 * form's document state. One saves text from the current page or a page range to a .txt file, and
 * holding Shift also writes a settings .ini. Another copies the current page's text to the
 * clipboard, and the third saves the current page's OCR image as a PNG. Handlers on the main
 * form's SelectionChanged and DocumentChanged events keep the selection label, the page-range
 * limits and the button panel colours up to date. A context menu on the selection label copies the
 * first selection rectangle's coordinates in several text forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Media;
using System.Windows.Forms;
using SelnoVo.Properties;
using Bytescout.PDFExtractor;

namespace SelnoVo
{
	/// <summary>
	/// User control placed on a host form. It holds no extraction state of its own, because every
	/// option lives in AppStartup.MainConfig and every document fact comes from the MainForm passed
	/// to the constructor.
	/// </summary>
	internal class PropertiesExtractTextAsTXT : UserControl
	{
		/// <summary>
		/// Read once when the control is created. The items in cbOcrLanguage are added in this
		/// list's order, so a combo index maps straight back to a language code in
		/// cbOcrLanguage_SelectedIndexChanged.
		/// </summary>
		private readonly List<string> m_availableOcrLanguages = OCRLanguages.GetAvailableLanguages();
		/// <summary>
		/// Separate from the designer's toolTip1; it is used only for timed hints shown by code
		/// after an extraction.
		/// </summary>
		private readonly ToolTip m_toolTip = new ToolTip();
		/// <summary>
		/// Source of the document path, password, page count, current page index and selection
		/// rectangles; its events are subscribed in the constructor.
		/// </summary>
		private readonly MainForm m_mainForm;
		private IContainer components;
		private Button btnExtractFromSelectedArea;
		private Label lblSelectedArea;
		private GroupBox grpSelectedArea;
		private Panel pnlExtractSelectedAreaButton;
		private Button btnClose;
		public CheckBox cbTrimSpaces;
		public NumericUpDown nudSpaceRatioBetweenWords;
		public CheckBox cbPreserveFormatting;
		public Label label1;
		private Label lbl1;
		private NumericUpDown nudRangeEnd;
		private NumericUpDown nudRangeStart;
		private RadioButton rbPageRange;
		private RadioButton rbCurrentPage;
		private ToolTip toolTip1;
		private ContextMenuStrip selectedAreaContextMenuStrip;
		private ToolStripMenuItem copyToClipboardToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem copyPdfjsLinkToClipboardToolStripMenuItem;
		private ToolStripMenuItem copyPdfiumLinkToClipboardToolStripMenuItem;
		private ToolStripMenuItem copyOriginalLinkToClipboardToolStripMenuItem;
		public CheckBox cbAutoAlignColumnsToHeader;
		private GroupBox grpOcr;
		private Label lbl;
		private ComboBox cbOcrMode;
		private Label lbl2;
		private ComboBox cbOcrLanguage;
		public CheckBox cbUnwrap;
		public CheckBox cbRemoveHyphenation;
		private Label lbl3;
		private ComboBox cbColumnDetectionMode;
		private Label lbl4;
		public CheckBox cbColumnByColumn;
		private Panel pnlExtractArea;
		private Button btnSaveTextToFile;
		private Label lbl5;
		private Label lbl6;
		private ComboBox cbLineGroupingMode;
		private Label lbl7;
		private ComboBox cbLineGrouping;
		private CheckBox cbGammaCorrection;
		private Label lblOcrImagePreprocessingFilters;
		private CheckBox cbOcrMedianFilter;
		private CheckBox cbOcrHorzLinesRemover;
		private CheckBox cbOcrVertLinesRemover;
		private Button btnSaveDebugImage;
		private CheckBox cbDilateFilter;
		private CheckBox cbDeskew;

		/// <summary>
		/// InitializeComponent must run first so that the controls exist. Setting each control
		/// below fires its change handler, which writes the same loaded value back to the config.
		/// </summary>
		public PropertiesExtractTextAsTXT(MainForm mainForm)
		{
			m_mainForm = mainForm;
			InitializeComponent();

			cbColumnByColumn.Checked = AppStartup.MainConfig.ExtractColumnByColumn;
			nudSpaceRatioBetweenWords.Value = (decimal) AppStartup.MainConfig.DetectNewColumnBySpacesRatio;
			cbPreserveFormatting.Checked = AppStartup.MainConfig.PreserveFormattingOnTextExtraction;
			cbTrimSpaces.Checked = AppStartup.MainConfig.TrimSpaces;
			cbAutoAlignColumnsToHeader.Checked = AppStartup.MainConfig.AutoAlignColumnsToHeader;
			cbUnwrap.Checked = AppStartup.MainConfig.Unwrap;
			cbRemoveHyphenation.Checked = AppStartup.MainConfig.RemoveHyphenation;

			// Items are added in Enum.GetValues order and selected by casting the enum value to
			// int. This matches only while the enum's values run from 0 upward without gaps, and
			// the handlers cast the index back the same way.
			foreach (ColumnDetectionMode columnDetectionMode in Enum.GetValues(typeof (ColumnDetectionMode)))
			{
				cbColumnDetectionMode.Items.Add(Localization.Translate(columnDetectionMode.ToString()));
			}
			cbColumnDetectionMode.SelectedIndex = (int) AppStartup.MainConfig.ColumnDetectionMode;

			foreach (LineGroupingMode lineGroupingMode in Enum.GetValues(typeof (LineGroupingMode)))
			{
				cbLineGroupingMode.Items.Add(Localization.Translate(lineGroupingMode.ToString()));
			}
			cbLineGroupingMode.SelectedIndex = (int) AppStartup.MainConfig.LineGroupingMode;

			foreach (OCRMode ocrMode in Enum.GetValues(typeof (OCRMode)))
			{
				cbOcrMode.Items.Add(Localization.Translate(ocrMode.ToString()));
			}
			cbOcrMode.SelectedIndex = (int) AppStartup.MainConfig.OcrMode;

			// The combo shows a readable label for each code, while the code itself stays in
			// m_availableOcrLanguages at the same index.
			foreach (var languageCode in m_availableOcrLanguages)
			{
				cbOcrLanguage.Items.Add(OCRLanguages.GetLabelByCode(languageCode));
			}
			// If the configured language is not in the available list, IndexOf gives -1, which
			// leaves no item selected.
			cbOcrLanguage.SelectedIndex = m_availableOcrLanguages.IndexOf(AppStartup.MainConfig.OcrLanguage);
			// The resolution combo is editable, so its Text is set directly; numbers are written
			// in invariant culture, so 300 becomes "300".
			cbLineGrouping.Text = AppStartup.MainConfig.OcrResolution.ToString(CultureInfo.InvariantCulture);

			cbDeskew.Checked = AppStartup.MainConfig.OcrDeskew;
			cbDilateFilter.Checked = AppStartup.MainConfig.OcrDilate;
			cbOcrVertLinesRemover.Checked = AppStartup.MainConfig.OcrVertLinesRemover;
			cbOcrHorzLinesRemover.Checked = AppStartup.MainConfig.OcrHorzLinesRemover;
			cbOcrMedianFilter.Checked = AppStartup.MainConfig.OcrMedianFilter;
			cbGammaCorrection.Checked = AppStartup.MainConfig.OcrGammaCorrection;

			// Only the first selection rectangle is shown, as left, top, width and height in
			// points with at most two decimals; for example, a left of 100.456 shows as "100.46".
			// When there is no selection the label reads "(none)".
			lblSelectedArea.Text = m_mainForm.SelectionInPoints.Length != 0
				? String.Format("{0}, {1}, {2}, {3}", m_mainForm.SelectionInPoints[0].Left.ToString("0.##",
					CultureInfo.InvariantCulture),
					m_mainForm.SelectionInPoints[0].Top.ToString("0.##", CultureInfo.InvariantCulture),
					m_mainForm.SelectionInPoints[0].Width.ToString("0.##", CultureInfo.InvariantCulture),
					m_mainForm.SelectionInPoints[0].Height.ToString("0.##", CultureInfo.InvariantCulture))
				: "(none)";

			// The radio buttons have AutoCheck off, so both are set here explicitly to keep
			// exactly one of them checked.
			rbCurrentPage.Checked = AppStartup.MainConfig.ExtractCurrentPageOnly;
			rbPageRange.Checked = !AppStartup.MainConfig.ExtractCurrentPageOnly;
			// Maximum is set before Value because NumericUpDown rejects a Value outside
			// Minimum..Maximum. With no document loaded both limits stay at 1, the designer's
			// Minimum.
			nudRangeStart.Maximum = (m_mainForm.IsDocumentLoaded ? m_mainForm.PageCount : 1);
			nudRangeStart.Value = 1;
			nudRangeStart.Enabled = rbPageRange.Checked;
			nudRangeEnd.Maximum = (m_mainForm.IsDocumentLoaded ? m_mainForm.PageCount : 1);
			nudRangeEnd.Value = (m_mainForm.IsDocumentLoaded ? m_mainForm.PageCount : 1);
			nudRangeEnd.Enabled = rbPageRange.Checked;
			// The chained assignment gives both button panels the same colour: green when a
			// document is loaded and red otherwise.
			pnlExtractSelectedAreaButton.BackColor = pnlExtractArea.BackColor =	m_mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			// Repeats the constructor's label formatting so the text follows every change of
			// selection in the viewer.
			m_mainForm.SelectionChanged += delegate
			{
				lblSelectedArea.Text = m_mainForm.SelectionInPoints.Length != 0
				? String.Format("{0}, {1}, {2}, {3}", m_mainForm.SelectionInPoints[0].Left.ToString("0.##",
					CultureInfo.InvariantCulture),
					m_mainForm.SelectionInPoints[0].Top.ToString("0.##", CultureInfo.InvariantCulture),
					m_mainForm.SelectionInPoints[0].Width.ToString("0.##", CultureInfo.InvariantCulture),
					m_mainForm.SelectionInPoints[0].Height.ToString("0.##", CultureInfo.InvariantCulture))
				: "(none)";
			};

			// Each document change resets the range to cover the whole document, for example 1 to
			// 12 for a 12-page file, or to 1 to 1 when the document is unloaded.
			m_mainForm.DocumentChanged += delegate
			{
				if (m_mainForm.IsDocumentLoaded)
				{
					nudRangeStart.Maximum = m_mainForm.PageCount;
					nudRangeStart.Value = 1;
					nudRangeEnd.Maximum = m_mainForm.PageCount;
					nudRangeEnd.Value = m_mainForm.PageCount;
				}
				else
				{
					nudRangeStart.Maximum = 1;
					nudRangeStart.Value = 1;
					nudRangeEnd.Maximum = 1;
					nudRangeEnd.Value = 1;
				}

				pnlExtractSelectedAreaButton.BackColor = pnlExtractArea.BackColor =	m_mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
			};
		}

		private void cbColumnByColumn_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.ExtractColumnByColumn = cbColumnByColumn.Checked;
		}

		private void nudSpaceRatioBetweenWords_ValueChanged(object sender, EventArgs e)
		{
			// The control's decimal value is narrowed to float for the config; the designer sets
			// two decimal places and steps of 0.1.
			AppStartup.MainConfig.DetectNewColumnBySpacesRatio = (float) nudSpaceRatioBetweenWords.Value;
		}

		private void cbPreserveFormatting_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.PreserveFormattingOnTextExtraction = cbPreserveFormatting.Checked;
		}

		private void cbTrimSpaces_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.TrimSpaces = cbTrimSpaces.Checked;
		}

		private void cbColumnDetectionMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The index is cast back to the enum, which relies on the same index-to-value match as
			// the constructor.
			AppStartup.MainConfig.ColumnDetectionMode = (ColumnDetectionMode) cbColumnDetectionMode.SelectedIndex;
		}

		private void cbLineGroupingMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.LineGroupingMode = (LineGroupingMode) cbLineGroupingMode.SelectedIndex;
		}

		private void cbUnwrap_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.Unwrap = cbUnwrap.Checked;
		}

		private void cbRemoveHyphenation_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.RemoveHyphenation = cbRemoveHyphenation.Checked;
		}

		private void cbOcrMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OcrMode = (OCRMode)cbOcrMode.SelectedIndex;
		}

		private void cbOcrLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Looks the code up by index in the list the combo was filled from.
			AppStartup.MainConfig.OcrLanguage = m_availableOcrLanguages[cbOcrLanguage.SelectedIndex];
		}

		private void cbLineGrouping_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Runs when an item is picked from the list; every item is an integer string from 90
			// to 450.
			AppStartup.MainConfig.OcrResolution = Convert.ToInt32(cbLineGrouping.Text);
		}

		/// <summary>
		/// Handles typed text. Text that does not parse is ignored and the config keeps its last
		/// good value, so typing "3", "30", "300" stores 3, then 30, then 300.
		/// </summary>
		private void cbLineGrouping_TextChanged(object sender, EventArgs e)
		{
			int resolution;
			if (Int32.TryParse(cbLineGrouping.Text, out resolution))
			{
				AppStartup.MainConfig.OcrResolution = resolution;
			}
		}

		private void cbDeskew_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OcrDeskew = cbDeskew.Checked;
		}

		private void cbDilateFilter_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OcrDilate = cbDilateFilter.Checked;
		}

		private void cbOcrVertLinesRemover_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OcrVertLinesRemover = cbOcrVertLinesRemover.Checked;
		}

		private void cbOcrHorzLinesRemover_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OcrHorzLinesRemover = cbOcrHorzLinesRemover.Checked;
		}

		private void cbOcrMedianFilter_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OcrMedianFilter = cbOcrMedianFilter.Checked;
		}

		private void cbGammaCorrection_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.OcrGammaCorrection = cbGammaCorrection.Checked;
		}

		/// <summary>
		/// Wired to Click in InitializeComponent because AutoCheck is off. It checks this button,
		/// clears the other and disables both range boxes.
		/// </summary>
		private void rbCurrentPage_CheckedChanged(object sender, EventArgs e)
		{
			// radio button "Current Page Only" is checked/unchecked

			rbCurrentPage.Checked = true;
			rbPageRange.Checked = false;

			nudRangeStart.Enabled = false;
			nudRangeEnd.Enabled = false;

			AppStartup.MainConfig.ExtractCurrentPageOnly = true;
		}
	
		/// <summary>
		/// Mirror of rbCurrentPage_CheckedChanged: it checks this button, clears the other and
		/// enables both range boxes for editing.
		/// </summary>
		private void rbPageRange_CheckedChanged(object sender, EventArgs e)
		{
			// radio button "Page Range" is checked/unchecked

			rbCurrentPage.Checked = false;
			rbPageRange.Checked = true;

			nudRangeStart.Enabled = true;
			nudRangeEnd.Enabled = true;

			AppStartup.MainConfig.ExtractCurrentPageOnly = false;
		}

		/// <summary>
		/// Handle the mouse click on the "Extract From Selected Area" button.
		/// </summary>
		private void btnExtractFromSelectedArea_Click(object sender, EventArgs e)
		{
			// holding the Shift key also saves a reusable settings file

			var shiftKeyPressed = !((ModifierKeys & Keys.Shift) == 0);

			// With no document loaded, this offers to open one and then returns either way, so the
			// user has to click again once the file is loaded.
			var success = m_mainForm.IsDocumentLoaded;
			if (!success)
			{
				var result = MessageBox.Show("No document is currently loaded. Do you want to load it now?", this.AccessibleDescription, MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					m_mainForm.OnOpenClick(this, EventArgs.Empty);
				}
				return;
			}

			// all good
				
			if (nudRangeStart.Value > nudRangeEnd.Value)
			{
				// Reached when the start page is past the end page, for example 5 to 3. The check
				// runs before the mode is looked at, so it also applies in current-page-only mode.
				MessageBox.Show("Please specify correct values for the page range.");
				return;
			}

			// ask for save location

			var saveFileDialog = new SaveFileDialog
			{
				Title = "Text extraction from selected area",
				Filter = @"Text data files (*.txt)|*.txt",
				DefaultExt = @".txt",
				FileName = Path.GetFileNameWithoutExtension(m_mainForm.DocumentPath) + ".txt",
				// restore last save folder
				InitialDirectory = AppStartup.MainConfig.LastSaveFolder,
			};
			// Cancelling the dialog leaves both the config and LastSaveFolder as they were.
			if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

			// remember save folder
			AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);
			
			// do actual operation

			m_mainForm.Cursor = Cursors.WaitCursor;

			// The finally block restores the cursor on every path, and the catch shows any
			// extractor error with this control's AccessibleDescription as the caption.
			try
			{
				// A new extractor on each click means the filters added below never pile up across
				// runs; the using block disposes it at the end.
				using (var pdfExtractor = new TextExtractor("demo", "demo"))
				{
					// Options come from the shared config rather than from the controls; the
					// change handlers above keep the two in step.
					pdfExtractor.ExtractColumnByColumn = AppStartup.MainConfig.ExtractColumnByColumn;
					pdfExtractor.DetectNewColumnBySpacesRatio = AppStartup.MainConfig.DetectNewColumnBySpacesRatio;
					pdfExtractor.PreserveFormattingOnTextExtraction = AppStartup.MainConfig.PreserveFormattingOnTextExtraction;
					pdfExtractor.TrimSpaces = AppStartup.MainConfig.TrimSpaces;
					pdfExtractor.ColumnDetectionMode = AppStartup.MainConfig.ColumnDetectionMode;
					pdfExtractor.LineGroupingMode = AppStartup.MainConfig.LineGroupingMode;
					pdfExtractor.AutoAlignColumnsToHeader = AppStartup.MainConfig.AutoAlignColumnsToHeader;
					pdfExtractor.Unwrap = AppStartup.MainConfig.Unwrap;
					pdfExtractor.RemoveHyphenation = AppStartup.MainConfig.RemoveHyphenation;
					pdfExtractor.Password = m_mainForm.DocumentPassword;
					pdfExtractor.OCRMode = AppStartup.MainConfig.OcrMode;
					pdfExtractor.OCRLanguage = AppStartup.MainConfig.OcrLanguage;
					pdfExtractor.OCRResolution = AppStartup.MainConfig.OcrResolution;

					// Each enabled filter is added in a fixed order: deskew, dilate, vertical
					// lines, horizontal lines, median, then gamma.
					if (AppStartup.MainConfig.OcrDeskew)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddDeskew();
					}

					if (AppStartup.MainConfig.OcrDilate)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddDilate();
					}

					if (AppStartup.MainConfig.OcrVertLinesRemover)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					}

					if (AppStartup.MainConfig.OcrHorzLinesRemover)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
					}

					if (AppStartup.MainConfig.OcrMedianFilter)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddMedian();
					}

					if (AppStartup.MainConfig.OcrGammaCorrection)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddGammaCorrection();
					}

					// Only the first selection rectangle limits the extraction; with no selection,
					// no area is set.
					if (m_mainForm.SelectionInPoints.Length > 0)
					{
						pdfExtractor.SetExtractionArea(m_mainForm.SelectionInPoints[0]);
					}
					// The document is loaded only after every option and the area are in place.
					pdfExtractor.LoadDocumentFromFile(m_mainForm.DocumentPath);
					// The current-page branch also publishes the extractor's column values as page
					// guides and repaints the viewer. The range branch turns the 1-based spin
					// values into 0-based indices, so pages 2 to 4 become indices 1 to 3.
					if (AppStartup.MainConfig.ExtractCurrentPageOnly)
					{
						// single page
						pdfExtractor.SavePageTextToFile(m_mainForm.CurrentPageIndex, saveFileDialog.FileName);

						// extraction area text sliced by columns 
						m_mainForm.PageGuides = pdfExtractor.CustomColumnsValues;

						// repaint PDF viewer canvas to show text columns
						m_mainForm.RefreshViewer();
					}
					else
					{
						// page range
						pdfExtractor.SaveTextToFile((int) nudRangeStart.Value - 1, (int) nudRangeEnd.Value - 1, saveFileDialog.FileName);
					}

						// shiftKeyPressed was read when the click began, so releasing Shift during
						// the save dialog still writes the settings file.
						if (shiftKeyPressed)
						{
					// save reusable settings file
					var iniFile = new IniFile();
					// Each value is read back from the configured extractor, while the OCR filter
					// flags come from the config. Convert.ToString writes booleans as True or
					// False and enums by member name.
					iniFile.SetKeyValue("Extraction", "ExtractColumnByColumn", Convert.ToString(pdfExtractor.ExtractColumnByColumn));
					iniFile.SetKeyValue("Extraction", "DetectNewColumnBySpacesRatio", Convert.ToString(pdfExtractor.DetectNewColumnBySpacesRatio));
					iniFile.SetKeyValue("Extraction", "PreserveFormattingOnTextExtraction", Convert.ToString(pdfExtractor.PreserveFormattingOnTextExtraction));
					iniFile.SetKeyValue("Extraction", "TrimSpaces", Convert.ToString(pdfExtractor.TrimSpaces));
					iniFile.SetKeyValue("Extraction", "ColumnDetectionMode", Convert.ToString(pdfExtractor.ColumnDetectionMode));
					iniFile.SetKeyValue("Extraction", "LineGroupingMode", Convert.ToString(pdfExtractor.LineGroupingMode));
					iniFile.SetKeyValue("Extraction", "AutoAlignColumnsToHeader", Convert.ToString(pdfExtractor.AutoAlignColumnsToHeader));
					// The document password is left empty, so it is not kept in plain text.
					iniFile.SetKeyValue("Extraction", "Password", "");
					iniFile.SetKeyValue("Extraction", "OCRMode", Convert.ToString(pdfExtractor.OCRMode));
					iniFile.SetKeyValue("Extraction", "OCRLanguage", Convert.ToString(pdfExtractor.OCRLanguage));
					iniFile.SetKeyValue("Extraction", "OCRResolution", Convert.ToString(pdfExtractor.OCRResolution));
					iniFile.SetKeyValue("Extraction", "OCRImagePreprocessingFilter_Deskew", Convert.ToString(AppStartup.MainConfig.OcrDeskew));
					iniFile.SetKeyValue("Extraction", "OCRImagePreprocessingFilter_DilateFilter", Convert.ToString(AppStartup.MainConfig.OcrDilate));
					iniFile.SetKeyValue("Extraction", "OCRImagePreprocessingFilter_VertLinesRemover", Convert.ToString(AppStartup.MainConfig.OcrVertLinesRemover));
					iniFile.SetKeyValue("Extraction", "OCRImagePreprocessingFilter_NoiseFilter", Convert.ToString(AppStartup.MainConfig.OcrMedianFilter));
					// The settings file sits next to the text file with ".ini" appended, so
					// report.txt gives report.txt.ini.
					iniFile.Save(saveFileDialog.FileName + ".ini");
						}

					// Both switches may be on, in which case the output file and its folder are
					// both opened through the shell.
					if (AppStartup.MainConfig.OpenOutputFile)
					{
						System.Diagnostics.Process.Start(saveFileDialog.FileName);
					}
					if (AppStartup.MainConfig.OpenOutputFolder)
					{
						System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
					}

					// show tip with the recommendation for OCR
					if (AppStartup.MainConfig.ExtractCurrentPageOnly)
					{
						// The hint is shown for 6000 ms beside the OCR mode combo, only in
						// single-page mode, only when OCR is off, and only when GetTextObjectFlag
						// is true for the current page.
						if ((pdfExtractor.OCRMode == OCRMode.Off) && pdfExtractor.GetTextObjectFlag(m_mainForm.CurrentPageIndex))
						{
							m_toolTip.Show("To get a better result, try changing OCR Mode to OCR Force or OCR Force Fragmented.", cbOcrMode, cbOcrMode.Location, 6000);
						}
					}
				}
			}
			catch (Exception err)
			{
				// The message is the exception's own text; nothing is retried and any partial
				// output file is left as it is.
				MessageBox.Show(err.Message, this.AccessibleDescription);
			}
			finally
			{
				m_mainForm.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// User clicked on the Extract Text button: the text of the current page is copied to the clipboard.
		/// </summary>
		private void btnExtractPageRange_Click(object sender, EventArgs e)
		{
			// Handler for the "Extract Text" button. It uses the same guard as the save action but
			// no range check and no file dialog, and it always reads only the current page.
			var success = m_mainForm.IsDocumentLoaded;
			if (!success)
			{
				var result = MessageBox.Show("No document is currently loaded. Do you want to load it now?", this.AccessibleDescription, MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					m_mainForm.OnOpenClick(this, EventArgs.Empty);
				}
				return;
			}

			// all good

			m_mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				using (var pdfExtractor = new TextExtractor("demo", "demo"))
				{
					pdfExtractor.ExtractColumnByColumn = AppStartup.MainConfig.ExtractColumnByColumn;
					pdfExtractor.DetectNewColumnBySpacesRatio = AppStartup.MainConfig.DetectNewColumnBySpacesRatio;
					pdfExtractor.PreserveFormattingOnTextExtraction = AppStartup.MainConfig.PreserveFormattingOnTextExtraction;
					pdfExtractor.TrimSpaces = AppStartup.MainConfig.TrimSpaces;
					pdfExtractor.ColumnDetectionMode = AppStartup.MainConfig.ColumnDetectionMode;
					pdfExtractor.LineGroupingMode = AppStartup.MainConfig.LineGroupingMode;
					pdfExtractor.AutoAlignColumnsToHeader = AppStartup.MainConfig.AutoAlignColumnsToHeader;
					pdfExtractor.Unwrap = AppStartup.MainConfig.Unwrap;
					pdfExtractor.RemoveHyphenation = AppStartup.MainConfig.RemoveHyphenation;
					pdfExtractor.Password = m_mainForm.DocumentPassword;
					pdfExtractor.OCRMode = AppStartup.MainConfig.OcrMode;
					pdfExtractor.OCRLanguage = AppStartup.MainConfig.OcrLanguage;
					pdfExtractor.OCRResolution = AppStartup.MainConfig.OcrResolution;

					if (AppStartup.MainConfig.OcrDeskew)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddDeskew();
					}

					if (AppStartup.MainConfig.OcrDilate)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddDilate();
					}

					if (AppStartup.MainConfig.OcrVertLinesRemover)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					}

					if (AppStartup.MainConfig.OcrHorzLinesRemover)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
					}

					if (AppStartup.MainConfig.OcrMedianFilter)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddMedian();
					}

					if (AppStartup.MainConfig.OcrGammaCorrection)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddGammaCorrection();
					}

					if (m_mainForm.SelectionInPoints.Length > 0)
					{
						pdfExtractor.SetExtractionArea(m_mainForm.SelectionInPoints[0]);
					}

					pdfExtractor.LoadDocumentFromFile(m_mainForm.DocumentPath);
					// Uses the same settings and selection area as the file save, but returns the
					// text instead of writing it.
					var extractedText = pdfExtractor.GetTextFromPage(m_mainForm.CurrentPageIndex);

					// Clipboard.SetText rejects null or empty text, so an empty result leaves the
					// clipboard as it was.
					if (!String.IsNullOrEmpty(extractedText))
					{
						Clipboard.SetText(extractedText);
					}

					// extraction area text sliced by columns 
					m_mainForm.PageGuides = pdfExtractor.CustomColumnsValues;

					// repaint PDF viewer canvas to show text columns
					m_mainForm.RefreshViewer();

					// show tip with the recommendation for OCR
					if (AppStartup.MainConfig.ExtractCurrentPageOnly && (pdfExtractor.OCRMode == OCRMode.Off) && pdfExtractor.GetTextObjectFlag(m_mainForm.CurrentPageIndex))
					{
						// The condition also requires current-page-only mode in the config, even
						// though this action always reads the current page.
						m_toolTip.Show("To get a better result, try changing OCR Mode to OCR Force or OCR Force Fragmented.", cbOcrMode, cbOcrMode.Location, 6000);
					}
					else
					{
						// Otherwise a confirmation appears at the mouse pointer, converted into
						// the main form's client coordinates.
						m_toolTip.Show("The text extracted from the current page is copied to the clipboard.", m_mainForm, m_mainForm.PointToClient(Control.MousePosition), 6000);
					}
				}
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message, this.AccessibleDescription);
			}
			finally
			{
				m_mainForm.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Handles the Debug OCR Image button press.
		/// </summary>
		private void btnSaveDebugOcrImage_Click(object sender, EventArgs e)
		{
			// ask for save location

			var saveFileDialog = new SaveFileDialog
			{
				Title = "Save OCR Image As",
				Filter = @"Image files (*.png)|*.png",
				DefaultExt = @".png",
				FileName = "OCRImage.png",
				InitialDirectory = AppStartup.MainConfig.LastSaveFolder,
			};
			if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

			// remember save folder
			AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);

			m_mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				// Only the password, resolution, filters and area are set here; OCR mode and
				// language are left at the extractor's defaults.
				using (var pdfExtractor = new TextExtractor("demo", "demo"))
				{
					pdfExtractor.Password = m_mainForm.DocumentPassword;
					pdfExtractor.OCRResolution = AppStartup.MainConfig.OcrResolution;

					if (AppStartup.MainConfig.OcrDeskew)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddDeskew();
					}

					if (AppStartup.MainConfig.OcrDilate)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddDilate();
					}

					if (AppStartup.MainConfig.OcrVertLinesRemover)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					}

					if (AppStartup.MainConfig.OcrHorzLinesRemover)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
					}

					if (AppStartup.MainConfig.OcrMedianFilter)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddMedian();
					}

					if (AppStartup.MainConfig.OcrGammaCorrection)
					{
						pdfExtractor.OCRImagePreprocessingFilters.AddGammaCorrection();
					}

					if (m_mainForm.SelectionInPoints.Length > 0)
					{
						pdfExtractor.SetExtractionArea(m_mainForm.SelectionInPoints[0]);
					}
					pdfExtractor.LoadDocumentFromFile(m_mainForm.DocumentPath);
					// Saves the current page's image to the chosen PNG path.
					pdfExtractor.SavePageImage(m_mainForm.CurrentPageIndex, saveFileDialog.FileName);
				}

				// These run after the using block, so the extractor is already disposed when the
				// shell opens the file or folder.
				if (AppStartup.MainConfig.OpenOutputFile)
				{
					System.Diagnostics.Process.Start(saveFileDialog.FileName);
				}
				if (AppStartup.MainConfig.OpenOutputFolder)
				{
					System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
				}
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message, "Save OCR Image");
			}
			finally
			{
				m_mainForm.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Handles the Close(X) button press.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			// FindForm is null when the control is not on a form, and then nothing happens.
			var form = FindForm();
			if (form != null)
			{
				form.Close();
			}
		}

		private void cbAutoAlignColumnsToHeader_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.AutoAlignColumnsToHeader = cbAutoAlignColumnsToHeader.Checked;
		}

		private void selectedAreaContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the opening keeps the menu closed when there is no selection. The click
			// handlers below index [0] without a check and are reached through this menu.
			var extractionAreaInPoints = m_mainForm.SelectionInPoints;
			if (extractionAreaInPoints.Length == 0)
			{
				// no selection
				e.Cancel = true;
				return;
			}

			// Item texts are rebuilt on each opening so they show the current coordinates; the "&"
			// marks the mnemonic letter.
			copyToClipboardToolStripMenuItem.Text = String.Format("Copy to Cli&pboard: {0},{1},{2},{3}",
				extractionAreaInPoints[0].Left.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Top.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Width.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Height.ToString("0.##", CultureInfo.InvariantCulture));

			copyPdfiumLinkToClipboardToolStripMenuItem.Text = String.Format("Copy PD&Fium link to clipboard: {0},{1},{2},{3}",
				extractionAreaInPoints[0].Left.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Top.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Width.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Height.ToString("0.##", CultureInfo.InvariantCulture));

			copyOriginalLinkToClipboardToolStripMenuItem.Text = String.Format("Copy &original link to clipboard: {0},{1},{2},{3}",
				extractionAreaInPoints[0].Left.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Top.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Width.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Height.ToString("0.##", CultureInfo.InvariantCulture));
		}

		private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// In the format string "{{" and "}}" produce literal braces around the four
			// invariant-culture numbers.
			var extractionAreaInPoints = m_mainForm.SelectionInPoints;
			// copy to clipboard {424,512,71,33}
			Clipboard.SetText(String.Format("{{{0},{1},{2},{3}}}",
				extractionAreaInPoints[0].Left.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Top.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Width.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Height.ToString("0.##", CultureInfo.InvariantCulture)));
			// The beep is the only feedback that the copy happened.
			SystemSounds.Beep.Play();
		}

		private void copyPdfiumLinkToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var extractionAreaInPoints = m_mainForm.SelectionInPoints;
			// copy link with the area to clipboard
			Clipboard.SetText(String.Format("http://viewer-one.example?rect={0},{1},{2},{3}",
				extractionAreaInPoints[0].Left.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Top.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Width.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Height.ToString("0.##", CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		private void copyOriginalLinkToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var extractionAreaInPoints = m_mainForm.SelectionInPoints;
			// copy link with the area to clipboard
			Clipboard.SetText(String.Format("http://viewer-two.example?rect={0},{1},{2},{3}",
				extractionAreaInPoints[0].Left.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Top.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Width.ToString("0.##", CultureInfo.InvariantCulture),
				extractionAreaInPoints[0].Height.ToString("0.##", CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		private void lblSelectedArea_Click(object sender, EventArgs e)
		{
			// Shows the label's context menu at the pointer on a left click; the Opening handler
			// still runs and cancels it when there is no selection.
			lblSelectedArea.ContextMenuStrip.Show(Control.MousePosition);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard dispose pattern: designer components such as toolTip1 and the context menu
			// are released only on an explicit Dispose call, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-built layout. The radio buttons have AutoCheck off with Click wired to their
		/// handlers, the resolution combo is wired to both SelectedIndexChanged and TextChanged,
		/// both page spinners start with a minimum and maximum of 1, and the PDFjs menu item starts
		/// disabled.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesExtractTextAsTXT));
            this.btnExtractFromSelectedArea = new System.Windows.Forms.Button();
            this.lblSelectedArea = new System.Windows.Forms.Label();
            this.selectedAreaContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyPdfjsLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyPdfiumLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyOriginalLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grpSelectedArea = new System.Windows.Forms.GroupBox();
            this.pnlExtractSelectedAreaButton = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.cbTrimSpaces = new System.Windows.Forms.CheckBox();
            this.nudSpaceRatioBetweenWords = new System.Windows.Forms.NumericUpDown();
            this.cbPreserveFormatting = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this.nudRangeEnd = new System.Windows.Forms.NumericUpDown();
            this.nudRangeStart = new System.Windows.Forms.NumericUpDown();
            this.rbPageRange = new System.Windows.Forms.RadioButton();
            this.rbCurrentPage = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbAutoAlignColumnsToHeader = new System.Windows.Forms.CheckBox();
            this.cbOcrMode = new System.Windows.Forms.ComboBox();
            this.cbLineGrouping = new System.Windows.Forms.ComboBox();
            this.cbOcrLanguage = new System.Windows.Forms.ComboBox();
            this.cbUnwrap = new System.Windows.Forms.CheckBox();
            this.cbRemoveHyphenation = new System.Windows.Forms.CheckBox();
            this.cbColumnByColumn = new System.Windows.Forms.CheckBox();
            this.btnSaveTextToFile = new System.Windows.Forms.Button();
            this.lbl5 = new System.Windows.Forms.Label();
            this.cbLineGroupingMode = new System.Windows.Forms.ComboBox();
            this.lbl6 = new System.Windows.Forms.Label();
            this.cbColumnDetectionMode = new System.Windows.Forms.ComboBox();
            this.cbDeskew = new System.Windows.Forms.CheckBox();
            this.cbDilateFilter = new System.Windows.Forms.CheckBox();
            this.cbOcrVertLinesRemover = new System.Windows.Forms.CheckBox();
            this.cbOcrMedianFilter = new System.Windows.Forms.CheckBox();
            this.btnSaveDebugImage = new System.Windows.Forms.Button();
            this.cbGammaCorrection = new System.Windows.Forms.CheckBox();
            this.cbOcrHorzLinesRemover = new System.Windows.Forms.CheckBox();
            this.grpOcr = new System.Windows.Forms.GroupBox();
            this.lblOcrImagePreprocessingFilters = new System.Windows.Forms.Label();
            this.lbl = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.lbl3 = new System.Windows.Forms.Label();
            this.lbl4 = new System.Windows.Forms.Label();
            this.pnlExtractArea = new System.Windows.Forms.Panel();
            this.lbl7 = new System.Windows.Forms.Label();
            this.selectedAreaContextMenuStrip.SuspendLayout();
            this.grpSelectedArea.SuspendLayout();
            this.pnlExtractSelectedAreaButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpaceRatioBetweenWords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRangeEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRangeStart)).BeginInit();
            this.grpOcr.SuspendLayout();
            this.pnlExtractArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExtractFromSelectedArea
            // 
            this.btnExtractFromSelectedArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExtractFromSelectedArea.Location = new System.Drawing.Point(2, 2);
            this.btnExtractFromSelectedArea.Name = "btnExtractFromSelectedArea";
            this.btnExtractFromSelectedArea.Size = new System.Drawing.Size(106, 23);
            this.btnExtractFromSelectedArea.TabIndex = 0;
            this.btnExtractFromSelectedArea.Text = "Extract From Selected";
            this.toolTip1.SetToolTip(this.btnExtractFromSelectedArea, "Extract text from the current page or page range and save it to a text file. Hold the Shift key to also save a settings file.");
            this.btnExtractFromSelectedArea.UseVisualStyleBackColor = true;
            this.btnExtractFromSelectedArea.Click += new System.EventHandler(this.btnExtractFromSelectedArea_Click);
            // 
            // lblSelectedArea
            // 
            this.lblSelectedArea.ContextMenuStrip = this.selectedAreaContextMenuStrip;
            this.lblSelectedArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSelectedArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSelectedArea.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblSelectedArea.Location = new System.Drawing.Point(6, 17);
            this.lblSelectedArea.Name = "lblSelectedArea";
            this.lblSelectedArea.Size = new System.Drawing.Size(392, 34);
            this.lblSelectedArea.TabIndex = 0;
            this.lblSelectedArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblSelectedArea, "Click to use selected area values in other controls");
            this.lblSelectedArea.Click += new System.EventHandler(this.lblSelectedArea_Click);
            // 
            // selectedAreaContextMenuStrip
            // 
            this.selectedAreaContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyPdfjsLinkToClipboardToolStripMenuItem,
            this.toolStripSeparator2,
            this.copyToClipboardToolStripMenuItem,
            this.copyPdfiumLinkToClipboardToolStripMenuItem,
            this.copyOriginalLinkToClipboardToolStripMenuItem});
            this.selectedAreaContextMenuStrip.Name = "selectedAreaContextMenuStrip";
            this.selectedAreaContextMenuStrip.Size = new System.Drawing.Size(175, 98);
            this.selectedAreaContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.selectedAreaContextMenuStrip_Opening);
            // 
            // copyPdfjsLinkToClipboardToolStripMenuItem
            // 
            this.copyPdfjsLinkToClipboardToolStripMenuItem.Enabled = false;
            this.copyPdfjsLinkToClipboardToolStripMenuItem.Name = "copyPdfjsLinkToClipboardToolStripMenuItem";
            this.copyPdfjsLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.copyPdfjsLinkToClipboardToolStripMenuItem.Text = "Copy PDFjs link to clipboard";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(171, 6);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.copyToClipboardToolStripMenuItem.Text = "Copy to Cli&pboard";
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
            // 
            // copyPdfiumLinkToClipboardToolStripMenuItem
            // 
            this.copyPdfiumLinkToClipboardToolStripMenuItem.Name = "copyPdfiumLinkToClipboardToolStripMenuItem";
            this.copyPdfiumLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.copyPdfiumLinkToClipboardToolStripMenuItem.Text = "Copy PDFium link";
            this.copyPdfiumLinkToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyPdfiumLinkToClipboardToolStripMenuItem_Click);
            // 
            // copyOriginalLinkToClipboardToolStripMenuItem
            // 
            this.copyOriginalLinkToClipboardToolStripMenuItem.Name = "copyOriginalLinkToClipboardToolStripMenuItem";
            this.copyOriginalLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.copyOriginalLinkToClipboardToolStripMenuItem.Text = "Copy original link";
            this.copyOriginalLinkToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyOriginalLinkToClipboardToolStripMenuItem_Click);
            // 
            // grpSelectedArea
            // 
            this.grpSelectedArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSelectedArea.Controls.Add(this.lblSelectedArea);
            this.grpSelectedArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grpSelectedArea.Location = new System.Drawing.Point(8, 391);
            this.grpSelectedArea.Name = "grpSelectedArea";
            this.grpSelectedArea.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
            this.grpSelectedArea.Size = new System.Drawing.Size(404, 57);
            this.grpSelectedArea.TabIndex = 13;
            this.grpSelectedArea.TabStop = false;
            this.grpSelectedArea.Text = "Selected area in points";
            // 
            // pnlExtractSelectedAreaButton
            // 
            this.pnlExtractSelectedAreaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlExtractSelectedAreaButton.BackColor = System.Drawing.Color.LimeGreen;
            this.pnlExtractSelectedAreaButton.Controls.Add(this.btnExtractFromSelectedArea);
            this.pnlExtractSelectedAreaButton.Location = new System.Drawing.Point(221, 523);
            this.pnlExtractSelectedAreaButton.Name = "pnlExtractSelectedAreaButton";
            this.pnlExtractSelectedAreaButton.Padding = new System.Windows.Forms.Padding(2);
            this.pnlExtractSelectedAreaButton.Size = new System.Drawing.Size(110, 27);
            this.pnlExtractSelectedAreaButton.TabIndex = 20;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(337, 525);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 21;
            this.btnClose.Text = "Close";
            this.toolTip1.SetToolTip(this.btnClose, "Close");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cbTrimSpaces
            // 
            this.cbTrimSpaces.AutoSize = true;
            this.cbTrimSpaces.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbTrimSpaces.Location = new System.Drawing.Point(8, 82);
            this.cbTrimSpaces.Name = "cbTrimSpaces";
            this.cbTrimSpaces.Size = new System.Drawing.Size(83, 17);
            this.cbTrimSpaces.TabIndex = 4;
            this.cbTrimSpaces.Text = "TrimSpaces";
            this.cbTrimSpaces.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.cbTrimSpaces, "Remove the empty space at the begin and end of lines.");
            this.cbTrimSpaces.UseVisualStyleBackColor = true;
            this.cbTrimSpaces.CheckedChanged += new System.EventHandler(this.cbTrimSpaces_CheckedChanged);
            // 
            // nudSpaceRatioBetweenWords
            // 
            this.nudSpaceRatioBetweenWords.DecimalPlaces = 2;
            this.nudSpaceRatioBetweenWords.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudSpaceRatioBetweenWords.Location = new System.Drawing.Point(8, 31);
            this.nudSpaceRatioBetweenWords.Name = "nudSpaceRatioBetweenWords";
            this.nudSpaceRatioBetweenWords.Size = new System.Drawing.Size(50, 20);
            this.nudSpaceRatioBetweenWords.TabIndex = 1;
            this.toolTip1.SetToolTip(this.nudSpaceRatioBetweenWords, "Column detection threshold");
            this.nudSpaceRatioBetweenWords.ValueChanged += new System.EventHandler(this.nudSpaceRatioBetweenWords_ValueChanged);
            // 
            // cbPreserveFormatting
            // 
            this.cbPreserveFormatting.AutoSize = true;
            this.cbPreserveFormatting.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbPreserveFormatting.Location = new System.Drawing.Point(8, 59);
            this.cbPreserveFormatting.Name = "cbPreserveFormatting";
            this.cbPreserveFormatting.Size = new System.Drawing.Size(137, 17);
            this.cbPreserveFormatting.TabIndex = 3;
            this.cbPreserveFormatting.Text = "Preserve Formatting";
            this.cbPreserveFormatting.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.cbPreserveFormatting, "Split text lines with empty space");
            this.cbPreserveFormatting.UseVisualStyleBackColor = true;
            this.cbPreserveFormatting.CheckedChanged += new System.EventHandler(this.cbPreserveFormatting_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 33);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Detect New Column By Spaces";
            this.toolTip1.SetToolTip(this.label1, "Column detection threshold");
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.Location = new System.Drawing.Point(202, 484);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(16, 13);
            this.lbl1.TabIndex = 17;
            this.lbl1.Text = "to:";
            // 
            // nudRangeEnd
            // 
            this.nudRangeEnd.Location = new System.Drawing.Point(224, 482);
            this.nudRangeEnd.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRangeEnd.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRangeEnd.Name = "nudRangeEnd";
            this.nudRangeEnd.Size = new System.Drawing.Size(44, 20);
            this.nudRangeEnd.TabIndex = 18;
            this.toolTip1.SetToolTip(this.nudRangeEnd, "End page index for the range");
            this.nudRangeEnd.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudRangeStart
            // 
            this.nudRangeStart.Location = new System.Drawing.Point(152, 482);
            this.nudRangeStart.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRangeStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRangeStart.Name = "nudRangeStart";
            this.nudRangeStart.Size = new System.Drawing.Size(44, 20);
            this.nudRangeStart.TabIndex = 16;
            this.toolTip1.SetToolTip(this.nudRangeStart, "Start page index for the range");
            this.nudRangeStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // rbPageRange
            // 
            this.rbPageRange.AutoCheck = false;
            this.rbPageRange.AutoSize = true;
            this.rbPageRange.Location = new System.Drawing.Point(8, 482);
            this.rbPageRange.Name = "rbPageRange";
            this.rbPageRange.Size = new System.Drawing.Size(138, 17);
            this.rbPageRange.TabIndex = 15;
            this.rbPageRange.TabStop = true;
            this.rbPageRange.Text = "Extract from page range:";
            this.toolTip1.SetToolTip(this.rbPageRange, "Check this option if you want to extract text from a range of pages.");
            this.rbPageRange.UseVisualStyleBackColor = true;
            this.rbPageRange.Click += new System.EventHandler(this.rbPageRange_CheckedChanged);
            // 
            // rbCurrentPage
            // 
            this.rbCurrentPage.AutoCheck = false;
            this.rbCurrentPage.AutoSize = true;
            this.rbCurrentPage.Location = new System.Drawing.Point(8, 459);
            this.rbCurrentPage.Name = "rbCurrentPage";
            this.rbCurrentPage.Size = new System.Drawing.Size(121, 17);
            this.rbCurrentPage.TabIndex = 14;
            this.rbCurrentPage.TabStop = true;
            this.rbCurrentPage.Text = "Current page only";
            this.toolTip1.SetToolTip(this.rbCurrentPage, "Check this option if you want to extract text from a single page.");
            this.rbCurrentPage.UseVisualStyleBackColor = true;
            this.rbCurrentPage.Click += new System.EventHandler(this.rbCurrentPage_CheckedChanged);
            // 
            // cbAutoAlignColumnsToHeader
            // 
            this.cbAutoAlignColumnsToHeader.AutoSize = true;
            this.cbAutoAlignColumnsToHeader.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbAutoAlignColumnsToHeader.Location = new System.Drawing.Point(8, 105);
            this.cbAutoAlignColumnsToHeader.Name = "cbAutoAlignColumnsToHeader";
            this.cbAutoAlignColumnsToHeader.Size = new System.Drawing.Size(183, 17);
            this.cbAutoAlignColumnsToHeader.TabIndex = 5;
            this.cbAutoAlignColumnsToHeader.Text = "Auto-align Columns to Header";
            this.cbAutoAlignColumnsToHeader.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.cbAutoAlignColumnsToHeader, "Remove columns that do not fit to the table header. Works with the \"Table(s)\" an" +
        "d \"Auto Table\" column detection mode.");
            this.cbAutoAlignColumnsToHeader.UseVisualStyleBackColor = true;
            this.cbAutoAlignColumnsToHeader.CheckedChanged += new System.EventHandler(this.cbAutoAlignColumnsToHeader_CheckedChanged);
            // 
            // cbOcrMode
            // 
            this.cbOcrMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOcrMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOcrMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbOcrMode.FormattingEnabled = true;
            this.cbOcrMode.Location = new System.Drawing.Point(69, 20);
            this.cbOcrMode.Name = "cbOcrMode";
            this.cbOcrMode.Size = new System.Drawing.Size(329, 21);
            this.cbOcrMode.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cbOcrMode, resources.GetString("cbOrcLanguage.Tooltip"));
            this.cbOcrMode.SelectedIndexChanged += new System.EventHandler(this.cbOcrMode_SelectedIndexChanged);
            // 
            // cbLineGrouping
            // 
            this.cbLineGrouping.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbLineGrouping.FormattingEnabled = true;
            this.cbLineGrouping.Items.AddRange(new object[] {
            "90",
            "150",
            "200",
            "250",
            "300",
            "350",
            "400",
            "450"});
            this.cbLineGrouping.Location = new System.Drawing.Point(69, 74);
            this.cbLineGrouping.Name = "cbLineGrouping";
            this.cbLineGrouping.Size = new System.Drawing.Size(97, 21);
            this.cbLineGrouping.TabIndex = 2;
            this.toolTip1.SetToolTip(this.cbLineGrouping, "In dpi (dots per inch). OCR. Higher values provide better recognition rate but at" +
        " a cost of processing speed and memory usage.");
            this.cbLineGrouping.SelectedIndexChanged += new System.EventHandler(this.cbLineGrouping_SelectedIndexChanged);
            this.cbLineGrouping.TextChanged += new System.EventHandler(this.cbLineGrouping_TextChanged);
            // 
            // cbOcrLanguage
            // 
            this.cbOcrLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOcrLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbOcrLanguage.FormattingEnabled = true;
            this.cbOcrLanguage.Location = new System.Drawing.Point(69, 47);
            this.cbOcrLanguage.Name = "cbOcrLanguage";
            this.cbOcrLanguage.Size = new System.Drawing.Size(97, 21);
            this.cbOcrLanguage.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cbOcrLanguage, "Language of the text to recognize.");
            this.cbOcrLanguage.SelectedIndexChanged += new System.EventHandler(this.cbOcrLanguage_SelectedIndexChanged);
            // 
            // cbUnwrap
            // 
            this.cbUnwrap.AutoSize = true;
            this.cbUnwrap.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbUnwrap.Location = new System.Drawing.Point(8, 183);
            this.cbUnwrap.Name = "cbUnwrap";
            this.cbUnwrap.Size = new System.Drawing.Size(87, 17);
            this.cbUnwrap.TabIndex = 10;
            this.cbUnwrap.Text = "Unwrap Text";
            this.cbUnwrap.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.cbUnwrap, "Join text lines within one paragraph");
            this.cbUnwrap.UseVisualStyleBackColor = true;
            this.cbUnwrap.CheckedChanged += new System.EventHandler(this.cbUnwrap_CheckedChanged);
            // 
            // cbRemoveHyphenation
            // 
            this.cbRemoveHyphenation.AutoSize = true;
            this.cbRemoveHyphenation.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbRemoveHyphenation.Location = new System.Drawing.Point(27, 206);
            this.cbRemoveHyphenation.Name = "cbRemoveHyphenation";
            this.cbRemoveHyphenation.Size = new System.Drawing.Size(127, 17);
            this.cbRemoveHyphenation.TabIndex = 11;
            this.cbRemoveHyphenation.Text = "Remove Hyphenation";
            this.cbRemoveHyphenation.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.cbRemoveHyphenation, "Automatically remove hyphens within words when unwrapping text lines");
            this.cbRemoveHyphenation.UseVisualStyleBackColor = true;
            this.cbRemoveHyphenation.CheckedChanged += new System.EventHandler(this.cbRemoveHyphenation_CheckedChanged);
            // 
            // cbColumnByColumn
            // 
            this.cbColumnByColumn.AutoSize = true;
            this.cbColumnByColumn.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cbColumnByColumn.Location = new System.Drawing.Point(8, 8);
            this.cbColumnByColumn.Name = "cbColumnByColumn";
            this.cbColumnByColumn.Size = new System.Drawing.Size(92, 17);
            this.cbColumnByColumn.TabIndex = 0;
            this.cbColumnByColumn.Text = "Column by Col";
            this.cbColumnByColumn.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.cbColumnByColumn, "Enable if you need to extract text one column at a time.");
            this.cbColumnByColumn.UseVisualStyleBackColor = true;
            this.cbColumnByColumn.CheckedChanged += new System.EventHandler(this.cbColumnByColumn_CheckedChanged);
            // 
            // btnSaveTextToFile
            // 
            this.btnSaveTextToFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSaveTextToFile.Location = new System.Drawing.Point(2, 2);
            this.btnSaveTextToFile.Name = "btnSaveTextToFile";
            this.btnSaveTextToFile.Size = new System.Drawing.Size(106, 23);
            this.btnSaveTextToFile.TabIndex = 0;
            this.btnSaveTextToFile.Text = "Extract Text";
            this.toolTip1.SetToolTip(this.btnSaveTextToFile, "Extract text from the current page or selected area and save it to the text file." +
        " Hold the Shift key to save settings to settings file.");
            this.btnSaveTextToFile.UseVisualStyleBackColor = true;
            this.btnSaveTextToFile.Click += new System.EventHandler(this.btnExtractPageRange_Click);
            // 
            // lbl5
            // 
            this.lbl5.AutoSize = true;
            this.lbl5.Location = new System.Drawing.Point(5, 158);
            this.lbl5.Name = "lbl5";
            this.lbl5.Size = new System.Drawing.Size(105, 13);
            this.lbl5.TabIndex = 8;
            this.lbl5.Text = "Line Grouping Mode:";
            this.toolTip1.SetToolTip(this.lbl5, "Identifies how to group characters into lines.");
            // 
            // cbLineGroupingMode
            // 
            this.cbLineGroupingMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLineGroupingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLineGroupingMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbLineGroupingMode.FormattingEnabled = true;
            this.cbLineGroupingMode.Location = new System.Drawing.Point(134, 155);
            this.cbLineGroupingMode.Name = "cbLineGroupingMode";
            this.cbLineGroupingMode.Size = new System.Drawing.Size(272, 21);
            this.cbLineGroupingMode.TabIndex = 9;
            this.toolTip1.SetToolTip(this.cbLineGroupingMode, "Select Raw if you want each text snippet (word) to be placed on its own single li" +
        "ne. If your PDF file is \"born digital\" and text extraction produces excessive em" +
        "pty spaces within lines, try Character mode.");
            this.cbLineGroupingMode.SelectedIndexChanged += new System.EventHandler(this.cbLineGroupingMode_SelectedIndexChanged);
            // 
            // lbl6
            // 
            this.lbl6.AutoSize = true;
            this.lbl6.Location = new System.Drawing.Point(5, 131);
            this.lbl6.Name = "lbl6";
            this.lbl6.Size = new System.Drawing.Size(123, 13);
            this.lbl6.TabIndex = 6;
            this.lbl6.Text = "Column Detection Mode:";
            this.toolTip1.SetToolTip(this.lbl6, "Identifies how to parse text lines into columns. Auto Table is fast and accurate." +
        " Use Tables if Auto Table produced weird results on certain PDFs.");
            // 
            // cbColumnDetectionMode
            // 
            this.cbColumnDetectionMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbColumnDetectionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColumnDetectionMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbColumnDetectionMode.FormattingEnabled = true;
            this.cbColumnDetectionMode.Location = new System.Drawing.Point(134, 128);
            this.cbColumnDetectionMode.Name = "cbColumnDetectionMode";
            this.cbColumnDetectionMode.Size = new System.Drawing.Size(272, 21);
            this.cbColumnDetectionMode.TabIndex = 7;
            this.toolTip1.SetToolTip(this.cbColumnDetectionMode, "Identifies how to parse text lines into columns. Auto Table is fast and accurate." +
        " Use Tables if Auto Table produced weird results on certain PDFs.");
            this.cbColumnDetectionMode.SelectedIndexChanged += new System.EventHandler(this.cbColumnDetectionMode_SelectedIndexChanged);
            // 
            // btnSaveDebugImage
            // 
            this.btnSaveDebugImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnSaveDebugImage.Image = global::SelnoVo.Properties.Resources.folder_drag_hover;
            this.btnSaveDebugImage.Location = new System.Drawing.Point(9, 122);
            this.btnSaveDebugImage.Name = "btnSaveDebugImage";
            this.btnSaveDebugImage.Size = new System.Drawing.Size(23, 23);
            this.btnSaveDebugImage.TabIndex = 9;
            this.toolTip1.SetToolTip(this.btnSaveDebugImage, "Save debug OCR image");
            this.btnSaveDebugImage.UseVisualStyleBackColor = true;
            this.btnSaveDebugImage.Click += new System.EventHandler(this.btnSaveDebugOcrImage_Click);
            // 
            // cbGammaCorrection
            // 
            this.cbGammaCorrection.AutoSize = true;
            this.cbGammaCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbGammaCorrection.Location = new System.Drawing.Point(266, 103);
            this.cbGammaCorrection.Name = "cbGammaCorrection";
            this.cbGammaCorrection.Size = new System.Drawing.Size(62, 17);
            this.cbGammaCorrection.TabIndex = 10;
            this.cbGammaCorrection.Text = "Gamma Correction (1.5)";
            this.toolTip1.SetToolTip(this.cbGammaCorrection, "Change the colors of non-aliased text - gray font to black, white to black, etc.");
            this.cbGammaCorrection.UseVisualStyleBackColor = true;
            this.cbGammaCorrection.CheckedChanged += new System.EventHandler(this.cbGammaCorrection_CheckedChanged);
            // 
            // cbOcrMedianFilter
            // 
            this.cbOcrMedianFilter.AutoSize = true;
            this.cbOcrMedianFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbOcrMedianFilter.Location = new System.Drawing.Point(199, 103);
            this.cbOcrMedianFilter.Name = "cbOcrMedianFilter";
            this.cbOcrMedianFilter.Size = new System.Drawing.Size(61, 17);
            this.cbOcrMedianFilter.TabIndex = 6;
            this.cbOcrMedianFilter.Text = "Median";
            this.toolTip1.SetToolTip(this.cbOcrMedianFilter, "Eliminate small imperfections, parasite speckles and single pixel errors. Help ve" +
        "ctorize and improve text recognition.");
            this.cbOcrMedianFilter.UseVisualStyleBackColor = true;
            this.cbOcrMedianFilter.CheckedChanged += new System.EventHandler(this.cbOcrMedianFilter_CheckedChanged);
            // 
            // cbOcrHorzLinesRemover
            // 
            this.cbOcrHorzLinesRemover.AutoSize = true;
            this.cbOcrHorzLinesRemover.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbOcrHorzLinesRemover.Location = new System.Drawing.Point(207, 126);
            this.cbOcrHorzLinesRemover.Name = "cbOcrHorzLinesRemover";
            this.cbOcrHorzLinesRemover.Size = new System.Drawing.Size(144, 17);
            this.cbOcrHorzLinesRemover.TabIndex = 11;
            this.cbOcrHorzLinesRemover.Text = "Horz. Lines Remover";
            this.toolTip1.SetToolTip(this.cbOcrHorzLinesRemover, "Remove horizontal lines.");
            this.cbOcrHorzLinesRemover.UseVisualStyleBackColor = true;
            this.cbOcrHorzLinesRemover.CheckedChanged += new System.EventHandler(this.cbOcrHorzLinesRemover_CheckedChanged);
            // 
            // cbOcrVertLinesRemover
            // 
            this.cbOcrVertLinesRemover.AutoSize = true;
            this.cbOcrVertLinesRemover.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbOcrVertLinesRemover.Location = new System.Drawing.Point(69, 126);
            this.cbOcrVertLinesRemover.Name = "cbOcrVertLinesRemover";
            this.cbOcrVertLinesRemover.Size = new System.Drawing.Size(132, 17);
            this.cbOcrVertLinesRemover.TabIndex = 5;
            this.cbOcrVertLinesRemover.Text = "Vert. Lines Remover";
            this.toolTip1.SetToolTip(this.cbOcrVertLinesRemover, "Remove vertical and slightly slanted lines.");
            this.cbOcrVertLinesRemover.UseVisualStyleBackColor = true;
            this.cbOcrVertLinesRemover.CheckedChanged += new System.EventHandler(this.cbOcrVertLinesRemover_CheckedChanged);
            // 
            // cbDilateFilter
            // 
            this.cbDilateFilter.AutoSize = true;
            this.cbDilateFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbDilateFilter.Location = new System.Drawing.Point(140, 103);
            this.cbDilateFilter.Name = "cbDilateFilter";
            this.cbDilateFilter.Size = new System.Drawing.Size(53, 17);
            this.cbDilateFilter.TabIndex = 4;
            this.cbDilateFilter.Text = "Dilate";
            this.toolTip1.SetToolTip(this.cbDilateFilter, "Reconstruct eroded text symbols by connecting segments that were not detected as " +
        "text.");
            this.cbDilateFilter.UseVisualStyleBackColor = true;
            this.cbDilateFilter.CheckedChanged += new System.EventHandler(this.cbDilateFilter_CheckedChanged);
            // 
            // cbDeskew
            // 
            this.cbDeskew.AutoSize = true;
            this.cbDeskew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbDeskew.Location = new System.Drawing.Point(69, 103);
            this.cbDeskew.Name = "cbDeskew";
            this.cbDeskew.Size = new System.Drawing.Size(65, 17);
            this.cbDeskew.TabIndex = 3;
            this.cbDeskew.Text = "Deskew";
            this.toolTip1.SetToolTip(this.cbDeskew, "Deskews images slightly rotated from a precise perpendicular angle. Improves subs" +
        "equent OCR results.");
            this.cbDeskew.UseVisualStyleBackColor = true;
            this.cbDeskew.CheckedChanged += new System.EventHandler(this.cbDeskew_CheckedChanged);
            // 
            // grpOcr
            // 
            this.grpOcr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOcr.Controls.Add(this.cbOcrHorzLinesRemover);
            this.grpOcr.Controls.Add(this.cbGammaCorrection);
            this.grpOcr.Controls.Add(this.btnSaveDebugImage);
            this.grpOcr.Controls.Add(this.cbOcrMedianFilter);
            this.grpOcr.Controls.Add(this.cbOcrVertLinesRemover);
            this.grpOcr.Controls.Add(this.cbDilateFilter);
            this.grpOcr.Controls.Add(this.cbDeskew);
            this.grpOcr.Controls.Add(this.lblOcrImagePreprocessingFilters);
            this.grpOcr.Controls.Add(this.lbl);
            this.grpOcr.Controls.Add(this.cbOcrMode);
            this.grpOcr.Controls.Add(this.lbl2);
            this.grpOcr.Controls.Add(this.cbLineGrouping);
            this.grpOcr.Controls.Add(this.lbl3);
            this.grpOcr.Controls.Add(this.cbOcrLanguage);
            this.grpOcr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grpOcr.Location = new System.Drawing.Point(8, 232);
            this.grpOcr.Name = "grpOcr";
            this.grpOcr.Size = new System.Drawing.Size(404, 153);
            this.grpOcr.TabIndex = 12;
            this.grpOcr.TabStop = false;
            this.grpOcr.Text = "OCR";
            // 
            // lblOcrImagePreprocessingFilters
            // 
            this.lblOcrImagePreprocessingFilters.AutoSize = true;
            this.lblOcrImagePreprocessingFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblOcrImagePreprocessingFilters.Location = new System.Drawing.Point(6, 104);
            this.lblOcrImagePreprocessingFilters.Name = "lblOcrImagePreprocessingFilters";
            this.lblOcrImagePreprocessingFilters.Size = new System.Drawing.Size(34, 13);
            this.lblOcrImagePreprocessingFilters.TabIndex = 8;
            this.lblOcrImagePreprocessingFilters.Text = "Filters:";
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl.Location = new System.Drawing.Point(6, 23);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(60, 13);
            this.lbl.TabIndex = 7;
            this.lbl.Text = "Text language:";
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl2.Location = new System.Drawing.Point(6, 77);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(57, 13);
            this.lbl2.TabIndex = 3;
            this.lbl2.Text = "Resolution:";
            // 
            // lbl3
            // 
            this.lbl3.AutoSize = true;
            this.lbl3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl3.Location = new System.Drawing.Point(6, 50);
            this.lbl3.Name = "lbl3";
            this.lbl3.Size = new System.Drawing.Size(55, 13);
            this.lbl3.TabIndex = 1;
            this.lbl3.Text = "OCR Mode";
            // 
            // lbl4
            // 
            this.lbl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl4.BackColor = System.Drawing.Color.DarkGray;
            this.lbl4.ForeColor = System.Drawing.Color.White;
            this.lbl4.Location = new System.Drawing.Point(0, 558);
            this.lbl4.Name = "lbl4";
            this.lbl4.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lbl4.Size = new System.Drawing.Size(420, 23);
            this.lbl4.TabIndex = 19;
            this.lbl4.Text = "Text Extraction Functionality";
            this.lbl4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlExtractArea
            // 
            this.pnlExtractArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlExtractArea.BackColor = System.Drawing.Color.LimeGreen;
            this.pnlExtractArea.Controls.Add(this.btnSaveTextToFile);
            this.pnlExtractArea.Location = new System.Drawing.Point(85, 523);
            this.pnlExtractArea.Name = "pnlExtractArea";
            this.pnlExtractArea.Padding = new System.Windows.Forms.Padding(2);
            this.pnlExtractArea.Size = new System.Drawing.Size(110, 27);
            this.pnlExtractArea.TabIndex = 19;
            // 
            // lbl7
            // 
            this.lbl7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl7.AutoSize = true;
            this.lbl7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbl7.Location = new System.Drawing.Point(201, 530);
            this.lbl7.Name = "lbl7";
            this.lbl7.Size = new System.Drawing.Size(16, 13);
            this.lbl7.TabIndex = 21;
            this.lbl7.Text = "OR";
            // 
            // PropertiesExtractTextAsTXT
            // 
            this.AccessibleDescription = "Extract text as TXT";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl6);
            this.Controls.Add(this.cbColumnDetectionMode);
            this.Controls.Add(this.lbl5);
            this.Controls.Add(this.cbLineGroupingMode);
            this.Controls.Add(this.lbl7);
            this.Controls.Add(this.pnlExtractArea);
            this.Controls.Add(this.cbColumnByColumn);
            this.Controls.Add(this.lbl4);
            this.Controls.Add(this.cbRemoveHyphenation);
            this.Controls.Add(this.cbUnwrap);
            this.Controls.Add(this.cbAutoAlignColumnsToHeader);
            this.Controls.Add(this.grpOcr);
            this.Controls.Add(this.nudRangeStart);
            this.Controls.Add(this.lbl1);
            this.Controls.Add(this.nudRangeEnd);
            this.Controls.Add(this.cbTrimSpaces);
            this.Controls.Add(this.rbPageRange);
            this.Controls.Add(this.rbCurrentPage);
            this.Controls.Add(this.nudSpaceRatioBetweenWords);
            this.Controls.Add(this.cbPreserveFormatting);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pnlExtractSelectedAreaButton);
            this.Controls.Add(this.grpSelectedArea);
            this.MinimumSize = new System.Drawing.Size(420, 581);
            this.Name = "PropertiesExtractTextAsTXT";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(420, 581);
            this.selectedAreaContextMenuStrip.ResumeLayout(false);
            this.grpSelectedArea.ResumeLayout(false);
            this.pnlExtractSelectedAreaButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudSpaceRatioBetweenWords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRangeEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRangeStart)).EndInit();
            this.grpOcr.ResumeLayout(false);
            this.grpOcr.PerformLayout();
            this.pnlExtractArea.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
