/*
 * Edits the HTML-conversion settings stored in AppStartup.MainConfig and converts the main form's
 * open document to HTML with an HTMLExtractor. The constructor fills the combo boxes from library
 * enums, copies each stored setting into its control, enables only the controls of the chosen
 * extraction mode and subscribes to the main form's document and selection events. Each control
 * handler writes its value straight back to MainConfig, so btnConvert_Click builds the extractor
 * from the config rather than from the controls. The first rectangle of the main form's selection,
 * in points, is both the conversion area and the source of the clipboard copy commands.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Diagnostics;

using Bytescout.PDF2HTML;

namespace SelnoVo
{
	internal class PropertiesConvertToHTML : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Source of the document facts this panel reads: load state, page count, path, password,
		/// current page index and selection rectangles.
		/// </summary>
		private readonly MainForm _mainForm;

		private System.Windows.Forms.CheckBox cbTextFromControls;
		private System.Windows.Forms.CheckBox cbHightTextPos;
		private System.Windows.Forms.CheckBox cbSimpleConvert;
		private System.Windows.Forms.RadioButton rbSimpleExtractorMode;
		private System.Windows.Forms.RadioButton rbAdvancedHtmlLayout;
		private System.Windows.Forms.NumericUpDown udNewTextRatio;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbNewTextRatio;
		public System.Windows.Forms.CheckBox cbColumnByColumn;
		private System.Windows.Forms.CheckBox cbMergeSpans;
		private System.Windows.Forms.CheckBox cbSkipWhiteSpaces;
		private System.Windows.Forms.CheckBox cbFonts;
		public System.Windows.Forms.CheckBox cbUnwrap;
		public System.Windows.Forms.CheckBox cbRemoveHyphenation;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbImageFormats;
		private System.Windows.Forms.Panel panelConvert;
		private System.Windows.Forms.Button btnConvert;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.RadioButton radioConvertPage;
		private System.Windows.Forms.GroupBox gbArea;
		private System.Windows.Forms.Label lblArea;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _tsArea;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem _tsCopySelectionForPageAPI;
		private System.Windows.Forms.ToolStripMenuItem _tsCopySelectionForArea;
		private System.Windows.Forms.ToolStripMenuItem _tsCopySelectionForXMLSelection;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbDetectColumnMode;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cbLineGroupingMode;
		private System.Windows.Forms.NumericUpDown pagesTo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown pagesFrom;
		private System.Windows.Forms.RadioButton radioConvertPages;

		public PropertiesConvertToHTML(MainForm mainForm)
		{
			_mainForm = mainForm;

			InitializeComponent();

			// Image format names are added in GetNames order, so an item's index matches the
			// enum's value only while the values run 0, 1, 2 in that order; the constructor and
			// cbImageFormats_SelectedIndexChanged cast between index and value on that basis.
			string[] names = Enum.GetNames(typeof(Bytescout.PDF2HTML.OutputImageFormat));

			foreach (string name in names)
				cbImageFormats.Items.Add(name);

			// Exactly one mode radio ends up checked: Advanced when the stored mode is
			// HTMLWithCSS, Simple for any other mode.
			rbAdvancedHtmlLayout.Checked = AppStartup.MainConfig.ExtractionMode == HTMLExtractionMode.HTMLWithCSS;
			rbSimpleExtractorMode.Checked = AppStartup.MainConfig.ExtractionMode != HTMLExtractionMode.HTMLWithCSS;
			// InitializeComponent has already wired the CheckedChanged, ValueChanged and
			// SelectedIndexChanged handlers, so each assignment below that changes a control's
			// value fires its handler, which writes the same value back to MainConfig.
			cbHightTextPos.Checked = AppStartup.MainConfig.HightTextPos;
			cbTextFromControls.Checked = AppStartup.MainConfig.TextFromControls;
			cbSimpleConvert.Checked = AppStartup.MainConfig.SimpleConvert;
			cbColumnByColumn.Checked = AppStartup.MainConfig.ColumnByColumn;
			// The float setting becomes a decimal; a stored value outside the control's Minimum
			// and Maximum makes this assignment throw.
			udNewTextRatio.Value = (decimal)AppStartup.MainConfig.NewTextRatio;
			cbMergeSpans.Checked = AppStartup.MainConfig.MergeSpans;
			cbSkipWhiteSpaces.Checked = AppStartup.MainConfig.SkipWhiteSpaces;
			cbFonts.Checked = AppStartup.MainConfig.FonstAsImages;
			cbImageFormats.SelectedIndex = (int)AppStartup.MainConfig.ImageOuputFormat;
			cbUnwrap.Checked = AppStartup.MainConfig.Unwrap;
			cbRemoveHyphenation.Checked = AppStartup.MainConfig.RemoveHyphenation;

			// Translated names are shown, but the list position is what gets cast back to
			// ColumnDetectionMode, so item order must follow the enum's values.
			foreach (Bytescout.PDFExtractor.ColumnDetectionMode columnMode in Enum.GetValues(typeof(Bytescout.PDFExtractor.ColumnDetectionMode)))
			{
				cmbDetectColumnMode.Items.Add(Localization.Translate(columnMode.ToString()));
			}

			cmbDetectColumnMode.SelectedIndex = (int)AppStartup.MainConfig.ColumnDetectionMode;

			// As with column modes, the item index is cast back to LineGroupingMode both below and
			// in cbLineGroupingMode_SelectedIndexChanged.
			foreach (Bytescout.PDF2HTML.LineGroupingMode val in Enum.GetValues(typeof(Bytescout.PDF2HTML.LineGroupingMode)))
			{
				cbLineGroupingMode.Items.Add(Localization.Translate(val.ToString()));
			}

			cbLineGroupingMode.SelectedIndex = (int)AppStartup.MainConfig.HTMLLineGroupingMode;

			// Advanced-layout options are usable only in Advanced HTML Layout and the remaining
			// options only in simplest-HTML mode; the two mode click handlers repeat this same
			// split.
			cbHightTextPos.Enabled = rbAdvancedHtmlLayout.Checked;
			cbTextFromControls.Enabled = rbAdvancedHtmlLayout.Checked;
			cbSimpleConvert.Enabled = rbAdvancedHtmlLayout.Checked;
			cbColumnByColumn.Enabled = rbSimpleExtractorMode.Checked;
			udNewTextRatio.Enabled = rbSimpleExtractorMode.Checked;
			cbMergeSpans.Enabled = rbSimpleExtractorMode.Checked;
			cbSkipWhiteSpaces.Enabled = rbSimpleExtractorMode.Checked;
			cbFonts.Enabled = rbSimpleExtractorMode.Checked;
			cmbDetectColumnMode.Enabled = rbSimpleExtractorMode.Checked;
			cbLineGroupingMode.Enabled = rbSimpleExtractorMode.Checked;
			cbUnwrap.Enabled = rbSimpleExtractorMode.Checked;
			cbRemoveHyphenation.Enabled = rbSimpleExtractorMode.Checked;

			// These radios have AutoCheck off, so both states are set explicitly to keep exactly
			// one checked.
			radioConvertPage.Checked = AppStartup.MainConfig.ConvertCurrentPage;
			radioConvertPages.Checked = !AppStartup.MainConfig.ConvertCurrentPage;

			// Maximum is set before Value so the value always fits; with the designer's Minimum of
			// 1, no document gives a fixed 1..1 range, while a 12-page document gives 1 to 12.
			pagesFrom.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			pagesFrom.Value = 1;
			pagesFrom.Enabled = radioConvertPages.Checked;

			pagesTo.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			pagesTo.Value = (decimal)(_mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1);
			pagesTo.Enabled = radioConvertPages.Checked;

			// Green marks a loaded document, red marks none; in the red case btnConvert_Click
			// offers to open one instead of converting.
			panelConvert.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			lblArea.Text = GetCurrentAreaString();

			// Keeps the Convert panel colour, the page range and the area label in step with the main form after
			// construction.
			_mainForm.DocumentChanged += new EventHandler(_mainForm_DocumentChanged);
			_mainForm.SelectionChanged += _mainForm_SelectionChanged;
		}

		/// <summary>
		/// Reports only the first selection rectangle; invariant culture keeps a dot as decimal
		/// separator, e.g. "Left: 72, Top: 100.5, Width: 200, Height: 50" under any locale.
		/// </summary>
		private string GetCurrentAreaString()
		{
			RectangleF[] selections = _mainForm.SelectionInPoints;

			if (selections.Length == 0)
				return "Whole page";

			return string.Format("Left: {0}, Top: {1}, Width: {2}, Height: {3}",
				selections[0].Left.ToString(CultureInfo.InvariantCulture), selections[0].Top.ToString(CultureInfo.InvariantCulture), selections[0].Width.ToString(CultureInfo.InvariantCulture), selections[0].Height.ToString(CultureInfo.InvariantCulture));
		}

		private void _mainForm_DocumentChanged(object sender, EventArgs e)
		{
			// The range resets to the whole new document, as in the constructor.
			pagesFrom.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			// Maximum is lowered before Value is reset, so moving from a 12-page to a 3-page
			// document first pulls a larger value down to 3 and then sets the range 1 to 3.
			pagesFrom.Value = 1;
			pagesTo.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			pagesTo.Value = (decimal)(_mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1);
			panelConvert.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
		}

		/// <summary>
		/// The change kind and index are ignored; the label is always rebuilt from the whole
		/// current selection.
		/// </summary>
		private void _mainForm_SelectionChanged(object sender, Bytescout.PDFViewer.SelectionChange change, int index)
		{
			lblArea.Text = GetCurrentAreaString();
		}

		/// <summary>
		/// The mode radios have AutoCheck off, so this Click handler checks one and unchecks the
		/// other itself, enables the simplest-HTML options, disables the advanced ones and stores
		/// PlainHTML.
		/// </summary>
		private void rbSimpleExtractorMode_Click(object sender, EventArgs e)
		{
			rbAdvancedHtmlLayout.Checked = false;
			rbSimpleExtractorMode.Checked = true;

			cbHightTextPos.Enabled = false;
			cbTextFromControls.Enabled = false;
			cbSimpleConvert.Enabled = false;
			cbColumnByColumn.Enabled = true;
			udNewTextRatio.Enabled = true;
			cbMergeSpans.Enabled = true;
			cbSkipWhiteSpaces.Enabled = true;
			cbFonts.Enabled = true;
			cmbDetectColumnMode.Enabled = true;
			cbLineGroupingMode.Enabled = true;
			cbUnwrap.Enabled = true;
			cbRemoveHyphenation.Enabled = true;

			AppStartup.MainConfig.ExtractionMode = HTMLExtractionMode.PlainHTML;
		}

		/// <summary>
		/// Mirror of rbSimpleExtractorMode_Click: enables the advanced options, disables the simple
		/// ones and stores HTMLWithCSS.
		/// </summary>
		private void rbAdvancedHtmlLayout_Click(object sender, EventArgs e)
		{
			rbAdvancedHtmlLayout.Checked = true;
			rbSimpleExtractorMode.Checked = false;

			cbHightTextPos.Enabled = true;
			cbTextFromControls.Enabled = true;
			cbSimpleConvert.Enabled = true;
			cbColumnByColumn.Enabled = false;
			udNewTextRatio.Enabled = false;
			cbMergeSpans.Enabled = false;
			cbSkipWhiteSpaces.Enabled = false;
			cbFonts.Enabled = false;
			cmbDetectColumnMode.Enabled = false;
			cbLineGroupingMode.Enabled = false;
			cbUnwrap.Enabled = false;
			cbRemoveHyphenation.Enabled = false;

			AppStartup.MainConfig.ExtractionMode = HTMLExtractionMode.HTMLWithCSS;
		}

		private void cbHightTextPos_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.HightTextPos = cbHightTextPos.Checked;
		}

		private void cbSimpleConvert_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.SimpleConvert = cbSimpleConvert.Checked;
		}

		private void cbMergeText_CheckedChanged(object sender, System.EventArgs e)
		{
			AppStartup.MainConfig.MergeSpans = cbMergeSpans.Checked;
		}

		private void cbFonts_CheckedChanged(object sender, System.EventArgs e)
		{
			AppStartup.MainConfig.FonstAsImages = cbFonts.Checked;
		}

		private void cbColumnByColumn_CheckedChanged(object sender, System.EventArgs e)
		{
			AppStartup.MainConfig.ColumnByColumn = cbColumnByColumn.Checked;
		}

		private void udNewTextRatio_ValueChanged(object sender, System.EventArgs e)
		{
			// The decimal is narrowed to float; btnConvert_Click passes it on as
			// DetectNewColumnBySpacesRatio.
			AppStartup.MainConfig.NewTextRatio = (float)udNewTextRatio.Value;
		}

		private void cbTextFromControls_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.TextFromControls = cbTextFromControls.Checked;
		}

		private void cbSkipWhiteSpaces_CheckedChanged(object sender, System.EventArgs e)
		{
			AppStartup.MainConfig.SkipWhiteSpaces = cbSkipWhiteSpaces.Checked;
		}

		private void cbLineGroupingMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Relies on the items having been added in enum order by the constructor.
			AppStartup.MainConfig.HTMLLineGroupingMode = (Bytescout.PDF2HTML.LineGroupingMode)cbLineGroupingMode.SelectedIndex;
		}

		private void cmbDetectColumnMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.ColumnDetectionMode = (Bytescout.PDFExtractor.ColumnDetectionMode)cmbDetectColumnMode.SelectedIndex;
		}

		private void cbUnwrap_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.Unwrap = cbUnwrap.Checked;
		}

		private void cbRemoveHyphenation_CheckedChanged(object sender, EventArgs e)
		{
			AppStartup.MainConfig.RemoveHyphenation = cbRemoveHyphenation.Checked;
		}

		private void cbImageFormats_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Relies on the items having been added in GetNames order by the constructor.
			AppStartup.MainConfig.ImageOuputFormat = (OutputImageFormat)cbImageFormats.SelectedIndex;
		}

		/// <summary>
		/// Wired to Click rather than CheckedChanged; with AutoCheck off it sets both radios,
		/// disables the page range and stores ConvertCurrentPage.
		/// </summary>
		private void radioConvertPage_CheckedChanged(object sender, EventArgs e)
		{
			radioConvertPage.Checked = true;
			radioConvertPages.Checked = false;
			pagesFrom.Enabled = false;
			pagesTo.Enabled = false;

			AppStartup.MainConfig.ConvertCurrentPage = true;
		}

		/// <summary>
		/// Also wired to Click; selects range mode, enables both page boxes and clears
		/// ConvertCurrentPage.
		/// </summary>
		private void radioConvertPages_CheckedChanged(object sender, EventArgs e)
		{
			radioConvertPage.Checked = false;
			radioConvertPages.Checked = true;
			pagesFrom.Enabled = true;
			pagesTo.Enabled = true;

			AppStartup.MainConfig.ConvertCurrentPage = false;
		}

		private void btnConvert_Click(object sender, EventArgs e)
		{
			// With no document it only offers to open one and returns; even if the user opens a
			// file here, Convert must be clicked again.
			if (!_mainForm.IsDocumentLoaded)
			{
				DialogResult r = MessageBox.Show("Convert button without opened document: open the document now?", this.AccessibleDescription, MessageBoxButtons.YesNo);

				if (r == DialogResult.Yes)
				{
					_mainForm.OnOpenClick(this, EventArgs.Empty);
				}

				return;
			}

			SaveFileDialog dlg = new SaveFileDialog();

			dlg.Title = "Save result to";
			dlg.Filter = "HTML files (*.html;*.htm)|*.html;*.htm";
			dlg.DefaultExt = ".htm";
			// Suggests the document's name with an .htm extension, e.g. "report.pdf" becomes
			// "report.htm".
			dlg.FileName = Path.GetFileNameWithoutExtension(_mainForm.DocumentPath) + ".htm";
			dlg.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;

			// Cancelling returns before the wait cursor is set, so nothing needs restoring.
			if (dlg.ShowDialog() == DialogResult.OK)
				AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(dlg.FileName);
			else
				return;

			_mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				// The extractor is disposed when the using block ends, before the output file or
				// folder is opened below.
				using (var extractor = new HTMLExtractor("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
				{
					// Every option comes from MainConfig, which the control handlers keep current.
					extractor.ExtractColumnByColumn = AppStartup.MainConfig.ColumnByColumn;
					extractor.ExtractionMode = AppStartup.MainConfig.ExtractionMode;
					extractor.HighPrecisionTextPositioning = AppStartup.MainConfig.HightTextPos;
					extractor.ControlsAsText = AppStartup.MainConfig.TextFromControls;
					extractor.OptimizeImages = AppStartup.MainConfig.SimpleConvert;
					extractor.DetectNewColumnBySpacesRatio = AppStartup.MainConfig.NewTextRatio;
					extractor.PreserveFormattingOnTextExtraction = AppStartup.MainConfig.MergeSpans;
					extractor.AddFontStyleHTMLTagsToText = AppStartup.MainConfig.SkipWhiteSpaces;
					extractor.TrimSpaces = AppStartup.MainConfig.FonstAsImages;
					extractor.TextOrder = AppStartup.MainConfig.ColumnDetectionMode;
					extractor.LineGrouping = AppStartup.MainConfig.HTMLLineGroupingMode;
					extractor.Unwrap = AppStartup.MainConfig.Unwrap;
					extractor.RemoveHyphenation = AppStartup.MainConfig.RemoveHyphenation;

					// Password of the document the main form has open, so the extractor can load
					// it too.
					extractor.Password = _mainForm.DocumentPassword;
					extractor.OutputImageFormat = AppStartup.MainConfig.ImageOuputFormat;

					// The document must be loaded before the area is set and before either save
					// call.
					extractor.LoadDocumentFromFile(_mainForm.DocumentPath);

					// Only the first selection rectangle limits the area; with no selection the
					// whole page is converted.
					if (_mainForm.SelectionInPoints.Length > 0)
						extractor.SetExtractionArea(_mainForm.SelectionInPoints[0]);

					// The current page index is passed unchanged, while the range boxes are
					// 1-based and become zero-based, e.g. pages 2 to 5 give SaveText(1, 4).
					if (AppStartup.MainConfig.ConvertCurrentPage)
						extractor.SavePageToFile(_mainForm.CurrentPageIndex, dlg.FileName);
					else
						extractor.SaveText((int)pagesFrom.Value - 1, (int)pagesTo.Value - 1, dlg.FileName);
				}

				// Reached only when the save succeeded; an exception skips both openings.
				if (AppStartup.MainConfig.OpenOutputFile)
					Process.Start(dlg.FileName);

				// LastSaveFolder was just set from the chosen file's directory, so this opens the
				// output's folder.
				if (AppStartup.MainConfig.OpenOutputFolder)
					Process.Start(AppStartup.MainConfig.LastSaveFolder);
			}
			catch (Exception ex)
			{
				// Any failure while loading, saving or starting a process is shown with this
				// panel's AccessibleDescription as caption.
				MessageBox.Show(ex.Message, this.AccessibleDescription);
			}
			finally
			{
				// Runs on success, failure and return alike, so the main form never stays on the
				// wait cursor.
				_mainForm.Cursor = Cursors.Default;
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// Closes the form hosting this panel; if the panel has no form, nothing happens.
			Form parentFormToClose = this.FindForm();
			if (parentFormToClose != null)
				parentFormToClose.Close();
		}

		#region Crop copier

		/// <summary>
		/// Cancelling the opening when nothing is selected means the copy items can only be clicked
		/// while a selection exists, so their handlers can read selections[0].
		/// </summary>
		private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			RectangleF[] selections = _mainForm.SelectionInPoints;

			if (selections.Length == 0)
			{
				e.Cancel = true;
			}
			else
			{
				_tsCopySelectionForXMLSelection.Text = string.Format("Copy selection as XML extraction area",
					selections[0].Left.ToString(CultureInfo.InvariantCulture), selections[0].Top.ToString(CultureInfo.InvariantCulture), selections[0].Width.ToString(CultureInfo.InvariantCulture), selections[0].Height.ToString(CultureInfo.InvariantCulture));

				_tsCopySelectionForPageAPI.Text = string.Format("Copy selection as XML region for cropper",
					selections[0].Left.ToString(CultureInfo.InvariantCulture), selections[0].Top.ToString(CultureInfo.InvariantCulture), selections[0].Width.ToString(CultureInfo.InvariantCulture), selections[0].Height.ToString(CultureInfo.InvariantCulture));

				_tsCopySelectionForArea.Text = string.Format("Copy selection as XY W H (points)",
					selections[0].Left.ToString(CultureInfo.InvariantCulture), selections[0].Top.ToString(CultureInfo.InvariantCulture), selections[0].Width.ToString(CultureInfo.InvariantCulture), selections[0].Height.ToString(CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Copies the first rectangle as "Left, Top + Width X Height" with invariant formatting,
		/// e.g. "72, 100.5 + 200 X 50", then beeps as confirmation.
		/// </summary>
		private void _tsCopySelectionForPage_Click(object sender, EventArgs e)
		{
			RectangleF[] selections = _mainForm.SelectionInPoints;

			string fmt = "{0}, {1} + {2} X {3}";
			Clipboard.SetText(string.Format(fmt, selections[0].Left.ToString(CultureInfo.InvariantCulture), selections[0].Top.ToString(CultureInfo.InvariantCulture), selections[0].Width.ToString(CultureInfo.InvariantCulture), selections[0].Height.ToString(CultureInfo.InvariantCulture)));

			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// Produces the same text as _tsCopySelectionForPage_Click.
		/// </summary>
		private void _tsCopySelectionForArea_Click(object sender, EventArgs e)
		{
			RectangleF[] selections = _mainForm.SelectionInPoints;

			string fmt = "{0}, {1} + {2} X {3}";
			Clipboard.SetText(string.Format(fmt, selections[0].Left.ToString(CultureInfo.InvariantCulture), selections[0].Top.ToString(CultureInfo.InvariantCulture), selections[0].Width.ToString(CultureInfo.InvariantCulture), selections[0].Height.ToString(CultureInfo.InvariantCulture)));

			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// Produces the same text as the other two copy items.
		/// </summary>
		private void _tsCopySelectionForXMLSelection_Click(object sender, EventArgs e)
		{
			RectangleF[] selections = _mainForm.SelectionInPoints;

			string fmt = "{0}, {1} + {2} X {3}";
			Clipboard.SetText(string.Format(fmt, selections[0].Left.ToString(CultureInfo.InvariantCulture), selections[0].Top.ToString(CultureInfo.InvariantCulture), selections[0].Width.ToString(CultureInfo.InvariantCulture), selections[0].Height.ToString(CultureInfo.InvariantCulture)));

			SystemSounds.Beep.Play();
		}

		private void lblCropArea_Click(object sender, EventArgs e)
		{
			// A left click opens the label's context menu at the pointer; its Opening handler
			// still cancels it when nothing is selected.
			lblArea.ContextMenuStrip.Show(Control.MousePosition);
		}

		#endregion

		#region Designer code

		/// <summary>
		/// The components container holds the tooltip and context menu created with it, so
		/// disposing it releases them before the base control disposes its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cbSimpleConvert = new System.Windows.Forms.CheckBox();
			this.cbTextFromControls = new System.Windows.Forms.CheckBox();
			this.cbHightTextPos = new System.Windows.Forms.CheckBox();
			this.rbAdvancedHtmlLayout = new System.Windows.Forms.RadioButton();
			this.rbSimpleExtractorMode = new System.Windows.Forms.RadioButton();
			this.udNewTextRatio = new System.Windows.Forms.NumericUpDown();
			this.lbNewTextRatio = new System.Windows.Forms.Label();
			this.cbMergeSpans = new System.Windows.Forms.CheckBox();
			this.cbSkipWhiteSpaces = new System.Windows.Forms.CheckBox();
			this.cbFonts = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cbImageFormats = new System.Windows.Forms.ComboBox();
			this.panelConvert = new System.Windows.Forms.Panel();
			this.btnConvert = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.radioConvertPage = new System.Windows.Forms.RadioButton();
			this.gbArea = new System.Windows.Forms.GroupBox();
			this.lblArea = new System.Windows.Forms.Label();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._tsArea = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this._tsCopySelectionForXMLSelection = new System.Windows.Forms.ToolStripMenuItem();
			this._tsCopySelectionForPageAPI = new System.Windows.Forms.ToolStripMenuItem();
			this._tsCopySelectionForArea = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.label4 = new System.Windows.Forms.Label();
			this.cbLineGroupingMode = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbDetectColumnMode = new System.Windows.Forms.ComboBox();
			this.pagesFrom = new System.Windows.Forms.NumericUpDown();
			this.pagesTo = new System.Windows.Forms.NumericUpDown();
			this.radioConvertPages = new System.Windows.Forms.RadioButton();
			this.cbColumnByColumn = new System.Windows.Forms.CheckBox();
			this.cbRemoveHyphenation = new System.Windows.Forms.CheckBox();
			this.cbUnwrap = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.udNewTextRatio)).BeginInit();
			this.panelConvert.SuspendLayout();
			this.gbArea.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pagesFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pagesTo)).BeginInit();
			this.SuspendLayout();
			// 
			// cbSimpleConvert
			// 
			this.cbSimpleConvert.AutoSize = true;
			this.cbSimpleConvert.Location = new System.Drawing.Point(27, 77);
			this.cbSimpleConvert.Name = "cbSimpleConvert";
			this.cbSimpleConvert.Size = new System.Drawing.Size(102, 17);
			this.cbSimpleConvert.TabIndex = 3;
			this.cbSimpleConvert.Text = "Simplify layout (but don\'t rasterize)";
			this.cbSimpleConvert.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbSimpleConvert, "If this option is checked, layout of the original are simplified to minimize numb" +
					"er of DIVs in the final HTML without rasterizing anything.");
			this.cbSimpleConvert.UseVisualStyleBackColor = true;
			this.cbSimpleConvert.CheckedChanged += new System.EventHandler(this.cbSimpleConvert_CheckedChanged);
			// 
			// cbTextFromControls
			// 
			this.cbTextFromControls.AutoSize = true;
			this.cbTextFromControls.Location = new System.Drawing.Point(27, 54);
			this.cbTextFromControls.Name = "cbTextFromControls";
			this.cbTextFromControls.Size = new System.Drawing.Size(193, 17);
			this.cbTextFromControls.TabIndex = 2;
			this.cbTextFromControls.Text = "Keep form fields (text from controls)";
			this.cbTextFromControls.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbTextFromControls, "Keeps form fields (text from controls) on their place. Links (URI actions) preserv" +
					"ed by default.");
			this.cbTextFromControls.UseVisualStyleBackColor = true;
			this.cbTextFromControls.CheckedChanged += new System.EventHandler(this.cbTextFromControls_CheckedChanged);
			// 
			// cbHightTextPos
			// 
			this.cbHightTextPos.AutoSize = true;
			this.cbHightTextPos.Location = new System.Drawing.Point(27, 31);
			this.cbHightTextPos.Name = "cbHightTextPos";
			this.cbHightTextPos.Size = new System.Drawing.Size(194, 17);
			this.cbHightTextPos.TabIndex = 1;
			this.cbHightTextPos.Text = "High text positioning";
			this.cbHightTextPos.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbHightTextPos, "Provides the best conversion quality, but is slow. ");
			this.cbHightTextPos.UseVisualStyleBackColor = true;
			this.cbHightTextPos.CheckedChanged += new System.EventHandler(this.cbHightTextPos_CheckedChanged);
			// 
			// rbAdvancedHtmlLayout
			// 
			this.rbAdvancedHtmlLayout.AutoCheck = false;
			this.rbAdvancedHtmlLayout.AutoSize = true;
			this.rbAdvancedHtmlLayout.Checked = true;
			this.rbAdvancedHtmlLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.rbAdvancedHtmlLayout.Location = new System.Drawing.Point(8, 8);
			this.rbAdvancedHtmlLayout.Name = "rbAdvancedHtmlLayout";
			this.rbAdvancedHtmlLayout.Size = new System.Drawing.Size(111, 17);
			this.rbAdvancedHtmlLayout.TabIndex = 0;
			this.rbAdvancedHtmlLayout.Text = "Advanced HTML Layout";
			this.toolTip.SetToolTip(this.rbAdvancedHtmlLayout, "This conversion method is slightly slower but it provides better quality. Advance" +
					"d HTML Layout produces documents with better looking text if text and vector gra" +
					"phics are stored in separate layers.");
			this.rbAdvancedHtmlLayout.UseVisualStyleBackColor = true;
			this.rbAdvancedHtmlLayout.Click += new System.EventHandler(this.rbAdvancedHtmlLayout_Click);
			// 
			// rbSimpleExtractorMode
			// 
			this.rbSimpleExtractorMode.AutoCheck = false;
			this.rbSimpleExtractorMode.AutoSize = true;
			this.rbSimpleExtractorMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.rbSimpleExtractorMode.Location = new System.Drawing.Point(8, 100);
			this.rbSimpleExtractorMode.Name = "rbSimpleExtractorMode";
			this.rbSimpleExtractorMode.Size = new System.Drawing.Size(151, 17);
			this.rbSimpleExtractorMode.TabIndex = 4;
			this.rbSimpleExtractorMode.Text = "Produce the simplest HTML";
			this.toolTip.SetToolTip(this.rbSimpleExtractorMode, "This conversion method use neither text rendering nor rasterization. It produces " +
					"editable HTML file but text will be formatted not as close as possible to the o" +
					"riginal.");
			this.rbSimpleExtractorMode.UseVisualStyleBackColor = true;
			this.rbSimpleExtractorMode.Click += new System.EventHandler(this.rbSimpleExtractorMode_Click);
			// 
			// udNewTextRatio
			// 
			this.udNewTextRatio.DecimalPlaces = 2;
			this.udNewTextRatio.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.udNewTextRatio.Location = new System.Drawing.Point(27, 146);
			this.udNewTextRatio.Name = "udNewTextRatio";
			this.udNewTextRatio.Size = new System.Drawing.Size(53, 20);
			this.udNewTextRatio.TabIndex = 5;
			this.toolTip.SetToolTip(this.udNewTextRatio, "The lower the value of this parameter is, the better quality of the text use, esp" +
					"ecially for text selection. Attention! The lower the value of this parameter is" +
					", the more HTML DIV elements are created. Default value is 0.01.");
			this.udNewTextRatio.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.udNewTextRatio.ValueChanged += new System.EventHandler(this.udNewTextRatio_ValueChanged);
			// 
			// lbNewTextRatio
			// 
			this.lbNewTextRatio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbNewTextRatio.AutoSize = true;
			this.lbNewTextRatio.Location = new System.Drawing.Point(86, 148);
			this.lbNewTextRatio.Name = "lbNewTextRatio";
			this.lbNewTextRatio.Size = new System.Drawing.Size(147, 13);
			this.lbNewTextRatio.TabIndex = 6;
			this.lbNewTextRatio.Text = "Split text into DIVs by spaces";
			this.toolTip.SetToolTip(this.lbNewTextRatio, "The lower the value of this parameter is, the better quality of the text use, esp" +
					"ecially for text selection. Attention! The lower the value of this parameter is" +
					", the more HTML DIV elements are created. Default value is 0.01.");
			// 
			// cbMergeSpans
			// 
			this.cbMergeSpans.AutoSize = true;
			this.cbMergeSpans.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbMergeSpans.Location = new System.Drawing.Point(27, 172);
			this.cbMergeSpans.Name = "cbMergeSpans";
			this.cbMergeSpans.Size = new System.Drawing.Size(137, 17);
			this.cbMergeSpans.TabIndex = 7;
			this.cbMergeSpans.Text = "Preserve formatting of text";
			this.cbMergeSpans.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbMergeSpans, "Preserves text formatting");
			this.cbMergeSpans.UseVisualStyleBackColor = true;
			this.cbMergeSpans.CheckedChanged += new System.EventHandler(this.cbMergeText_CheckedChanged);
			// 
			// cbSkipWhiteSpaces
			// 
			this.cbSkipWhiteSpaces.AutoSize = true;
			this.cbSkipWhiteSpaces.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbSkipWhiteSpaces.Location = new System.Drawing.Point(27, 195);
			this.cbSkipWhiteSpaces.Name = "cbSkipWhiteSpaces";
			this.cbSkipWhiteSpaces.Size = new System.Drawing.Size(108, 17);
			this.cbSkipWhiteSpaces.TabIndex = 8;
			this.cbSkipWhiteSpaces.Text = "Create TD";
			this.cbSkipWhiteSpaces.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbSkipWhiteSpaces, "Check this parameter if conversion is started from the area that doesn\'t include " +
					"all the page or from the area with a changed origin point.");
			this.cbSkipWhiteSpaces.UseVisualStyleBackColor = true;
			this.cbSkipWhiteSpaces.CheckedChanged += new System.EventHandler(this.cbSkipWhiteSpaces_CheckedChanged);
			// 
			// cbFonts
			// 
			this.cbFonts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbFonts.AutoSize = true;
			this.cbFonts.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbFonts.Location = new System.Drawing.Point(27, 218);
			this.cbFonts.Name = "cbFonts";
			this.cbFonts.Size = new System.Drawing.Size(83, 17);
			this.cbFonts.TabIndex = 9;
			this.cbFonts.Text = "Use HTML tags and styles instead of images for fonts";
			this.cbFonts.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbFonts, "Check this parameter to use HTML tags and style instead of images to fonts.");
			this.cbFonts.UseVisualStyleBackColor = true;
			this.cbFonts.CheckedChanged += new System.EventHandler(this.cbFonts_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(8, 349);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 13);
			this.label3.TabIndex = 14;
			this.label3.Text = "Output images format";
			this.toolTip.SetToolTip(this.label3, "Output images format for other cases not associated with an individual page conve" +
					"rsion functions.");
			// 
			// cbImageFormats
			// 
			this.cbImageFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbImageFormats.FormattingEnabled = true;
			this.cbImageFormats.Location = new System.Drawing.Point(100, 346);
			this.cbImageFormats.Name = "cbImageFormats";
			this.cbImageFormats.Size = new System.Drawing.Size(86, 21);
			this.cbImageFormats.TabIndex = 15;
			this.toolTip.SetToolTip(this.cbImageFormats, "Output images format for other cases not associated with an individual page conve" +
					"rsion functions.");
			this.cbImageFormats.SelectedIndexChanged += new System.EventHandler(this.cbImageFormats_SelectedIndexChanged);
			// 
			// panelConvert
			// 
			this.panelConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panelConvert.BackColor = System.Drawing.Color.LimeGreen;
			this.panelConvert.Controls.Add(this.btnConvert);
			this.panelConvert.Location = new System.Drawing.Point(246, 498);
			this.panelConvert.Name = "panelConvert";
			this.panelConvert.Padding = new System.Windows.Forms.Padding(2);
			this.panelConvert.Size = new System.Drawing.Size(79, 27);
			this.panelConvert.TabIndex = 22;
			// 
			// btnConvert
			// 
			this.btnConvert.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnConvert.Location = new System.Drawing.Point(2, 2);
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.Size = new System.Drawing.Size(75, 23);
			this.btnConvert.TabIndex = 0;
			this.btnConvert.Text = "Convert";
			this.toolTip.SetToolTip(this.btnConvert, "Converts all the document or selected page to HTML.");
			this.btnConvert.UseVisualStyleBackColor = true;
			this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(331, 500);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 23;
			this.btnClose.Text = "Close";
			this.toolTip.SetToolTip(this.btnClose, "Closes this window.");
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// radioConvertPage
			// 
			this.radioConvertPage.AutoCheck = false;
			this.radioConvertPage.AutoSize = true;
			this.radioConvertPage.Location = new System.Drawing.Point(8, 440);
			this.radioConvertPage.Name = "radioConvertPage";
			this.radioConvertPage.Size = new System.Drawing.Size(125, 17);
			this.radioConvertPage.TabIndex = 17;
			this.radioConvertPage.TabStop = true;
			this.radioConvertPage.Text = "Convert current page";
			this.toolTip.SetToolTip(this.radioConvertPage, "Converts only currently shown page to HTM.");
			this.radioConvertPage.UseVisualStyleBackColor = true;
			this.radioConvertPage.Click += new System.EventHandler(this.radioConvertPage_CheckedChanged);
			// 
			// gbArea
			// 
			this.gbArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbArea.Controls.Add(this.lblArea);
			this.gbArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gbArea.Location = new System.Drawing.Point(8, 378);
			this.gbArea.Name = "gbArea";
			this.gbArea.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
			this.gbArea.Size = new System.Drawing.Size(398, 53);
			this.gbArea.TabIndex = 16;
			this.gbArea.TabStop = false;
			this.gbArea.Text = "Convert Area";
			// 
			// lblArea
			// 
			this.lblArea.ContextMenuStrip = this.contextMenuStrip;
			this.lblArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblArea.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lblArea.Location = new System.Drawing.Point(6, 17);
			this.lblArea.Name = "lblArea";
			this.lblArea.Size = new System.Drawing.Size(386, 30);
			this.lblArea.TabIndex = 14;
			this.lblArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.lblArea, "Area selection is used as conversion source. Clear the selection (click on the pa" +
					"ge outside the selection box) to convert the whole page.");
			this.lblArea.Click += new System.EventHandler(this.lblCropArea_Click);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsArea,
            this.toolStripMenuItem4,
            this._tsCopySelectionForXMLSelection,
            this._tsCopySelectionForPageAPI,
            this._tsCopySelectionForArea});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(175, 98);
			this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
			// 
			// _tsArea
			// 
			this._tsArea.Enabled = false;
			this._tsArea.Name = "_tsArea";
			this._tsArea.Size = new System.Drawing.Size(174, 22);
			this._tsArea.Text = "Area";
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(171, 6);
			// 
			// _tsCopySelectionForXMLSelection
			// 
			this._tsCopySelectionForXMLSelection.Name = "_tsCopySelectionForXMLSelection";
			this._tsCopySelectionForXMLSelection.Size = new System.Drawing.Size(174, 22);
			this._tsCopySelectionForXMLSelection.Text = "Copy Selection";
			this._tsCopySelectionForXMLSelection.Click += new System.EventHandler(this._tsCopySelectionForXMLSelection_Click);
			// 
			// _tsCopySelectionForPageAPI
			// 
			this._tsCopySelectionForPageAPI.Name = "_tsCopySelectionForPageAPI";
			this._tsCopySelectionForPageAPI.Size = new System.Drawing.Size(174, 22);
			this._tsCopySelectionForPageAPI.Text = "Copy Area";
			this._tsCopySelectionForPageAPI.Click += new System.EventHandler(this._tsCopySelectionForPage_Click);
			// 
			// _tsCopySelectionForArea
			// 
			this._tsCopySelectionForArea.Name = "_tsCopySelectionForArea";
			this._tsCopySelectionForArea.Size = new System.Drawing.Size(174, 22);
			this._tsCopySelectionForArea.Text = "Copy Area XYWH";
			this._tsCopySelectionForArea.Click += new System.EventHandler(this._tsCopySelectionForArea_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 270);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(105, 13);
			this.label4.TabIndex = 12;
			this.label4.Text = "Detected lines layout";
			this.toolTip.SetToolTip(this.label4, "Defines how text lines are grouped.");
			// 
			// cbLineGroupingMode
			// 
			this.cbLineGroupingMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbLineGroupingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLineGroupingMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cbLineGroupingMode.FormattingEnabled = true;
			this.cbLineGroupingMode.Location = new System.Drawing.Point(153, 267);
			this.cbLineGroupingMode.Name = "cbLineGroupingMode";
			this.cbLineGroupingMode.Size = new System.Drawing.Size(253, 21);
			this.cbLineGroupingMode.TabIndex = 13;
			this.toolTip.SetToolTip(this.cbLineGroupingMode, "Line grouping mode for all lines and columns on all pages.");
			this.cbLineGroupingMode.SelectedIndexChanged += new System.EventHandler(this.cbLineGroupingMode_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 243);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(123, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Detected columns layout";
			this.toolTip.SetToolTip(this.label1, "Defines how columns are detected on the page.");
			// 
			// cmbDetectColumnMode
			// 
			this.cmbDetectColumnMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbDetectColumnMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDetectColumnMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cmbDetectColumnMode.FormattingEnabled = true;
			this.cmbDetectColumnMode.Location = new System.Drawing.Point(153, 240);
			this.cmbDetectColumnMode.Name = "cmbDetectColumnMode";
			this.cmbDetectColumnMode.Size = new System.Drawing.Size(253, 21);
			this.cmbDetectColumnMode.TabIndex = 11;
			this.toolTip.SetToolTip(this.cmbDetectColumnMode, "Column detection mode for all columns on all pages");
			this.cmbDetectColumnMode.SelectedIndexChanged += new System.EventHandler(this.cmbDetectColumnMode_SelectedIndexChanged);
			// 
			// pagesFrom
			// 
			this.pagesFrom.Location = new System.Drawing.Point(156, 463);
			this.pagesFrom.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.pagesFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.pagesFrom.Name = "pagesFrom";
			this.pagesFrom.Size = new System.Drawing.Size(44, 20);
			this.pagesFrom.TabIndex = 19;
			this.toolTip.SetToolTip(this.pagesFrom, "Start page for conversion");
			this.pagesFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// pagesTo
			// 
			this.pagesTo.Location = new System.Drawing.Point(228, 463);
			this.pagesTo.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.pagesTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.pagesTo.Name = "pagesTo";
			this.pagesTo.Size = new System.Drawing.Size(44, 20);
			this.pagesTo.TabIndex = 21;
			this.toolTip.SetToolTip(this.pagesTo, "End page for conversion");
			this.pagesTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// radioConvertPages
			// 
			this.radioConvertPages.AutoCheck = false;
			this.radioConvertPages.AutoSize = true;
			this.radioConvertPages.Location = new System.Drawing.Point(8, 463);
			this.radioConvertPages.Name = "radioConvertPages";
			this.radioConvertPages.Size = new System.Drawing.Size(142, 17);
			this.radioConvertPages.TabIndex = 18;
			this.radioConvertPages.TabStop = true;
			this.radioConvertPages.Text = "Convert pages from to";
			this.toolTip.SetToolTip(this.radioConvertPages, "Convert all pages that\'s the range of pages is set to the HTML.");
			this.radioConvertPages.UseVisualStyleBackColor = true;
			this.radioConvertPages.Click += new System.EventHandler(this.radioConvertPages_CheckedChanged);
			// 
			// cbColumnByColumn
			// 
			this.cbColumnByColumn.AutoSize = true;
			this.cbColumnByColumn.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbColumnByColumn.Location = new System.Drawing.Point(27, 123);
			this.cbColumnByColumn.Name = "cbColumnByColumn";
			this.cbColumnByColumn.Size = new System.Drawing.Size(92, 17);
			this.cbColumnByColumn.TabIndex = 30;
			this.cbColumnByColumn.Text = "Column-wise";
			this.cbColumnByColumn.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbColumnByColumn, "Check this parameter if you want the text to be extracted strictly by columns.");
			this.cbColumnByColumn.UseVisualStyleBackColor = true;
			this.cbColumnByColumn.CheckedChanged += new System.EventHandler(this.cbColumnByColumn_CheckedChanged);
			// 
			// cbRemoveHyphenation
			// 
			this.cbRemoveHyphenation.AutoSize = true;
			this.cbRemoveHyphenation.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbRemoveHyphenation.Location = new System.Drawing.Point(46, 318);
			this.cbRemoveHyphenation.Name = "cbRemoveHyphenation";
			this.cbRemoveHyphenation.Size = new System.Drawing.Size(127, 17);
			this.cbRemoveHyphenation.TabIndex = 32;
			this.cbRemoveHyphenation.Text = "Remove hyphenation";
			this.cbRemoveHyphenation.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbRemoveHyphenation, "This option works only if \"Unwrap\" is checked.");
			this.cbRemoveHyphenation.UseVisualStyleBackColor = true;
			this.cbRemoveHyphenation.CheckedChanged += new System.EventHandler(this.cbRemoveHyphenation_CheckedChanged);
			// 
			// cbUnwrap
			// 
			this.cbUnwrap.AutoSize = true;
			this.cbUnwrap.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cbUnwrap.Location = new System.Drawing.Point(27, 295);
			this.cbUnwrap.Name = "cbUnwrap";
			this.cbUnwrap.Size = new System.Drawing.Size(87, 17);
			this.cbUnwrap.TabIndex = 31;
			this.cbUnwrap.Text = "Unwrap text";
			this.cbUnwrap.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip.SetToolTip(this.cbUnwrap, "Unwrapps text that looks wrapped in the document by preserving paragraph. If this" +
					" is checked, \"Remove hyphenation\" option is activated.");
			this.cbUnwrap.UseVisualStyleBackColor = true;
			this.cbUnwrap.CheckedChanged += new System.EventHandler(this.cbUnwrap_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.BackColor = System.Drawing.Color.DarkGray;
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(0, 533);
			this.label2.Name = "label2";
			this.label2.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.label2.Size = new System.Drawing.Size(414, 23);
			this.label2.TabIndex = 29;
			this.label2.Text = "Page conversion";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(206, 465);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 13);
			this.label5.TabIndex = 20;
			this.label5.Text = "to";
			// 
			// PropertiesConvertToHTML
			// 
			this.AccessibleDescription = "Convert to HTML";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbColumnByColumn);
			this.Controls.Add(this.cbRemoveHyphenation);
			this.Controls.Add(this.cbUnwrap);
			this.Controls.Add(this.pagesFrom);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.pagesTo);
			this.Controls.Add(this.radioConvertPages);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cmbDetectColumnMode);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cbLineGroupingMode);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.gbArea);
			this.Controls.Add(this.radioConvertPage);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.panelConvert);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cbImageFormats);
			this.Controls.Add(this.cbFonts);
			this.Controls.Add(this.cbSkipWhiteSpaces);
			this.Controls.Add(this.cbMergeSpans);
			this.Controls.Add(this.lbNewTextRatio);
			this.Controls.Add(this.udNewTextRatio);
			this.Controls.Add(this.cbSimpleConvert);
			this.Controls.Add(this.cbTextFromControls);
			this.Controls.Add(this.cbHightTextPos);
			this.Controls.Add(this.rbAdvancedHtmlLayout);
			this.Controls.Add(this.rbSimpleExtractorMode);
			this.MinimumSize = new System.Drawing.Size(414, 556);
			this.Name = "PropertiesConvertToHTML";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(414, 556);
			((System.ComponentModel.ISupportInitialize)(this.udNewTextRatio)).EndInit();
			this.panelConvert.ResumeLayout(false);
			this.gbArea.ResumeLayout(false);
			this.contextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pagesFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pagesTo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion
	}
}
