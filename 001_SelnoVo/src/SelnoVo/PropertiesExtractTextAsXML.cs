/*
 * Edits the text-extraction and OCR options and runs extractions of the PDF loaded in the main
 * form. The constructor loads each control from Settings.Default, and each control's change
 * handler writes its value straight back, so those settings are the shared state the extraction
 * handlers read when they build a fresh extractor per click. The main form supplies the file,
 * password, page count, current page and selection. Its SelectionChanged and DocumentChanged
 * events keep the selection label and the page-range boxes current. Results go to an XML file, the
 * clipboard or a debug image, and after current-page extractions the detected columns are handed
 * back to the main form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bytescout.PDFExtractor;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using SelnoVo.Properties;

namespace SelnoVo
{
    public partial class PropertiesExtractTextAsXML : UserControl, IPropertiesPanel
    {
        /// <summary>
        /// Host window that supplies the loaded document path, password, page count, current page
        /// and selection rectangles, receives the detected columns, and raises the two events this
        /// panel follows.
        /// </summary>
        private readonly MainForm _mainForm;
        #region Constructor

        /// <summary>
        /// Fills every control from Settings.Default after InitializeComponent has wired the change
        /// handlers, so each assignment below also fires its handler and writes the same value back
        /// to the settings.
        /// </summary>
        public PropertiesExtractTextAsXML(MainForm mainForm)
        {
            _mainForm = mainForm;
            //
            // This call is required by the Windows Form Designer.
            //
            InitializeComponent();

            // The stored float is cast to decimal and must fall inside the NumericUpDown's default
            // range of 0 to 100, because Value throws on anything outside Minimum..Maximum.
            nudSpaceRatioBetweenColumns.Value = (decimal)Settings.Default.DetectNewColumnBySpacesRatio;
            cbPreserveFormatting.Checked = Settings.Default.PreserveFormattingOnTextExtraction;
            cbTrimSpaces.Checked = Settings.Default.TrimSpaces;
            cbAutoAlignColumnsToHeader.Checked = Settings.Default.AutoAlignColumnsToHeader;

            // Items are added in enum declaration order and the saved enum is cast straight to an
            // index, so the mapping holds only while the enum values run 0, 1, 2 and so on in that
            // order; the SelectedIndexChanged handlers cast back the same way.
            foreach (var item in Enum.GetValues(typeof(ColumnDetectionMode)))
                cmbColumnDetectionMode.Items.Add(mainForm._(item.ToString()));
            cmbColumnDetectionMode.SelectedIndex = (int)Settings.Default.ColumnDetectionMode;

            foreach (var item in Enum.GetValues(typeof(LineGroupingMode)))
                cmbLineGroupingMode.Items.Add(mainForm._(item.ToString()));
            cmbLineGroupingMode.SelectedIndex = (int)Settings.Default.LineGroupingMode;

            foreach (var item in Enum.GetValues(typeof(OCRMode)))
                cmbOCRMode.Items.Add(mainForm._(item.ToString()));
            cmbOCRMode.SelectedIndex = (int)Settings.Default.OCRMode;

            // Items are labels for the codes in _availableLanguages, added in the same order, so a
            // combo index is also an index into that list; IndexOf gives -1 when the saved code is
            // not in the list, which leaves no item selected.
            foreach (var language in _availableLanguages)
                cmbOCRLanguage.Items.Add(OCRLanguages.GetLabelByCode(language));
            cmbOCRLanguage.SelectedIndex = _availableLanguages.IndexOf(Settings.Default.OCRLanguage);

            // Set through Text rather than SelectedIndex, so a saved resolution that is not one of
            // the preset items still shows, and it passes through cmbOCRResolution_TextChanged.
            cmbOCRResolution.Text = Settings.Default.OCRResolution.ToString(CultureInfo.InvariantCulture);

            cbOCRDeskew.Checked = Settings.Default.OCRDeskew;
            cbOCRDilate.Checked = Settings.Default.OCRDilate;
            cbOCRRemoveVerticalLines.Checked = Settings.Default.OCRRemoveVerticalLines;
            cbOCRRemoveHorizontalLines.Checked = Settings.Default.OCRRemoveHorizontalLines;
            cbOCRMedian.Checked = Settings.Default.OCRMedian;
            cbOCRGammaCorrection.Checked = Settings.Default.OCRGammaCorrection;

            // Only the first selection rectangle is shown; with Left 10, Top 20.5, Width 100,
            // Height 50 the label reads "10.00, 20.50, 100.00, 50.00", with a point as decimal
            // separator in every locale.
            var rect = _mainForm.SelectionInPoints;
            lblSelection.Text = (rect.Length > 0) ? string.Format(CultureInfo.InvariantCulture, "{0:0.00}, {1:0.00}, {2:0.00}, {3:0.00}", rect[0].Left, rect[0].Top, rect[0].Width, rect[0].Height) : "No area selected";
            // A true ExtractXMLFromPageRangeChecked selects the current-page button, not the range
            // button; the click handlers and both extraction handlers read the flag the same way.
            rbExtractCurrentPage.Checked = Settings.Default.ExtractXMLFromPageRangeChecked;
            rbExtractPageRange.Checked = !Settings.Default.ExtractXMLFromPageRangeChecked;
            // Maximum is set before Value because NumericUpDown rejects a Value outside its range;
            // with no document the range collapses to 1..1. A 12-page file gives From 1 and To 12,
            // so the default range is the whole document.
            nudFromPage.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
            nudFromPage.Value = 1;
            nudFromPage.Enabled = rbExtractPageRange.Checked;
            nudToPage.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
            nudToPage.Value = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
            nudToPage.Enabled = rbExtractPageRange.Checked;

            // Both button frames turn green with a document loaded and red without one; the
            // buttons stay clickable, and their handlers then offer to open a file instead.
            pnlExtractText.BackColor = pnlExtractXml.BackColor = (_mainForm.IsDocumentLoaded) ? Color.LimeGreen : Color.Red;
            // From here on the panel follows the main form: selection edits update the label, and
            // a newly loaded or closed document resets the page range.
            _mainForm.SelectionChanged += _mainForm_SelectionChanged;
            _mainForm.DocumentChanged += _mainForm_DocumentChanged;
        }

        /// <summary>
        /// Redraws the selection label with the same first-rectangle format as the constructor.
        /// </summary>
        private void _mainForm_SelectionChanged(object sender, EventArgs e)
        {
            var rect = _mainForm.SelectionInPoints;
            lblSelection.Text = (rect.Length > 0) ? string.Format(CultureInfo.InvariantCulture, "{0:0.00}, {1:0.00}, {2:0.00}, {3:0.00}", rect[0].Left, rect[0].Top, rect[0].Width, rect[0].Height) : "No area selected";
        }

        /// <summary>
        /// Resets the page range to the whole new document, or to 1..1 when none is loaded, and
        /// recolors the button frames. Setting Maximum first clamps any larger current Value, so
        /// the following Value assignments always fall in range.
        /// </summary>
        private void _mainForm_DocumentChanged(object sender, EventArgs e)
        {
            if (_mainForm.IsDocumentLoaded)
            {
                nudFromPage.Maximum = _mainForm.PageCount;
                nudFromPage.Value = 1;
                nudToPage.Maximum = _mainForm.PageCount;
                nudToPage.Value = _mainForm.PageCount;
            }
            else
            {
                nudFromPage.Maximum = 1;
                nudFromPage.Value = 1;
                nudToPage.Maximum = 1;
                nudToPage.Value = 1;
            }
            pnlExtractText.BackColor = pnlExtractXml.BackColor = (_mainForm.IsDocumentLoaded) ? Color.LimeGreen : Color.Red;
        }

        #endregion

        #region Control events

        /// <summary>
        /// Each option handler writes straight into Settings.Default; the extraction handlers read
        /// the settings, not the controls, so a control only takes effect through its handler.
        /// </summary>
        private void nudSpaceRatioBetweenColumns_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default.DetectNewColumnBySpacesRatio = (float)nudSpaceRatioBetweenColumns.Value;
        }

        private void cbPreserveFormatting_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.PreserveFormattingOnTextExtraction = cbPreserveFormatting.Checked;
        }

        private void cbTrimSpaces_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.TrimSpaces = cbTrimSpaces.Checked;
        }

        private void cbAutoAlignColumnsToHeader_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.AutoAlignColumnsToHeader = cbAutoAlignColumnsToHeader.Checked;
        }

        /// <summary>
        /// Casts the index back to the enum, relying on the same index-equals-value order used when
        /// the items were added.
        /// </summary>
        private void cmbLineGroupingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default.LineGroupingMode = (LineGroupingMode)cmbLineGroupingMode.SelectedIndex;
        }

        private void cmbColumnDetectionMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default.ColumnDetectionMode = (ColumnDetectionMode)cmbColumnDetectionMode.SelectedIndex;
        }

        private void cmbOCRMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRMode = (OCRMode)cmbOCRMode.SelectedIndex;
        }

        /// <summary>
        /// Maps the combo index back to the language code through the parallel _availableLanguages
        /// list.
        /// </summary>
        private void cmbOCRLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRLanguage = _availableLanguages[cmbOCRLanguage.SelectedIndex];
        }

        /// <summary>
        /// Fires when a list item is picked, and every preset item is a plain number, so the
        /// conversion here parses.
        /// </summary>
        private void cmbOCRResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRResolution = Convert.ToInt32(cmbOCRResolution.Text);
        }

        /// <summary>
        /// Covers typed text as well; partial or non-numeric input such as "" or "15x" fails
        /// TryParse and leaves the last valid resolution in the settings.
        /// </summary>
        private void cmbOCRResolution_TextChanged(object sender, EventArgs e)
        {
            int resolution;
            if (int.TryParse(cmbOCRResolution.Text, out resolution))
                Settings.Default.OCRResolution = resolution;
        }

        private void cbOCRDeskew_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRDeskew = cbOCRDeskew.Checked;
        }

        private void cbOCRDilate_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRDilate = cbOCRDilate.Checked;
        }

        private void cbOCRRemoveVerticalLines_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRRemoveVerticalLines = cbOCRRemoveVerticalLines.Checked;
        }

        private void cbOCRRemoveHorizontalLines_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRRemoveHorizontalLines = cbOCRRemoveHorizontalLines.Checked;
        }

        private void cbOCRMedian_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRMedian = cbOCRMedian.Checked;
        }

        private void cbOCRGammaCorrection_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.OCRGammaCorrection = cbOCRGammaCorrection.Checked;
        }

        /// <summary>
        /// AutoCheck is off on both radio buttons, so these two handlers keep them exclusive by
        /// hand and store the mode; true in the setting means current page.
        /// </summary>
        private void rbExtractCurrentPage_Click(object sender, EventArgs e)
        {
            rbExtractCurrentPage.Checked = true;
            rbExtractPageRange.Checked = false;
            nudFromPage.Enabled = false;
            nudToPage.Enabled = false;
            Settings.Default.ExtractXMLFromPageRangeChecked = true;
        }

        /// <summary>
        /// Switches to range mode and enables the From and To boxes; the false flag makes
        /// btnExtractXml_Click save the From..To pages.
        /// </summary>
        private void rbExtractPageRange_Click(object sender, EventArgs e)
        {
            rbExtractCurrentPage.Checked = false;
            rbExtractPageRange.Checked = true;
            nudFromPage.Enabled = true;
            nudToPage.Enabled = true;
            Settings.Default.ExtractXMLFromPageRangeChecked = false;
        }

        /// <summary>
        /// Checks state, asks for a target file, configures a fresh extractor from the settings and
        /// selection, saves either the current page or the page range, then optionally writes the
        /// settings beside the XML and opens the result.
        /// </summary>
        private void btnExtractXml_Click(object sender, EventArgs e)
        {
            // Shift is read at click time, before the save dialog changes which keys are held; it
            // decides whether an INI file of the settings is written next to the XML.
            var extractXMLToFile = (ModifierKeys & Keys.Shift) != 0;

            if (!_mainForm.IsDocumentLoaded)
            {
                 // Offers the main form's open command instead of extracting; the handler returns
                 // either way, so a newly opened file needs another click.
                 if (MessageBox.Show("Document not loaded!\r\n\r\nWould you like to select a PDF document for processing?", AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    _mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty);
                return;
            }

            // Each box is 1-based and bounded by the page count, so only an inverted range needs
            // rejecting here.
            if (nudFromPage.Value > nudToPage.Value)
            {
                MessageBox.Show("'To' value can't be less than 'From' value!");
                return;
            }

            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Save extracted text as XML...";
            saveFileDialog.Filter = "Text files (*.xml)|*.xml|All files (*.*)|*.*";
            saveFileDialog.DefaultExt = ".xml";
            // Defaults the name to the PDF's base name with .xml, so report.pdf becomes
            // report.xml, starting in the last folder used.
            saveFileDialog.FileName = Path.GetFileNameWithoutExtension(_mainForm.PDFFile) + ".xml";
            saveFileDialog.InitialDirectory = Settings.Default.LastSaveFolder;
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // The folder is stored before extraction so the OpenOutputFolder step below opens
            // where the file went.
            Settings.Default.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);

            // The wait cursor is set on the main form and reset in finally, so an exception from
            // the extractor cannot leave it showing.
            _mainForm.Cursor = Cursors.WaitCursor;

            try
            {
                // A new extractor per click, disposed by using; every option comes from
                // Settings.Default, and a filter is added only for each checked OCR box.
                using (XMLExtractor extractor = new XMLExtractor(Globals.DemoRegistrationName, Globals.DemoRegistrationKey))
                {
                    extractor.DetectNewColumnBySpacesRatio = Settings.Default.DetectNewColumnBySpacesRatio;
                    extractor.PreserveFormattingOnTextExtraction = Settings.Default.PreserveFormattingOnTextExtraction;
                    extractor.TrimSpaces = Settings.Default.TrimSpaces;
                    extractor.ColumnDetectionMode = Settings.Default.ColumnDetectionMode;
                    extractor.LineGroupingMode = Settings.Default.LineGroupingMode;
                    extractor.AutoAlignColumnsToHeader = Settings.Default.AutoAlignColumnsToHeader;
                    extractor.Password = _mainForm.Password;
                    extractor.OCRMode = Settings.Default.OCRMode;
                    extractor.OCRLanguage = Settings.Default.OCRLanguage;
                    extractor.OCRResolution = Settings.Default.OCRResolution;
                    if (Settings.Default.OCRDeskew) extractor.OCRImagePreprocessingFilters.AddDeskew();
                    if (Settings.Default.OCRDilate) extractor.OCRImagePreprocessingFilters.AddDilate();
                    if (Settings.Default.OCRRemoveVerticalLines) extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
                    if (Settings.Default.OCRRemoveHorizontalLines) extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
                    if (Settings.Default.OCRMedian) extractor.OCRImagePreprocessingFilters.AddMedian();
                    if (Settings.Default.OCRGammaCorrection) extractor.OCRImagePreprocessingFilters.AddGammaCorrection();
                    // Only the first selection rectangle limits extraction; with no selection no
                    // area is set.
                    if (_mainForm.SelectionInPoints.Length>0) extractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);
                    extractor.LoadDocumentFromFile(_mainForm.PDFFile);
                    if (Settings.Default.ExtractXMLFromPageRangeChecked)
                    {
                        // Current-page mode also hands the detected columns to the main form and
                        // repaints the viewer with them.
                        extractor.SavePageXMLToFile(_mainForm.CurrentPageIndex, saveFileDialog.FileName);
                        _mainForm.ExtractionColumns = extractor.ExtractionColumns;
                        _mainForm.InvalidatePdfViewerControl();
                    }
                    else
                    {
                        // Range mode converts the 1-based boxes to the 0-based indexes the
                        // extractor takes: From 3, To 5 saves pages 2 to 4.
                        extractor.SaveXMLToFile((int)nudFromPage.Value-1, (int)nudToPage.Value-1, saveFileDialog.FileName);
                    }

                    if (extractXMLToFile)
                    {
                        // Records the extractor's effective settings in an INI file named after
                        // the XML plus Globals.TextExtractionSettingsIniFileExtension; the
                        // password entry is written as an empty string rather than copied.
                        var iniFile = new IniFile();
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFileDetectNewColumnBySpacesRatio, Convert.ToString(extractor.DetectNewColumnBySpacesRatio));
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFilePreserveFormattingOnTextExtraction, Convert.ToString(extractor.PreserveFormattingOnTextExtraction));
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFileTrimSpaces, Convert.ToString(extractor.TrimSpaces));
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFileColumnDetectionMode, Convert.ToString(extractor.ColumnDetectionMode));
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFileLineGroupingMode, Convert.ToString(extractor.LineGroupingMode));
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFileAutoAlignColumnsToHeader, Convert.ToString(extractor.AutoAlignColumnsToHeader));
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFilePassword, "");
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFileOCRMode, Convert.ToString(extractor.OCRMode));
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFileOCRLanguage, Convert.ToString(extractor.OCRLanguage));
                        iniFile.SetKeyValue(Globals.TextExtractionSettingsIniSection, Globals.LocationOfFieldInTemplateFileOCRResolution, Convert.ToString(extractor.OCRResolution));
                        iniFile.Save(saveFileDialog.FileName + Globals.TextExtractionSettingsIniFileExtension);
                    }

                    // Process.Start hands each path to the shell, so the file opens in its
                    // associated program and the folder in the file browser.
                    if (Settings.Default.OpenOutputFile) Process.Start(saveFileDialog.FileName);
                    if (Settings.Default.OpenOutputFolder) Process.Start(Settings.Default.LastSaveFolder);

                    // Only in current-page mode with OCR off does the extractor's recommendation
                    // for that page trigger a six-second hint beside the OCR mode combo.
                    if (Settings.Default.ExtractXMLFromPageRangeChecked &&
                        extractor.OCRMode == OCRMode.Off &&
                        extractor.IsOCRRecommendedForPage(_mainForm.CurrentPageIndex))
                        toolTipError.Show("OCR is recommended to extract text from this page. Please check 'OCR' group for more settings", cmbOCRMode, cmbOCRMode.Location, 6000);
                }
            }
            catch (Exception ex)
            {
                // Any failure in configuring, loading or saving ends up here as a message titled
                // with the control's AccessibleDescription.
                MessageBox.Show(ex.Message, AccessibleDescription);
            }
            finally
            {
                _mainForm.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Extracts the current page only, as XML text put on the clipboard, ignoring the page
        /// range and the Shift key.
        /// </summary>
        private void btnExtractText_Click(object sender, EventArgs e)
        {
            if (!_mainForm.IsDocumentLoaded)
            {
                if (MessageBox.Show("Document not loaded!\r\n\r\nWould you like to select a PDF document for processing?", AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    _mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty);
                return;
            }

            _mainForm.Cursor = Cursors.WaitCursor;

            try
            {
                using (XMLExtractor extractor = new XMLExtractor(Globals.DemoRegistrationName, Globals.DemoRegistrationKey))
                {
                    extractor.DetectNewColumnBySpacesRatio = Settings.Default.DetectNewColumnBySpacesRatio;
                    extractor.PreserveFormattingOnTextExtraction = Settings.Default.PreserveFormattingOnTextExtraction;
                    extractor.TrimSpaces = Settings.Default.TrimSpaces;
                    extractor.ColumnDetectionMode = Settings.Default.ColumnDetectionMode;
                    extractor.LineGroupingMode = Settings.Default.LineGroupingMode;
                    extractor.AutoAlignColumnsToHeader = Settings.Default.AutoAlignColumnsToHeader;
                    extractor.Password = _mainForm.Password;
                    extractor.OCRMode = Settings.Default.OCRMode;
                    extractor.OCRLanguage = Settings.Default.OCRLanguage;
                    extractor.OCRResolution = Settings.Default.OCRResolution;
                    if (Settings.Default.OCRDeskew) extractor.OCRImagePreprocessingFilters.AddDeskew();
                    if (Settings.Default.OCRDilate) extractor.OCRImagePreprocessingFilters.AddDilate();
                    if (Settings.Default.OCRRemoveVerticalLines) extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
                    if (Settings.Default.OCRRemoveHorizontalLines) extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
                    if (Settings.Default.OCRMedian) extractor.OCRImagePreprocessingFilters.AddMedian();
                    if (Settings.Default.OCRGammaCorrection) extractor.OCRImagePreprocessingFilters.AddGammaCorrection();
                    if (_mainForm.SelectionInPoints.Length > 0) extractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);
                    extractor.LoadDocumentFromFile(_mainForm.PDFFile);
                    // GetXMLFromPage takes the main form's current page index as it stands, the
                    // same index the XML file path uses.
                    string result = extractor.GetXMLFromPage(_mainForm.CurrentPageIndex);

                    // Clipboard.SetText throws on a null or empty string, so an empty result
                    // leaves the clipboard untouched.
                    if (!string.IsNullOrEmpty(result)) Clipboard.SetText(result);

                    _mainForm.ExtractionColumns = extractor.ExtractionColumns;
                    _mainForm.InvalidatePdfViewerControl();

                    // Shows either the OCR hint at the OCR mode combo or, otherwise, a clipboard
                    // notice near the mouse, converted to main-form coordinates, each for six
                    // seconds.
                    if (Settings.Default.ExtractXMLFromPageRangeChecked &&
                        extractor.OCRMode == OCRMode.Off &&
                        extractor.IsOCRRecommendedForPage(_mainForm.CurrentPageIndex))
                        toolTipError.Show("OCR is recommended to extract text from this page. Please check 'OCR' group for more settings", cmbOCRMode, cmbOCRMode.Location, 6000);
                    else toolTipError.Show("Text coppied to clipboard. Hold Shitft key to output as XML into file.", _mainForm, _mainForm.PointToClient(System.Windows.Forms.Control.MousePosition), 6000);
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

        /// <summary>
        /// The copy handlers are reachable only through contextMenu, whose Opening handler cancels
        /// when there is no selection, so rect[0] exists here.
        /// </summary>
        private void miCopyParentheses_Click(object sender, EventArgs e)
        {
            var rect = _mainForm.SelectionInPoints;
            Clipboard.SetText(string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", rect[0].Left, rect[0].Top, rect[0].Width, rect[0].Height));
            System.Media.SystemSounds.Beep.Play();
        }

        private void miCopyBraces_Click(object sender, EventArgs e)
        {
            var rect = _mainForm.SelectionInPoints;
            // Doubled braces are literals, so the output looks like "{10.00, 20.50, 100.00,
            // 50.00}".
            Clipboard.SetText(string.Format(CultureInfo.InvariantCulture, "{{{0:0.00}, {1:0.00}, {2:0.00}, {3:0.00}}}", rect[0].Left, rect[0].Top, rect[0].Width, rect[0].Height));
            System.Media.SystemSounds.Beep.Play();
        }


        private void miCopyZeroLeft_Click(object sender, EventArgs e)
        {
            var rect = _mainForm.SelectionInPoints;
            // The left value is still passed, but the format writes a literal 0 in its place,
            // giving text such as "0, 20.50, 100.00, 50.00".
            Clipboard.SetText(string.Format(CultureInfo.InvariantCulture, "0, {1:0.00}, {2:0.00}, {3:0.00}", rect[0].Left, rect[0].Top, rect[0].Width, rect[0].Height));
            System.Media.SystemSounds.Beep.Play();
        }

        /// <summary>
        /// A left click opens the same menu as a right click, at the cursor, and its Opening
        /// handler still runs first.
        /// </summary>
        private void lblSelection_Click(object sender, EventArgs e)
        {
            lblSelection.ContextMenuStrip.Show(Control.MousePosition);
        }

        /// <summary>
        /// Cancelling with no selection both hides the menu and keeps the copy handlers from
        /// reading rect[0]; otherwise each item's text is rebuilt to preview the current rectangle.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            var rect = _mainForm.SelectionInPoints;
            if (rect.Length == 0)
            {
                e.Cancel = true;
                return;
            }
            miCopyParentheses.Text = string.Format(CultureInfo.InvariantCulture, "Copy ({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", rect[0].Left, rect[0].Top, rect[0].Width, rect[0].Height);
            miCopyBraces.Text = string.Format(CultureInfo.InvariantCulture, "Copy {{{0:0.00}, {1:0.00}, {2:0.00}, {3:0.00}}}", rect[0].Left, rect[0].Top, rect[0].Width, rect[0].Height);
            miCopyZeroLeft.Text = string.Format(CultureInfo.InvariantCulture, "Copy (0, {1:0.00}, {2:0.00}, {3:0.00})", rect[0].Left, rect[0].Top, rect[0].Width, rect[0].Height);
        }

        /// <summary>
        /// Closes the form that hosts this panel, if there is one.
        /// </summary>
        private void btnHide_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Form form = FindForm();
            if (form != null)
                form.Close();
        }

        /// <summary>
        /// Opens the extraction form modally with this panel as its argument and disposes it after
        /// it closes.
        /// </summary>
        private void btnShowExtractForm_Click(object sender, EventArgs e)
        {
            using (ExtractExtractTextAsXMLForm form = new ExtractExtractTextAsXMLForm(this))
                form.ShowDialog();
        }

        /// <summary>
        /// Saves the current page's OCR debug image as JPEG, using a TextExtractor set up only with
        /// password, resolution, filters and the selection, not OCR mode or language.
        /// </summary>
        private void btnSaveDebugOCRImage_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Title = ("Choose file name for debug image...");
            saveFileDialog1.Filter = ("Image file (*.jpg)|*.jpg");
            saveFileDialog1.DefaultExt = ".jpg";
            saveFileDialog1.FileName = "Image.jpg";

            saveFileDialog1.InitialDirectory = Settings.Default.LastSaveFolder;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            Settings.Default.LastSaveFolder = Path.GetDirectoryName(saveFileDialog1.FileName);

            _mainForm.Cursor = Cursors.WaitCursor;

            try
            {
                using (TextExtractor extractor = new TextExtractor(Globals.DemoRegistrationName, Globals.DemoRegistrationKey))
                {
                    extractor.Password = _mainForm.Password;
                    extractor.OCRResolution = (Settings.Default.OCRResolution);
                    if (Settings.Default.OCRDeskew) extractor.OCRImagePreprocessingFilters.AddDeskew();
                    if (Settings.Default.OCRDilate) extractor.OCRImagePreprocessingFilters.AddDilate();
                    if (Settings.Default.OCRRemoveVerticalLines) extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
                    if (Settings.Default.OCRRemoveHorizontalLines) extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
                    if (Settings.Default.OCRMedian) extractor.OCRImagePreprocessingFilters.AddMedian();
                    if (Settings.Default.OCRGammaCorrection) extractor.OCRImagePreprocessingFilters.AddGammaCorrection();
                    if (_mainForm.SelectionInPoints.Length > 0) extractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);
                    extractor.LoadDocumentFromFile(_mainForm.PDFFile);
                    // Uses the same current page index as the other extractions.
                    extractor.SaveDebugOCRImage(_mainForm.CurrentPageIndex, saveFileDialog1.FileName);
                    if (Settings.Default.OpenOutputFile) Process.Start(saveFileDialog1.FileName);
                    if (Settings.Default.OpenOutputFolder) Process.Start(Settings.Default.LastSaveFolder);
                }
            }
            catch (Exception ex)
            {
                // Errors here get their own message title instead of AccessibleDescription.
                MessageBox.Show(ex.Message, "Extract OCR debug image.");
            }
            finally
            {
                _mainForm.Cursor = Cursors.Default;
            }
        }

        #endregion
    }
}
