/*
 * A settings panel for turning the loaded PDF into one multipage TIFF, kept in step with the main
 * form. The constructor loads resolution, JPEG quality and compression from Settings_v2 into the
 * controls, and each control's change handler writes its value straight back, so the settings
 * object always holds the current choice. Two lambdas subscribed to the main form's
 * DocumentChanged and SelectionChanged events keep the green/red status panel and the selection
 * label current. The save button reads those settings back, renders through the Bytescout
 * RasterRenderer and, with Shift held, also writes them to an INI file beside the output.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Media;
using System.Windows.Forms;

using Bytescout.PDFRenderer;

namespace SelnoVo
{
	public partial class PropertiesConvertToMutipageTIFF : UserControl
	{
		private readonly MainForm _mainForm;

		/// <summary>
		/// The handlers are already wired by InitializeComponent before the settings are pushed
		/// into the controls, so these assignments fire TextChanged and SelectedIndexChanged, which
		/// write the same values back to the settings.
		/// </summary>
		public PropertiesConvertToMutipageTIFF(MainForm mainForm)
		{
			_mainForm = mainForm;

			InitializeComponent();

			comboBoxDPI.Text = Settings_v2.Default.RenderToMultipageTiffResolution.ToString(CultureInfo.InvariantCulture);
			// The designer leaves the NumericUpDown at its default 0 to 100 range, so a stored
			// quality outside that range throws ArgumentOutOfRangeException here.
			numericUpDownTIFFQuality.Value = Settings_v2.Default.RenderToMultipageTiffQuality;
			// The compression enum value doubles as the combo index, so the combo's items must
			// stay in the enum's order.
			comboBoxTIFFCompression.SelectedIndex = (int)Settings_v2.Default.RenderToMultipageTiffCompression;
			numericUpDownTIFFQuality.Enabled = Settings_v2.Default.RenderToMultipageTiffCompression ==
			                                  TIFFCompression.TIFF_JPEG;

			// The panel behind the save button works as a status light: green when a document is
			// loaded, red when not.
			colorImageDocumentLoaded.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			RectangleF[] selection = _mainForm.SelectionInPoints;
			// Only the first selection rectangle is shown, each coordinate written with two
			// decimals in the invariant culture (Left 72.5 becomes "72.50"). With no selection the
			// label shows TextStrings.None.
			labelSelection.Text = selection.Length > 0
				? String.Format(CultureStrings.CoordinatesSelectionInPointsClipboardData,
				                selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
				                selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
				                selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
				                selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)
				           	)
				: TextStrings.None;

			// Both subscriptions capture this control, and they repeat the constructor's
			// formatting so the panel follows later changes in the main form.
			_mainForm.DocumentChanged += (s, e) => 
				colorImageDocumentLoaded.BackColor = _mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			_mainForm.SelectionChanged += (s, e) =>
			{
				RectangleF[] selection1 = _mainForm.SelectionInPoints;
				labelSelection.Text = selection1.Length > 0
					? String.Format(CultureStrings.CoordinatesSelectionInPointsClipboardData,
					                selection1[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
					                selection1[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
					                selection1[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
					                selection1[0].Height.ToString("0.00", CultureInfo.InvariantCulture)
					           	)
					: TextStrings.None;
			};
		}

		/// <summary>
		/// Picking a list entry and typing both end here and in TextChanged. Text that does not
		/// parse is ignored, so the setting keeps the last number typed: typing "30" and then "300"
		/// stores 30 and then 300, and clearing the box leaves 300.
		/// </summary>
		private void comboBoxDPI_SelectedIndexChanged(object sender, EventArgs e)
		{
			int resolution;
			if (Int32.TryParse(comboBoxDPI.Text, out resolution))
				Settings_v2.Default.RenderToMultipageTiffResolution = resolution;
		}

		private void comboBoxDPI_TextChanged(object sender, EventArgs e)
		{
			int resolution;
			if (Int32.TryParse(comboBoxDPI.Text, out resolution))
				Settings_v2.Default.RenderToMultipageTiffResolution = resolution;
		}

		private void numericUpDownTIFFQuality_ValueChanged(object sender, EventArgs e)
		{
			Settings_v2.Default.RenderToMultipageTiffQuality = (int)numericUpDownTIFFQuality.Value;
		}

		/// <summary>
		/// Quality is enabled only for TIFF_JPEG, because RenderingOptions.JPEGQuality is the only
		/// place the quality value is used.
		/// </summary>
		private void comboBoxTIFFCompression_SelectedIndexChanged(object sender, EventArgs e)
		{
			Settings_v2.Default.RenderToMultipageTiffCompression = (TIFFCompression)comboBoxTIFFCompression.SelectedIndex;
			numericUpDownTIFFQuality.Enabled = Settings_v2.Default.RenderToMultipageTiffCompression == TIFFCompression.TIFF_JPEG;
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// Shift held during the click marks a save that also writes the .settings file below.
			bool saveAs = ((Control.ModifierKeys & Keys.Shift) != (Keys) 0);

			// With no document loaded the user is offered the main form's Open command. The method
			// then returns either way, so a second click is needed to save.
			if (!_mainForm.IsDocumentLoaded)
			{
				if (MessageBox.Show(
					CultureStrings.YouCanUseShiftOnlyWhenDocumentLoadedDoYouWantToLoadIt,
					AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
					_mainForm.tsbOpen_ButtonClick(this, EventArgs.Empty);

				return;
			}

			string fileName;

			// show dialog
			var saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title =
				CultureStrings.SelectTargetTIFFFilenameToWhichTheInputdocumentWillBeConvertedDialogTitle;
			saveFileDialog.Filter = CultureStrings.TIFFImagesWildcard;
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.DefaultExt = ".tiff";
			// The default name is the PDF's base name with .tiff, so "report.pdf" suggests
			// "report.tiff".
			saveFileDialog.FileName = Path.GetFileNameWithoutExtension(_mainForm.PDFFile) + ".tiff";
			saveFileDialog.InitialDirectory = Settings_v2.Default.LastSaveFolder;

			if (saveFileDialog.ShowDialog() != DialogResult.OK)
				return;

			fileName = saveFileDialog.FileName;
			// The folder is remembered as soon as the dialog is confirmed, even if rendering fails
			// later.
			Settings_v2.Default.LastSaveFolder = Path.GetDirectoryName(fileName);

			using (var renderer = new RasterRenderer("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
			{
				// The wait cursor goes on the main form, and the finally block restores it whether
				// rendering succeeds or throws.
				_mainForm.Cursor = Cursors.WaitCursor;

				try
				{
					renderer.Password = _mainForm.Password;

					renderer.LoadDocumentFromFile(_mainForm.PDFFile);

					var options = new RenderingOptions();
					options.JPEGQuality = Settings_v2.Default.RenderToMultipageTiffQuality;
					options.TIFFCompression = Settings_v2.Default.RenderToMultipageTiffCompression;

					// When a selection exists, only its first rectangle is set as the extraction
					// area, so output is cropped to it. Otherwise whole pages are rendered.
					if (_mainForm.SelectionInPoints.Length > 0)
						renderer.SetExtractionArea(_mainForm.SelectionInPoints[0]);

					renderer.SaveMultipageTiff(fileName, 0, -1,
					                           Settings_v2.Default.RenderToMultipageTiffResolution, options);

					// The options are written to the output name plus ".settings", so "out.tiff"
					// gets "out.tiff.settings". The password key is always written empty.
					if (saveAs)
					{
						var iniFile = new IniFile();
						iniFile.SetKeyValue(IniFile.SectionTIFFOptions, IniFile.KeyRenderTIFFResolution,
						                    Convert.ToString(Settings_v2.Default.RenderToMultipageTiffResolution));
						iniFile.SetKeyValue(IniFile.SectionTIFFOptions, IniFile.KeyRenderTIFFJpegQuality,
						                    Convert.ToString(Settings_v2.Default.RenderToMultipageTiffQuality));
						iniFile.SetKeyValue(IniFile.SectionTIFFOptions, IniFile.KeyRenderTIFFCompression,
						                    Convert.ToString(Settings_v2.Default.RenderToMultipageTiffCompression));
						iniFile.SetKeyValue(IniFile.SectionTIFFOptions, IniFile.KeyRenderTIFFPassword, "");
						iniFile.Save(fileName + ".settings");
					}

					if (Settings_v2.Default.OpenOutputFile && !String.IsNullOrEmpty(fileName))
						Process.Start(fileName);

					if (Settings_v2.Default.OpenOutputFolder)
						Process.Start(Settings_v2.Default.LastSaveFolder);
				}
				catch (Exception ex)
				{
					// Any failure from loading, rendering or launching is shown with the control's
					// AccessibleDescription as the caption instead of being thrown.
					MessageBox.Show(ex.Message, AccessibleDescription);
				}
				finally
				{
					_mainForm.Cursor = Cursors.Default;
				}
			}
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			// FindForm returns null while the control is not placed on a form, and then Close is
			// skipped.
			Form form = FindForm();
			if (form != null)
				form.Close();
		}

		/// <summary>
		/// Cancelling the menu when there is no selection is what keeps the click handlers below
		/// from indexing an empty array. Each item's text is rebuilt from the first rectangle every
		/// time the menu opens.
		/// </summary>
		private void contextMenuStripLabelCoordinates_Opening(object sender, CancelEventArgs e)
		{
			RectangleF[] selection = _mainForm.SelectionInPoints;

			if (selection.Length <= 0)
			{
				e.Cancel = true;
				return;
			}

			toolStripMenuItemCoordinatesInPoints.Text = String.Format(CultureStrings.CoordinatesSelectionInPointsClipboardData,
			                                                          selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
			                                                          selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
			                                                          selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
			                                                          selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)
				);

			toolStripMenuItemExtractionArea.Text = String.Format(CultureStrings.CoordinatesExtractionAreaClipboardData,
			                                                     selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
			                                                     selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
			                                                     selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
			                                                     selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)
				);


			toolStripMenuItemCS.Text = String.Format(CultureStrings.CoordinatesCSCodeSelectionInPointsClipboardData,
			                                         selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
			                                         selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
			                                         selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
			                                         selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)
				);
		}

		/// <summary>
		/// This handler is attached to toolStripMenuItemCoordinatesInPoints and copies the text
		/// built from CoordinatesCSCodeSelectionInPointsClipboardData. It reads selection[0]
		/// unchecked and relies on the Opening handler having found a selection.
		/// </summary>
		private void toolStripMenuItemCSCodeSelectionInPoints_Click(object sender, EventArgs e)
		{
			RectangleF[] selection = _mainForm.SelectionInPoints;
			Clipboard.SetText(String.Format(CultureStrings.CoordinatesCSCodeSelectionInPointsClipboardData,
			                                selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)
			                  	));
			// The beep is the only sign that the copy happened.
			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// Attached to toolStripMenuItemExtractionArea, this copies the first rectangle in the
		/// extraction-area format.
		/// </summary>
		private void toolStripMenuItemCoordinatesExtractionArea_Click(object sender, EventArgs e)
		{
			RectangleF[] selection = _mainForm.SelectionInPoints;
			Clipboard.SetText(String.Format(CultureStrings.CoordinatesExtractionAreaClipboardData,
			                                selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)
			                  	));
			SystemSounds.Beep.Play();
		}

		/// <summary>
		/// Attached to toolStripMenuItemCS, this copies the text built from
		/// CoordinatesSelectionInPointsClipboardData.
		/// </summary>
		private void toolStripMenuItemCoordinatesSelectionPoints_Click(object sender, EventArgs e)
		{
			RectangleF[] selection = _mainForm.SelectionInPoints;
			Clipboard.SetText(String.Format(CultureStrings.CoordinatesSelectionInPointsClipboardData,
			                                selection[0].Left.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Top.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Width.ToString("0.00", CultureInfo.InvariantCulture),
			                                selection[0].Height.ToString("0.00", CultureInfo.InvariantCulture)
			                  	));
			SystemSounds.Beep.Play();
		}

		private void labelSelection_Click(object sender, EventArgs e)
		{
			// A left click opens the same context menu at the cursor. Its Opening handler still
			// runs, so with no selection nothing appears.
			labelSelection.ContextMenuStrip.Show(Control.MousePosition);
		}
	}
}
