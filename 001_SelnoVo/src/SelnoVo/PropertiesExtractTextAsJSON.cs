/*
 * Edits the ExtractTextAsEXCEL_* settings on AppStartup.MainConfig and runs Bytescout extraction
 * on the document open in the main form. The constructor copies config values into the controls,
 * and each control's change handler writes its value straight back, so every extractor built later
 * reads its settings from config rather than from the controls. btnOK_Click writes JSON for the
 * current page or a page range to a file the user picks. btnMore_Click copies the current page's
 * JSON to the clipboard, and btnSupportedFonts_Click saves the current page image using the same
 * OCR preprocessing filters. Subscriptions to the main form's SelectionChanged and DocumentChanged
 * events keep the selection label, page range limits and button colours current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using Bytescout.PDFExtractor;

using SelnoVo.Properties;
using Timer = System.Timers.Timer;

namespace SelnoVo
{
    /// <summary>
    /// Hosted inside some form; btnClose_Click finds that form through FindForm and closes it.
    /// </summary>
    internal class PropertiesExtractTextAsJSON : UserControl, IOwnerForm
    {
        #region properties
        
	    /// <summary>
	    /// Owner supplying document path, password, page count, current page index and selection
	    /// rectangles; extraction results are pushed back to it through PageGuides and
	    /// RefreshViewer.
	    /// </summary>
	    private readonly MainForm _mainForm;

        /// <summary>
        /// Separate from the designer's toolTip1 and used only for six-second messages shown after
        /// an extraction.
        /// </summary>
        private ToolTip toolTipOCR = new ToolTip();

        /// <summary>
        /// Language codes in the same order as the items added to cbOCRLanguage, so a combo index
        /// maps directly to a code in this list; filled once when the control is created.
        /// </summary>
        private List<string> m_OCRLanguages = OCRLanguages.GetAvailableLanguages();

        /// <summary>
        /// Reads and writes the config value directly with no backing field, so any change is
        /// visible to all other readers of MainConfig.
        /// </summary>
        public int TableXMinIntersectionRequiredInPercents
        {
            get { return AppStartup.MainConfig.ExtractTextAsEXCEL_TableXMinIntersectionRequiredInPercents; }
            set { AppStartup.MainConfig.ExtractTextAsEXCEL_TableXMinIntersectionRequiredInPercents = value; }
        }

        #endregion


        #region constructors


        /// <summary>
        /// InitializeComponent must run first because it creates the controls and wires their
        /// change handlers. Each assignment below therefore also fires a handler that writes the
        /// same value back to config, which is harmless.
        /// </summary>
        public PropertiesExtractTextAsJSON(MainForm mainForm)
        {
            _mainForm = mainForm;

            InitializeComponent();

            // NumericUpDown throws if Value falls outside Minimum and Maximum; the designer sets
            // neither here, so the defaults of 0 to 100 apply.
            nudSpaceRatioBetweenColumns.Value = (decimal)AppStartup.MainConfig.ExtractTextAsEXCEL_DetectNewColumnBySpacesRatio;
            cbPreserveFormatting.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_PreserveFormattingOnTextExtraction;
            cbTrimSpaces.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_TrimSpaces;
            cbAutoAlignColumnsToHeader.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_AutoAlignColumnsToHeader;
            foreach (ColumnDetectionMode mode in Enum.GetValues(typeof(ColumnDetectionMode)))
                cbColumnDetectionMode.Items.Add(Localization.Translate(mode.ToString()));
            // The cast uses the enum's numeric value as the item index, so each enum's values must
            // equal their positions in Enum.GetValues; the same rule applies to the line grouping
            // and OCR mode combos below.
            cbColumnDetectionMode.SelectedIndex = (int)AppStartup.MainConfig.ExtractTextAsEXCEL_ColumnDetectionMode;
            foreach (LineGroupingMode mode in Enum.GetValues(typeof(LineGroupingMode)))
                cbLineGroupingMode.Items.Add(Localization.Translate(mode.ToString()));
            cbLineGroupingMode.SelectedIndex = (int)AppStartup.MainConfig.ExtractTextAsEXCEL_LineGroupingMode;
            foreach (OCRMode mode in Enum.GetValues(typeof(OCRMode)))
                cbOCRMode.Items.Add(Localization.Translate(mode.ToString()));
            cbOCRMode.SelectedIndex = (int)AppStartup.MainConfig.ExtractTextAsEXCEL_OCRMode;
            foreach (string language in m_OCRLanguages)
                cbOCRLanguage.Items.Add(OCRLanguages.GetLabelByCode(language));
            // IndexOf returns -1 when the stored code is not in the list, which leaves the combo
            // with no selection.
            cbOCRLanguage.SelectedIndex = m_OCRLanguages.IndexOf(AppStartup.MainConfig.ExtractTextAsEXCEL_OCRLanguage);
            // Formatted with the invariant culture so the resolution appears as plain digits; the
            // text handlers parse it back with int.TryParse.
            tbOCRResolution.Text = AppStartup.MainConfig.ExtractTextAsEXCEL_OCRResolution.ToString(CultureInfo.InvariantCulture);
	        cbUseImagePreprocessingDeskew.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDeskew;
	        cbUseImagePreprocessingDilate.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDilate;
	        cbUseImagePreprocessingVerticalLinesRemover.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingVerticalLinesRemover;
	        cbUseImagePreprocessingHorizontalLinesRemover.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingHorizontalLinesRemover;
	        cbUseImagePreprocessingMedian.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingMedian;
	        cbUseImagePreprocessingGammaCorrection.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingGammaCorrection;

	        // Only the first selection rectangle is shown. Each coordinate is formatted to one
	        // decimal place, so a left edge of 12.345 shows as "12.3". With no selection,
	        // Strings._812 is shown instead.
	        lbActiveSelectionInPoints.Text = _mainForm.SelectionInPoints.Length <= 0 ? Strings._812 : String.Format(Strings._811, _mainForm.SelectionInPoints[0].Left.ToString("0.0", CultureInfo.InvariantCulture), _mainForm.SelectionInPoints[0].Top.ToString("0.0", CultureInfo.InvariantCulture), _mainForm.SelectionInPoints[0].Width.ToString("0.0", CultureInfo.InvariantCulture), _mainForm.SelectionInPoints[0].Height.ToString("0.0", CultureInfo.InvariantCulture));
	        // Here a true flag selects current-page mode. UpdateCurrentPageOnly sets it to true,
	        // and btnOK_Click then extracts only CurrentPageIndex when it is true.
	        rbCurrentPageOnly.Checked = AppStartup.MainConfig.ExtractTextAsEXCEL_ExtractFromAllPages;
			rbFromPageToPage.Checked = !AppStartup.MainConfig.ExtractTextAsEXCEL_ExtractFromAllPages;

            // Maximum is set before Value so the value stays in range. With no document loaded the
            // range collapses to 1..1, because the designer fixes Minimum at 1.
            nudFromPage.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
            nudFromPage.Value = 1;
            nudFromPage.Enabled = rbFromPageToPage.Checked;

            nudUpToPage.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
            // Defaults the range to the whole document; for a 12-page file the controls start at 1
            // and 12.
            nudUpToPage.Value = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
            nudUpToPage.Enabled = rbFromPageToPage.Checked;

            // Both button frames turn green when a document is loaded and red otherwise;
            // _mainForm_DocumentChanged repeats this on every document change.
            panelButtons.BackColor = panelButtons2.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

            // From here on, selection and document changes in the main form update the label, the
            // page limits and the button colours.
            _mainForm.SelectionChanged += UpdateSelectedScreenAreaLabel;
            _mainForm.DocumentChanged += _mainForm_DocumentChanged;
        }

		/// <summary>
		/// Matches the main form's SelectionChanged signature. The change and index arguments are
		/// ignored, and the label is rebuilt from SelectionInPoints[0] each time.
		/// </summary>
		private void UpdateSelectedScreenAreaLabel(object sender, Bytescout.PDFViewer.SelectionChange change, int index)
		{   
			lbActiveSelectionInPoints.Text = _mainForm.SelectionInPoints.Length <= 0 ? Strings._812 : String.Format(Strings._811, _mainForm.SelectionInPoints[0].Left.ToString("0.0", CultureInfo.InvariantCulture), _mainForm.SelectionInPoints[0].Top.ToString("0.0", CultureInfo.InvariantCulture), _mainForm.SelectionInPoints[0].Width.ToString("0.0", CultureInfo.InvariantCulture), _mainForm.SelectionInPoints[0].Height.ToString("0.0", CultureInfo.InvariantCulture));
        }

        private void _mainForm_DocumentChanged(object sender, EventArgs e)
        {
            if (_mainForm.IsDocumentLoaded)
            {
				// Maximum is set before Value. Setting Value to a page count above the old Maximum
				// would throw, while lowering Maximum clamps any larger current Value.
				nudFromPage.Maximum = _mainForm.PageCount;
	            // Any earlier range choice is discarded; every new document resets the range to
	            // its full length.
	            nudFromPage.Value = 1;

                nudUpToPage.Maximum = _mainForm.PageCount;
                nudUpToPage.Value = _mainForm.PageCount;
            }
            else
            {
				// With no document both controls are pinned to 1, matching the designer's Minimum.
				nudFromPage.Maximum = 1;
                nudFromPage.Value = 1;

                nudUpToPage.Maximum = 1;
                nudUpToPage.Value = 1;
            }

			panelButtons.BackColor = panelButtons2.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
        }
        #endregion

	    #region event handlers

        private void nudSpaceRatioBetweenColumns_ValueChanged(object sender, EventArgs e)
	    {
		    // The decimal control value is narrowed to float for config; the designer gives it two
		    // decimal places.
		    AppStartup.MainConfig.ExtractTextAsEXCEL_DetectNewColumnBySpacesRatio = (float)nudSpaceRatioBetweenColumns.Value;
        }

		private void cbPreserveFormatting_CheckedChanged(object sender, EventArgs e)
        {
			AppStartup.MainConfig.ExtractTextAsEXCEL_PreserveFormattingOnTextExtraction = cbPreserveFormatting.Checked;
        }

		private void cbTrimSpaces_CheckedChanged(object sender, EventArgs e)
        {
			AppStartup.MainConfig.ExtractTextAsEXCEL_TrimSpaces = cbTrimSpaces.Checked;
        }

		private void cbAutoAlignColumnsToHeader_CheckedChanged(object sender, EventArgs e)
	    {
			AppStartup.MainConfig.ExtractTextAsEXCEL_AutoAlignColumnsToHeader = cbAutoAlignColumnsToHeader.Checked;
        }

		private void cbLineGroupingMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The selected index is cast straight to the enum, which relies on the item order
			// built in the constructor.
			AppStartup.MainConfig.ExtractTextAsEXCEL_LineGroupingMode = (LineGroupingMode)cbLineGroupingMode.SelectedIndex;
        }

		private void cbColumnDetectionMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.ExtractTextAsEXCEL_ColumnDetectionMode = (ColumnDetectionMode)cbColumnDetectionMode.SelectedIndex;
        }

        private void cbOCRMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            AppStartup.MainConfig.ExtractTextAsEXCEL_OCRMode = (OCRMode)cbOCRMode.SelectedIndex;
        }

        private void cbOCRLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Assumes an item is selected, because an index of -1 would throw when indexing the
            // list.
            AppStartup.MainConfig.ExtractTextAsEXCEL_OCRLanguage = m_OCRLanguages[cbOCRLanguage.SelectedIndex];
        }

        /// <summary>
        /// Fires when a preset is picked from the list, while tbOCRResolution_TextChanged covers
        /// typed text. Both parse the same way, so either path leaves the same config value.
        /// </summary>
        private void tbOCRResolution_ValueChanged(object sender, EventArgs e)
        {
            int resolution;
            // Text that does not parse leaves the stored resolution unchanged. "300" stores 300,
            // but "300 dpi" or an empty box stores nothing.
            if (int.TryParse(tbOCRResolution.Text, out resolution))
                AppStartup.MainConfig.ExtractTextAsEXCEL_OCRResolution = resolution;
        }

        /// <summary>
        /// tbOCRResolution is an editable combo, so typing raises TextChanged without any change in
        /// SelectedIndex.
        /// </summary>
        private void tbOCRResolution_TextChanged(object sender, EventArgs e)
        {
            int resolution;
            // int.TryParse with default integer styles rejects group separators, so "1,000" is
            // ignored and the previous value stays.
            if (int.TryParse(tbOCRResolution.Text, out resolution))
                AppStartup.MainConfig.ExtractTextAsEXCEL_OCRResolution = resolution;
        }

        private void cbUseImagePreprocessingDeskew_CheckedChanged(object sender, EventArgs e)
        {
	        AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDeskew = cbUseImagePreprocessingDeskew.Checked;
        }

	    private void cbUseImagePreprocessingDilate_CheckedChanged(object sender, EventArgs e)
	    {
		    AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDilate = cbUseImagePreprocessingDilate.Checked;
	    }

        private void cbUseImagePreprocessingVerticalLinesRemover_CheckedChanged(object sender, EventArgs e)
        {
	        AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingVerticalLinesRemover = cbUseImagePreprocessingVerticalLinesRemover.Checked;
        }

	    private void cbUseImagePreprocessingHorizontalLinesRemover_CheckedChanged(object sender, EventArgs e)
	    {
		    AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingHorizontalLinesRemover = cbUseImagePreprocessingHorizontalLinesRemover.Checked;
	    }

	    private void cbUseImagePreprocessingMedian_CheckedChanged(object sender, EventArgs e)
	    {
		    AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingMedian = cbUseImagePreprocessingMedian.Checked;
	    }

	    private void cbUseImagePreprocessingGammaCorrection_CheckedChanged(object sender, EventArgs e)
	    {
		    AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingGammaCorrection = cbUseImagePreprocessingGammaCorrection.Checked;
	    }

        /// <summary>
        /// Both radio buttons have AutoCheck off in the designer, so these Click handlers set both
        /// Checked states by hand. They also keep the page inputs' Enabled state and the config
        /// flag in step with the choice.
        /// </summary>
        private void UpdateFromToExtract(object sender, EventArgs e)
        {
            rbCurrentPageOnly.Checked = false;
            rbFromPageToPage.Checked = true;
            nudFromPage.Enabled = nudUpToPage.Enabled = true;

			// False here means the page range path in btnOK_Click is used.
			AppStartup.MainConfig.ExtractTextAsEXCEL_ExtractFromAllPages = false;
        }

        /// <summary>
        /// Selecting current-page mode disables the range inputs; their values are kept but ignored
        /// by btnOK_Click.
        /// </summary>
        private void UpdateCurrentPageOnly(object sender, EventArgs e)
        {
            rbCurrentPageOnly.Checked = true;
            rbFromPageToPage.Checked = false;

            nudFromPage.Enabled = nudUpToPage.Enabled = false;

			AppStartup.MainConfig.ExtractTextAsEXCEL_ExtractFromAllPages = true;
        }

        /// <summary>
        /// Runs checks, asks for an output file, builds a JSONExtractor from config, saves JSON,
        /// and can also write an ini file of settings and open the output. The wait cursor is
        /// restored in finally whatever happens.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
			// True when Shift is held at click time; it later decides whether an ini file of
			// settings is written next to the output.
			bool ctrlKey = (ModifierKeys & Keys.Shift) != 0;

			// With no document the user is offered the open dialog. The method returns either way,
			// so extraction needs another click after a file is opened.
			if (!_mainForm.IsDocumentLoaded)
			{
				DialogResult r = MessageBox.Show(Strings._810, AccessibleDescription, MessageBoxButtons.YesNo);
				if (r == DialogResult.Yes)
					_mainForm.OnOpenClick(this, EventArgs.Empty);
				return;
			}

            // Checked in both modes; a From of 5 with a To of 3 shows Strings._088 and nothing is
            // saved.
            if (nudFromPage.Value > nudUpToPage.Value)
            {
                MessageBox.Show(Strings._088);
                return;
            }

	        bool saveConfiguration = ctrlKey;

	        SaveFileDialog sfd = new SaveFileDialog();
	        sfd.Title = Strings._808;
	        sfd.Filter = Strings._807;
	        sfd.DefaultExt = Strings._806;
	        // The suggested name is the document's file name without its extension followed by
	        // Strings._806, which is also the default extension.
	        sfd.FileName = Path.GetFileNameWithoutExtension(_mainForm.DocumentPath) + Strings._806;
	        sfd.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
	        if (sfd.ShowDialog() != DialogResult.OK)
		        return;
				
	        // Stored before extraction starts, so a failed extraction still updates
	        // LastSaveFolder; the open-folder option later uses this value.
	        AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(sfd.FileName);

            _mainForm.Cursor = Cursors.WaitCursor;

            try
            {
                // A new extractor is created on each click and disposed by the using block, so
                // filters added below never accumulate across runs.
                using (var extractor = new JSONExtractor(Strings._805, Strings._804))
                {
		            extractor.DetectNewColumnBySpacesRatio = AppStartup.MainConfig.ExtractTextAsEXCEL_DetectNewColumnBySpacesRatio;
		            extractor.PreserveFormattingOnTextExtraction = AppStartup.MainConfig.ExtractTextAsEXCEL_PreserveFormattingOnTextExtraction;
		            extractor.TrimSpaces = AppStartup.MainConfig.ExtractTextAsEXCEL_TrimSpaces;
		            extractor.ColumnDetectionMode = AppStartup.MainConfig.ExtractTextAsEXCEL_ColumnDetectionMode;
		            extractor.LineGroupingMode = AppStartup.MainConfig.ExtractTextAsEXCEL_LineGroupingMode;
		            extractor.AutoAlignColumnsToHeader = AppStartup.MainConfig.ExtractTextAsEXCEL_AutoAlignColumnsToHeader;
		            // Uses the same password the main form holds for the open document.
		            extractor.Password = _mainForm.DocumentPassword;
                    extractor.OCRMode = AppStartup.MainConfig.ExtractTextAsEXCEL_OCRMode;
                    extractor.OCRLanguage = AppStartup.MainConfig.ExtractTextAsEXCEL_OCRLanguage;
                    extractor.OCRResolution = AppStartup.MainConfig.ExtractTextAsEXCEL_OCRResolution;

                    // Filters are added in a fixed order: deskew, dilate, vertical lines,
                    // horizontal lines, median, gamma correction; each is added at most once.
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDeskew)
                        extractor.OCRImagePreprocessingFilters.AddDeskew();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDilate)
                        extractor.OCRImagePreprocessingFilters.AddDilate();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingVerticalLinesRemover)
                        extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingHorizontalLinesRemover)
                        extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingMedian)
                        extractor.OCRImagePreprocessingFilters.AddMedian();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingGammaCorrection)
                        extractor.OCRImagePreprocessingFilters.AddGammaCorrection();

					// Only the first selection rectangle limits the area; with no selection, no
					// area is set.
					if (_mainForm.SelectionInPoints.Length > 0)
						extractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);

		            // Loaded only after every option, filter and area is set on the extractor.
		            extractor.LoadDocumentFromFile(_mainForm.DocumentPath);

	                if (AppStartup.MainConfig.ExtractTextAsEXCEL_ExtractFromAllPages)
	                {
						// The current page's zero-based index comes from the main form. The
						// extractor's CustomColumnsValues are then handed to the viewer as
						// PageGuides, and the viewer is redrawn.
						extractor.SaveJSONToFile(_mainForm.CurrentPageIndex, sfd.FileName);
		                _mainForm.PageGuides = extractor.CustomColumnsValues;
		                _mainForm.RefreshViewer();
	                } 
					else 
					{
						// The page inputs are 1-based and the extractor takes 0-based indexes, so
						// pages 2 to 4 are passed as 1 and 3.
						extractor.SaveJSONToFile((int)nudFromPage.Value-1, (int)nudUpToPage.Value-1, sfd.FileName);
					}
					
	                // Reached only after a successful save. Values are read back from the
	                // extractor and written under the Settings section with ExtractTextAsJSON_
	                // keys. The password key is always written empty, and the file goes to the
	                // output path plus Strings._803.
	                if (saveConfiguration)
	                {
						IniFile ini = new IniFile();
		                // Convert.ToString formats the float with the current culture, so 1.5 is
		                // written as "1,5" under a comma-decimal culture.
		                ini.SetKeyValue("Settings", "ExtractTextAsJSON_DetectNewColumnBySpacesRatio", Convert.ToString(extractor.DetectNewColumnBySpacesRatio));
		                ini.SetKeyValue("Settings", "ExtractTextAsJSON_PreserveFormattingOnTextExtraction", Convert.ToString(extractor.PreserveFormattingOnTextExtraction));
		                ini.SetKeyValue("Settings", "ExtractTextAsJSON_TrimSpaces", Convert.ToString(extractor.TrimSpaces));
		                ini.SetKeyValue("Settings", "ExtractTextAsJSON_ColumnDetectionMode", Convert.ToString(extractor.ColumnDetectionMode));
		                ini.SetKeyValue("Settings", "ExtractTextAsJSON_LineGroupingMode", Convert.ToString(extractor.LineGroupingMode));
		                ini.SetKeyValue("Settings", "ExtractTextAsJSON_AutoAlignColumnsToHeader", Convert.ToString(extractor.AutoAlignColumnsToHeader));
						ini.SetKeyValue("Settings", "ExtractTextAsJSON_Password", "");
                        ini.SetKeyValue("Settings", "ExtractTextAsJSON_OCRMode", Convert.ToString(extractor.OCRMode));
		                ini.SetKeyValue("Settings", "ExtractTextAsJSON_OCRLanguage", Convert.ToString(extractor.OCRLanguage));
		                ini.SetKeyValue("Settings", "ExtractTextAsJSON_OCRResolution", Convert.ToString(extractor.OCRResolution));

                        ini.Save(sfd.FileName + Strings._803);
	                }

					// Process.Start on the file opens it with its associated program, and on the
					// folder path opens that folder.
					if (AppStartup.MainConfig.OpenOutputFile)
						Process.Start(sfd.FileName);
					if (AppStartup.MainConfig.OpenOutputFolder)
						Process.Start(AppStartup.MainConfig.LastSaveFolder);

					// Only in current-page mode with OCR off, and only when GetTextObjectFlag is
					// true for the current page, does Strings._802 appear beside cbOCRMode for six
					// seconds.
					if (AppStartup.MainConfig.ExtractTextAsEXCEL_ExtractFromAllPages && extractor.OCRMode == OCRMode.Off && extractor.GetTextObjectFlag(_mainForm.CurrentPageIndex))
						toolTipOCR.Show(Strings._802, cbOCRMode, cbOCRMode.Location, 6000);
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading, extraction, the ini file or Process.Start ends here,
                // titled with the control's AccessibleDescription.
                MessageBox.Show(ex.Message, AccessibleDescription);
            }
            finally
            {
                _mainForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Uses the same configuration steps as btnOK_Click but shows no file dialog. It always
        /// works on the current page, whatever the range setting, and sends the result to the
        /// clipboard.
        /// </summary>
        private void btnMore_Click(object sender, EventArgs e)
        {
			if (!_mainForm.IsDocumentLoaded)
			{
				// ReSharper disable once LocalizableElement
				DialogResult r = MessageBox.Show(Strings._810, this.AccessibleDescription, MessageBoxButtons.YesNo);
				if (r == DialogResult.Yes)
					_mainForm.OnOpenClick(this, EventArgs.Empty);
				return;
			}

            _mainForm.Cursor = Cursors.WaitCursor;

            try
            {
                using (var extractor = new JSONExtractor(Strings._805, Strings._804))
                {
                    extractor.DetectNewColumnBySpacesRatio = AppStartup.MainConfig.ExtractTextAsEXCEL_DetectNewColumnBySpacesRatio;
                    extractor.PreserveFormattingOnTextExtraction = AppStartup.MainConfig.ExtractTextAsEXCEL_PreserveFormattingOnTextExtraction;
		            extractor.TrimSpaces = AppStartup.MainConfig.ExtractTextAsEXCEL_TrimSpaces;
		            extractor.ColumnDetectionMode = AppStartup.MainConfig.ExtractTextAsEXCEL_ColumnDetectionMode;
		            extractor.LineGroupingMode = AppStartup.MainConfig.ExtractTextAsEXCEL_LineGroupingMode;
                    extractor.AutoAlignColumnsToHeader = AppStartup.MainConfig.ExtractTextAsEXCEL_AutoAlignColumnsToHeader;
					extractor.Password = _mainForm.DocumentPassword;
                    extractor.OCRMode = AppStartup.MainConfig.ExtractTextAsEXCEL_OCRMode;
                    extractor.OCRLanguage = AppStartup.MainConfig.ExtractTextAsEXCEL_OCRLanguage;
                    extractor.OCRResolution = AppStartup.MainConfig.ExtractTextAsEXCEL_OCRResolution;

                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDeskew)
                        extractor.OCRImagePreprocessingFilters.AddDeskew();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDilate)
                        extractor.OCRImagePreprocessingFilters.AddDilate();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingVerticalLinesRemover)
                        extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingHorizontalLinesRemover)
                        extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingMedian)
                        extractor.OCRImagePreprocessingFilters.AddMedian();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingGammaCorrection)
                        extractor.OCRImagePreprocessingFilters.AddGammaCorrection();

					if (_mainForm.SelectionInPoints.Length > 0)
						extractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);
		            
						extractor.LoadDocumentFromFile(_mainForm.DocumentPath);
		            // Only CurrentPageIndex is read, even when a page range is selected.
		            string jsonText = extractor.GetJSONData(_mainForm.CurrentPageIndex);

		            // Clipboard.SetText throws on a null or empty string, so an empty result
		            // leaves the clipboard unchanged.
		            if (!string.IsNullOrEmpty(jsonText)) Clipboard.SetText(jsonText);

					// Column guides are pushed to the viewer even when no JSON text came back.
					_mainForm.PageGuides = extractor.CustomColumnsValues;
		            _mainForm.RefreshViewer();

					// Uses the same condition as in btnOK_Click. Otherwise Strings._809 is shown
					// at the mouse position, converted to main form coordinates.
					if (AppStartup.MainConfig.ExtractTextAsEXCEL_ExtractFromAllPages && extractor.OCRMode == OCRMode.Off && extractor.GetTextObjectFlag(_mainForm.CurrentPageIndex))
						toolTipOCR.Show(Strings._802, cbOCRMode, cbOCRMode.Location, 6000);
					else
						toolTipOCR.Show(Strings._809, _mainForm, _mainForm.PointToClient(Control.MousePosition), 6000);
                }
            }
            catch (Exception ex)
            {
	            MessageBox.Show(ex.Message, this.AccessibleDescription);
            }
            finally
            {
                _mainForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// FindForm returns null when the control is not hosted in a form; the click then does
        /// nothing.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Form form = this.FindForm();
            if (form != null)
                form.Close();
        }

	    /// <summary>
	    /// Fills the three copy items' captions with the first selection's coordinates at one
	    /// decimal place. With no selection the menu is cancelled, so the copy handlers run only
	    /// while a selection exists.
	    /// </summary>
	    private void menuSelection_Opening(object sender, CancelEventArgs e)
	    {
		    if (_mainForm.SelectionInPoints.Length > 0)
		    {
			    menuSelectionCopyAll.Text = String.Format(Strings._801,
				    _mainForm.SelectionInPoints[0].Left.ToString(@"0.0", CultureInfo.InvariantCulture),
				    _mainForm.SelectionInPoints[0].Top.ToString(@"0.0", CultureInfo.InvariantCulture),
				    _mainForm.SelectionInPoints[0].Width.ToString(@"0.0", CultureInfo.InvariantCulture),
				    _mainForm.SelectionInPoints[0].Height.ToString(@"0.0", CultureInfo.InvariantCulture));

				menuSelectionCopyWidthHeight.Text = String.Format(Strings._800, 
					_mainForm.SelectionInPoints[0].Left.ToString(@"0.0", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Top.ToString(@"0.0", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Width.ToString(@"0.0", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Height.ToString(@"0.0", CultureInfo.InvariantCulture));

				menuSelectionCopyLeftTopWidthHeight.Text = String.Format(Strings._799,
					_mainForm.SelectionInPoints[0].Left.ToString(@"0.0", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Top.ToString(@"0.0", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Width.ToString(@"0.0", CultureInfo.InvariantCulture),
					_mainForm.SelectionInPoints[0].Height.ToString(@"0.0", CultureInfo.InvariantCulture));
            }
            else
            {
                // Cancelling stops the menu from appearing at all, both on right click and when
                // opened from lbActiveSelectionInPoints_Click.
                e.Cancel = true;
            }
	    }

	    /// <summary>
	    /// Reads SelectionInPoints[0] again at click time and copies it formatted with
	    /// Strings._797; the beep confirms the copy.
	    /// </summary>
	    private void menuSelectionCopy_Click(object sender, EventArgs e)
	    {
			Clipboard.SetText(String.Format(Strings._797,
				_mainForm.SelectionInPoints[0].Left.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Top.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Width.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Height.ToString(@"0.0", CultureInfo.InvariantCulture)));

		    SystemSounds.Beep.Play();
        }

		/// <summary>
		/// Same pattern as menuSelectionCopy_Click, but formatted with Strings._796.
		/// </summary>
		private void menuSelectionCopyWidthHeight_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(String.Format(Strings._796,
				_mainForm.SelectionInPoints[0].Left.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Top.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Width.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Height.ToString(@"0.0", CultureInfo.InvariantCulture)));

			SystemSounds.Beep.Play();
        }

		/// <summary>
		/// Same pattern again, formatted with Strings._795.
		/// </summary>
		private void menuSelectionCopyLeftTopWidthHeight_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(String.Format(Strings._795,
				_mainForm.SelectionInPoints[0].Left.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Top.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Width.ToString(@"0.0", CultureInfo.InvariantCulture),
				_mainForm.SelectionInPoints[0].Height.ToString(@"0.0", CultureInfo.InvariantCulture)));

			SystemSounds.Beep.Play();
        }

        /// <summary>
        /// A left click opens the same menu at the cursor. Show raises Opening, so the no-selection
        /// cancel still applies.
        /// </summary>
        private void lbActiveSelectionInPoints_Click(object sender, EventArgs e)
        {
			lbActiveSelectionInPoints.ContextMenuStrip.Show(Control.MousePosition);
        }

	    /// <summary>
	    /// Opens FormJSONViewer modally with this control as its argument; the using block disposes
	    /// the form once it closes.
	    /// </summary>
	    private void btnListLanguages_Click(object sender, EventArgs e)
	    {
            using (FormJSONViewer form = new FormJSONViewer(this))
                form.ShowDialog();
	    }

        /// <summary>
        /// Uses a TextExtractor instead of a JSONExtractor. It applies only the password, the OCR
        /// resolution, the preprocessing filters and the selection area, then saves the current
        /// page as an image to the chosen file.
        /// </summary>
        private void btnSupportedFonts_Click(object sender, EventArgs e)
        {
            var saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Title = Strings._792;
            saveFileDialog1.Filter = Strings._794;
            saveFileDialog1.DefaultExt = Strings._635;
            saveFileDialog1.FileName = Strings._793;
            saveFileDialog1.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog1.FileName);

            _mainForm.Cursor = Cursors.WaitCursor;

            try
            {
                // OCR mode and language are not set on this extractor; only the settings shown
                // below reach it.
                using (var extractor = new TextExtractor(Strings._805, Strings._804))
                {
		            extractor.Password = _mainForm.DocumentPassword;
		            extractor.OCRResolution = AppStartup.MainConfig.ExtractTextAsEXCEL_OCRResolution;

                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDeskew)
                        extractor.OCRImagePreprocessingFilters.AddDeskew();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingDilate)
                        extractor.OCRImagePreprocessingFilters.AddDilate();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingVerticalLinesRemover)
                        extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingHorizontalLinesRemover)
                        extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingMedian)
                        extractor.OCRImagePreprocessingFilters.AddMedian();
                    if (AppStartup.MainConfig.ExtractTextAsEXCEL_UseImagePreprocessingGammaCorrection)
                        extractor.OCRImagePreprocessingFilters.AddGammaCorrection();

                    if (_mainForm.SelectionInPoints.Length > 0)
                        extractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);
                        
                        extractor.LoadDocumentFromFile(_mainForm.DocumentPath);
	                // Always the current page; the page range inputs play no part here.
	                extractor.SavePageImage(_mainForm.CurrentPageIndex, saveFileDialog1.FileName);

					if (AppStartup.MainConfig.OpenOutputFile)
                        Process.Start(saveFileDialog1.FileName);
					if (AppStartup.MainConfig.OpenOutputFolder)
						Process.Start(AppStartup.MainConfig.LastSaveFolder);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown under the Strings._789 title instead of AccessibleDescription.
                MessageBox.Show(ex.Message, Strings._789);
            }
            finally
            {
                _mainForm.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region designer

        /// <summary>
        /// Owns toolTip1 and menuSelection, which are created with it in InitializeComponent and
        /// released in Dispose.
        /// </summary>
        private IContainer components;
        private Button btnOK;
        private Label lbActiveSelectionInPoints;
        private GroupBox groupBoxSelection;
        private Panel panelButtons;
        private Button btnClose;
        public CheckBox cbPreserveFormatting;
        public CheckBox cbTrimSpaces;
        public NumericUpDown nudSpaceRatioBetweenColumns;
        public Label label1;
        private Label lbTo;
        private NumericUpDown nudUpToPage;
        private NumericUpDown nudFromPage;
        private RadioButton rbFromPageToPage;
        private RadioButton rbCurrentPageOnly;
        private ToolTip toolTip1;
        private ContextMenuStrip menuSelection;
        private ToolStripMenuItem menuSelectionTitle;
        private ToolStripSeparator menuSelectionSeparator;
        private ToolStripMenuItem menuSelectionCopyAll;
        private ToolStripMenuItem menuSelectionCopyWidthHeight;
        private ToolStripMenuItem menuSelectionCopyLeftTopWidthHeight;
        public CheckBox cbAutoAlignColumnsToHeader;
        private GroupBox groupBoxOCR;
        private Label lbOCRResolution;
        /// <summary>
        /// An editable combo, so the resolution can be typed or picked from the preset items loaded
        /// from resources.
        /// </summary>
        private ComboBox tbOCRResolution;
        private Label lbOCRLanguage;
        private ComboBox cbOCRLanguage;
        private ComboBox cbOCRMode;
        private Label lbOCRMode;
        private Label lbStatus;
        private Panel panelButtons2;
        private Button btnMore;
        private Label lbOr;
        private Label lbLineGroupingMode;
        private ComboBox cbLineGroupingMode;
        private Label lbColumnDetectionMode;
        private ComboBox cbColumnDetectionMode;
        private Button btnListLanguages;
        private Button btnSupportedFonts;
        private CheckBox cbUseImagePreprocessingMedian;
        private CheckBox cbUseImagePreprocessingVerticalLinesRemover;
        private CheckBox cbUseImagePreprocessingDilate;
        private CheckBox cbUseImagePreprocessingDeskew;
        private Label lbPreprocessing;
        private CheckBox cbUseImagePreprocessingGammaCorrection;
        private CheckBox cbUseImagePreprocessingHorizontalLinesRemover;

        /// <summary>
        /// Disposes the components container only when called from Dispose(), not from a finalizer,
        /// then lets the base class release the control's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, sets their layout and wires every event handler. Layout is
        /// suspended until all children are added, and the radio buttons get AutoCheck off, which
        /// the Click handlers rely on.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PropertiesExtractTextAsJSON));
            btnOK = new Button();
            lbActiveSelectionInPoints = new Label();
            menuSelection = new ContextMenuStrip(components);
            menuSelectionTitle = new ToolStripMenuItem();
            menuSelectionSeparator = new ToolStripSeparator();
            menuSelectionCopyAll = new ToolStripMenuItem();
            menuSelectionCopyWidthHeight = new ToolStripMenuItem();
            menuSelectionCopyLeftTopWidthHeight = new ToolStripMenuItem();
            groupBoxSelection = new GroupBox();
            panelButtons = new Panel();
            btnClose = new Button();
            cbPreserveFormatting = new CheckBox();
            cbTrimSpaces = new CheckBox();
            nudSpaceRatioBetweenColumns = new NumericUpDown();
            label1 = new Label();
            lbTo = new Label();
            nudUpToPage = new NumericUpDown();
            nudFromPage = new NumericUpDown();
            rbFromPageToPage = new RadioButton();
            rbCurrentPageOnly = new RadioButton();
            toolTip1 = new ToolTip(components);
            cbAutoAlignColumnsToHeader = new CheckBox();
            cbOCRMode = new ComboBox();
            tbOCRResolution = new ComboBox();
            cbOCRLanguage = new ComboBox();
            btnMore = new Button();
            lbLineGroupingMode = new Label();
            cbLineGroupingMode = new ComboBox();
            lbColumnDetectionMode = new Label();
            cbColumnDetectionMode = new ComboBox();
            btnListLanguages = new Button();
            btnSupportedFonts = new Button();
            cbUseImagePreprocessingMedian = new CheckBox();
            cbUseImagePreprocessingVerticalLinesRemover = new CheckBox();
            cbUseImagePreprocessingDilate = new CheckBox();
            cbUseImagePreprocessingDeskew = new CheckBox();
            cbUseImagePreprocessingGammaCorrection = new CheckBox();
            cbUseImagePreprocessingHorizontalLinesRemover = new CheckBox();
            groupBoxOCR = new GroupBox();
            lbPreprocessing = new Label();
            lbOCRMode = new Label();
            lbOCRResolution = new Label();
            lbOCRLanguage = new Label();
            lbStatus = new Label();
            panelButtons2 = new Panel();
            lbOr = new Label();
            menuSelection.SuspendLayout();
            groupBoxSelection.SuspendLayout();
            panelButtons.SuspendLayout();
            ((ISupportInitialize)nudSpaceRatioBetweenColumns).BeginInit();
            ((ISupportInitialize)nudUpToPage).BeginInit();
            ((ISupportInitialize)nudFromPage).BeginInit();
            groupBoxOCR.SuspendLayout();
            panelButtons2.SuspendLayout();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Dock = DockStyle.Fill;
            btnOK.Location = new Point(2, 2);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(106, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = resources.GetString("btnOK.Text");
            toolTip1.SetToolTip(btnOK, resources.GetString("btnOK.ToolTip"));
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // lbActiveSelectionInPoints
            // 
            lbActiveSelectionInPoints.ContextMenuStrip = menuSelection;
            lbActiveSelectionInPoints.Dock = DockStyle.Fill;
            lbActiveSelectionInPoints.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lbActiveSelectionInPoints.ForeColor = SystemColors.GrayText;
            lbActiveSelectionInPoints.Location = new Point(6, 17);
            lbActiveSelectionInPoints.Name = "lbActiveSelectionInPoints";
            lbActiveSelectionInPoints.Size = new Size(391, 40);
            lbActiveSelectionInPoints.TabIndex = 14;
            lbActiveSelectionInPoints.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(lbActiveSelectionInPoints, resources.GetString("lbActiveSelectionInPoints.ToolTip"));
            lbActiveSelectionInPoints.Click += lbActiveSelectionInPoints_Click;
            // 
            // menuSelection
            // 
            menuSelection.Items.AddRange(new ToolStripItem[] {
                menuSelectionTitle,
                menuSelectionSeparator,
                menuSelectionCopyAll,
                menuSelectionCopyWidthHeight,
                menuSelectionCopyLeftTopWidthHeight});
            menuSelection.Name = "menuSelection";
            menuSelection.Size = new Size(175, 98);
            menuSelection.Opening += menuSelection_Opening;
            // 
            // menuSelectionTitle
            // 
            menuSelectionTitle.Enabled = false;
            menuSelectionTitle.Name = "menuSelectionTitle";
            menuSelectionTitle.Size = new Size(174, 22);
            menuSelectionTitle.Text = resources.GetString("menuSelectionTitle.Text");
            // 
            // menuSelectionSeparator
            // 
            menuSelectionSeparator.Name = "menuSelectionSeparator";
            menuSelectionSeparator.Size = new Size(171, 6);
            // 
            // menuSelectionCopyAll
            // 
            menuSelectionCopyAll.Name = "menuSelectionCopyAll";
            menuSelectionCopyAll.Size = new Size(174, 22);
            menuSelectionCopyAll.Text = resources.GetString("menuSelectionCopyAll.Text");
            menuSelectionCopyAll.Click += menuSelectionCopy_Click;
            // 
            // menuSelectionCopyWidthHeight
            // 
            menuSelectionCopyWidthHeight.Name = "menuSelectionCopyWidthHeight";
            menuSelectionCopyWidthHeight.Size = new Size(174, 22);
            menuSelectionCopyWidthHeight.Text = resources.GetString("menuSelectionCopyWidthHeight.Text");
            menuSelectionCopyWidthHeight.Click += menuSelectionCopyWidthHeight_Click;
            // 
            // menuSelectionCopyLeftTopWidthHeight
            // 
            menuSelectionCopyLeftTopWidthHeight.Name = "menuSelectionCopyLeftTopWidthHeight";
            menuSelectionCopyLeftTopWidthHeight.Size = new Size(174, 22);
            menuSelectionCopyLeftTopWidthHeight.Text = resources.GetString("menuSelectionCopyLeftTopWidthHeight.Text");
            menuSelectionCopyLeftTopWidthHeight.Click += menuSelectionCopyLeftTopWidthHeight_Click;
            // 
            // groupBoxSelection
            // 
            groupBoxSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxSelection.Controls.Add(lbActiveSelectionInPoints);
            groupBoxSelection.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            groupBoxSelection.Location = new Point(8, 320);
            groupBoxSelection.Name = "groupBoxSelection";
            groupBoxSelection.Padding = new Padding(6, 3, 6, 6);
            groupBoxSelection.Size = new Size(403, 63);
            groupBoxSelection.TabIndex = 10;
            groupBoxSelection.TabStop = false;
            groupBoxSelection.Text = resources.GetString("groupBoxSelection.Text");
            // 
            // panelButtons
            // 
            panelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            panelButtons.BackColor = Color.LimeGreen;
            panelButtons.Controls.Add(btnOK);
            panelButtons.Location = new Point(220, 462);
            panelButtons.Name = "panelButtons";
            panelButtons.Padding = new Padding(2);
            panelButtons.Size = new Size(110, 27);
            panelButtons.TabIndex = 18;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(336, 464);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 19;
            btnClose.Text = resources.GetString("btnClose.Text");
            toolTip1.SetToolTip(btnClose, resources.GetString("btnClose.ToolTip"));
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // cbPreserveFormatting
            // 
            cbPreserveFormatting.AutoSize = true;
            cbPreserveFormatting.CheckAlign = ContentAlignment.TopLeft;
            cbPreserveFormatting.Location = new Point(8, 34);
            cbPreserveFormatting.Name = "cbPreserveFormatting";
            cbPreserveFormatting.Size = new Size(137, 17);
            cbPreserveFormatting.TabIndex = 2;
            cbPreserveFormatting.Text = resources.GetString("cbPreserveFormatting.Text");
            cbPreserveFormatting.TextAlign = ContentAlignment.TopLeft;
            toolTip1.SetToolTip(cbPreserveFormatting, resources.GetString("cbPreserveFormatting.ToolTip"));
            cbPreserveFormatting.UseVisualStyleBackColor = true;
            cbPreserveFormatting.CheckedChanged += cbPreserveFormatting_CheckedChanged;
            // 
            // cbTrimSpaces
            // 
            cbTrimSpaces.AutoSize = true;
            cbTrimSpaces.CheckAlign = ContentAlignment.TopLeft;
            cbTrimSpaces.Location = new Point(8, 57);
            cbTrimSpaces.Name = "cbTrimSpaces";
            cbTrimSpaces.Size = new Size(83, 17);
            cbTrimSpaces.TabIndex = 3;
            cbTrimSpaces.Text = resources.GetString("cbTrimSpaces.Text");
            cbTrimSpaces.TextAlign = ContentAlignment.TopLeft;
            toolTip1.SetToolTip(cbTrimSpaces, resources.GetString("cbTrimSpaces.ToolTip"));
            cbTrimSpaces.UseVisualStyleBackColor = true;
            cbTrimSpaces.CheckedChanged += cbTrimSpaces_CheckedChanged;
            // 
            // nudSpaceRatioBetweenColumns
            // 
            nudSpaceRatioBetweenColumns.DecimalPlaces = 2;
            nudSpaceRatioBetweenColumns.Increment = new decimal(new int[] { 10, 0, 0, 131072 });
            nudSpaceRatioBetweenColumns.Location = new Point(8, 8);
            nudSpaceRatioBetweenColumns.Name = "nudSpaceRatioBetweenColumns";
            nudSpaceRatioBetweenColumns.Size = new Size(50, 20);
            nudSpaceRatioBetweenColumns.TabIndex = 0;
            toolTip1.SetToolTip(nudSpaceRatioBetweenColumns, resources.GetString("nudSpaceRatioBetweenColumns.ToolTip"));
            nudSpaceRatioBetweenColumns.Value = new decimal(new int[] { 1, 0, 0, 0 });
            nudSpaceRatioBetweenColumns.ValueChanged += nudSpaceRatioBetweenColumns_ValueChanged;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(64, 10);
            label1.Name = "label1";
            label1.Size = new Size(147, 13);
            label1.TabIndex = 1;
            label1.Text = resources.GetString("label1.Text");
            toolTip1.SetToolTip(label1, resources.GetString("nudSpaceRatioBetweenColumns.ToolTip"));
            // 
            // lbTo
            // 
            lbTo.AutoSize = true;
            lbTo.Location = new Point(202, 418);
            lbTo.Name = "lbTo";
            lbTo.Size = new Size(16, 13);
            lbTo.TabIndex = 14;
            lbTo.Text = resources.GetString("lbTo.Text");
            // 
            // nudUpToPage
            // 
            nudUpToPage.Location = new Point(224, 416);
            nudUpToPage.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            nudUpToPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudUpToPage.Name = "nudUpToPage";
            nudUpToPage.Size = new Size(44, 20);
            nudUpToPage.TabIndex = 15;
            toolTip1.SetToolTip(nudUpToPage, resources.GetString("nudUpToPage.ToolTip"));
            nudUpToPage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // nudFromPage
            // 
            nudFromPage.Location = new Point(152, 416);
            nudFromPage.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            nudFromPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudFromPage.Name = "nudFromPage";
            nudFromPage.Size = new Size(44, 20);
            nudFromPage.TabIndex = 13;
            toolTip1.SetToolTip(nudFromPage, resources.GetString("nudFromPage.ToolTip"));
            nudFromPage.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // rbFromPageToPage
            // 
            rbFromPageToPage.AutoCheck = false;
            rbFromPageToPage.AutoSize = true;
            rbFromPageToPage.Location = new Point(8, 416);
            rbFromPageToPage.Name = "rbFromPageToPage";
            rbFromPageToPage.Size = new Size(138, 17);
            rbFromPageToPage.TabIndex = 12;
            rbFromPageToPage.TabStop = true;
            rbFromPageToPage.Text = resources.GetString("rbFromPageToPage.Text");
            toolTip1.SetToolTip(rbFromPageToPage, resources.GetString("rbFromPageToPage.ToolTip"));
            rbFromPageToPage.UseVisualStyleBackColor = true;
            rbFromPageToPage.Click += UpdateFromToExtract;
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
            rbCurrentPageOnly.Text = resources.GetString("rbCurrentPageOnly.Text");
            toolTip1.SetToolTip(rbCurrentPageOnly, resources.GetString("rbCurrentPageOnly.ToolTip"));
            rbCurrentPageOnly.UseVisualStyleBackColor = true;
            rbCurrentPageOnly.Click += UpdateCurrentPageOnly;
            // 
            // cbAutoAlignColumnsToHeader
            // 
            cbAutoAlignColumnsToHeader.AutoSize = true;
            cbAutoAlignColumnsToHeader.CheckAlign = ContentAlignment.TopLeft;
            cbAutoAlignColumnsToHeader.Location = new Point(8, 80);
            cbAutoAlignColumnsToHeader.Name = "cbAutoAlignColumnsToHeader";
            cbAutoAlignColumnsToHeader.Size = new Size(183, 17);
            cbAutoAlignColumnsToHeader.TabIndex = 4;
            cbAutoAlignColumnsToHeader.Text = resources.GetString("cbAutoAlignColumnsToHeader.Text");
            cbAutoAlignColumnsToHeader.TextAlign = ContentAlignment.TopLeft;
            toolTip1.SetToolTip(cbAutoAlignColumnsToHeader, resources.GetString("cbAutoAlignColumnsToHeader.ToolTip"));
            cbAutoAlignColumnsToHeader.UseVisualStyleBackColor = true;
            cbAutoAlignColumnsToHeader.CheckedChanged += cbAutoAlignColumnsToHeader_CheckedChanged;
            // 
            // cbOCRMode
            // 
            cbOCRMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbOCRMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOCRMode.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbOCRMode.FormattingEnabled = true;
            cbOCRMode.Location = new Point(69, 20);
            cbOCRMode.Name = "cbOCRMode";
            cbOCRMode.Size = new Size(328, 21);
            cbOCRMode.TabIndex = 0;
            toolTip1.SetToolTip(cbOCRMode, resources.GetString("cbOCRMode.ToolTip"));
            cbOCRMode.SelectedIndexChanged += cbOCRMode_SelectedIndexChanged;
            // 
            // tbOCRResolution
            // 
            tbOCRResolution.Font = new Font(DefaultFont.FontFamily, 8.25F);
            tbOCRResolution.FormattingEnabled = true;
            tbOCRResolution.Items.AddRange(new object[] {
                resources.GetString("tbOCRResolution.Items"),
                resources.GetString("tbOCRResolution.Items1"),
                resources.GetString("tbOCRResolution.Items2"),
                resources.GetString("tbOCRResolution.Items3"),
                resources.GetString("tbOCRResolution.Items4"),
                resources.GetString("tbOCRResolution.Items5"),
                resources.GetString("tbOCRResolution.Items6"),
                resources.GetString("tbOCRResolution.Items7")});
            tbOCRResolution.Location = new Point(69, 74);
            tbOCRResolution.Name = "tbOCRResolution";
            tbOCRResolution.Size = new Size(97, 21);
            tbOCRResolution.TabIndex = 2;
            toolTip1.SetToolTip(tbOCRResolution, resources.GetString("tbOCRResolution.ToolTip"));
            tbOCRResolution.SelectedIndexChanged += tbOCRResolution_ValueChanged;
            tbOCRResolution.TextChanged += tbOCRResolution_TextChanged;
            // 
            // cbOCRLanguage
            // 
            cbOCRLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOCRLanguage.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbOCRLanguage.FormattingEnabled = true;
            cbOCRLanguage.Location = new Point(69, 47);
            cbOCRLanguage.Name = "cbOCRLanguage";
            cbOCRLanguage.Size = new Size(97, 21);
            cbOCRLanguage.TabIndex = 1;
            toolTip1.SetToolTip(cbOCRLanguage, resources.GetString("cbOCRLanguage.ToolTip"));
            cbOCRLanguage.SelectedIndexChanged += cbOCRLanguage_SelectedIndexChanged;
            // 
            // btnMore
            // 
            btnMore.Dock = DockStyle.Fill;
            btnMore.Location = new Point(2, 2);
            btnMore.Name = "btnMore";
            btnMore.Size = new Size(106, 23);
            btnMore.TabIndex = 0;
            btnMore.Text = resources.GetString("btnMore.Text");
            toolTip1.SetToolTip(btnMore, resources.GetString("btnMore.ToolTip"));
            btnMore.UseVisualStyleBackColor = true;
            btnMore.Click += btnMore_Click;
            // 
            // lbLineGroupingMode
            // 
            lbLineGroupingMode.AutoSize = true;
            lbLineGroupingMode.Location = new Point(5, 133);
            lbLineGroupingMode.Name = "lbLineGroupingMode";
            lbLineGroupingMode.Size = new Size(105, 13);
            lbLineGroupingMode.TabIndex = 7;
            lbLineGroupingMode.Text = resources.GetString("lbLineGroupingMode.Text");
            toolTip1.SetToolTip(lbLineGroupingMode, resources.GetString("lbLineGroupingMode.ToolTip"));
            // 
            // cbLineGroupingMode
            // 
            cbLineGroupingMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbLineGroupingMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLineGroupingMode.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbLineGroupingMode.FormattingEnabled = true;
            cbLineGroupingMode.Location = new Point(134, 130);
            cbLineGroupingMode.Name = "cbLineGroupingMode";
            cbLineGroupingMode.Size = new Size(271, 21);
            cbLineGroupingMode.TabIndex = 8;
            toolTip1.SetToolTip(cbLineGroupingMode, resources.GetString("cbLineGroupingMode.ToolTip"));
            cbLineGroupingMode.SelectedIndexChanged += cbLineGroupingMode_SelectedIndexChanged;
            // 
            // lbColumnDetectionMode
            // 
            lbColumnDetectionMode.AutoSize = true;
            lbColumnDetectionMode.Location = new Point(5, 106);
            lbColumnDetectionMode.Name = "lbColumnDetectionMode";
            lbColumnDetectionMode.Size = new Size(123, 13);
            lbColumnDetectionMode.TabIndex = 5;
            lbColumnDetectionMode.Text = resources.GetString("lbColumnDetectionMode.Text");
            toolTip1.SetToolTip(lbColumnDetectionMode, resources.GetString("lbColumnDetectionMode.ToolTip"));
            // 
            // cbColumnDetectionMode
            // 
            cbColumnDetectionMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbColumnDetectionMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cbColumnDetectionMode.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbColumnDetectionMode.FormattingEnabled = true;
            cbColumnDetectionMode.Location = new Point(134, 103);
            cbColumnDetectionMode.Name = "cbColumnDetectionMode";
            cbColumnDetectionMode.Size = new Size(271, 21);
            cbColumnDetectionMode.TabIndex = 6;
            toolTip1.SetToolTip(cbColumnDetectionMode, resources.GetString("cbColumnDetectionMode.ToolTip"));
            cbColumnDetectionMode.SelectedIndexChanged += cbColumnDetectionMode_SelectedIndexChanged;
            // 
            // btnListLanguages
            // 
            btnListLanguages.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnListLanguages.Image = Properties.Resources.ViewJson;
            btnListLanguages.Location = new Point(8, 462);
            btnListLanguages.Name = "btnListLanguages";
            btnListLanguages.Size = new Size(27, 27);
            btnListLanguages.TabIndex = 37;
            toolTip1.SetToolTip(btnListLanguages, resources.GetString("btnListLanguages.ToolTip"));
            btnListLanguages.UseVisualStyleBackColor = true;
            btnListLanguages.Click += btnListLanguages_Click;
            // 
            // btnSupportedFonts
            // 
            btnSupportedFonts.Font = new Font(DefaultFont.FontFamily, 8.25F);
            btnSupportedFonts.Image = Properties.Resources.DebugOCRImage;
            btnSupportedFonts.Location = new Point(9, 122);
            btnSupportedFonts.Name = "btnSupportedFonts";
            btnSupportedFonts.Size = new Size(23, 23);
            btnSupportedFonts.TabIndex = 15;
            toolTip1.SetToolTip(btnSupportedFonts, resources.GetString("btnSupportedFonts.ToolTip"));
            btnSupportedFonts.UseVisualStyleBackColor = true;
            btnSupportedFonts.Click += btnSupportedFonts_Click;
            // 
            // cbUseImagePreprocessingMedian
            // 
            cbUseImagePreprocessingMedian.AutoSize = true;
            cbUseImagePreprocessingMedian.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbUseImagePreprocessingMedian.Location = new Point(199, 103);
            cbUseImagePreprocessingMedian.Name = "cbUseImagePreprocessingMedian";
            cbUseImagePreprocessingMedian.Size = new Size(61, 17);
            cbUseImagePreprocessingMedian.TabIndex = 13;
            cbUseImagePreprocessingMedian.Text = resources.GetString("cbUseImagePreprocessingMedian.Text");
            toolTip1.SetToolTip(cbUseImagePreprocessingMedian, resources.GetString("cbUseImagePreprocessingMedian.ToolTip"));
            cbUseImagePreprocessingMedian.UseVisualStyleBackColor = true;
            cbUseImagePreprocessingMedian.CheckedChanged += cbUseImagePreprocessingMedian_CheckedChanged;
            // 
            // cbUseImagePreprocessingVerticalLinesRemover
            // 
            cbUseImagePreprocessingVerticalLinesRemover.AutoSize = true;
            cbUseImagePreprocessingVerticalLinesRemover.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbUseImagePreprocessingVerticalLinesRemover.Location = new Point(69, 126);
            cbUseImagePreprocessingVerticalLinesRemover.Name = "cbUseImagePreprocessingVerticalLinesRemover";
            cbUseImagePreprocessingVerticalLinesRemover.Size = new Size(132, 17);
            cbUseImagePreprocessingVerticalLinesRemover.TabIndex = 12;
            cbUseImagePreprocessingVerticalLinesRemover.Text = resources.GetString("cbUseImagePreprocessingVerticalLinesRemover.Text");
            toolTip1.SetToolTip(cbUseImagePreprocessingVerticalLinesRemover, resources.GetString("cbUseImagePreprocessingVerticalLinesRemover.ToolTip"));
            cbUseImagePreprocessingVerticalLinesRemover.UseVisualStyleBackColor = true;
            cbUseImagePreprocessingVerticalLinesRemover.CheckedChanged += cbUseImagePreprocessingVerticalLinesRemover_CheckedChanged;
            // 
            // cbUseImagePreprocessingDilate
            // 
            cbUseImagePreprocessingDilate.AutoSize = true;
            cbUseImagePreprocessingDilate.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbUseImagePreprocessingDilate.Location = new Point(140, 103);
            cbUseImagePreprocessingDilate.Name = "cbUseImagePreprocessingDilate";
            cbUseImagePreprocessingDilate.Size = new Size(53, 17);
            cbUseImagePreprocessingDilate.TabIndex = 11;
            cbUseImagePreprocessingDilate.Text = resources.GetString("cbUseImagePreprocessingDilate.Text");
            toolTip1.SetToolTip(cbUseImagePreprocessingDilate, resources.GetString("cbUseImagePreprocessingDilate.ToolTip"));
            cbUseImagePreprocessingDilate.UseVisualStyleBackColor = true;
            cbUseImagePreprocessingDilate.CheckedChanged += cbUseImagePreprocessingDilate_CheckedChanged;
            // 
            // cbUseImagePreprocessingDeskew
            // 
            cbUseImagePreprocessingDeskew.AutoSize = true;
            cbUseImagePreprocessingDeskew.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbUseImagePreprocessingDeskew.Location = new Point(69, 103);
            cbUseImagePreprocessingDeskew.Name = "cbUseImagePreprocessingDeskew";
            cbUseImagePreprocessingDeskew.Size = new Size(65, 17);
            cbUseImagePreprocessingDeskew.TabIndex = 10;
            cbUseImagePreprocessingDeskew.Text = resources.GetString("cbUseImagePreprocessingDeskew.Text");
            toolTip1.SetToolTip(cbUseImagePreprocessingDeskew, resources.GetString("cbUseImagePreprocessingDeskew.ToolTip"));
            cbUseImagePreprocessingDeskew.UseVisualStyleBackColor = true;
            cbUseImagePreprocessingDeskew.CheckedChanged += cbUseImagePreprocessingDeskew_CheckedChanged;
            // 
            // cbUseImagePreprocessingGammaCorrection
            // 
            cbUseImagePreprocessingGammaCorrection.AutoSize = true;
            cbUseImagePreprocessingGammaCorrection.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbUseImagePreprocessingGammaCorrection.Location = new Point(266, 103);
            cbUseImagePreprocessingGammaCorrection.Name = "cbUseImagePreprocessingGammaCorrection";
            cbUseImagePreprocessingGammaCorrection.Size = new Size(62, 17);
            cbUseImagePreprocessingGammaCorrection.TabIndex = 16;
            cbUseImagePreprocessingGammaCorrection.Text = resources.GetString("cbUseImagePreprocessingGammaCorrection.Text");
            toolTip1.SetToolTip(cbUseImagePreprocessingGammaCorrection, resources.GetString("cbUseImagePreprocessingGammaCorrection.ToolTip"));
            cbUseImagePreprocessingGammaCorrection.UseVisualStyleBackColor = true;
            cbUseImagePreprocessingGammaCorrection.CheckedChanged += cbUseImagePreprocessingGammaCorrection_CheckedChanged;
            // 
            // cbUseImagePreprocessingHorizontalLinesRemover
            // 
            cbUseImagePreprocessingHorizontalLinesRemover.AutoSize = true;
            cbUseImagePreprocessingHorizontalLinesRemover.Font = new Font(DefaultFont.FontFamily, 8.25F);
            cbUseImagePreprocessingHorizontalLinesRemover.Location = new Point(207, 126);
            cbUseImagePreprocessingHorizontalLinesRemover.Name = "cbUseImagePreprocessingHorizontalLinesRemover";
            cbUseImagePreprocessingHorizontalLinesRemover.Size = new Size(144, 17);
            cbUseImagePreprocessingHorizontalLinesRemover.TabIndex = 17;
            cbUseImagePreprocessingHorizontalLinesRemover.Text = resources.GetString("cbUseImagePreprocessingHorizontalLinesRemover.Text");
            toolTip1.SetToolTip(cbUseImagePreprocessingHorizontalLinesRemover, resources.GetString("cbUseImagePreprocessingHorizontalLinesRemover.ToolTip"));
            cbUseImagePreprocessingHorizontalLinesRemover.UseVisualStyleBackColor = true;
            cbUseImagePreprocessingHorizontalLinesRemover.CheckedChanged += cbUseImagePreprocessingHorizontalLinesRemover_CheckedChanged;
            // 
            // groupBoxOCR
            // 
            groupBoxOCR.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxOCR.Controls.Add(cbUseImagePreprocessingHorizontalLinesRemover);
            groupBoxOCR.Controls.Add(cbUseImagePreprocessingGammaCorrection);
            groupBoxOCR.Controls.Add(btnSupportedFonts);
            groupBoxOCR.Controls.Add(cbUseImagePreprocessingMedian);
            groupBoxOCR.Controls.Add(cbUseImagePreprocessingVerticalLinesRemover);
            groupBoxOCR.Controls.Add(cbUseImagePreprocessingDilate);
            groupBoxOCR.Controls.Add(cbUseImagePreprocessingDeskew);
            groupBoxOCR.Controls.Add(lbPreprocessing);
            groupBoxOCR.Controls.Add(lbOCRMode);
            groupBoxOCR.Controls.Add(cbOCRMode);
            groupBoxOCR.Controls.Add(lbOCRResolution);
            groupBoxOCR.Controls.Add(tbOCRResolution);
            groupBoxOCR.Controls.Add(lbOCRLanguage);
            groupBoxOCR.Controls.Add(cbOCRLanguage);
            groupBoxOCR.Font = new Font(DefaultFont.FontFamily, 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            groupBoxOCR.Location = new Point(8, 161);
            groupBoxOCR.Name = "groupBoxOCR";
            groupBoxOCR.Size = new Size(403, 153);
            groupBoxOCR.TabIndex = 9;
            groupBoxOCR.TabStop = false;
            groupBoxOCR.Text = resources.GetString("groupBoxOCR.Text");
            // 
            // lbPreprocessing
            // 
            lbPreprocessing.AutoSize = true;
            lbPreprocessing.Font = new Font(DefaultFont.FontFamily, 8.25F);
            lbPreprocessing.Location = new Point(6, 104);
            lbPreprocessing.Name = "lbPreprocessing";
            lbPreprocessing.Size = new Size(34, 13);
            lbPreprocessing.TabIndex = 14;
            lbPreprocessing.Text = resources.GetString("lbPreprocessing.Text");
            // 
            // lbOCRMode
            // 
            lbOCRMode.AutoSize = true;
            lbOCRMode.Font = new Font(DefaultFont.FontFamily, 8.25F);
            lbOCRMode.Location = new Point(6, 23);
            lbOCRMode.Name = "lbOCRMode";
            lbOCRMode.Size = new Size(60, 13);
            lbOCRMode.TabIndex = 6;
            lbOCRMode.Text = resources.GetString("lbOCRMode.Text");
            // 
            // lbOCRResolution
            // 
            lbOCRResolution.AutoSize = true;
            lbOCRResolution.Font = new Font(DefaultFont.FontFamily, 8.25F);
            lbOCRResolution.Location = new Point(6, 77);
            lbOCRResolution.Name = "lbOCRResolution";
            lbOCRResolution.Size = new Size(57, 13);
            lbOCRResolution.TabIndex = 3;
            lbOCRResolution.Text = resources.GetString("lbOCRResolution.Text");
            // 
            // lbOCRLanguage
            // 
            lbOCRLanguage.AutoSize = true;
            lbOCRLanguage.Font = new Font(DefaultFont.FontFamily, 8.25F);
            lbOCRLanguage.Location = new Point(6, 50);
            lbOCRLanguage.Name = "lbOCRLanguage";
            lbOCRLanguage.Size = new Size(55, 13);
            lbOCRLanguage.TabIndex = 1;
            lbOCRLanguage.Text = resources.GetString("lbOCRLanguage.Text");
            // 
            // lbStatus
            // 
            lbStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lbStatus.BackColor = Color.DarkGray;
            lbStatus.ForeColor = Color.White;
            lbStatus.Location = new Point(0, 497);
            lbStatus.Name = "lbStatus";
            lbStatus.Padding = new Padding(5, 0, 0, 0);
            lbStatus.Size = new Size(419, 23);
            lbStatus.TabIndex = 36;
            lbStatus.Text = resources.GetString("lbStatus.Text");
            lbStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelButtons2
            // 
            panelButtons2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            panelButtons2.BackColor = Color.LimeGreen;
            panelButtons2.Controls.Add(btnMore);
            panelButtons2.Location = new Point(82, 462);
            panelButtons2.Name = "panelButtons2";
            panelButtons2.Padding = new Padding(2);
            panelButtons2.Size = new Size(110, 27);
            panelButtons2.TabIndex = 16;
            // 
            // lbOr
            // 
            lbOr.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lbOr.AutoSize = true;
            lbOr.Font = new Font(DefaultFont.FontFamily, 8.25F);
            lbOr.Location = new Point(198, 469);
            lbOr.Name = "lbOr";
            lbOr.Size = new Size(16, 13);
            lbOr.TabIndex = 17;
            lbOr.Text = resources.GetString("lbOr.Text");
            // 
            // PropertiesExtractTextAsJSON
            // 
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnListLanguages);
            Controls.Add(lbColumnDetectionMode);
            Controls.Add(cbColumnDetectionMode);
            Controls.Add(lbLineGroupingMode);
            Controls.Add(cbLineGroupingMode);
            Controls.Add(lbOr);
            Controls.Add(panelButtons2);
            Controls.Add(lbStatus);
            Controls.Add(groupBoxOCR);
            Controls.Add(cbAutoAlignColumnsToHeader);
            Controls.Add(cbPreserveFormatting);
            Controls.Add(cbTrimSpaces);
            Controls.Add(nudSpaceRatioBetweenColumns);
            Controls.Add(nudFromPage);
            Controls.Add(lbTo);
            Controls.Add(nudUpToPage);
            Controls.Add(rbFromPageToPage);
            Controls.Add(label1);
            Controls.Add(rbCurrentPageOnly);
            Controls.Add(btnClose);
            Controls.Add(panelButtons);
            Controls.Add(groupBoxSelection);
            MinimumSize = new Size(419, 520);
            Name = "PropertiesExtractTextAsJSON";
            Padding = new Padding(5);
            Size = new Size(419, 520);
            menuSelection.ResumeLayout(false);
            groupBoxSelection.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            ((ISupportInitialize)nudSpaceRatioBetweenColumns).EndInit();
            ((ISupportInitialize)nudUpToPage).EndInit();
            ((ISupportInitialize)nudFromPage).EndInit();
            groupBoxOCR.ResumeLayout(false);
            groupBoxOCR.PerformLayout();
            panelButtons2.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
