/*
 * Provides a Windows Forms panel that searches the PDF loaded in the main form for text, with
 * optional OCR, and highlights the first hit. The constructor fills the controls from
 * ToolSettings, and each control writes its value back when it changes. Find reuses one
 * TextExtractor across calls. It is created on first use and disposed when the main form's
 * document changes. lastSearchString decides whether a click starts a fresh search or continues
 * with FindNext, and option changes, page changes and errors clear it. A separate button renders
 * the current page through a short-lived extractor with the chosen filters and saves the result as
 * TIFF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Bytescout.PDFExtractor;

namespace SelnoVo
{
	public class PropertiesFindText : UserControl
	{
		/// <summary>
		/// Holds the search string of the last successful hit; while it is empty, the next Find
		/// starts a new search instead of calling FindNext.
		/// </summary>
		private string lastSearchString = string.Empty;
		private readonly MainForm mainForm;
		/// <summary>
		/// Created lazily in Find with the main form's file and password, and dropped in
		/// _mainForm_DocumentChanged so a new document gets a new extractor.
		/// </summary>
		private TextExtractor _textExtractor;
		/// <summary>
		/// Shows the OCR hint from Find; it is separate from the designer's toolTip.
		/// </summary>
		private readonly ToolTip ttip = new ToolTip();

		/// <summary>
		/// Its order matches the items of cbOCR_Language, so a SelectedIndex maps straight back to
		/// a language code.
		/// </summary>
		private readonly List<string> availableLanguages = OCRLanguages.GetAvailableLanguages();

		private IContainer components;
		private Panel pnFocus;
		private Button btnFind;
		private Label lblSearchString;
		private TextBox tbSearchString;
		private GroupBox gbSearchOptions;
		private CheckBox cbCaseSensitive;
		private CheckBox cbRegularExpression;
		private Button btnClose;
		private Label lblWordMatchingMode;
		private ComboBox cbWordMatchingMode;
		private GroupBox gbOCR;
		private Label lblOCR_Resolution;
		private ComboBox tbOCR_Resolution;
		private Label lblOCR_Language;
		private ComboBox cbOCR_Language;
		private GroupBox gbResult;
		private Label lblCoordinatesOfFoundText;
		private Label lblOCR;
		private ComboBox cbOCR;
		private Label lblTitle;
		private ToolTip toolTip;
		private Button btnDebugOCR;
		private CheckBox chkPreprocessingMedian;
		private CheckBox chkPreprocessingVerticalLinesRemover;
		private CheckBox chkPreprocessingDilate;
		private CheckBox chkPreprocessingDeskew;
		private Label lblPreprocessing;

		/// <summary>
		/// InitializeComponent wires the handlers first, so the assignments below also fire them;
		/// they write the same values back to ToolSettings.
		/// </summary>
		public PropertiesFindText(MainForm mainForm)
		{
			this.mainForm = mainForm;
			InitializeComponent();

			tbSearchString.Text = ToolSettings.FindText_SearchString;
			cbCaseSensitive.Checked = ToolSettings.FindText_CaseSensitive;
			cbRegularExpression.Checked = ToolSettings.FindText_RegexSearch;
			cbWordMatchingMode.SelectedIndex = (int)ToolSettings.FindText_WordMatchingMode;

			// Items are added in enum value order, so the cast of cbOCR.SelectedIndex to OCRMode
			// relies on index i matching the i-th enum value.
			foreach (OCRMode ocrMode in Enum.GetValues(typeof(OCRMode)))
			{
				cbOCR.Items.Add(mainForm.T(ocrMode.ToString()));
			}
			cbOCR.SelectedIndex = (int)ToolSettings.FindText_OCRMode;

			foreach (string lang in availableLanguages)
			{
				cbOCR_Language.Items.Add(OCRLanguages.GetLabelByCode(lang));
			}
			// If the saved language is not in the list, IndexOf returns -1 and no item is
			// selected.
			cbOCR_Language.SelectedIndex = availableLanguages.IndexOf(ToolSettings.FindText_OCRLanguage);
			tbOCR_Resolution.Text = ToolSettings.FindText_OCRResolution.ToString(CultureInfo.InvariantCulture);
			chkPreprocessingDeskew.Checked = ToolSettings.FindText_OCRPreprocessing_Deskew;
			chkPreprocessingDilate.Checked = ToolSettings.FindText_OCRPreprocessing_Dilate;
			chkPreprocessingVerticalLinesRemover.Checked = ToolSettings.FindText_OCRPreprocessing_VerticalLinesRemover;
			chkPreprocessingMedian.Checked = ToolSettings.FindText_OCRPreprocessing_Median;

			// The border around the Find button is green when a document is loaded and red
			// otherwise.
			pnFocus.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
			mainForm.DocumentChanged += _mainForm_DocumentChanged;
			mainForm.CurrentPageIndexChanged += _mainForm_CurrentPageIndexChanged;
		}

		private void tbSearchString_Validated(object sender, EventArgs e)
		{
			ToolSettings.FindText_SearchString = tbSearchString.Text;
		}

		/// <summary>
		/// Options that change matching clear lastSearchString so the next click restarts instead
		/// of continuing. OCR settings need no reset because Find pushes them to the extractor on
		/// every call.
		/// </summary>
		private void cbCaseSensitive_CheckedChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_CaseSensitive = cbCaseSensitive.Checked;
			lastSearchString = string.Empty;
		}

		private void cbRegularExpression_CheckedChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_RegexSearch = cbRegularExpression.Checked;
			lastSearchString = string.Empty;
		}

		private void cbWordMatchingMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_WordMatchingMode = (WordMatchingMode)cbWordMatchingMode.SelectedIndex;
			lastSearchString = string.Empty;
		}

		private void cbOCR_SelectedIndexChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_OCRMode = (OCRMode)cbOCR.SelectedIndex;
		}

		private void cbOCR_Language_SelectedIndexChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_OCRLanguage = availableLanguages[cbOCR_Language.SelectedIndex];
		}

		private void tbOCR_Resolution_SelectedIndexChanged(object sender, EventArgs e)
		{
			int resolution;
			if (int.TryParse(tbOCR_Resolution.Text, out resolution))
				ToolSettings.FindText_OCRResolution = resolution;
		}

		/// <summary>
		/// Text that does not parse, such as "abc", keeps the previously stored resolution; "300"
		/// stores 300.
		/// </summary>
		private void tbOCR_Resolution_TextChanged(object sender, EventArgs e)
		{
			int resolution;
			if (int.TryParse(tbOCR_Resolution.Text, out resolution))
				ToolSettings.FindText_OCRResolution = resolution;
		}

		private void chkPreprocessingDeskew_CheckedChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_OCRPreprocessing_Deskew = chkPreprocessingDeskew.Checked;
		}

		private void chkPreprocessingDilate_CheckedChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_OCRPreprocessing_Dilate = chkPreprocessingDilate.Checked;
		}

		private void chkPreprocessingVerticalLinesRemover_CheckedChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_OCRPreprocessing_VerticalLinesRemover = chkPreprocessingVerticalLinesRemover.Checked;
		}

		private void chkPreprocessingMedian_CheckedChanged(object sender, EventArgs e)
		{
			ToolSettings.FindText_OCRPreprocessing_Median = chkPreprocessingMedian.Checked;
		}

		/// <summary>
		/// Drops the extractor so the next Find loads the newly opened file.
		/// </summary>
		private void _mainForm_DocumentChanged(object sender, EventArgs e)
		{
			pnFocus.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			lastSearchString = string.Empty;

			if (_textExtractor != null)
			{
				_textExtractor.Dispose();
				_textExtractor = null;
			}
		}

		/// <summary>
		/// A page change made by the user restarts the search on the new page.
		/// </summary>
		private void _mainForm_CurrentPageIndexChanged(object sender, EventArgs e)
		{
			lastSearchString = string.Empty;
		}

		private void btnFind_Click(object sender, EventArgs e)
		{
			if (!mainForm.IsDocumentLoaded)
			{
				if (MessageBox.Show("action is enabled only when a document is loaded into the application. You have to load a document first.\r\nLoad a document now?", AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
					mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty);
				return;
			}

			mainForm.ClearSelection();

			Find(tbSearchString.Text, ToolSettings.FindText_CaseSensitive, ToolSettings.FindText_WordMatchingMode, ToolSettings.FindText_RegexSearch);
		}

		/// <summary>
		/// Searches the current page first and then each later page in turn. It moves the view and
		/// the selection to the hit, or clears them if there is none.
		/// </summary>
		public void Find(string searchString, bool caseSensitive, WordMatchingMode wordMatchingMode, bool useRegex)
		{
			if (string.IsNullOrEmpty(searchString))
				return;

			if (_textExtractor == null)
			{
				_textExtractor = new TextExtractor("demo", "demo");
				_textExtractor.Password = mainForm.Password;
				_textExtractor.LoadDocumentFromFile(mainForm.PDFFile);
			}

			bool found;
			// Repeating the same string after a hit, such as clicking Find twice for "total",
			// calls FindNext; a changed or cleared string calls Find.
			var newSearchString = searchString != lastSearchString;
			var pageIndex = mainForm.CurrentPageIndex;
			mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				// Word matching is applied only when a new search starts; the other settings are
				// applied on every call.
				_textExtractor.OCRMode = ToolSettings.FindText_OCRMode;
				_textExtractor.OCRLanguage = ToolSettings.FindText_OCRLanguage;
				_textExtractor.OCRResolution = ToolSettings.FindText_OCRResolution;
				_textExtractor.RegexSearch = useRegex;
				
				if (newSearchString)
				{
					_textExtractor.WordMatchingMode = wordMatchingMode;
					found = _textExtractor.Find(pageIndex, searchString, caseSensitive);
				}
				else
				{
					found = _textExtractor.FindNext();
				}

				// The hint is shown for 6000 ms only when nothing was found, OCR is off, and the
				// extractor recommends OCR for this page.
				if (!found && _textExtractor.OCRMode == OCRMode.Off && _textExtractor.IsOCRRecommendedForPage(pageIndex))
				{
					ttip.Show(
						"Text recognition with OCR is recommended for this page!\r\nSet OCR text recognition mode to \"Text and Images\" to activate OCR",
						cbOCR, cbOCR.Location, 6000);
				}

				// There is no wraparound. With PageCount 5 and a miss on index 3, only index 4 is
				// tried; then pageIndex 5 ends the loop with found false.
				while (!found)
				{
					pageIndex++;
					if (pageIndex >= mainForm.PageCount)
					{
						break;
					}

					found = _textExtractor.Find(pageIndex, searchString, caseSensitive);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error");
				lastSearchString = string.Empty;
				return;
			}
			finally
			{
				mainForm.Cursor = Cursors.Default;
			}

			if (found)
			{
				// Unhooked so that any CurrentPageIndexChanged raised by this jump does not clear
				// lastSearchString, which would stop the next click from continuing with FindNext.
				mainForm.CurrentPageIndexChanged -= _mainForm_CurrentPageIndexChanged;
				mainForm.CurrentPageIndex = pageIndex;
				mainForm.LastSearchResults = _textExtractor.FoundText;
				mainForm.CurrentPageIndexChanged += _mainForm_CurrentPageIndexChanged;

				mainForm.SelectionInPoints = new[]
				{
					_textExtractor.FoundText.Bounds
				};

				// The page is shown 1-based, and the bounds use two decimals in invariant culture,
				// such as 72.00.
				lblCoordinatesOfFoundText.Text = string.Format("'{0}' is found on page #{1} at {2}, {3}, {4}, {5}",
					_textExtractor.FoundText.Text, pageIndex + 1,
					_textExtractor.FoundText.Left.ToString("0.00", CultureInfo.InvariantCulture),
					_textExtractor.FoundText.Top.ToString("0.00", CultureInfo.InvariantCulture),
					_textExtractor.FoundText.Width.ToString("0.00", CultureInfo.InvariantCulture),
					_textExtractor.FoundText.Height.ToString("0.00", CultureInfo.InvariantCulture));
			}
			else
			{
				mainForm.LastSearchResults = null;
				mainForm.ClearSelection();

				lblCoordinatesOfFoundText.Text = "No text is found";

				MessageBox.Show("Search string " + (newSearchString ? string.Empty : "on this page") + " is not found", "Find Text");
			}

			// After a miss the string is cleared, so the next click searches again from the
			// current page.
			lastSearchString = found ? searchString : "";
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// Closes whichever form hosts this panel, if any.
			var parentForm = FindForm();
			if (parentForm != null)
			{
				parentForm.Close();
			}
		}

		/// <summary>
		/// Enter runs the same path as the Find button; btnFind_Click reads tbSearchString.Text
		/// directly, so a not-yet-validated edit is still used.
		/// </summary>
		private void tbSearchString_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				btnFind_Click(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Uses its own extractor, separate from _textExtractor, and takes only resolution and
		/// filter settings from ToolSettings. When a selection exists, output is limited to the
		/// first selected rectangle. The area and filters are set before the file is loaded, and
		/// then the current page is saved.
		/// </summary>
		private void btnDebugOCR_Click(object sender, EventArgs e)
		{
			var saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title = "Save As...";
			saveFileDialog.Filter = "TIFF Files (*.tiff)|*.tiff";
			saveFileDialog.DefaultExt = "TIFF";

			saveFileDialog.FileName = "OCR.tiff";
			saveFileDialog.InitialDirectory = GlobalSettings.TheOnlyInstance.LastSaveFolder;

			if (saveFileDialog.ShowDialog() != DialogResult.OK) 
				return;
			// Stored so the next dialog opens here and OpenOutputFolder knows what to show.
			GlobalSettings.TheOnlyInstance.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);

			mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				using (var ocrTextExtractor = new TextExtractor("demo", "demo"))
				{
					ocrTextExtractor.Password = mainForm.Password;
					ocrTextExtractor.OCRResolution = ToolSettings.FindText_OCRResolution;

					if (ToolSettings.FindText_OCRPreprocessing_Deskew)
					{
						ocrTextExtractor.OCRImagePreprocessingFilters.AddDeskew();
					}

					if (ToolSettings.FindText_OCRPreprocessing_Dilate)
					{
						ocrTextExtractor.OCRImagePreprocessingFilters.AddDilate();
					}

					if (ToolSettings.FindText_OCRPreprocessing_VerticalLinesRemover)
					{
						ocrTextExtractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
					}

					if (ToolSettings.FindText_OCRPreprocessing_Median)
					{
						ocrTextExtractor.OCRImagePreprocessingFilters.AddMedian();
					}

					if (mainForm.SelectionInPoints.Length > 0)
					{
						ocrTextExtractor.SetExtractionArea(mainForm.SelectionInPoints[0]);
					}

					ocrTextExtractor.LoadDocumentFromFile(mainForm.PDFFile);
					ocrTextExtractor.SaveDebugOCRImage(mainForm.CurrentPageIndex, saveFileDialog.FileName);

					if (GlobalSettings.TheOnlyInstance.OpenOutputFile)
						System.Diagnostics.Process.Start(saveFileDialog.FileName);

					if (GlobalSettings.TheOnlyInstance.OpenOutputFolder)
						System.Diagnostics.Process.Start(GlobalSettings.TheOnlyInstance.LastSaveFolder);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error");
			}
			finally
			{
				mainForm.Cursor = Cursors.Default;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the designer toolTip.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires every event handler used above.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(PropertiesFindText));
			pnFocus = new Panel();
			btnFind = new Button();
			lblSearchString = new Label();
			tbSearchString = new TextBox();
			gbSearchOptions = new GroupBox();
			lblWordMatchingMode = new Label();
			cbWordMatchingMode = new ComboBox();
			cbRegularExpression = new CheckBox();
			cbCaseSensitive = new CheckBox();
			btnClose = new Button();
			gbOCR = new GroupBox();
			btnDebugOCR = new Button();
			chkPreprocessingMedian = new CheckBox();
			chkPreprocessingVerticalLinesRemover = new CheckBox();
			chkPreprocessingDilate = new CheckBox();
			chkPreprocessingDeskew = new CheckBox();
			lblPreprocessing = new Label();
			lblOCR = new Label();
			cbOCR = new ComboBox();
			lblOCR_Resolution = new Label();
			tbOCR_Resolution = new ComboBox();
			lblOCR_Language = new Label();
			cbOCR_Language = new ComboBox();
			gbResult = new GroupBox();
			lblCoordinatesOfFoundText = new Label();
			lblTitle = new Label();
			toolTip = new ToolTip(components);
			pnFocus.SuspendLayout();
			gbSearchOptions.SuspendLayout();
			gbOCR.SuspendLayout();
			gbResult.SuspendLayout();
			SuspendLayout();
			// 
			// pnFocus
			// 
			pnFocus.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			pnFocus.BackColor = Color.LimeGreen;
			pnFocus.Controls.Add(btnFind);
			pnFocus.Location = new Point(230, 369);
			pnFocus.Name = "pnFocus";
			pnFocus.Padding = new Padding(2);
			pnFocus.Size = new Size(98, 27);
			pnFocus.TabIndex = 2;
			// 
			// btnFind
			// 
			btnFind.Dock = DockStyle.Fill;
			btnFind.Location = new Point(2, 2);
			btnFind.Name = "btnFind";
			btnFind.Size = new Size(94, 23);
			btnFind.TabIndex = 0;
			btnFind.Text = "Find";
			toolTip.SetToolTip(btnFind, "Find the search string in the document");
			btnFind.UseVisualStyleBackColor = true;
			btnFind.Click += btnFind_Click;
			// 
			// lblSearchString
			// 
			lblSearchString.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lblSearchString.Location = new Point(8, 5);
			lblSearchString.Name = "lblSearchString";
			lblSearchString.Size = new Size(401, 13);
			lblSearchString.TabIndex = 5;
			lblSearchString.Text = "Search string:";
			// 
			// tbSearchString
			// 
			tbSearchString.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbSearchString.Location = new Point(8, 21);
			tbSearchString.Name = "tbSearchString";
			tbSearchString.Size = new Size(401, 20);
			tbSearchString.TabIndex = 0;
			toolTip.SetToolTip(tbSearchString, "Text to search for");
			tbSearchString.KeyDown += tbSearchString_KeyDown;
			tbSearchString.Validated += tbSearchString_Validated;
			// 
			// gbSearchOptions
			// 
			gbSearchOptions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbSearchOptions.Controls.Add(lblWordMatchingMode);
			gbSearchOptions.Controls.Add(cbWordMatchingMode);
			gbSearchOptions.Controls.Add(cbRegularExpression);
			gbSearchOptions.Controls.Add(cbCaseSensitive);
			gbSearchOptions.Location = new Point(8, 47);
			gbSearchOptions.Name = "gbSearchOptions";
			gbSearchOptions.Size = new Size(401, 95);
			gbSearchOptions.TabIndex = 1;
			gbSearchOptions.TabStop = false;
			gbSearchOptions.Text = "Search Options";
			// 
			// lblWordMatchingMode
			// 
			lblWordMatchingMode.AutoSize = true;
			lblWordMatchingMode.Location = new Point(7, 45);
			lblWordMatchingMode.Name = "lblWordMatchingMode";
			lblWordMatchingMode.Size = new Size(79, 13);
			lblWordMatchingMode.TabIndex = 1;
			lblWordMatchingMode.Text = "Word matching:";
			// 
			// cbWordMatchingMode
			// 
			cbWordMatchingMode.FormattingEnabled = true;
			cbWordMatchingMode.Items.AddRange(new object[]
			{
				"None",
				"Smart Match",
				"Exact Match"
			});
			cbWordMatchingMode.Location = new Point(92, 42);
			cbWordMatchingMode.Name = "cbWordMatchingMode";
			cbWordMatchingMode.Size = new Size(152, 21);
			cbWordMatchingMode.TabIndex = 2;
			toolTip.SetToolTip(cbWordMatchingMode, resources.GetString("cbWordMatchingMode.ToolTip"));
			cbWordMatchingMode.SelectedIndexChanged += cbWordMatchingMode_SelectedIndexChanged;
			// 
			// cbRegularExpression
			// 
			cbRegularExpression.AutoSize = true;
			cbRegularExpression.Location = new Point(10, 69);
			cbRegularExpression.Name = "cbRegularExpression";
			cbRegularExpression.Size = new Size(138, 17);
			cbRegularExpression.TabIndex = 3;
			cbRegularExpression.Text = "Regular expression";
			toolTip.SetToolTip(cbRegularExpression, "Treat the search string as a regular expression");
			cbRegularExpression.UseVisualStyleBackColor = true;
			cbRegularExpression.CheckedChanged += cbRegularExpression_CheckedChanged;
			// 
			// cbCaseSensitive
			// 
			cbCaseSensitive.AutoSize = true;
			cbCaseSensitive.Location = new Point(10, 19);
			cbCaseSensitive.Name = "cbCaseSensitive";
			cbCaseSensitive.Size = new Size(82, 17);
			cbCaseSensitive.TabIndex = 0;
			cbCaseSensitive.Text = "Match case";
			toolTip.SetToolTip(cbCaseSensitive, "Distinguish upper and lower case letters");
			cbCaseSensitive.UseVisualStyleBackColor = true;
			cbCaseSensitive.CheckedChanged += cbCaseSensitive_CheckedChanged;
			// 
			// btnClose
			// 
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.Location = new Point(334, 371);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(75, 23);
			btnClose.TabIndex = 3;
			btnClose.Text = "Close";
			toolTip.SetToolTip(btnClose, "Close this panel");
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += btnClose_Click;
			// 
			// gbOCR
			// 
			gbOCR.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbOCR.Controls.Add(btnDebugOCR);
			gbOCR.Controls.Add(chkPreprocessingMedian);
			gbOCR.Controls.Add(chkPreprocessingVerticalLinesRemover);
			gbOCR.Controls.Add(chkPreprocessingDilate);
			gbOCR.Controls.Add(chkPreprocessingDeskew);
			gbOCR.Controls.Add(lblPreprocessing);
			gbOCR.Controls.Add(lblOCR);
			gbOCR.Controls.Add(cbOCR);
			gbOCR.Controls.Add(lblOCR_Resolution);
			gbOCR.Controls.Add(tbOCR_Resolution);
			gbOCR.Controls.Add(lblOCR_Language);
			gbOCR.Controls.Add(cbOCR_Language);
			gbOCR.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
			gbOCR.Location = new Point(8, 148);
			gbOCR.Name = "gbOCR";
			gbOCR.Size = new Size(401, 133);
			gbOCR.TabIndex = 2;
			gbOCR.TabStop = false;
			gbOCR.Text = "OCR";
			// 
			// btnDebugOCR
			// 
			btnDebugOCR.Font = new Font("Microsoft Sans Serif", 8.25F);
			btnDebugOCR.Image = Properties.Resources.DebugOCR;
			btnDebugOCR.Location = new Point(40, 99);
			btnDebugOCR.Name = "btnDebugOCR";
			btnDebugOCR.Size = new Size(23, 23);
			btnDebugOCR.TabIndex = 15;
			toolTip.SetToolTip(btnDebugOCR, "Save the image prepared for text recognition");
			btnDebugOCR.UseVisualStyleBackColor = true;
			btnDebugOCR.Click += btnDebugOCR_Click;
			// 
			// chkPreprocessingMedian
			// 
			chkPreprocessingMedian.AutoSize = true;
			chkPreprocessingMedian.Font = new Font("Microsoft Sans Serif", 8.25F);
			chkPreprocessingMedian.Location = new Point(337, 103);
			chkPreprocessingMedian.Name = "chkPreprocessingMedian";
			chkPreprocessingMedian.Size = new Size(61, 17);
			chkPreprocessingMedian.TabIndex = 13;
			chkPreprocessingMedian.Text = "Median";
			toolTip.SetToolTip(chkPreprocessingMedian, "Apply the median filter before recognition");
			chkPreprocessingMedian.UseVisualStyleBackColor = true;
			chkPreprocessingMedian.CheckedChanged += chkPreprocessingMedian_CheckedChanged;
			// 
			// chkPreprocessingVerticalLinesRemover
			// 
			chkPreprocessingVerticalLinesRemover.AutoSize = true;
			chkPreprocessingVerticalLinesRemover.Font = new Font("Microsoft Sans Serif", 8.25F);
			chkPreprocessingVerticalLinesRemover.Location = new Point(199, 103);
			chkPreprocessingVerticalLinesRemover.Name = "chkPreprocessingVerticalLinesRemover";
			chkPreprocessingVerticalLinesRemover.Size = new Size(132, 17);
			chkPreprocessingVerticalLinesRemover.TabIndex = 12;
			chkPreprocessingVerticalLinesRemover.Text = "Remove vertical lines";
			toolTip.SetToolTip(chkPreprocessingVerticalLinesRemover, "Remove vertical lines before recognition");
			chkPreprocessingVerticalLinesRemover.UseVisualStyleBackColor = true;
			chkPreprocessingVerticalLinesRemover.CheckedChanged += chkPreprocessingVerticalLinesRemover_CheckedChanged;
			// 
			// chkPreprocessingDilate
			// 
			chkPreprocessingDilate.AutoSize = true;
			chkPreprocessingDilate.Font = new Font("Microsoft Sans Serif", 8.25F);
			chkPreprocessingDilate.Location = new Point(140, 103);
			chkPreprocessingDilate.Name = "chkPreprocessingDilate";
			chkPreprocessingDilate.Size = new Size(53, 17);
			chkPreprocessingDilate.TabIndex = 11;
			chkPreprocessingDilate.Text = "Dilate";
			toolTip.SetToolTip(chkPreprocessingDilate, "Apply the dilate filter before recognition");
			chkPreprocessingDilate.UseVisualStyleBackColor = true;
			chkPreprocessingDilate.CheckedChanged += chkPreprocessingDilate_CheckedChanged;
			// 
			// chkPreprocessingDeskew
			// 
			chkPreprocessingDeskew.AutoSize = true;
			chkPreprocessingDeskew.Font = new Font("Microsoft Sans Serif", 8.25F);
			chkPreprocessingDeskew.Location = new Point(69, 103);
			chkPreprocessingDeskew.Name = "chkPreprocessingDeskew";
			chkPreprocessingDeskew.Size = new Size(65, 17);
			chkPreprocessingDeskew.TabIndex = 10;
			chkPreprocessingDeskew.Text = "Deskew";
			toolTip.SetToolTip(chkPreprocessingDeskew, "Straighten skewed pages before recognition");
			chkPreprocessingDeskew.UseVisualStyleBackColor = true;
			chkPreprocessingDeskew.CheckedChanged += chkPreprocessingDeskew_CheckedChanged;
			// 
			// lblPreprocessing
			// 
			lblPreprocessing.AutoSize = true;
			lblPreprocessing.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblPreprocessing.Location = new Point(6, 104);
			lblPreprocessing.Name = "lblPreprocessing";
			lblPreprocessing.Size = new Size(34, 13);
			lblPreprocessing.TabIndex = 14;
			lblPreprocessing.Text = "Filters:";
			// 
			// lblOCR
			// 
			lblOCR.AutoSize = true;
			lblOCR.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblOCR.Location = new Point(6, 23);
			lblOCR.Name = "lblOCR";
			lblOCR.Size = new Size(52, 13);
			lblOCR.TabIndex = 7;
			lblOCR.Text = "Mode:";
			// 
			// cbOCR
			// 
			cbOCR.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cbOCR.DropDownStyle = ComboBoxStyle.DropDownList;
			cbOCR.Font = new Font("Microsoft Sans Serif", 8.25F);
			cbOCR.FormattingEnabled = true;
			cbOCR.Location = new Point(69, 20);
			cbOCR.Name = "cbOCR";
			cbOCR.Size = new Size(326, 21);
			cbOCR.TabIndex = 0;
			toolTip.SetToolTip(cbOCR, resources.GetString("cbOCR.ToolTip"));
			cbOCR.SelectedIndexChanged += cbOCR_SelectedIndexChanged;
			// 
			// lblOCR_Resolution
			// 
			lblOCR_Resolution.AutoSize = true;
			lblOCR_Resolution.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblOCR_Resolution.Location = new Point(6, 77);
			lblOCR_Resolution.Name = "lblOCR_Resolution";
			lblOCR_Resolution.Size = new Size(57, 13);
			lblOCR_Resolution.TabIndex = 3;
			lblOCR_Resolution.Text = "Resolution:";
			// 
			// tbOCR_Resolution
			// 
			tbOCR_Resolution.Font = new Font("Microsoft Sans Serif", 8.25F);
			tbOCR_Resolution.FormattingEnabled = true;
			tbOCR_Resolution.Items.AddRange(new object[]
			{
				"72",
				"96",
				"150",
				"200",
				"300",
				"400",
				"500",
				"600"
			});
			tbOCR_Resolution.Location = new Point(69, 74);
			tbOCR_Resolution.Name = "tbOCR_Resolution";
			tbOCR_Resolution.Size = new Size(90, 21);
			tbOCR_Resolution.TabIndex = 2;
			toolTip.SetToolTip(tbOCR_Resolution, "Resolution used to render pages for recognition");
			tbOCR_Resolution.SelectedIndexChanged += tbOCR_Resolution_SelectedIndexChanged;
			tbOCR_Resolution.TextChanged += tbOCR_Resolution_TextChanged;
			// 
			// lblOCR_Language
			// 
			lblOCR_Language.AutoSize = true;
			lblOCR_Language.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblOCR_Language.Location = new Point(6, 50);
			lblOCR_Language.Name = "lblOCR_Language";
			lblOCR_Language.Size = new Size(55, 13);
			lblOCR_Language.TabIndex = 1;
			lblOCR_Language.Text = "Language:";
			// 
			// cbOCR_Language
			// 
			cbOCR_Language.DropDownStyle = ComboBoxStyle.DropDownList;
			cbOCR_Language.Font = new Font("Microsoft Sans Serif", 8.25F);
			cbOCR_Language.FormattingEnabled = true;
			cbOCR_Language.Location = new Point(69, 47);
			cbOCR_Language.Name = "cbOCR_Language";
			cbOCR_Language.Size = new Size(90, 21);
			cbOCR_Language.TabIndex = 1;
			toolTip.SetToolTip(cbOCR_Language, "Language of the text to recognize");
			cbOCR_Language.SelectedIndexChanged += cbOCR_Language_SelectedIndexChanged;
			// 
			// gbResult
			// 
			gbResult.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbResult.Controls.Add(lblCoordinatesOfFoundText);
			gbResult.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
			gbResult.Location = new Point(8, 287);
			gbResult.Name = "gbResult";
			gbResult.Padding = new Padding(6, 3, 6, 6);
			gbResult.Size = new Size(401, 63);
			gbResult.TabIndex = 10;
			gbResult.TabStop = false;
			gbResult.Text = "Result";
			// 
			// lblCoordinatesOfFoundText
			// 
			lblCoordinatesOfFoundText.Dock = DockStyle.Fill;
			lblCoordinatesOfFoundText.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
			lblCoordinatesOfFoundText.ForeColor = SystemColors.GrayText;
			lblCoordinatesOfFoundText.Location = new Point(6, 17);
			lblCoordinatesOfFoundText.Name = "lblCoordinatesOfFoundText";
			lblCoordinatesOfFoundText.Size = new Size(389, 40);
			lblCoordinatesOfFoundText.TabIndex = 14;
			lblCoordinatesOfFoundText.TextAlign = ContentAlignment.MiddleLeft;
			toolTip.SetToolTip(lblCoordinatesOfFoundText, "Location of the found text on the page");
			// 
			// lblTitle
			// 
			lblTitle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lblTitle.BackColor = Color.DarkGray;
			lblTitle.ForeColor = Color.White;
			lblTitle.Location = new Point(0, 404);
			lblTitle.Name = "lblTitle";
			lblTitle.Padding = new Padding(5, 0, 0, 0);
			lblTitle.Size = new Size(417, 23);
			lblTitle.TabIndex = 11;
			lblTitle.Text = "Find Text";
			lblTitle.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PropertiesFindText
			// 
			AccessibleDescription = "Find Text";
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(lblTitle);
			Controls.Add(gbResult);
			Controls.Add(gbOCR);
			Controls.Add(btnClose);
			Controls.Add(gbSearchOptions);
			Controls.Add(lblSearchString);
			Controls.Add(tbSearchString);
			Controls.Add(pnFocus);
			MinimumSize = new Size(417, 427);
			Name = "PropertiesFindText";
			Padding = new Padding(5);
			Size = new Size(417, 427);
			pnFocus.ResumeLayout(false);
			gbSearchOptions.ResumeLayout(false);
			gbSearchOptions.PerformLayout();
			gbOCR.ResumeLayout(false);
			gbOCR.PerformLayout();
			gbResult.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
