/*
 * A WinForms panel that renders the open PDF to raster images with the Bytescout PDFRenderer
 * library, either saving pages to disk or copying the current page to the clipboard. Each option
 * control writes its value into Settings.instance as soon as it changes, and the constructor loads
 * those settings back into the controls. The convert and copy handlers read Settings when they
 * build RenderingOptions. The main form supplies the file path, password, page count, current page
 * and selection rectangles, and its DocumentChanged and SelectionChanged events keep the button
 * colors and the extraction-area label current. When a selection exists, its first rectangle
 * limits rendering and can be copied as C++/CLI, C# or VB.NET source from a context menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Bytescout.PDFRenderer;
using System.IO;
using System.Diagnostics;
using System.Media;
using System.Drawing;

namespace SelnoVo
{
	/// <summary>
	/// Options panel for raster conversion, hosted in whatever form contains it; every setting it
	/// edits lives in Settings.instance, not in the control.
	/// </summary>
	public class PropertiesConvertToRasterImage : UserControl
	{
		/// <summary>
		/// Tooltip used to notify that the page image was copied to clipboard.
		/// </summary>
		private ToolTip toolTip1 = new ToolTip();

		//Hack: pass whole main form so we wouldn't have to update user control on every file change

		/// <summary>
		/// Reference to the main form.
		/// </summary>
		private readonly MainForm mainForm;

		/// <summary>
		/// Designer requirement. Contains all controls on the form.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Label for file format.
		/// </summary>
		private System.Windows.Forms.Label lbFileFormat;

		/// <summary>
		/// Combo box with resolution selection.
		/// </summary>
		private System.Windows.Forms.ComboBox cbResolution;

		/// <summary>
		/// Label with DPI selection.
		/// </summary>
		private System.Windows.Forms.Label lbDPI;

		/// <summary>
		/// Label for selecting jpeg compression amount.
		/// </summary>
		private System.Windows.Forms.Label lbJPEGCompression;

		/// <summary>
		/// Label for TIFF compression selection.
		/// </summary>
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// Label next to the output format selection.
		/// </summary>
		private System.Windows.Forms.Label label2;

		/// <summary>
        /// Numeric selection for selecting jpeg compression amount.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownCompression;

		/// <summary>
		/// Combobox for displaying selection of compression type.
		/// </summary>
		private System.Windows.Forms.ComboBox cbTIFFCompression;

		/// <summary>
		/// Combobox for displaying output format selection.
		/// </summary>
		private System.Windows.Forms.ComboBox cbOutputFormat;

		/// <summary>
		/// Panel around the convert button, colored by whether a document is loaded.
		/// </summary>
		private System.Windows.Forms.Panel pnlExtractionAreaSelectionToolBackground;

		/// <summary>
		/// Convert button.
		/// </summary>
		private System.Windows.Forms.Button btnConvert;

		/// <summary>
		/// Radio button to select whether we should save to a single file.
		/// </summary>
		private System.Windows.Forms.RadioButton rbOneFile;

		/// <summary>
		/// Radio button to saving each page to a separate file.
		/// </summary>
		private System.Windows.Forms.RadioButton rbOnePagePerFile;

		/// <summary>
		/// Button to close the panel.
		/// </summary>
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Label to displaying extraction area in points.
		/// </summary>
		private System.Windows.Forms.Label lbExtractionArea;

		/// <summary>
		/// Group box to unite conversion area button and extracted text in points.
		/// </summary>
		private System.Windows.Forms.GroupBox gbExtractionArea;

		/// <summary>
		/// Context menu for selection value.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		/// <summary>
		/// Disabled heading item of the extraction-area menu; only the three language items below
		/// it have click handlers.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem allExtractionAreaToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem cppCliToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem csharpNETToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vBNETToolStripMenuItem;
		/// <summary>
		/// Hover hints for the option controls, filled in InitializeComponent; separate from
		/// toolTip1, which is shown on demand after a clipboard copy.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip;
        private Label lbInfoConvertToRasterImage;
        private Label lbStatus;
        private Panel panel1;
        private Button btnCopy;
        /// <summary>
        /// These three check boxes map one to one onto the Settings render flags copied into
        /// RenderingOptions by both the convert and copy handlers.
        /// </summary>
        private CheckBox cbRenderTextObjects;
        private CheckBox cbRenderImageObjects;
        private CheckBox cbRenderVectorObjects;

		/// <summary>
		/// Properties conversion to raster image view class.
		/// </summary>
		/// <param name="mainForm">Reference to the main application form.</param>
		public PropertiesConvertToRasterImage(MainForm mainForm)
		{
			// Kept for the control's lifetime; every handler below reads document state from it
			// instead of caching it here.
			this.mainForm = mainForm;

			// Controls must exist before the settings are pushed into them; several of the
			// assignments below raise their change handlers, which write the same value back to
			// Settings.
			InitializeComponent();

			// The two buttons have AutoCheck off and react to Click, not CheckedChanged, so
			// setting Checked here fires no handler. rbOnePagePerFile is checked when the stored
			// flag is false.
			this.rbOnePagePerFile.Checked = ! Settings.instance.ConvertToRasterImageOnePagePerFile;
			this.rbOneFile.Checked = Settings.instance.ConvertToRasterImageOnePagePerFile;
			// Invariant culture keeps the number free of group separators, so
			// cbResolution_TextChanged can parse it back with int.TryParse; for example 300
			// becomes "300".
			this.cbResolution.Text = Settings.instance.ConvertToRasterImageDPI.ToString(CultureInfo.InvariantCulture);
			// The cast relies on the combo items (BMP, JPEG, PNG, TIFF, GIF) sharing the enum's
			// numeric order; setting the index also fires cbOutputFormat_SelectedIndexChanged.
			this.cbOutputFormat.SelectedIndex = (int)Settings.instance.ConvertToRasterImageCompressionType;
			// NumericUpDown throws if the stored quality lies outside its Minimum..Maximum, which
			// the designer code leaves at the defaults.
			this.numericUpDownCompression.Value = Settings.instance.ConvertToRasterImageJPEGQuality;
			this.cbTIFFCompression.SelectedIndex = (int)Settings.instance.ConvertToRasterImageTIFFCompression;
			// Quality only matters for JPEG output or JPEG-compressed TIFF, so the box is enabled
			// for just those two cases; the same rule is recomputed in both combo handlers.
			this.numericUpDownCompression.Enabled = Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.JPEG
				|| Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.TIFF && Settings.instance.ConvertToRasterImageTIFFCompression == TIFFCompression.JPEG;
			this.cbTIFFCompression.Enabled = Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.TIFF;

            // CheckedChanged fires only on a real change, so a flag equal to the designer default
            // (unchecked) writes nothing back.
            this.cbRenderTextObjects.Checked = Settings.instance.ConvertToRasterImageRenderTextObjects;
            this.cbRenderImageObjects.Checked = Settings.instance.ConvertToRasterImageRenderImageObjects;
            this.cbRenderVectorObjects.Checked = Settings.instance.ConvertToRasterImageRenderVectorObjects;

            // Chained assignment colors both button frames the same: green when a document is
            // loaded, red otherwise; RefreshValues repeats this on DocumentChanged.
            this.pnlExtractionAreaSelectionToolBackground.BackColor = this.panel1.BackColor = this.mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
			// Only the first rectangle is shown; an empty array means the whole page is used and
			// the label shows the all-area text.
			RectangleF[] logicalAreas = this.mainForm.SelectionInPoints;
			this.lbExtractionArea.Text = logicalAreas.Length == 0 ? Resources.strAllExtractionArea :
				string.Format(Resources.strPointsExtractionAreaPattern, logicalAreas[0].Left.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Top.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Width.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Height.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture));

			// These subscriptions keep the label and colors in step with the main form after
			// construction.
			this.mainForm.DocumentChanged += new System.EventHandler(RefreshValues);
            this.mainForm.SelectionChanged += new System.EventHandler(SelectionChanged);
		}

        /// <summary>
        /// Refresh displayed values when extraction area is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectionChanged(object sender, EventArgs e)
        {
            // Same formatting as the constructor: four invariant-culture numbers from the first
            // rectangle, so the decimal point is always '.' regardless of the user's locale.
            RectangleF[] logicalAreas = this.mainForm.SelectionInPoints;
            this.lbExtractionArea.Text = this.mainForm.SelectionInPoints.Length == 0 ? Resources.strAllExtractionArea :
                string.Format(Resources.strPointsExtractionAreaPattern, logicalAreas[0].Left.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Top.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Width.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Height.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture));
        }

		/// <summary>
		/// Update panel colors according to whether a document is loaded.
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void RefreshValues(object sender, EventArgs e)
		{
            // Called on DocumentChanged, so opening or closing a file flips the Copy and Convert
            // frames between green and red.
            this.pnlExtractionAreaSelectionToolBackground.BackColor = this.panel1.BackColor = this.mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
		}

		/// <summary>
		/// Set single file saving.
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void rbOnePagePerFile_CheckedChanged(object sender, EventArgs e)
		{
			// With AutoCheck off the button would not toggle on its own; both buttons are set
			// explicitly so exactly one stays checked. This choice stores false in the flag.
			this.rbOnePagePerFile.Checked = true;
			this.rbOneFile.Checked = false;
			Settings.instance.ConvertToRasterImageOnePagePerFile = false;
		}

		/// <summary>
		/// Set multiple file saving.
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void rbOneFile_CheckedChanged(object sender, EventArgs e)
		{
			// Mirror of the handler above: checks this button, unchecks the other and stores true.
			this.rbOnePagePerFile.Checked = false;
			this.rbOneFile.Checked = true;
			Settings.instance.ConvertToRasterImageOnePagePerFile = true;
		}

		/// <summary>
		/// Set resolution.
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void cbResolution_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Text that is not a whole number, such as "300dpi" or an empty box, fails TryParse
			// and leaves the stored DPI unchanged.
			int dpi;
			if (int.TryParse(this.cbResolution.Text, out dpi))
				Settings.instance.ConvertToRasterImageDPI = dpi;
		}

		/// <summary>
		/// Set resolution.
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void cbResolution_TextChanged(object sender, EventArgs e)
		{
			// Covers typed values, which raise TextChanged but not SelectedIndexChanged; both
			// handlers apply the same parse rule.
			int dpi;
			if (int.TryParse(this.cbResolution.Text, out dpi))
				Settings.instance.ConvertToRasterImageDPI = dpi;
		}

		/// <summary>
		/// Set output format.
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void cbOutputFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index-to-enum cast by number, so item order in the combo must match
			// RasterImageFormat.
			Settings.instance.ConvertToRasterImageCompressionType = (RasterImageFormat)this.cbOutputFormat.SelectedIndex;

			this.numericUpDownCompression.Enabled = Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.JPEG
				|| Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.TIFF && Settings.instance.ConvertToRasterImageTIFFCompression == TIFFCompression.JPEG;

			// The TIFF compression choice is only editable while TIFF is the output format; its
			// stored value is kept when disabled.
			this.cbTIFFCompression.Enabled = Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.TIFF;
		}

		/// <summary>
		/// Set JPEG quality.
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void numericUpDownCompression_ValueChanged(object sender, EventArgs e)
		{
            // The decimal value is truncated to int; with Increment left at the default of 1 it is
            // already whole.
            Settings.instance.ConvertToRasterImageJPEGQuality = (int)this.numericUpDownCompression.Value;
		}

		/// <summary>
		/// Set TIFF Compression method.
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void cbTIFFCompression_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index order LZW, CCITT4, CCITT3, PackBits, JPEG, None must match TIFFCompression's
			// numeric values. Choosing JPEG here re-enables the quality box when TIFF is the
			// output format.
			Settings.instance.ConvertToRasterImageTIFFCompression = (TIFFCompression)this.cbTIFFCompression.SelectedIndex;
			this.numericUpDownCompression.Enabled = Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.JPEG
				|| Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.TIFF && Settings.instance.ConvertToRasterImageTIFFCompression == TIFFCompression.JPEG;
		}

		/// <summary>
		/// Retrieve common extension for given image format.
		/// </summary>
		/// <param name="format">Raster image format.</param>
		/// <returns>Extension matching passed raster image format.</returns>
		private string GetImageExtension(RasterImageFormat format)
		{
			// Used both for the save dialog's DefaultExt and when building output file names.
			switch (format)
			{
				case RasterImageFormat.BMP:
					return Resources.strExtensionBmp;
				case RasterImageFormat.JPEG:
					return Resources.strExtensionJpg;
				case RasterImageFormat.PNG:
					return Resources.strExtensionPng;
				case RasterImageFormat.TIFF:
					return Resources.strExtensionTiff;
				case RasterImageFormat.GIF:
					return Resources.strExtensionGif;
			}

			// A format without a case yields an empty extension, so file names would have no
			// suffix.
			return "";
		}

		/// <summary>
		/// Retrieve common extension filter for given image format.
		/// </summary>
		/// <param name="format">Raster image format.</param>
		/// <returns>Extension matching passed raster image format.</returns>
		private string GetImageFilter(RasterImageFormat format)
		{
			// Feeds SaveFileDialog.Filter; FilterIndex 1 then selects its first entry.
			switch (format)
			{
				case RasterImageFormat.BMP:
					return Resources.strFilterBmp;
				case RasterImageFormat.JPEG:
					return Resources.strFilterJpg;
				case RasterImageFormat.PNG:
					return Resources.strFilterPng;
				case RasterImageFormat.TIFF:
					return Resources.strFilterTiff;
				case RasterImageFormat.GIF:
					return Resources.strFilterGif;
			}

			// An empty string leaves the dialog with no filter entries.
			return "";
		}

		/// <summary>
        /// Convert button click event (convert document).
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void btnConvert_Click(object sender, EventArgs e)
		{
			// Read once at the start so a Shift key released during the dialogs still counts; when
			// set, each output image gets an INI side file written next to it.
			bool directExportModeOrToggledExtraDialogWarnings = (ModifierKeys & Keys.Shift) != 0;

			//Help user open file
			if (!this.mainForm.IsDocumentLoaded)
			{
				// Answering Yes opens the file dialog, but the method still returns, so the user
				// must press Convert again.
				if (MessageBox.Show(Resources.strFileIsNotOpened, this.AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
					this.mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty); //open tool button with open file dialog
				return;
			}


			// Stays empty unless a dialog or the first loop pass fills it; the
			// String.IsNullOrEmpty test at the end relies on that.
			string saveFilename = "";
            string saveFoldername = "";
			// This branch writes only the current page to one file chosen in a save dialog; the
			// other branch writes every page into a chosen folder.
			if (this.rbOnePagePerFile.Checked)
			{
				SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
				saveFileDialog.Title = Resources.strSaveOne;
				saveFileDialog.Filter = GetImageFilter(Settings.instance.ConvertToRasterImageCompressionType);
				saveFileDialog.FilterIndex = 1;
				saveFileDialog.DefaultExt = GetImageExtension(Settings.instance.ConvertToRasterImageCompressionType);
				// Suggested name is the PDF's base name, the suffix resource, the 1-based current
				// page and the extension; for example page index 4 gives "5" in the name.
				saveFileDialog.FileName = Path.GetFileNameWithoutExtension(mainForm.PDFFile) + Resources.strSaveFileSuffixT + (mainForm.CurrentPageIndex + 1) + GetImageExtension(Settings.instance.ConvertToRasterImageCompressionType);
				saveFileDialog.InitialDirectory = Settings.instance.LastSaveFolder;
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
					return;
				saveFilename = saveFileDialog.FileName;
				// The folder is remembered before rendering, so it is kept even if conversion
				// fails and is the folder OpenOutputFolder opens.
				Settings.instance.LastSaveFolder = Path.GetDirectoryName(saveFilename);
			}
			else
			{
				FolderBrowserDialog saveFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
				saveFolderDialog.Description = Resources.strSaveMany;
				saveFolderDialog.SelectedPath = Settings.instance.LastSaveFolder;
				if (saveFolderDialog.ShowDialog() != DialogResult.OK)
					return;
				saveFoldername = saveFolderDialog.SelectedPath;
				Settings.instance.LastSaveFolder = saveFoldername;
			}

			// A fresh renderer per click, loaded from the file path rather than the main form's
			// view; the using block disposes it after the finally restores the cursor.
			using (RasterRenderer renderer = new RasterRenderer(Resources.strBytescoutDotCom, Resources.strFreeSoftwareTrial))
			{
				this.mainForm.Cursor = Cursors.WaitCursor;

				// Any failure in loading or rendering, such as a wrong password or an unwritable
				// path, ends in a message box instead of propagating.
				try
				{
					renderer.Password = this.mainForm.Password;
					renderer.LoadDocumentFromFile(this.mainForm.PDFFile);

					RenderingOptions renderingOptions = new RenderingOptions();
					renderingOptions.JPEGQuality = Settings.instance.ConvertToRasterImageJPEGQuality;
					renderingOptions.TIFFCompression = Settings.instance.ConvertToRasterImageTIFFCompression;
                    renderingOptions.RenderTextObjects = Settings.instance.ConvertToRasterImageRenderTextObjects;
                    renderingOptions.RenderImageObjects = Settings.instance.ConvertToRasterImageRenderImageObjects;
                    renderingOptions.RenderVectorObjects = Settings.instance.ConvertToRasterImageRenderVectorObjects;
                   

					// Only the first selection rectangle is applied; with no selection the whole
					// page is rendered.
					if (mainForm.SelectionInPoints.Length > 0)
						renderer.SetExtractionArea(mainForm.SelectionInPoints[0]);

					if (this.rbOnePagePerFile.Checked)
					{
                        // TIFF goes through SaveMultipageTiff with the same start and end page,
                        // producing a one-page TIFF so the chosen TIFF compression is honoured;
                        // other formats use Save.
                        if (Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.TIFF)
							renderer.SaveMultipageTiff(saveFilename, mainForm.CurrentPageIndex, mainForm.CurrentPageIndex, 
								Settings.instance.ConvertToRasterImageDPI, renderingOptions);
						else
							renderer.Save(saveFilename, Settings.instance.ConvertToRasterImageCompressionType,
							    mainForm.CurrentPageIndex, Settings.instance.ConvertToRasterImageDPI, renderingOptions);
                        if (directExportModeOrToggledExtraDialogWarnings)
                        {
							// The side file records DPI, JPEG quality, TIFF compression and an
							// empty password value, and is named after the image plus the INI
							// extension resource.
							IniFile iniFile = new IniFile();
							iniFile.SetKeyValue(Resources.strIniSectionMainKey, Resources.strIniSectionMain_DPIKey, Convert.ToString(Settings.instance.ConvertToRasterImageDPI));
							iniFile.SetKeyValue(Resources.strIniSectionMainKey, Resources.strIniSectionMain_JPEGQualityKey, Convert.ToString(renderingOptions.JPEGQuality));
							iniFile.SetKeyValue(Resources.strIniSectionMainKey, Resources.strIniSectionMain_TIFFCompressionKey, Convert.ToString(Settings.instance.ConvertToRasterImageTIFFCompression));
							iniFile.SetKeyValue(Resources.strIniSectionMainKey, Resources.strIniSectionMain_PDFPasswordKey, "");
							iniFile.Save(saveFilename + Resources.strIniSettingsExtension);
                        }
					}
					else
					{
						// A zero pattern as wide as the page count's digit count, used as a custom
						// numeric format so names sort; with 120 pages it is "000" and page 7
						// becomes "007".
						string fileNumberSuffix = new String('0', mainForm.PageCount.ToString(CultureInfo.InvariantCulture).Length);

						for (int pageIndex = 0; pageIndex < mainForm.PageCount; pageIndex++)
						{
							// Same naming scheme as the single-file dialog, but with the padded
							// page number and placed in the chosen folder.
							string destinationFilename = Path.GetFileNameWithoutExtension(mainForm.PDFFile) + Resources.strSaveFileSuffixT + (pageIndex + 1).ToString(fileNumberSuffix) + GetImageExtension(Settings.instance.ConvertToRasterImageCompressionType);
							destinationFilename = Path.Combine(saveFoldername, destinationFilename);

							// The first page's path is kept so OpenOutputFile opens page 1 of a
							// multi-file export.
							if (pageIndex == 0)
								saveFilename = destinationFilename;

							// Set again on every pass, so each page is cropped to the same
							// rectangle.
							if (mainForm.SelectionInPoints.Length > 0)
								renderer.SetExtractionArea(mainForm.SelectionInPoints[0]);

							// Each page is written as its own one-page file, TIFF included.
							if (Settings.instance.ConvertToRasterImageCompressionType == RasterImageFormat.TIFF)
								renderer.SaveMultipageTiff(destinationFilename, pageIndex, pageIndex, 
									Settings.instance.ConvertToRasterImageDPI, renderingOptions);
							else
								renderer.Save(destinationFilename, Settings.instance.ConvertToRasterImageCompressionType,
								    pageIndex, Settings.instance.ConvertToRasterImageDPI, renderingOptions);

                            // Same INI contents as the single-file case, with one side file per
                            // page image.
                            if (directExportModeOrToggledExtraDialogWarnings)
                            {
								IniFile iniFile = new IniFile();
								iniFile.SetKeyValue(Resources.strIniSectionMainKey, Resources.strIniSectionMain_DPIKey, Convert.ToString(Settings.instance.ConvertToRasterImageDPI));
								iniFile.SetKeyValue(Resources.strIniSectionMainKey, Resources.strIniSectionMain_JPEGQualityKey, Convert.ToString(Settings.instance.ConvertToRasterImageJPEGQuality));
								iniFile.SetKeyValue(Resources.strIniSectionMainKey, Resources.strIniSectionMain_TIFFCompressionKey, Convert.ToString(Settings.instance.ConvertToRasterImageTIFFCompression));
								iniFile.SetKeyValue(Resources.strIniSectionMainKey, Resources.strIniSectionMain_PDFPasswordKey, "");
								iniFile.Save(destinationFilename + Resources.strIniSettingsExtension);
                            }
						}
					}


					// Runs only after all pages are written without an exception; the path is
					// handed to Process.Start.
					if (Settings.instance.OpenOutputFile && !String.IsNullOrEmpty(saveFilename))
						Process.Start(saveFilename);
					if (Settings.instance.OpenOutputFolder)
						Process.Start(Settings.instance.LastSaveFolder);
				}
				catch (Exception exception)
				{
					MessageBox.Show(exception.Message, this.AccessibleDescription);
				}
				finally
				{
					// Restored in finally so a failed conversion does not leave the wait cursor on
					// the main form.
					mainForm.Cursor = Cursors.Default;
				}
			}

		}

		/// <summary>
		/// Copy button click event (copy to clipboard).
		/// </summary>
		/// <param name="sender">Always null.</param>
		/// <param name="e">Empty arguments.</param>
		private void btnCopy_Click(object sender, EventArgs e)
		{
			//Help user open file
			if (!this.mainForm.IsDocumentLoaded)
			{
				// Same open-file prompt as Convert; the copy is not retried after opening.
				if (MessageBox.Show(Resources.strFileIsNotOpened, this.AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
					this.mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty); //open tool button with open file dialog
				return;
			}

			// Rendering mirrors the convert path but produces one in-memory Image of the current
			// page at the stored DPI.
			using (RasterRenderer renderer = new RasterRenderer(Resources.strBytescoutDotCom, Resources.strFreeSoftwareTrial))
			{
				this.mainForm.Cursor = Cursors.WaitCursor;

				try
				{
					renderer.Password = this.mainForm.Password;
					renderer.LoadDocumentFromFile(this.mainForm.PDFFile);

					// TIFF compression is not set here because nothing is saved to a file; the
					// three render flags and JPEG quality come from Settings as in the convert
					// path.
					RenderingOptions renderingOptions = new RenderingOptions();
					renderingOptions.JPEGQuality = Settings.instance.ConvertToRasterImageJPEGQuality;
					renderingOptions.RenderTextObjects = Settings.instance.ConvertToRasterImageRenderTextObjects;
					renderingOptions.RenderImageObjects = Settings.instance.ConvertToRasterImageRenderImageObjects;
					renderingOptions.RenderVectorObjects = Settings.instance.ConvertToRasterImageRenderVectorObjects;

					// Only the first selection rectangle crops the clipboard image, as in
					// conversion.
					if (mainForm.SelectionInPoints.Length > 0)
						renderer.SetExtractionArea(mainForm.SelectionInPoints[0]);

					Image image = renderer.GetImage(mainForm.CurrentPageIndex, Settings.instance.ConvertToRasterImageDPI, renderingOptions);

					Clipboard.SetImage(image);
					// The hint appears at the mouse position, converted to main-form coordinates,
					// and hides after 6000 ms.
					toolTip1.Show(Resources.strToolTipPageSlidesToClipboard, mainForm, mainForm.PointToClient(Control.MousePosition), 6000);
				}
				catch (Exception exception)
				{
					MessageBox.Show(exception.Message, this.AccessibleDescription);
				}
				finally
				{
					mainForm.Cursor = Cursors.Default;
				}
			}
		}

        /// <summary>
        /// Close button clicked.
        /// </summary>
        /// <param name="sender">Always null.</param>
        /// <param name="e">Empty arguments.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes the form hosting this control if there is one; the loop runs at most once
            // because of the break.
            Form f = FindForm();
            while (f != null)
            {
                f.Close();
                break;
            }
        }

        #region Copy property to clipboard (context menu items)
        /// <summary>
        /// Set context menu text values.
        /// </summary>
        /// <param name="sender">Always null.</param>
        /// <param name="e">Cancel arguments.</param>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // An empty selection cancels the menu, so it never shows the language items without a
            // rectangle to format.
            RectangleF[] logicalAreas = this.mainForm.SelectionInPoints;

            if (logicalAreas.Length == 0)
            {
                e.Cancel = true;
                return;
            }

            // The item texts preview the first rectangle as a source constructor call; the C++/CLI
            // and C# previews use the same text.
            this.cppCliToolStripMenuItem.Text = string.Format("new RectangleF({0}f, {1}f, {2}f, {3}f);",
                logicalAreas[0].Left.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Top.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Width.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Height.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture));
            this.csharpNETToolStripMenuItem.Text = string.Format("new RectangleF({0}f, {1}f, {2}f, {3}f);",
                logicalAreas[0].Left.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Top.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Width.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Height.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture));
            this.vBNETToolStripMenuItem.Text = string.Format("New RectangleF({0}F, {1}F, {2}F, {3}F)",
                logicalAreas[0].Left.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Top.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Width.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalAreas[0].Height.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// C++/CLI copy.
        /// </summary>
        /// <param name="sender">Always null.</param>
        /// <param name="e">Empty arguments.</param>
        private void cppCliToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the first rectangle is copied because of the break; with no selection nothing
            // is copied but the beep still plays.
            foreach (RectangleF logicalArea in mainForm.SelectionInPoints)
            {
                // The clipboard text comes from a resource pattern filled with the four
                // invariant-culture coordinates, not from the menu item's preview text.
                string clipboard = string.Format(Resources.strClipboardCcppMethodPattern,
                    logicalArea.Left.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Top.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Width.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Height.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture));
                Clipboard.SetText(clipboard);
                break;
            }
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// C#.NET copy.
        /// </summary>
        /// <param name="sender">Always null.</param>
        /// <param name="e">Empty arguments.</param>
        private void csharpNETToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same first-rectangle-only copy as the C++/CLI handler, using the C# pattern
            // resource.
            foreach (RectangleF logicalArea in mainForm.SelectionInPoints)
            {
                string clipboard = string.Format(Resources.strClipboardCsharpTNETPattern,
                    logicalArea.Left.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Top.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Width.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Height.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture));
                Clipboard.SetText(clipboard);
                break;
            }
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// VB.NET copy.
        /// </summary>
        /// <param name="sender">Always null.</param>
        /// <param name="e">Empty arguments.</param>
        private void vBNETToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same first-rectangle-only copy, using the VB.NET pattern resource.
            foreach (RectangleF logicalArea in mainForm.SelectionInPoints)
            {
                string clipboard = string.Format(Resources.strClipboardVBtNETPattern,
                    logicalArea.Left.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Top.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Width.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture), logicalArea.Height.ToString(Resources.strPropertiesExtractionAreaPointsFloatToStringPattern, CultureInfo.InvariantCulture));
                Clipboard.SetText(clipboard);
                break;
            }
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Show extraction area copy selection context menu (For keyboard event).
        /// </summary>
        /// <param name="sender">Always null.</param>
        /// <param name="e">Empty arguments.</param>
        private void lbExtractionArea_Click(object sender, EventArgs e)
        {
            // Shows the label's menu at the cursor; the Opening handler cancels it when there is
            // no selection.
            lbExtractionArea.ContextMenuStrip.Show(Control.MousePosition);
        }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only on an explicit Dispose; base.Dispose
			// always runs.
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
		/// Initialize controls and their values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbFileFormat = new System.Windows.Forms.Label();
			this.cbResolution = new System.Windows.Forms.ComboBox();
			this.lbDPI = new System.Windows.Forms.Label();
			this.lbJPEGCompression = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownCompression = new System.Windows.Forms.NumericUpDown();
			this.cbTIFFCompression = new System.Windows.Forms.ComboBox();
			this.cbOutputFormat = new System.Windows.Forms.ComboBox();
			this.pnlExtractionAreaSelectionToolBackground = new System.Windows.Forms.Panel();
			this.btnConvert = new System.Windows.Forms.Button();
			this.rbOnePagePerFile = new System.Windows.Forms.RadioButton();
			this.rbOneFile = new System.Windows.Forms.RadioButton();
			this.btnClose = new System.Windows.Forms.Button();
			this.lbExtractionArea = new System.Windows.Forms.Label();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.allExtractionAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.cppCliToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.csharpNETToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.vBNETToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.gbExtractionArea = new System.Windows.Forms.GroupBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.btnCopy = new System.Windows.Forms.Button();
			this.lbInfoConvertToRasterImage = new System.Windows.Forms.Label();
			this.lbStatus = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbRenderTextObjects = new System.Windows.Forms.CheckBox();
			this.cbRenderImageObjects = new System.Windows.Forms.CheckBox();
			this.cbRenderVectorObjects = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownCompression)).BeginInit();
			this.pnlExtractionAreaSelectionToolBackground.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.gbExtractionArea.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbFileFormat
			// 
			this.lbFileFormat.AutoSize = true;
			this.lbFileFormat.Location = new System.Drawing.Point(8, 73);
			this.lbFileFormat.Name = "lbFileFormat";
			this.lbFileFormat.Size = new System.Drawing.Size(81, 13);
			this.lbFileFormat.TabIndex = 23;
			this.lbFileFormat.Text = "File Format:";
			// 
			// cbResolution
			// 
			this.cbResolution.FormattingEnabled = true;
			this.cbResolution.Items.AddRange(new object[] {
            "75",
            "150",
            "300",
            "600",
            "1200",
            "2400",
            "3200",
            "4800"});
			this.cbResolution.Location = new System.Drawing.Point(116, 70);
			this.cbResolution.Name = "cbResolution";
			this.cbResolution.Size = new System.Drawing.Size(90, 21);
			this.cbResolution.TabIndex = 2;
			this.toolTip.SetToolTip(this.cbResolution, "Resolution of resulting image in dots-per-inch.");
			this.cbResolution.SelectedIndexChanged += new System.EventHandler(this.cbResolution_SelectedIndexChanged);
			this.cbResolution.TextChanged += new System.EventHandler(this.cbResolution_TextChanged);
			// 
			// lbDPI
			// 
			this.lbDPI.AutoSize = true;
			this.lbDPI.Location = new System.Drawing.Point(169, 126);
			this.lbDPI.Name = "lbDPI";
			this.lbDPI.Size = new System.Drawing.Size(150, 13);
			this.lbDPI.TabIndex = 22;
			this.lbDPI.Text = "Resolution:";
			// 
			// lbJPEGCompression
			// 
			this.lbJPEGCompression.AutoSize = true;
			this.lbJPEGCompression.Location = new System.Drawing.Point(7, 126);
			this.lbJPEGCompression.Name = "lbJPEGCompression";
			this.lbJPEGCompression.Size = new System.Drawing.Size(81, 13);
			this.lbJPEGCompression.TabIndex = 21;
			this.lbJPEGCompression.Text = "JPEG quality [1-100]:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 153);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(91, 13);
			this.label3.TabIndex = 20;
			this.label3.Text = "TIFF Compression:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(102, 13);
			this.label2.TabIndex = 19;
			this.label2.Text = "JPEG Compression:";
			// 
			// numericUpDownCompression
			// 
			this.numericUpDownCompression.Location = new System.Drawing.Point(116, 124);
			this.numericUpDownCompression.Name = "numericUpDownCompression";
			this.numericUpDownCompression.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownCompression.TabIndex = 4;
			this.toolTip.SetToolTip(this.numericUpDownCompression, "JPEG compression level decrease image quality. Larger number for higher quality (" +
        "file size grows as quality increases).");
			this.numericUpDownCompression.ValueChanged += new System.EventHandler(this.numericUpDownCompression_ValueChanged);
			// 
			// cbTIFFCompression
			// 
			this.cbTIFFCompression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTIFFCompression.FormattingEnabled = true;
			this.cbTIFFCompression.Items.AddRange(new object[] {
            "LZW",
            "CCITT4",
            "CCITT3",
            "PackBits",
            "JPEG",
            "None"});
			this.cbTIFFCompression.Location = new System.Drawing.Point(115, 150);
			this.cbTIFFCompression.Name = "cbTIFFCompression";
			this.cbTIFFCompression.Size = new System.Drawing.Size(90, 21);
			this.cbTIFFCompression.TabIndex = 5;
			this.toolTip.SetToolTip(this.cbTIFFCompression, "TIFF any compression type except \"JPEG\" lossless compression for preserving quality" +
        "");
			this.cbTIFFCompression.SelectedIndexChanged += new System.EventHandler(this.cbTIFFCompression_SelectedIndexChanged);
			// 
			// cbOutputFormat
			// 
			this.cbOutputFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOutputFormat.FormattingEnabled = true;
			this.cbOutputFormat.Items.AddRange(new object[] {
            "BMP",
            "JPEG",
            "PNG",
            "TIFF",
            "GIF"});
			this.cbOutputFormat.Location = new System.Drawing.Point(116, 97);
			this.cbOutputFormat.Name = "cbOutputFormat";
			this.cbOutputFormat.Size = new System.Drawing.Size(90, 21);
			this.cbOutputFormat.TabIndex = 3;
			this.toolTip.SetToolTip(this.cbOutputFormat, "Output format.");
			this.cbOutputFormat.SelectedIndexChanged += new System.EventHandler(this.cbOutputFormat_SelectedIndexChanged);
			// 
			// pnlExtractionAreaSelectionToolBackground
			// 
			this.pnlExtractionAreaSelectionToolBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlExtractionAreaSelectionToolBackground.BackColor = System.Drawing.Color.LimeGreen;
			this.pnlExtractionAreaSelectionToolBackground.Controls.Add(this.btnConvert);
			this.pnlExtractionAreaSelectionToolBackground.Location = new System.Drawing.Point(193, 341);
			this.pnlExtractionAreaSelectionToolBackground.Name = "pnlExtractionAreaSelectionToolBackground";
			this.pnlExtractionAreaSelectionToolBackground.Padding = new System.Windows.Forms.Padding(2);
			this.pnlExtractionAreaSelectionToolBackground.Size = new System.Drawing.Size(110, 27);
			this.pnlExtractionAreaSelectionToolBackground.TabIndex = 11;
			// 
			// btnConvert
			// 
			this.btnConvert.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnConvert.Location = new System.Drawing.Point(2, 2);
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.Size = new System.Drawing.Size(106, 23);
			this.btnConvert.TabIndex = 0;
			this.btnConvert.Text = "Convert";
			this.toolTip.SetToolTip(this.btnConvert, "Hold SHIFT and then click to convert and export currently opened document to ente" +
        "red media file\'s or files.");
			this.btnConvert.UseVisualStyleBackColor = true;
			this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
			// 
			// rbOnePagePerFile
			// 
			this.rbOnePagePerFile.AutoCheck = false;
			this.rbOnePagePerFile.AutoSize = true;
			this.rbOnePagePerFile.Location = new System.Drawing.Point(8, 8);
			this.rbOnePagePerFile.Name = "rbOnePagePerFile";
			this.rbOnePagePerFile.Size = new System.Drawing.Size(125, 17);
			this.rbOnePagePerFile.TabIndex = 0;
			this.rbOnePagePerFile.TabStop = true;
			this.rbOnePagePerFile.Text = "Save to multiple files";
			this.toolTip.SetToolTip(this.rbOnePagePerFile, "Save every single page to it\'s own file (file name would have PDF page number appe" +
        "nded before it\'s extension).");
			this.rbOnePagePerFile.UseVisualStyleBackColor = true;
			this.rbOnePagePerFile.Click += new System.EventHandler(this.rbOnePagePerFile_CheckedChanged);
			// 
			// rbOneFile
			// 
			this.rbOneFile.AutoCheck = false;
			this.rbOneFile.AutoSize = true;
			this.rbOneFile.Location = new System.Drawing.Point(8, 31);
			this.rbOneFile.Name = "rbOneFile";
			this.rbOneFile.Size = new System.Drawing.Size(107, 17);
			this.rbOneFile.TabIndex = 1;
			this.rbOneFile.TabStop = true;
			this.rbOneFile.Text = "Save to one file";
			this.toolTip.SetToolTip(this.rbOneFile, "Save all pages in single file (if possible, f.i. for TIFF files resulting file wil" +
        "l be multipage).");
			this.rbOneFile.UseVisualStyleBackColor = true;
			this.rbOneFile.Click += new System.EventHandler(this.rbOneFile_CheckedChanged);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(309, 343);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 12;
			this.btnClose.Text = "&Close";
			this.toolTip.SetToolTip(this.btnClose, "Close convert to raster image panel for now (may be shown again from tools menu)" +
        ".");
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lbExtractionArea
			// 
			this.lbExtractionArea.ContextMenuStrip = this.contextMenuStrip1;
			this.lbExtractionArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbExtractionArea.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbExtractionArea.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lbExtractionArea.Location = new System.Drawing.Point(6, 17);
			this.lbExtractionArea.Name = "lbExtractionArea";
			this.lbExtractionArea.Size = new System.Drawing.Size(364, 30);
			this.lbExtractionArea.TabIndex = 14;
			this.lbExtractionArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.lbExtractionArea, "Click here to copy extraction points (in Portable Document Format Coordinate Syst" +
        "em or Points) to clipboard as either C++/CLI or C#.NET or VB.NET source code");
			this.lbExtractionArea.Click += new System.EventHandler(this.lbExtractionArea_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allExtractionAreaToolStripMenuItem,
            this.toolStripSeparator1,
            this.cppCliToolStripMenuItem,
            this.csharpNETToolStripMenuItem,
            this.vBNETToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(175, 98);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// allExtractionAreaToolStripMenuItem
			// 
			this.allExtractionAreaToolStripMenuItem.Enabled = false;
			this.allExtractionAreaToolStripMenuItem.Name = "allExtractionAreaToolStripMenuItem";
			this.allExtractionAreaToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.allExtractionAreaToolStripMenuItem.Text = "[All Extraction Area]";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
			// 
			// cppCliToolStripMenuItem
			// 
			this.cppCliToolStripMenuItem.Name = "cppCliToolStripMenuItem";
			this.cppCliToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.cppCliToolStripMenuItem.Text = "C&&++/CLI";
			this.cppCliToolStripMenuItem.Click += new System.EventHandler(this.cppCliToolStripMenuItem_Click);
			// 
			// csharpNETToolStripMenuItem
			// 
			this.csharpNETToolStripMenuItem.Name = "csharpNETToolStripMenuItem";
			this.csharpNETToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.csharpNETToolStripMenuItem.Text = "C#.&NET";
			this.csharpNETToolStripMenuItem.Click += new System.EventHandler(this.csharpNETToolStripMenuItem_Click);
			// 
			// vBNETToolStripMenuItem
			// 
			this.vBNETToolStripMenuItem.Name = "vBNETToolStripMenuItem";
			this.vBNETToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.vBNETToolStripMenuItem.Text = "VB.&NET";
			this.vBNETToolStripMenuItem.Click += new System.EventHandler(this.vBNETToolStripMenuItem_Click);
			// 
			// gbExtractionArea
			// 
			this.gbExtractionArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbExtractionArea.Controls.Add(this.lbExtractionArea);
			this.gbExtractionArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.gbExtractionArea.Location = new System.Drawing.Point(8, 263);
			this.gbExtractionArea.Name = "gbExtractionArea";
			this.gbExtractionArea.Padding = new System.Windows.Forms.Padding(6, 3, 6, 6);
			this.gbExtractionArea.Size = new System.Drawing.Size(376, 53);
			this.gbExtractionArea.TabIndex = 9;
			this.gbExtractionArea.TabStop = false;
			this.gbExtractionArea.Text = "Extraction Area on Page:";
			// 
			// btnCopy
			// 
			this.btnCopy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnCopy.Location = new System.Drawing.Point(2, 2);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(106, 23);
			this.btnCopy.TabIndex = 0;
			this.btnCopy.Text = "C&opy";
			this.toolTip.SetToolTip(this.btnCopy, "Copy image of current page to clipboard.");
			this.btnCopy.UseVisualStyleBackColor = true;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// lbInfoConvertToRasterImage
			// 
			this.lbInfoConvertToRasterImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbInfoConvertToRasterImage.BackColor = System.Drawing.Color.DarkGray;
			this.lbInfoConvertToRasterImage.ForeColor = System.Drawing.Color.White;
			this.lbInfoConvertToRasterImage.Location = new System.Drawing.Point(0, 376);
			this.lbInfoConvertToRasterImage.Name = "lbInfoConvertToRasterImage";
			this.lbInfoConvertToRasterImage.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.lbInfoConvertToRasterImage.Size = new System.Drawing.Size(392, 23);
			this.lbInfoConvertToRasterImage.TabIndex = 29;
			this.lbInfoConvertToRasterImage.Text = "Hold SHIFT and then click on Convert button to convert and export directly to spe" +
        "cified file(s).";
			this.lbInfoConvertToRasterImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbStatus
			// 
			this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lbStatus.AutoSize = true;
			this.lbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lbStatus.Location = new System.Drawing.Point(171, 348);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(16, 13);
			this.lbStatus.TabIndex = 31;
			this.lbStatus.Text = "---";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.LimeGreen;
			this.panel1.Controls.Add(this.btnCopy);
			this.panel1.Location = new System.Drawing.Point(55, 341);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(2);
			this.panel1.Size = new System.Drawing.Size(110, 27);
			this.panel1.TabIndex = 10;
			// 
			// cbRenderTextObjects
			// 
			this.cbRenderTextObjects.AutoSize = true;
			this.cbRenderTextObjects.Location = new System.Drawing.Point(8, 185);
			this.cbRenderTextObjects.Name = "cbRenderTextObjects";
			this.cbRenderTextObjects.Size = new System.Drawing.Size(81, 17);
			this.cbRenderTextObjects.TabIndex = 6;
			this.cbRenderTextObjects.Text = "Render text objects";
			this.toolTip.SetToolTip(this.cbRenderTextObjects, "If checked text objects are rendered");
			this.cbRenderTextObjects.UseVisualStyleBackColor = true;
			this.cbRenderTextObjects.CheckedChanged += new System.EventHandler(this.cbRenderTextObjects_CheckedChanged);
			// 
			// cbRenderImageObjects
			// 
			this.cbRenderImageObjects.AutoSize = true;
			this.cbRenderImageObjects.Location = new System.Drawing.Point(8, 208);
			this.cbRenderImageObjects.Name = "cbRenderImageObjects";
			this.cbRenderImageObjects.Size = new System.Drawing.Size(97, 17);
			this.cbRenderImageObjects.TabIndex = 7;
			this.cbRenderImageObjects.Text = "Render image objects";
			this.toolTip.SetToolTip(this.cbRenderImageObjects, "If checked image objects are rendered");
			this.cbRenderImageObjects.UseVisualStyleBackColor = true;
			this.cbRenderImageObjects.CheckedChanged += new System.EventHandler(this.cbRenderImageObjects_CheckedChanged);
			// 
			// cbRenderVectorObjects
			// 
			this.cbRenderVectorObjects.AutoSize = true;
			this.cbRenderVectorObjects.Location = new System.Drawing.Point(8, 231);
			this.cbRenderVectorObjects.Name = "cbRenderVectorObjects";
			this.cbRenderVectorObjects.Size = new System.Drawing.Size(131, 17);
			this.cbRenderVectorObjects.TabIndex = 8;
			this.cbRenderVectorObjects.Text = "Render vector objects";
			this.toolTip.SetToolTip(this.cbRenderVectorObjects, "Render vector objects");
			this.cbRenderVectorObjects.UseVisualStyleBackColor = true;
			this.cbRenderVectorObjects.CheckedChanged += new System.EventHandler(this.cbRenderVectorObjects_CheckedChanged);
			// 
			// PropertiesConvertToRasterImage
			// 
			this.AccessibleDescription = "Convert to Raster Image";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbRenderVectorObjects);
			this.Controls.Add(this.cbRenderImageObjects);
			this.Controls.Add(this.cbRenderTextObjects);
			this.Controls.Add(this.lbStatus);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lbInfoConvertToRasterImage);
			this.Controls.Add(this.gbExtractionArea);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.rbOneFile);
			this.Controls.Add(this.rbOnePagePerFile);
			this.Controls.Add(this.pnlExtractionAreaSelectionToolBackground);
			this.Controls.Add(this.lbFileFormat);
			this.Controls.Add(this.cbResolution);
			this.Controls.Add(this.lbDPI);
			this.Controls.Add(this.lbJPEGCompression);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDownCompression);
			this.Controls.Add(this.cbTIFFCompression);
			this.Controls.Add(this.cbOutputFormat);
			this.MinimumSize = new System.Drawing.Size(392, 399);
			this.Name = "PropertiesConvertToRasterImage";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(392, 399);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownCompression)).EndInit();
			this.pnlExtractionAreaSelectionToolBackground.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.gbExtractionArea.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        /// <summary>
        /// Each change is stored at once, so the next Convert or Copy uses it without further
        /// steps.
        /// </summary>
        private void cbRenderTextObjects_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.ConvertToRasterImageRenderTextObjects= this.cbRenderTextObjects.Checked;
        }

        /// <summary>
        /// Stored immediately and read into RenderImageObjects by both render paths.
        /// </summary>
        private void cbRenderImageObjects_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.ConvertToRasterImageRenderImageObjects = this.cbRenderImageObjects.Checked;
        }

        /// <summary>
        /// Stored immediately and read into RenderVectorObjects by both render paths.
        /// </summary>
        private void cbRenderVectorObjects_CheckedChanged(object sender, EventArgs e)
        {
            Settings.instance.ConvertToRasterImageRenderVectorObjects = this.cbRenderVectorObjects.Checked;
        }

		
	}
}
