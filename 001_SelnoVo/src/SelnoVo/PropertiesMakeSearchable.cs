/*
 * Builds a panel of OCR settings that turns the PDF open in the main form into a searchable PDF.
 * The constructor loads every control from members of i, and each change handler writes its
 * control's value back to the matching member. The Preview, Make Searchable and debug-image
 * buttons then read those members, apply them to a Bytescout engine, and run it on the main form's
 * file, page and selection. The panel subscribes to the main form's selection, document and page
 * events, so the page range, button colours and overlay button stay in step with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using Bytescout.PDFExtractor;

namespace SelnoVo
{
	public class PropertiesMakeSearchable : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Owner form that supplies the file, password, page count, current page and selection, and
		/// receives the OCR results to draw.
		/// </summary>
		private readonly MainForm _mainForm;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Language codes in the same order as the combo box items, so a combo index maps straight
		/// back to a code here.
		/// </summary>
		private List<string> _languages = OCRLanguages.GetAvailableLanguages();
		private System.Windows.Forms.Button _makeSearchablePDFButton;
		private System.Windows.Forms.Panel _makeSearchablePDFButtonPanel;
		private System.Windows.Forms.Button _closePanelButton;
		private System.Windows.Forms.Label _labelThrough;
		private System.Windows.Forms.NumericUpDown _toPageNumerical;
		private System.Windows.Forms.NumericUpDown _fromPageNumerical;
		private System.Windows.Forms.RadioButton _pageRangeRadioBox;
		private System.Windows.Forms.RadioButton _currentPageRadioBox;
		private System.Windows.Forms.ToolTip _toolTip;
		private System.Windows.Forms.GroupBox _recognitionSettingsGroup;
		private System.Windows.Forms.Label _resolutionLabel;
		private System.Windows.Forms.ComboBox _resolutionComboBox;
		private System.Windows.Forms.Label _languageLabel;
		private System.Windows.Forms.ComboBox _languageComboBox;
		private System.Windows.Forms.Label _panelNameLabel;
		private System.Windows.Forms.Panel _previewButtonPanel;
		private System.Windows.Forms.Button _previewButton;
		private System.Windows.Forms.GroupBox _selectionDetailsGroup;
		private System.Windows.Forms.Label _selectionDetailsLabel;
		private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _selectionStatusMenu;
		private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
		private System.Windows.Forms.ToolStripMenuItem _allPagesMenu;
		private System.Windows.Forms.ToolStripMenuItem _currentPageOnlyMenu;
		private System.Windows.Forms.ToolStripMenuItem _fillEntireDocumentMenu;
		private System.Windows.Forms.Button _clearRecognitionOverlayButton;
		private System.Windows.Forms.Button _saveDebugOCRImageButton;
		private System.Windows.Forms.CheckBox _dilateCheckBox;
		private System.Windows.Forms.CheckBox _verticalLinesRemoverCheckBox;
		private System.Windows.Forms.CheckBox _deskewCheckBox;
		private System.Windows.Forms.CheckBox _autoDetectRotationCheckBox;
		private System.Windows.Forms.Label _filtersLabel;
		private System.Windows.Forms.CheckBox _gammaCorrectionCheckBox;
		private System.Windows.Forms.CheckBox _horizontalLinesRemoverCheckBox;
		private System.Windows.Forms.CheckBox _debugCheckBox;

		public PropertiesMakeSearchable(MainForm mainForm)
		{
			_mainForm = mainForm;

			InitializeComponent();

			// fill out available OCR languages
			foreach (string language in _languages)
			{
				_languageComboBox.Items.Add(OCRLanguages.GetLabelByCode(language));
			}
			// If i.azk is not in the list, IndexOf returns -1 and the combo is left with no
			// selection.
			_languageComboBox.SelectedIndex = _languages.IndexOf(i.azk);

			// settings
			_resolutionComboBox.Text = i.azl.ToString(CultureInfo.InvariantCulture);

			_debugCheckBox.Checked = i.azm;
			_autoDetectRotationCheckBox.Checked = i.azn;
			_deskewCheckBox.Checked = i.azo;
			_verticalLinesRemoverCheckBox.Checked = i.azp;
			_horizontalLinesRemoverCheckBox.Checked = i.azq;
			_dilateCheckBox.Checked = i.azr;
			_gammaCorrectionCheckBox.Checked = i.azs;

			// extraction area
			RectangleF[] selection = _mainForm.SelectionInPoints;
			// Only the first selection rectangle is shown, formatted with i.azw and i.ayk; an
			// empty selection shows i.ayv.
			_selectionDetailsLabel.Text = selection.Length > 0 ? 
				string.Format(i.azw, 
				selection[0].Left.ToString(i.ayk, CultureInfo.InvariantCulture), 
				selection[0].Top.ToString(i.ayk, CultureInfo.InvariantCulture), 
				selection[0].Width.ToString(i.ayk, CultureInfo.InvariantCulture), 
				selection[0].Height.ToString(i.ayk, CultureInfo.InvariantCulture)) : 
				i.ayv;
			// Same formatting as above, repeated whenever the main form reports a new selection.
			_mainForm.SelectionChanged += delegate { // when user selection is changed
				RectangleF[] selected = _mainForm.SelectionInPoints;
				_selectionDetailsLabel.Text = selected.Length > 0 ? 
					string.Format(i.azw, 
					selected[0].Left.ToString(i.ayk, CultureInfo.InvariantCulture), 
					selected[0].Top.ToString(i.ayk, CultureInfo.InvariantCulture), 
					selected[0].Width.ToString(i.ayk, CultureInfo.InvariantCulture), 
					selected[0].Height.ToString(i.ayk, CultureInfo.InvariantCulture)) : 
					i.ayv;
			};


			// The radio buttons have AutoCheck off, so their checked states are set by hand here
			// and in the click handlers.
			_currentPageRadioBox.Checked = i.azt;
			_pageRangeRadioBox.Checked = !i.azt;

			// document index ranges
			_fromPageNumerical.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			_fromPageNumerical.Value = _mainForm.IsDocumentLoaded ? 1 : 1;
			_fromPageNumerical.Enabled = _pageRangeRadioBox.Checked;

			_toPageNumerical.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			_toPageNumerical.Value = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			_toPageNumerical.Enabled = _pageRangeRadioBox.Checked;
			// Setting Value to a number it already holds does not raise ValueChanged, so the
			// zero-based range is copied here directly; for a 5-page document i.azu becomes 0 and
			// i.azv becomes 4.
			i.azu = (int)_fromPageNumerical.Value - 1;
			i.azv = (int)_toPageNumerical.Value - 1;

			_previewButtonPanel.BackColor = _mainForm.IsDocumentLoaded ? Color.BlueViolet : Color.Red;
			_makeSearchablePDFButtonPanel.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			_clearRecognitionOverlayButton.Enabled = _mainForm.OCRResults != null;
			// A new document resets the range to all of its pages. The Value assignments raise
			// ValueChanged, which updates i.azu and i.azv.
			_mainForm.DocumentChanged += delegate { // when document is changed
				if(_mainForm.IsDocumentLoaded)
				{
					// Maximum is set before Value because NumericUpDown throws if Value is set
					// above the current Maximum.
					_fromPageNumerical.Maximum = _mainForm.PageCount;
					_fromPageNumerical.Value = 1;

					_toPageNumerical.Maximum = _mainForm.PageCount;
					_toPageNumerical.Value = _mainForm.PageCount;
				}
				else
				{
					// Lowering Maximum to 1 clamps any larger Value down to 1.
					_fromPageNumerical.Maximum = 1;
					_fromPageNumerical.Value = 1;

					_toPageNumerical.Maximum = 1;
					_toPageNumerical.Value = 1;
				}
				_previewButtonPanel.BackColor = _mainForm.IsDocumentLoaded ? Color.BlueViolet : Color.Red;
				_makeSearchablePDFButtonPanel.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

				_clearRecognitionOverlayButton.Enabled = _mainForm.OCRResults != null;
			};
			_mainForm.CurrentPageIndexChanged += delegate { // when user changes current page
				_clearRecognitionOverlayButton.Enabled = _mainForm.OCRResults != null;
			};
		}

		private void _languageComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The index lines up with _languages because the combo was filled from that list in
			// the same order.
			i.azk = _languages[_languageComboBox.SelectedIndex];
		}

		private void _resolutionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int resolution;
			// Text that is not an integer leaves i.azl unchanged. A typed value that is not in the
			// list, such as 300, is still accepted.
			if (int.TryParse(_resolutionComboBox.Text, out resolution))
				i.azl = resolution;
		}

		private void _resolutionComboBox_TextChanged(object sender, EventArgs e)
		{
			int resolution;
			// Also handles typed text, which does not raise SelectedIndexChanged.
			if (int.TryParse(_resolutionComboBox.Text, out resolution))
				i.azl = resolution;
		}

		private void _debugCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			i.azm = _debugCheckBox.Checked;
		}

		private void _autoDetectRotationCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			i.azn = _autoDetectRotationCheckBox.Checked;
		}

		private void _deskewCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			i.azo = _deskewCheckBox.Checked;
		}

		private void _verticalLinesRemoverCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			i.azp = _verticalLinesRemoverCheckBox.Checked;
		}

		private void _horizontalLinesRemoverCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			i.azq = _horizontalLinesRemoverCheckBox.Checked;
		}

		private void _dilateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			i.azr = _dilateCheckBox.Checked;
		}

		private void _gammaCorrectionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			i.azs = _gammaCorrectionCheckBox.Checked;
		}

		// current page select
		private void _currentPageRadioBox_Click(object sender, EventArgs e)
		{
			// AutoCheck is off, so this handler keeps the two radio buttons exclusive and enables
			// the range boxes only for a page range.
			_currentPageRadioBox.Checked = true;
			_pageRangeRadioBox.Checked = false;
			_fromPageNumerical.Enabled = false;
			_toPageNumerical.Enabled = false;

			i.azt = true;
		}

		// page range select
		private void _pageRangeRadioBox_Click(object sender, EventArgs e)
		{
			_currentPageRadioBox.Checked = false;
			_pageRangeRadioBox.Checked = true;
			_fromPageNumerical.Enabled = true;
			_toPageNumerical.Enabled = true;

			i.azt = false;
		}

		private void _fromPageNumerical_ValueChanged(object sender, EventArgs e)
		{
			// The box shows 1-based page numbers, and the stored index is 0-based.
			i.azu = (int)_fromPageNumerical.Value - 1;
		}

		private void _toPageNumerical_ValueChanged(object sender, EventArgs e)
		{
			i.azv = (int)_toPageNumerical.Value - 1;
		}

		// "Preview"
		private void _previewButton_Click(object sender, EventArgs e)
		{
			// With no document loaded, the user is offered the open dialog, and the method returns
			// without running OCR either way.
			if (!_mainForm.IsDocumentLoaded)
			{
				if (MessageBox.Show(i.ayu, AccessibleDescription, MessageBoxButtons.YesNo) ==
					DialogResult.Yes)
				{
					_mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty);
				}

				return;
			}

			// The finally block puts the cursor back even when the engine throws.
			_mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				// make Searchable PDF file
				using (SearchablePDFMaker spm = new SearchablePDFMaker(i.ald, i.alc))
				{
					// set password for protected file (if any)
					spm.Password = _mainForm.Password;

					// set OCR settings
					spm.OCRLanguage = i.azk;
					spm.OCRResolution = i.azl;
					spm.OCRDetectPageRotation = i.azn;

					if (i.azo) spm.OCRImagePreprocessingFilters.AddDeskew();
					if (i.azr) spm.OCRImagePreprocessingFilters.AddDilate();
					if (i.azp) spm.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					if (i.azq) spm.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
					if (i.azs) spm.OCRImagePreprocessingFilters.AddGammaCorrection();

					// Only the first selection rectangle limits the OCR area.
					if (_mainForm.SelectionInPoints.Length > 0)
						spm.SetExtractionArea(_mainForm.SelectionInPoints[0]);

					spm.LoadDocumentFromFile(_mainForm.PDFFile);

					// retrieve OCR coordinates just to show the coordinates on screen
					int nPageRotation;
					// Only the current page is recognized. The cells are stored on the main form
					// for it to draw as an overlay.
					_mainForm.OCRResults = spm.GetPageOCRCells(_mainForm.CurrentPageIndex, out nPageRotation);

					// Undo the page rotation the engine reports by turning the preview the
					// opposite way, so the two add up to a full turn: a detected 90 turns the
					// preview 270, 270 turns it 90, and 180 stays 180. Any other reported value
					// leaves rotation at 0 and the preview is not touched. This runs only when
					// i.azn is set, the same flag passed to OCRDetectPageRotation.
					if (i.azn && nPageRotation != 0)
					{
						int rotation = 0;
						switch (nPageRotation)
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
							_mainForm.RotatePreviewImage(rotation);
					}

					// refresh screen
					_mainForm.Refresh();
					// The overlay now exists, so it can be cleared.
					_clearRecognitionOverlayButton.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, AccessibleDescription);
			}
			finally
			{
				_mainForm.Cursor = Cursors.Default;
			}
		}

		// "clear" recognized text
		private void _clearRecognitionOverlayButton_Click(object sender, EventArgs e)
		{
			// Dropping the results and refreshing removes the drawn overlay.
			_mainForm.OCRResults = null;
			_mainForm.Refresh();
			_clearRecognitionOverlayButton.Enabled = false;
		}

		// Make file searchable from the PropertiesMakeSearchable panel

		private void _makeSearchablePDFButton_Click(object sender, EventArgs e)
		{
			// Shift is read when the click starts, before any dialog opens, and turns on writing
			// the settings file below.
			bool bDebug = (ModifierKeys & Keys.Shift) != 0;

			if (!_mainForm.IsDocumentLoaded)
			{
				if (MessageBox.Show(i.ayu, AccessibleDescription, MessageBoxButtons.YesNo) != DialogResult.Yes)
				{
					return;
				}
				// After opening a file, the method returns, so the user clicks again to convert
				// it.
				_mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty);
				return;
			}

			// Files that are not PDFs are rejected before the save dialog is shown.
			if (!Utils.IsPDFFile(_mainForm.PDFFile))
			{
				MessageBox.Show(i.ayz, AccessibleDescription);
				return;
			}

			SaveFileDialog save = new SaveFileDialog();
			save.Title = i.azc;
			save.Filter = i.azb;
			save.DefaultExt = i.aza;
			// The default output name is the source's base name followed by i.ayc.
			save.FileName = Path.GetFileNameWithoutExtension(_mainForm.PDFFile) + i.ayc;
			save.InitialDirectory = Options.Instance.LastSaveFolder;

			if (save.ShowDialog() == DialogResult.OK)
			{
				// The chosen folder is remembered as the starting folder for the next save.
				Options.Instance.LastSaveFolder = Path.GetDirectoryName(save.FileName);
			_mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				// make Searchable PDF file
				using (SearchablePDFMaker spm = new SearchablePDFMaker(i.ald, i.alc))
				{
					// set password for protected file (if any)
					spm.Password = _mainForm.Password;

					// set OCR settings
					spm.OCRLanguage = i.azk;
					spm.OCRResolution = i.azl;
					spm.OCRDetectPageRotation = i.azn;

					if (i.azo) spm.OCRImagePreprocessingFilters.AddDeskew();
					if (i.azr) spm.OCRImagePreprocessingFilters.AddDilate();
					if (i.azp) spm.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					if (i.azq) spm.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
					if (i.azs) spm.OCRImagePreprocessingFilters.AddGammaCorrection();

					if (_mainForm.SelectionInPoints.Length > 0)
						spm.SetExtractionArea(_mainForm.SelectionInPoints[0]);

					spm.LoadDocumentFromFile(_mainForm.PDFFile);

					// Either the current page alone or the 0-based range i.azu to i.azv is
					// converted; a UI range of 2 to 4 becomes pages 1 to 3.
					if (i.azt)
					{
						spm.MakePDFSearchable(save.FileName, _mainForm.CurrentPageIndex);
					}
					else
					{
						spm.MakePDFSearchable(save.FileName, i.azu, i.azv);
					}

					// The settings the engine actually used are written to an INI file saved
					// beside the output, with i.ayg appended to its name.
					if (bDebug)
					{
						IniFile ini = new IniFile();

						ini.SetKeyValue(i.ayd, i.ayj, Convert.ToString(spm.OCRLanguage));
						ini.SetKeyValue(i.ayd, i.aye, Convert.ToString(spm.OCRResolution));
						ini.SetKeyValue(i.ayd, i.ayi, Convert.ToString(spm.OCRDetectPageRotation));

						ini.Save(save.FileName + i.ayg);
					}

					// Opening the output file or folder is controlled by the shared options and
					// runs only after a successful conversion.
					if (Options.Instance.OpenOutputFile)
						Process.Start(save.FileName);

					if (Options.Instance.OpenOutputFolder)
						Process.Start(Options.Instance.LastSaveFolder);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, AccessibleDescription);
			}
			finally
			{
				_mainForm.Cursor = Cursors.Default;
			}
			}
		}

		// "Close" link
		private void _closePanelButton_Click(object sender, EventArgs e)
		{
			// FindForm returns null when the panel is not on a form, and then nothing is closed.
			Form _form = FindForm();
			if (_form != null)
				_form.Close();
		}

		// "Options"
		private void _selectionDetailsLabel_Click(object sender, EventArgs e)
		{
			// A left click opens the same context menu at the mouse position.
			_selectionDetailsLabel.ContextMenuStrip.Show(Control.MousePosition);
		}

		/// <summary>
		/// Renders the image of the current page that the OCR engine would process, for checking
		/// the filters and the selection. It uses the resolution, filters and area but not the
		/// language or rotation setting.
		/// </summary>
		private void _saveDebugOCRImageButton_Click(object sender, EventArgs e)
		{
			SaveFileDialog save = new SaveFileDialog();
			save.Title = i.azy;
			save.Filter = i.azx;
			save.DefaultExt = i.azi;
			save.FileName = i.azh;
			save.InitialDirectory = Options.Instance.LastSaveFolder;

			if (save.ShowDialog() == DialogResult.OK)
			{
				Options.Instance.LastSaveFolder = Path.GetDirectoryName(save.FileName);

				_mainForm.Cursor = Cursors.WaitCursor;

				try
				{
					using (TextExtractor extractor = new TextExtractor(i.ald, i.alc))
					{
						extractor.Password = _mainForm.Password;

						extractor.OCRResolution = i.azl;
						if (i.azo) extractor.OCRImagePreprocessingFilters.AddDeskew();
						if (i.azr) extractor.OCRImagePreprocessingFilters.AddDilate();
						if (i.azp) extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
						if (i.azq) extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
						if (i.azs) extractor.OCRImagePreprocessingFilters.AddGammaCorrection();

						if (_mainForm.SelectionInPoints.Length > 0)
							extractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);

						extractor.LoadDocumentFromFile(_mainForm.PDFFile);
						// Only the current page is saved, to the file chosen in the dialog.
						extractor.SaveDebugOCRImage(_mainForm.CurrentPageIndex, save.FileName);

						if (Options.Instance.OpenOutputFile)
							Process.Start(save.FileName);

						if (Options.Instance.OpenOutputFolder)
							Process.Start(Options.Instance.LastSaveFolder);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, i.ayt);
				}
				finally
				{
					_mainForm.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container, which owns the tooltip and the context menu.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. The radio buttons have AutoCheck off, and both page boxes start with a
		/// minimum and maximum of 1 until the constructor or DocumentChanged sets the real page
		/// count.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._makeSearchablePDFButton = new System.Windows.Forms.Button();
			this._makeSearchablePDFButtonPanel = new System.Windows.Forms.Panel();
			this._closePanelButton = new System.Windows.Forms.Button();
			this._labelThrough = new System.Windows.Forms.Label();
			this._toPageNumerical = new System.Windows.Forms.NumericUpDown();
			this._fromPageNumerical = new System.Windows.Forms.NumericUpDown();
			this._pageRangeRadioBox = new System.Windows.Forms.RadioButton();
			this._currentPageRadioBox = new System.Windows.Forms.RadioButton();
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this._resolutionComboBox = new System.Windows.Forms.ComboBox();
			this._languageComboBox = new System.Windows.Forms.ComboBox();
			this._previewButton = new System.Windows.Forms.Button();
			this._selectionDetailsLabel = new System.Windows.Forms.Label();
			this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._selectionStatusMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this._allPagesMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._currentPageOnlyMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._fillEntireDocumentMenu = new System.Windows.Forms.ToolStripMenuItem();
			this._clearRecognitionOverlayButton = new System.Windows.Forms.Button();
			this._saveDebugOCRImageButton = new System.Windows.Forms.Button();
			this._dilateCheckBox = new System.Windows.Forms.CheckBox();
			this._verticalLinesRemoverCheckBox = new System.Windows.Forms.CheckBox();
			this._deskewCheckBox = new System.Windows.Forms.CheckBox();
			this._autoDetectRotationCheckBox = new System.Windows.Forms.CheckBox();
			this._gammaCorrectionCheckBox = new System.Windows.Forms.CheckBox();
			this._horizontalLinesRemoverCheckBox = new System.Windows.Forms.CheckBox();
			this._recognitionSettingsGroup = new System.Windows.Forms.GroupBox();
			this._filtersLabel = new System.Windows.Forms.Label();
			this._resolutionLabel = new System.Windows.Forms.Label();
			this._languageLabel = new System.Windows.Forms.Label();
			this._panelNameLabel = new System.Windows.Forms.Label();
			this._previewButtonPanel = new System.Windows.Forms.Panel();
			this._selectionDetailsGroup = new System.Windows.Forms.GroupBox();
			this._debugCheckBox = new System.Windows.Forms.CheckBox();
			this._makeSearchablePDFButtonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._toPageNumerical)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._fromPageNumerical)).BeginInit();
			this._contextMenuStrip.SuspendLayout();
			this._recognitionSettingsGroup.SuspendLayout();
			this._previewButtonPanel.SuspendLayout();
			this._selectionDetailsGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _makeSearchablePDFButton
			// 
			this._makeSearchablePDFButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this._makeSearchablePDFButton.Location = new System.Drawing.Point(2, 2);
			this._makeSearchablePDFButton.Name = "_makeSearchablePDFButton";
			this._makeSearchablePDFButton.Size = new System.Drawing.Size(106, 23);
			this._makeSearchablePDFButton.TabIndex = 0;
			this._makeSearchablePDFButton.Text = "Make Searchable";
			this._toolTip.SetToolTip(this._makeSearchablePDFButton, "Make Searchable PDF file from a source file.");
			this._makeSearchablePDFButton.UseVisualStyleBackColor = true;
			this._makeSearchablePDFButton.Click += new System.EventHandler(this._makeSearchablePDFButton_Click);
			// 
			// _makeSearchablePDFButtonPanel
			// 
			this._makeSearchablePDFButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._makeSearchablePDFButtonPanel.BackColor = System.Drawing.Color.LimeGreen;
			this._makeSearchablePDFButtonPanel.Controls.Add(this._makeSearchablePDFButton);
			this._makeSearchablePDFButtonPanel.Location = new System.Drawing.Point(220, 303);
			this._makeSearchablePDFButtonPanel.Name = "_makeSearchablePDFButtonPanel";
			this._makeSearchablePDFButtonPanel.Padding = new System.Windows.Forms.Padding(2);
			this._makeSearchablePDFButtonPanel.Size = new System.Drawing.Size(110, 27);
			this._makeSearchablePDFButtonPanel.TabIndex = 9;
			// 
			// _closePanelButton
			// 
			this._closePanelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._closePanelButton.Location = new System.Drawing.Point(336, 305);
			this._closePanelButton.Name = "_closePanelButton";
			this._closePanelButton.Size = new System.Drawing.Size(75, 23);
			this._closePanelButton.TabIndex = 8;
			this._closePanelButton.Text = "Close";
			this._toolTip.SetToolTip(this._closePanelButton, "Close this panel.");
			this._closePanelButton.UseVisualStyleBackColor = true;
			this._closePanelButton.Click += new System.EventHandler(this._closePanelButton_Click);
			// 
			// _labelThrough
			// 
			this._labelThrough.AutoSize = true;
			this._labelThrough.Location = new System.Drawing.Point(202, 259);
			this._labelThrough.Name = "_labelThrough";
			this._labelThrough.Size = new System.Drawing.Size(16, 13);
			this._labelThrough.TabIndex = 4;
			this._labelThrough.Text = "to";
			// 
			// _toPageNumerical
			// 
			this._toPageNumerical.Location = new System.Drawing.Point(224, 257);
			this._toPageNumerical.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._toPageNumerical.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._toPageNumerical.Name = "_toPageNumerical";
			this._toPageNumerical.Size = new System.Drawing.Size(44, 20);
			this._toPageNumerical.TabIndex = 5;
			this._toolTip.SetToolTip(this._toPageNumerical, "Last page index to make searchable.");
			this._toPageNumerical.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._toPageNumerical.ValueChanged += new System.EventHandler(this._toPageNumerical_ValueChanged);
			// 
			// _fromPageNumerical
			// 
			this._fromPageNumerical.Location = new System.Drawing.Point(152, 257);
			this._fromPageNumerical.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._fromPageNumerical.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._fromPageNumerical.Name = "_fromPageNumerical";
			this._fromPageNumerical.Size = new System.Drawing.Size(44, 20);
			this._fromPageNumerical.TabIndex = 4;
			this._toolTip.SetToolTip(this._fromPageNumerical, "First page index to make searchable.");
			this._fromPageNumerical.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._fromPageNumerical.ValueChanged += new System.EventHandler(this._fromPageNumerical_ValueChanged);
			// 
			// _pageRangeRadioBox
			// 
			this._pageRangeRadioBox.AutoCheck = false;
			this._pageRangeRadioBox.AutoSize = true;
			this._pageRangeRadioBox.Location = new System.Drawing.Point(8, 257);
			this._pageRangeRadioBox.Name = "_pageRangeRadioBox";
			this._pageRangeRadioBox.Size = new System.Drawing.Size(143, 17);
			this._pageRangeRadioBox.TabIndex = 3;
			this._pageRangeRadioBox.TabStop = true;
			this._pageRangeRadioBox.Text = "Search specified page range";
			this._toolTip.SetToolTip(this._pageRangeRadioBox, "Use the above settings for search in the specified range of pages.");
			this._pageRangeRadioBox.UseVisualStyleBackColor = true;
			this._pageRangeRadioBox.Click += new System.EventHandler(this._pageRangeRadioBox_Click);
			// 
			// _currentPageRadioBox
			// 
			this._currentPageRadioBox.AutoCheck = false;
			this._currentPageRadioBox.AutoSize = true;
			this._currentPageRadioBox.Location = new System.Drawing.Point(8, 234);
			this._currentPageRadioBox.Name = "_currentPageRadioBox";
			this._currentPageRadioBox.Size = new System.Drawing.Size(126, 17);
			this._currentPageRadioBox.TabIndex = 2;
			this._currentPageRadioBox.TabStop = true;
			this._currentPageRadioBox.Text = "Search current page";
			this._toolTip.SetToolTip(this._currentPageRadioBox, "Use the above settings for the current page only.");
			this._currentPageRadioBox.UseVisualStyleBackColor = true;
			this._currentPageRadioBox.Click += new System.EventHandler(this._currentPageRadioBox_Click);
			// 
			// _resolutionComboBox
			// 
			this._resolutionComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._resolutionComboBox.FormattingEnabled = true;
			this._resolutionComboBox.Items.AddRange(new object[] {
            "85",
            "100",
            "125",
            "150",
            "175",
            "200",
            "225",
            "250"});
			this._resolutionComboBox.Location = new System.Drawing.Point(69, 50);
			this._resolutionComboBox.Name = "_resolutionComboBox";
			this._resolutionComboBox.Size = new System.Drawing.Size(97, 21);
			this._resolutionComboBox.TabIndex = 1;
			this._toolTip.SetToolTip(this._resolutionComboBox, "Resolution in DPI (dots per inch).");
			this._resolutionComboBox.SelectedIndexChanged += new System.EventHandler(this._resolutionComboBox_SelectedIndexChanged);
			this._resolutionComboBox.TextChanged += new System.EventHandler(this._resolutionComboBox_TextChanged);
			// 
			// _languageComboBox
			// 
			this._languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._languageComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._languageComboBox.FormattingEnabled = true;
			this._languageComboBox.Location = new System.Drawing.Point(69, 23);
			this._languageComboBox.Name = "_languageComboBox";
			this._languageComboBox.Size = new System.Drawing.Size(97, 21);
			this._languageComboBox.TabIndex = 0;
			this._toolTip.SetToolTip(this._languageComboBox, "Document language.");
			this._languageComboBox.SelectedIndexChanged += new System.EventHandler(this._languageComboBox_SelectedIndexChanged);
			// 
			// _previewButton
			// 
			this._previewButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this._previewButton.Location = new System.Drawing.Point(2, 2);
			this._previewButton.Name = "_previewButton";
			this._previewButton.Size = new System.Drawing.Size(106, 23);
			this._previewButton.TabIndex = 0;
			this._previewButton.Text = "Preview";
			this._toolTip.SetToolTip(this._previewButton, "Recognize character coordinates to preview what parts of document image are recog" +
                    "nized.");
			this._previewButton.UseVisualStyleBackColor = true;
			this._previewButton.Click += new System.EventHandler(this._previewButton_Click);
			// 
			// _selectionDetailsLabel
			// 
			this._selectionDetailsLabel.ContextMenuStrip = this._contextMenuStrip;
			this._selectionDetailsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._selectionDetailsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._selectionDetailsLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this._selectionDetailsLabel.Location = new System.Drawing.Point(6, 17);
			this._selectionDetailsLabel.Name = "_selectionDetailsLabel";
			this._selectionDetailsLabel.Size = new System.Drawing.Size(391, 34);
			this._selectionDetailsLabel.TabIndex = 0;
			this._selectionDetailsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._toolTip.SetToolTip(this._selectionDetailsLabel, "Rectangular area of the document where the recognition will be performed.\r\nSee \'O" +
                    "ptions\' menu to adjust more detailed input settings.");
			this._selectionDetailsLabel.Click += new System.EventHandler(this._selectionDetailsLabel_Click);
			// 
			// _contextMenuStrip
			// 
			this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._selectionStatusMenu,
            this._toolStripSeparator,
            this._allPagesMenu,
            this._currentPageOnlyMenu,
            this._fillEntireDocumentMenu});
			this._contextMenuStrip.Name = "_contextMenuStrip";
			this._contextMenuStrip.Size = new System.Drawing.Size(175, 98);
			// 
			// _selectionStatusMenu
			// 
			this._selectionStatusMenu.Enabled = false;
			this._selectionStatusMenu.Name = "_selectionStatusMenu";
			this._selectionStatusMenu.Size = new System.Drawing.Size(174, 22);
			this._selectionStatusMenu.Text = "Selection details";
			// 
			// _toolStripSeparator
			// 
			this._toolStripSeparator.Name = "toolStripMenuItem1";
			this._toolStripSeparator.Size = new System.Drawing.Size(171, 6);
			// 
			// _allPagesMenu
			// 
			this._allPagesMenu.Name = "_allPagesMenu";
			this._allPagesMenu.Size = new System.Drawing.Size(174, 22);
			this._allPagesMenu.Text = "All pages";
			// 
			// _currentPageOnlyMenu
			// 
			this._currentPageOnlyMenu.Name = "_currentPageOnlyMenu";
			this._currentPageOnlyMenu.Size = new System.Drawing.Size(174, 22);
			this._currentPageOnlyMenu.Text = "Current page only";
			// 
			// _fillEntireDocumentMenu
			// 
			this._fillEntireDocumentMenu.Name = "_fillEntireDocumentMenu";
			this._fillEntireDocumentMenu.Size = new System.Drawing.Size(174, 22);
			this._fillEntireDocumentMenu.Text = "Fill entire document";
			// 
			// _clearRecognitionOverlayButton
			// 
			this._clearRecognitionOverlayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._clearRecognitionOverlayButton.Image = global::SelnoVo.Properties.Resources.bjc;
			this._clearRecognitionOverlayButton.Location = new System.Drawing.Point(124, 305);
			this._clearRecognitionOverlayButton.Name = "_clearRecognitionOverlayButton";
			this._clearRecognitionOverlayButton.Size = new System.Drawing.Size(25, 23);
			this._clearRecognitionOverlayButton.TabIndex = 7;
			this._toolTip.SetToolTip(this._clearRecognitionOverlayButton, "Clear OCR area overlay.");
			this._clearRecognitionOverlayButton.UseVisualStyleBackColor = true;
			this._clearRecognitionOverlayButton.Click += new System.EventHandler(this._clearRecognitionOverlayButton_Click);
			// 
			// _saveDebugOCRImageButton
			// 
			this._saveDebugOCRImageButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._saveDebugOCRImageButton.Image = global::SelnoVo.Properties.Resources.bjd;
			this._saveDebugOCRImageButton.Location = new System.Drawing.Point(6, 119);
			this._saveDebugOCRImageButton.Name = "_saveDebugOCRImageButton";
			this._saveDebugOCRImageButton.Size = new System.Drawing.Size(23, 23);
			this._saveDebugOCRImageButton.TabIndex = 9;
			this._toolTip.SetToolTip(this._saveDebugOCRImageButton, "Save debug OCR image to make sure that the image is correctly handled by the OCR " +
                    "engine.");
			this._saveDebugOCRImageButton.UseVisualStyleBackColor = true;
			this._saveDebugOCRImageButton.Click += new System.EventHandler(this._saveDebugOCRImageButton_Click);
			// 
			// _dilateCheckBox
			// 
			this._dilateCheckBox.AutoSize = true;
			this._dilateCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._dilateCheckBox.Location = new System.Drawing.Point(199, 100);
			this._dilateCheckBox.Name = "_dilateCheckBox";
			this._dilateCheckBox.Size = new System.Drawing.Size(61, 17);
			this._dilateCheckBox.TabIndex = 5;
			this._dilateCheckBox.Text = "Dilate";
			this._toolTip.SetToolTip(this._dilateCheckBox, "Use Dilate OCR Filter.");
			this._dilateCheckBox.UseVisualStyleBackColor = true;
			this._dilateCheckBox.CheckedChanged += new System.EventHandler(this._dilateCheckBox_CheckedChanged);
			// 
			// _verticalLinesRemoverCheckBox
			// 
			this._verticalLinesRemoverCheckBox.AutoSize = true;
			this._verticalLinesRemoverCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._verticalLinesRemoverCheckBox.Location = new System.Drawing.Point(69, 123);
			this._verticalLinesRemoverCheckBox.Name = "_verticalLinesRemoverCheckBox";
			this._verticalLinesRemoverCheckBox.Size = new System.Drawing.Size(132, 17);
			this._verticalLinesRemoverCheckBox.TabIndex = 7;
			this._verticalLinesRemoverCheckBox.Text = "Remove vertical lines";
			this._toolTip.SetToolTip(this._verticalLinesRemoverCheckBox, "Use Vertical Lines Remover OCR Filter.\r\nThis filter may exclude some dots and som" +
                    "e parts of letters from OCR processing.");
			this._verticalLinesRemoverCheckBox.UseVisualStyleBackColor = true;
			this._verticalLinesRemoverCheckBox.CheckedChanged += new System.EventHandler(this._verticalLinesRemoverCheckBox_CheckedChanged);
			// 
			// _deskewCheckBox
			// 
			this._deskewCheckBox.AutoSize = true;
			this._deskewCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._deskewCheckBox.Location = new System.Drawing.Point(140, 100);
			this._deskewCheckBox.Name = "_deskewCheckBox";
			this._deskewCheckBox.Size = new System.Drawing.Size(53, 17);
			this._deskewCheckBox.TabIndex = 4;
			this._deskewCheckBox.Text = "Deskew";
			this._toolTip.SetToolTip(this._deskewCheckBox, "Use Deskew OCR Filter.");
			this._deskewCheckBox.UseVisualStyleBackColor = true;
			this._deskewCheckBox.CheckedChanged += new System.EventHandler(this._deskewCheckBox_CheckedChanged);
			// 
			// _autoDetectRotationCheckBox
			// 
			this._autoDetectRotationCheckBox.AutoSize = true;
			this._autoDetectRotationCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._autoDetectRotationCheckBox.Location = new System.Drawing.Point(69, 100);
			this._autoDetectRotationCheckBox.Name = "_autoDetectRotationCheckBox";
			this._autoDetectRotationCheckBox.Size = new System.Drawing.Size(65, 17);
			this._autoDetectRotationCheckBox.TabIndex = 3;
			this._autoDetectRotationCheckBox.Text = "Rotation";
			this._toolTip.SetToolTip(this._autoDetectRotationCheckBox, "Automatically detect and neutralize rotation of pages when recognizing them.");
			this._autoDetectRotationCheckBox.UseVisualStyleBackColor = true;
			this._autoDetectRotationCheckBox.CheckedChanged += new System.EventHandler(this._autoDetectRotationCheckBox_CheckedChanged);
			// 
			// _gammaCorrectionCheckBox
			// 
			this._gammaCorrectionCheckBox.AutoSize = true;
			this._gammaCorrectionCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._gammaCorrectionCheckBox.Location = new System.Drawing.Point(266, 100);
			this._gammaCorrectionCheckBox.Name = "_gammaCorrectionCheckBox";
			this._gammaCorrectionCheckBox.Size = new System.Drawing.Size(62, 17);
			this._gammaCorrectionCheckBox.TabIndex = 6;
			this._gammaCorrectionCheckBox.Text = "Gamma";
			this._toolTip.SetToolTip(this._gammaCorrectionCheckBox, "Use Gamma Carrection OCR Filter.");
			this._gammaCorrectionCheckBox.UseVisualStyleBackColor = true;
			this._gammaCorrectionCheckBox.CheckedChanged += new System.EventHandler(this._gammaCorrectionCheckBox_CheckedChanged);
			// 
			// _horizontalLinesRemoverCheckBox
			// 
			this._horizontalLinesRemoverCheckBox.AutoSize = true;
			this._horizontalLinesRemoverCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._horizontalLinesRemoverCheckBox.Location = new System.Drawing.Point(207, 123);
			this._horizontalLinesRemoverCheckBox.Name = "_horizontalLinesRemoverCheckBox";
			this._horizontalLinesRemoverCheckBox.Size = new System.Drawing.Size(144, 17);
			this._horizontalLinesRemoverCheckBox.TabIndex = 8;
			this._horizontalLinesRemoverCheckBox.Text = "Remove horizontal lines";
			this._toolTip.SetToolTip(this._horizontalLinesRemoverCheckBox, "Use horizontal Lines Remover OCR Filter.\r\nThis filter may exclude some dots and so" +
                    "me parts of letters from OCR processing.");
			this._horizontalLinesRemoverCheckBox.UseVisualStyleBackColor = true;
			this._horizontalLinesRemoverCheckBox.CheckedChanged += new System.EventHandler(this._horizontalLinesRemoverCheckBox_CheckedChanged);
			// 
			// _recognitionSettingsGroup
			// 
			this._recognitionSettingsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._recognitionSettingsGroup.Controls.Add(this._debugCheckBox);
			this._recognitionSettingsGroup.Controls.Add(this._horizontalLinesRemoverCheckBox);
			this._recognitionSettingsGroup.Controls.Add(this._gammaCorrectionCheckBox);
			this._recognitionSettingsGroup.Controls.Add(this._saveDebugOCRImageButton);
			this._recognitionSettingsGroup.Controls.Add(this._dilateCheckBox);
			this._recognitionSettingsGroup.Controls.Add(this._verticalLinesRemoverCheckBox);
			this._recognitionSettingsGroup.Controls.Add(this._deskewCheckBox);
			this._recognitionSettingsGroup.Controls.Add(this._autoDetectRotationCheckBox);
			this._recognitionSettingsGroup.Controls.Add(this._filtersLabel);
			this._recognitionSettingsGroup.Controls.Add(this._resolutionLabel);
			this._recognitionSettingsGroup.Controls.Add(this._resolutionComboBox);
			this._recognitionSettingsGroup.Controls.Add(this._languageLabel);
			this._recognitionSettingsGroup.Controls.Add(this._languageComboBox);
			this._recognitionSettingsGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._recognitionSettingsGroup.Location = new System.Drawing.Point(8, 8);
			this._recognitionSettingsGroup.Name = "_recognitionSettingsGroup";
			this._recognitionSettingsGroup.Size = new System.Drawing.Size(403, 151);
			this._recognitionSettingsGroup.TabIndex = 0;
			this._recognitionSettingsGroup.TabStop = false;
			this._recognitionSettingsGroup.Text = "Recognition settings";
			// 
			// _filtersLabel
			// 
			this._filtersLabel.AutoSize = true;
			this._filtersLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._filtersLabel.Location = new System.Drawing.Point(6, 101);
			this._filtersLabel.Name = "_filtersLabel";
			this._filtersLabel.Size = new System.Drawing.Size(34, 13);
			this._filtersLabel.TabIndex = 14;
			this._filtersLabel.Text = "Filters";
			// 
			// _resolutionLabel
			// 
			this._resolutionLabel.AutoSize = true;
			this._resolutionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._resolutionLabel.Location = new System.Drawing.Point(6, 53);
			this._resolutionLabel.Name = "_resolutionLabel";
			this._resolutionLabel.Size = new System.Drawing.Size(57, 13);
			this._resolutionLabel.TabIndex = 3;
			this._resolutionLabel.Text = "Resolution";
			// 
			// _languageLabel
			// 
			this._languageLabel.AutoSize = true;
			this._languageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._languageLabel.Location = new System.Drawing.Point(6, 26);
			this._languageLabel.Name = "_languageLabel";
			this._languageLabel.Size = new System.Drawing.Size(55, 13);
			this._languageLabel.TabIndex = 1;
			this._languageLabel.Text = "Language";
			// 
			// _panelNameLabel
			// 
			this._panelNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._panelNameLabel.BackColor = System.Drawing.Color.DarkGray;
			this._panelNameLabel.ForeColor = System.Drawing.Color.White;
			this._panelNameLabel.Location = new System.Drawing.Point(0, 338);
			this._panelNameLabel.Name = "_panelNameLabel";
			this._panelNameLabel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this._panelNameLabel.Size = new System.Drawing.Size(419, 23);
			this._panelNameLabel.TabIndex = 36;
			this._panelNameLabel.Text = "Make Searchable PDF";
			this._panelNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _previewButtonPanel
			// 
			this._previewButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._previewButtonPanel.BackColor = System.Drawing.Color.BlueViolet;
			this._previewButtonPanel.Controls.Add(this._previewButton);
			this._previewButtonPanel.Location = new System.Drawing.Point(8, 303);
			this._previewButtonPanel.Name = "_previewButtonPanel";
			this._previewButtonPanel.Padding = new System.Windows.Forms.Padding(2);
			this._previewButtonPanel.Size = new System.Drawing.Size(110, 27);
			this._previewButtonPanel.TabIndex = 6;
			// 
			// _selectionDetailsGroup
			// 
			this._selectionDetailsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._selectionDetailsGroup.Controls.Add(this._selectionDetailsLabel);
			this._selectionDetailsGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._selectionDetailsGroup.Location = new System.Drawing.Point(8, 165);
			this._selectionDetailsGroup.Name = "_selectionDetailsGroup";
			this._selectionDetailsGroup.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
			this._selectionDetailsGroup.Size = new System.Drawing.Size(403, 57);
			this._selectionDetailsGroup.TabIndex = 1;
			this._selectionDetailsGroup.TabStop = false;
			this._selectionDetailsGroup.Text = "Selection details";
			// 
			// _debugCheckBox
			// 
			this._debugCheckBox.AutoSize = true;
			this._debugCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._debugCheckBox.Location = new System.Drawing.Point(9, 77);
			this._debugCheckBox.Name = "_debugCheckBox";
			this._debugCheckBox.Size = new System.Drawing.Size(123, 17);
			this._debugCheckBox.TabIndex = 2;
			this._debugCheckBox.Text = "Debug Output Mode";
			this._toolTip.SetToolTip(this._debugCheckBox, "Output Debug OCR images and settigs to the document output folder to check in th" +
                    "e OCR preview image workflow what part exactly is OCRed and how.  ");
			this._debugCheckBox.UseVisualStyleBackColor = true;
			this._debugCheckBox.CheckedChanged += new System.EventHandler(this._debugCheckBox_CheckedChanged);
			// 
			// PropertiesMakeSearchable
			// 
			this.AccessibleDescription = "Make Searchable PDF";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._clearRecognitionOverlayButton);
			this.Controls.Add(this._selectionDetailsGroup);
			this.Controls.Add(this._previewButtonPanel);
			this.Controls.Add(this._panelNameLabel);
			this.Controls.Add(this._recognitionSettingsGroup);
			this.Controls.Add(this._fromPageNumerical);
			this.Controls.Add(this._labelThrough);
			this.Controls.Add(this._toPageNumerical);
			this.Controls.Add(this._pageRangeRadioBox);
			this.Controls.Add(this._currentPageRadioBox);
			this.Controls.Add(this._closePanelButton);
			this.Controls.Add(this._makeSearchablePDFButtonPanel);
			this.MinimumSize = new System.Drawing.Size(419, 361);
			this.Name = "PropertiesMakeSearchable";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(419, 361);
			this._makeSearchablePDFButtonPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._toPageNumerical)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._fromPageNumerical)).EndInit();
			this._contextMenuStrip.ResumeLayout(false);
			this._recognitionSettingsGroup.ResumeLayout(false);
			this._recognitionSettingsGroup.PerformLayout();
			this._previewButtonPanel.ResumeLayout(false);
			this._selectionDetailsGroup.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
