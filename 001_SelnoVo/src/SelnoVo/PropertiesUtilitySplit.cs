/*
 * Lets the user pick a PDF and run one of three page operations on it through the Bytescout
 * DocumentSplitter: split it into two files before a chosen page, produce a file from a page range
 * via a range-string split, or remove a page range into a new file. The settings live in i.ayn
 * through i.ayv, not in the controls. Each slider or numeric handler writes its value there and
 * calls UpdateState. UpdateState enables the controls for the active mode, colors the frame around
 * the action button, and invalidates the strips that OnPaintBackground shades between paired
 * sliders. OpenFile and ShowSourceDocument reset every range from a page count. SplitPDFFile
 * checks the same rules again before showing save dialogs and calling the splitter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bytescout.PDFExtractor;

namespace SelnoVo
{
	/// <summary>
	/// Hosted on whatever form FindForm returns. Its AccessibleDescription also serves as the
	/// caption of every message box it shows.
	/// </summary>
	public class PropertiesUtilitySplit : UserControl
	{
		/// <summary>
		/// Main form that supplies the loaded document through PDFFile, PageCount, CurrentPageIndex
		/// and the DocumentChanged event.
		/// </summary>
		private readonly MainForm context;

		/// <summary>
		/// Password typed for the current DocumentSplitter operation. It is cached so that repeated
		/// PasswordRequired events prompt only once, and it is cleared before page counting and
		/// after each split.
		/// </summary>
		private string password;

		/// <summary>
		/// Container that owns toolTip and is disposed in Dispose.
		/// </summary>
		private IContainer components;

		private NumericUpDown numericUpDownSplitBefore;

		private TrackBar trackBarSplitBefore;

		private Label labelSplitBefore;

		private Label label1;

		private Button buttonOpenFile;

		private TextBox textBoxPDFFile;

		/// <summary>
		/// Colored frame around buttonAction. Its 2-pixel padding shows LimeGreen or Red, as set by
		/// UpdateState.
		/// </summary>
		private Panel panelActionOK;

		private Button buttonAction;

		private Button buttonShowSource;

		private Button buttonClose;

		private Label labelSplitBeforeWarning;

		private CheckBox checkBoxOptimize;

		private TrackBar trackBarRemoveSubrangeFrom;

		private TrackBar trackBarRemoveSubrangeTo;

		private NumericUpDown numericUpDownRemoveSubrangeFrom;

		private NumericUpDown numericUpDownRemoveSubrangeTo;

		private RadioButton radioButtonRemovePageRange;

		private RadioButton radioButtonSplit;

		private Label labelSubrangeFrom;

		private Label labelSubrangeTo;

		private Label labelCopyright;

		private ToolTip toolTip;

		private Label labelSubrangeToWarning;

		private Label labelSubrangeFromWarning;

		private RadioButton radioButtonRemoveSubrange;

		private NumericUpDown numericUpDownRemoveSubrangeFromSubrange;

		private NumericUpDown numericUpDownRemoveSubrangeToSubrange;

		private TrackBar trackBarRemoveSubrangeFromSubrange;

		private TrackBar trackBarRemoveSubrangeToSubrange;

		public PropertiesUtilitySplit(MainForm mainForm)
		{
			context = mainForm;
			InitializeComponent();
			SetStyle(ControlStyles.ResizeRedraw, value: true);
			// Takes the main form's document only when no path is held in i.ayn. Otherwise the
			// earlier values in i are restored into the controls.
			if (string.IsNullOrEmpty(i.ayn) && context.IsDocumentLoaded)
			{
				i.ayn = context.PDFFile;
				i.ayp = context.PageCount;
				i.ayq = context.CurrentPageIndex + 1;
			}
			textBoxPDFFile.Text = i.ayn;
			buttonShowSource.Enabled = context.IsDocumentLoaded;
			radioButtonSplit.Checked = i.ayo == 0;
			// Each Maximum is assigned before its Value, because TrackBar and NumericUpDown both
			// reject a value above the current maximum, and the designer starts every maximum at
			// 1.
			trackBarSplitBefore.Maximum = i.ayp;
			trackBarSplitBefore.Value = i.ayq;
			numericUpDownSplitBefore.Maximum = i.ayp;
			numericUpDownSplitBefore.Value = i.ayq;
			radioButtonRemovePageRange.Checked = i.ayo == 1;
			trackBarRemoveSubrangeFrom.Maximum = i.ayp;
			trackBarRemoveSubrangeFrom.Value = i.ayr;
			numericUpDownRemoveSubrangeFrom.Maximum = i.ayp;
			numericUpDownRemoveSubrangeFrom.Value = i.ayr;
			trackBarRemoveSubrangeTo.Maximum = i.ayp;
			trackBarRemoveSubrangeTo.Value = i.ays;
			numericUpDownRemoveSubrangeTo.Maximum = i.ayp;
			numericUpDownRemoveSubrangeTo.Value = i.ays;
			radioButtonRemoveSubrange.Checked = i.ayo == 2;
			trackBarRemoveSubrangeFromSubrange.Maximum = i.ayp;
			trackBarRemoveSubrangeFromSubrange.Value = i.ayt;
			numericUpDownRemoveSubrangeFromSubrange.Maximum = i.ayp;
			numericUpDownRemoveSubrangeFromSubrange.Value = i.ayt;
			trackBarRemoveSubrangeToSubrange.Maximum = i.ayp;
			trackBarRemoveSubrangeToSubrange.Value = i.ayu;
			numericUpDownRemoveSubrangeToSubrange.Maximum = i.ayp;
			numericUpDownRemoveSubrangeToSubrange.Value = i.ayu;
			checkBoxOptimize.Checked = i.ayv;
			UpdateState();
			// Keeps the Source button's enabled state in step with the main form for as long as
			// this control exists.
			context.DocumentChanged += RenderElement_DocumentChanged;
		}

		/// <summary>
		/// The Source button is usable only while the main form has a document, because
		/// ShowSourceDocument reads that form's path and page count.
		/// </summary>
		private void RenderElement_DocumentChanged(object e, EventArgs args)
		{
			buttonShowSource.Enabled = context.IsDocumentLoaded;
		}

		private void OpenFile(object e, EventArgs args)
		{
			OpenFileDialog obj = new OpenFileDialog
			{
				CheckFileExists = true,
				Title = n.bev(22226),
				Filter = n.bev(26057)
			};
			obj.InitialDirectory = l.bdo.LastOpenFolder;
			if (obj.ShowDialog() == DialogResult.OK)
			{
				using DocumentSplitter documentSplitter = new DocumentSplitter(n.bev(29367), n.bev(29345));
				// The handler is attached before GetPageCount so that an encrypted file triggers
				// the prompt. The password is reset so that a previous file's password is not
				// reused.
				documentSplitter.PasswordRequired += DocumentSplitter_PasswordRequired;
				password = null;
				int pageCount;
				try
				{
					pageCount = documentSplitter.GetPageCount(obj.FileName);
				}
				catch (Exception ex)
				{
					// A failed page count leaves the path, ranges and controls as they were.
					MessageBox.Show(ex.Message, base.AccessibleDescription);
					return;
				}
				i.ayn = obj.FileName;
				l.bdo.LastOpenFolder = Path.GetDirectoryName(obj.FileName);
				textBoxPDFFile.Text = obj.FileName;
				// Resets for a fresh document: the split point goes to page 1 and both ranges span
				// 1 to pageCount. For example, a 12-page file gives split 1 and ranges 1 to 12, so
				// Split mode shows red until the point moves past 1.
				trackBarSplitBefore.Maximum = pageCount;
				trackBarSplitBefore.Value = 1;
				numericUpDownSplitBefore.Maximum = pageCount;
				numericUpDownSplitBefore.Value = 1m;
				trackBarRemoveSubrangeFrom.Maximum = pageCount;
				trackBarRemoveSubrangeFrom.Value = 1;
				numericUpDownRemoveSubrangeFrom.Maximum = pageCount;
				numericUpDownRemoveSubrangeFrom.Value = 1m;
				trackBarRemoveSubrangeTo.Maximum = pageCount;
				trackBarRemoveSubrangeTo.Value = pageCount;
				numericUpDownRemoveSubrangeTo.Maximum = pageCount;
				numericUpDownRemoveSubrangeTo.Value = pageCount;
				trackBarRemoveSubrangeFromSubrange.Maximum = pageCount;
				trackBarRemoveSubrangeFromSubrange.Value = 1;
				numericUpDownRemoveSubrangeFromSubrange.Maximum = pageCount;
				numericUpDownRemoveSubrangeFromSubrange.Value = 1m;
				trackBarRemoveSubrangeToSubrange.Maximum = pageCount;
				trackBarRemoveSubrangeToSubrange.Value = pageCount;
				numericUpDownRemoveSubrangeToSubrange.Maximum = pageCount;
				numericUpDownRemoveSubrangeToSubrange.Value = pageCount;
				// These fields are also written directly, because a NumericUpDown whose value is
				// already equal raises no ValueChanged. In that case its handler would not have
				// updated the field.
				i.ayp = pageCount;
				i.ayq = 1;
				i.ayr = 1;
				i.ays = pageCount;
				i.ayt = 1;
				i.ayu = pageCount;
				documentSplitter.PasswordRequired -= DocumentSplitter_PasswordRequired;
			}
			// Runs even when the dialog is cancelled, so the enabled states and the frame color
			// are refreshed either way.
			UpdateState();
		}

		/// <summary>
		/// Asks once per operation. The first request prompts the user, and later requests reuse
		/// the cached password through the ref parameter.
		/// </summary>
		private void DocumentSplitter_PasswordRequired(object e, string fileName, ref string password)
		{
			if (string.IsNullOrEmpty(this.password))
			{
				this.password = InputBox.Show(n.bev(28931), n.bev(25907));
			}
			password = this.password;
		}

		/// <summary>
		/// Points the utility at the main form's document. The split point becomes the page shown
		/// there (CurrentPageIndex is zero-based, hence +1), and both ranges span the whole
		/// document.
		/// </summary>
		private void ShowSourceDocument(object e, EventArgs args)
		{
			i.ayn = context.PDFFile;
			textBoxPDFFile.Text = context.PDFFile;
			trackBarSplitBefore.Maximum = context.PageCount;
			trackBarSplitBefore.Value = context.CurrentPageIndex + 1;
			numericUpDownSplitBefore.Maximum = context.PageCount;
			numericUpDownSplitBefore.Value = context.CurrentPageIndex + 1;
			trackBarRemoveSubrangeFrom.Maximum = context.PageCount;
			trackBarRemoveSubrangeFrom.Value = 1;
			numericUpDownRemoveSubrangeFrom.Maximum = context.PageCount;
			numericUpDownRemoveSubrangeFrom.Value = 1m;
			trackBarRemoveSubrangeTo.Maximum = context.PageCount;
			trackBarRemoveSubrangeTo.Value = context.PageCount;
			numericUpDownRemoveSubrangeTo.Maximum = context.PageCount;
			numericUpDownRemoveSubrangeTo.Value = context.PageCount;
			trackBarRemoveSubrangeFromSubrange.Maximum = context.PageCount;
			trackBarRemoveSubrangeFromSubrange.Value = 1;
			numericUpDownRemoveSubrangeFromSubrange.Maximum = context.PageCount;
			numericUpDownRemoveSubrangeFromSubrange.Value = 1m;
			trackBarRemoveSubrangeToSubrange.Maximum = context.PageCount;
			trackBarRemoveSubrangeToSubrange.Value = context.PageCount;
			numericUpDownRemoveSubrangeToSubrange.Maximum = context.PageCount;
			numericUpDownRemoveSubrangeToSubrange.Value = context.PageCount;
			i.ayp = context.PageCount;
			i.ayq = context.CurrentPageIndex + 1;
			i.ayr = 1;
			i.ays = context.PageCount;
			i.ayt = 1;
			i.ayu = context.PageCount;
			UpdateState();
		}

		/// <summary>
		/// The radio buttons have AutoCheck off, so each Click handler stores the mode in i.ayo and
		/// checks exactly one button itself. The modes are 0 for split, 1 for page range and 2 for
		/// subrange.
		/// </summary>
		private void ChangeSelectedUtility(object e, EventArgs args)
		{
			i.ayo = 0;
			radioButtonSplit.Checked = true;
			radioButtonRemovePageRange.Checked = false;
			radioButtonRemoveSubrange.Checked = false;
			UpdateState();
		}

		/// <summary>
		/// Each trackbar and numeric box mirror each other without looping. Scroll fires only on
		/// user moves, and a NumericUpDown raises ValueChanged only when its value actually
		/// changes.
		/// </summary>
		private void SplitBeforeFromTrackBar(object e, EventArgs args)
		{
			numericUpDownSplitBefore.Value = trackBarSplitBefore.Value;
			i.ayq = trackBarSplitBefore.Value;
			UpdateState();
		}

		private void SplitBeforeFromNumericUpDown(object e, EventArgs args)
		{
			trackBarSplitBefore.Value = (int)numericUpDownSplitBefore.Value;
			i.ayq = (int)numericUpDownSplitBefore.Value;
			UpdateState();
		}

		private void ChangeSelectedUtility2(object e, EventArgs args)
		{
			i.ayo = 1;
			radioButtonSplit.Checked = false;
			radioButtonRemovePageRange.Checked = true;
			radioButtonRemoveSubrange.Checked = false;
			UpdateState();
		}

		private void RemoveSubrangeFromFromTrackBar(object e, EventArgs args)
		{
			numericUpDownRemoveSubrangeFrom.Value = trackBarRemoveSubrangeFrom.Value;
			i.ayr = trackBarRemoveSubrangeFrom.Value;
			UpdateState();
		}

		private void RemoveSubrangeFromFromNumericUpDown(object e, EventArgs args)
		{
			trackBarRemoveSubrangeFrom.Value = (int)numericUpDownRemoveSubrangeFrom.Value;
			i.ayr = (int)numericUpDownRemoveSubrangeFrom.Value;
			UpdateState();
		}

		private void RemoveSubrangeToFromTrackBar(object e, EventArgs args)
		{
			numericUpDownRemoveSubrangeTo.Value = trackBarRemoveSubrangeTo.Value;
			i.ays = trackBarRemoveSubrangeTo.Value;
			UpdateState();
		}

		private void RemoveSubrangeToFromNumericUpDown(object e, EventArgs args)
		{
			trackBarRemoveSubrangeTo.Value = (int)numericUpDownRemoveSubrangeTo.Value;
			i.ays = (int)numericUpDownRemoveSubrangeTo.Value;
			UpdateState();
		}

		private void ChangeSelectedUtility3(object e, EventArgs args)
		{
			i.ayo = 2;
			radioButtonSplit.Checked = false;
			radioButtonRemovePageRange.Checked = false;
			radioButtonRemoveSubrange.Checked = true;
			UpdateState();
		}

		private void RemoveSubrangeFromSubrangeFromTrackBar(object e, EventArgs args)
		{
			numericUpDownRemoveSubrangeFromSubrange.Value = trackBarRemoveSubrangeFromSubrange.Value;
			i.ayt = trackBarRemoveSubrangeFromSubrange.Value;
			UpdateState();
		}

		private void RemoveSubrangeFromSubrangeFromNumericUpDown(object e, EventArgs args)
		{
			trackBarRemoveSubrangeFromSubrange.Value = (int)numericUpDownRemoveSubrangeFromSubrange.Value;
			i.ayt = (int)numericUpDownRemoveSubrangeFromSubrange.Value;
			UpdateState();
		}

		private void RemoveSubrangeToSubrangeFromTrackBar(object e, EventArgs args)
		{
			numericUpDownRemoveSubrangeToSubrange.Value = trackBarRemoveSubrangeToSubrange.Value;
			i.ayu = trackBarRemoveSubrangeToSubrange.Value;
			UpdateState();
		}

		private void RemoveSubrangeToSubrangeFromNumericUpDown(object e, EventArgs args)
		{
			trackBarRemoveSubrangeToSubrange.Value = (int)numericUpDownRemoveSubrangeToSubrange.Value;
			i.ayu = (int)numericUpDownRemoveSubrangeToSubrange.Value;
			UpdateState();
		}

		/// <summary>
		/// Only stores the flag. SplitPDFFile later passes it to OptimizeSplittedDocuments.
		/// </summary>
		private void OptimizeDocWhenSplitChanged(object e, EventArgs args)
		{
			i.ayv = checkBoxOptimize.Checked;
		}

		private void UpdateState()
		{
			// Every mode control needs a path in the text box. The sliders and numeric boxes
			// additionally need their own mode's radio button to be checked.
			radioButtonSplit.Enabled = textBoxPDFFile.Text.Length > 0;
			trackBarSplitBefore.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonSplit.Checked;
			numericUpDownSplitBefore.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonSplit.Checked;
			radioButtonRemovePageRange.Enabled = textBoxPDFFile.Text.Length > 0;
			trackBarRemoveSubrangeFrom.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonRemovePageRange.Checked;
			numericUpDownRemoveSubrangeFrom.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonRemovePageRange.Checked;
			trackBarRemoveSubrangeTo.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonRemovePageRange.Checked;
			numericUpDownRemoveSubrangeTo.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonRemovePageRange.Checked;
			radioButtonRemoveSubrange.Enabled = textBoxPDFFile.Text.Length > 0;
			trackBarRemoveSubrangeFromSubrange.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonRemoveSubrange.Checked;
			numericUpDownRemoveSubrangeFromSubrange.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonRemoveSubrange.Checked;
			trackBarRemoveSubrangeToSubrange.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonRemoveSubrange.Checked;
			numericUpDownRemoveSubrangeToSubrange.Enabled = textBoxPDFFile.Text.Length > 0 && radioButtonRemoveSubrange.Checked;
			// The frame color predicts SplitPDFFile's range checks for the active mode. For
			// example, with 10 pages a split point of 1 is red and 4 is green. In mode 1, from 5
			// to 3 is red and from 3 to 5 is green.
			if (i.ayo == 0)
			{
				panelActionOK.BackColor = ((textBoxPDFFile.Text.Length > 0 && i.ayp > 1 && i.ayq > 1) ? Color.LimeGreen : Color.Red);
			}
			else if (i.ayo == 1)
			{
				panelActionOK.BackColor = ((textBoxPDFFile.Text.Length > 0 && i.ayr <= i.ays) ? Color.LimeGreen : Color.Red);
			}
			else
			{
				panelActionOK.BackColor = ((textBoxPDFFile.Text.Length > 0 && i.ayt <= i.ayu) ? Color.LimeGreen : Color.Red);
			}
			// Repaints both strips so that the shaded bands follow the new values.
			Invalidate(GetRemoveSubrangeIntervalRectangle());
			Invalidate(GetRemoveSubrangeSubrangeIntervalRectangle());
		}

		/// <summary>
		/// Strip between the "from" and "to" bars. With the designer layout, a "from" bar at y 192
		/// that is 30 high and a "to" bar at y 228 give a 6-pixel strip starting at y 222.
		/// </summary>
		private Rectangle GetRemoveSubrangeIntervalRectangle()
		{
			return new Rectangle(trackBarRemoveSubrangeFrom.Left, trackBarRemoveSubrangeFrom.Bottom, trackBarRemoveSubrangeFrom.Width, trackBarRemoveSubrangeTo.Top - trackBarRemoveSubrangeFrom.Bottom);
		}

		private Rectangle GetRemoveSubrangeSubrangeIntervalRectangle()
		{
			return new Rectangle(trackBarRemoveSubrangeFromSubrange.Left, trackBarRemoveSubrangeFromSubrange.Bottom, trackBarRemoveSubrangeFromSubrange.Width, trackBarRemoveSubrangeToSubrange.Top - trackBarRemoveSubrangeFromSubrange.Bottom);
		}

		/// <summary>
		/// Shades the span between the two slider thumbs in each strip. This happens only when the
		/// range is non-empty and both of its sliders are enabled, which means its mode is active.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			if (trackBarRemoveSubrangeFrom.Value < trackBarRemoveSubrangeTo.Value && trackBarRemoveSubrangeFrom.Enabled && trackBarRemoveSubrangeTo.Enabled)
			{
				Rectangle rect = default(Rectangle);
				// Thumb positions are mapped linearly across the track width minus a 12-pixel
				// margin on each side. Example: width 339 and pages 1 to 10 give 315/9 = 35 px per
				// page, so "from" 3 starts at Left+82 and "to" 7 gives a width of 140. Because
				// both bars always get the same Maximum, the Value < Value guard means Maximum >
				// Minimum, so the divisor is non-zero.
				rect.X = (int)((float)trackBarRemoveSubrangeFrom.Left + 12f + (float)(trackBarRemoveSubrangeFrom.Width - 24) / (float)(trackBarRemoveSubrangeFrom.Maximum - trackBarRemoveSubrangeFrom.Minimum) * (float)(trackBarRemoveSubrangeFrom.Value - trackBarRemoveSubrangeFrom.Minimum));
				rect.Y = trackBarRemoveSubrangeFrom.Bottom;
				rect.Width = (int)((float)(trackBarRemoveSubrangeFrom.Width - 24) / (float)(trackBarRemoveSubrangeTo.Maximum - trackBarRemoveSubrangeTo.Minimum) * (float)(trackBarRemoveSubrangeTo.Value - trackBarRemoveSubrangeFrom.Value));
				rect.Height = trackBarRemoveSubrangeTo.Top - trackBarRemoveSubrangeFrom.Bottom;
				using (Brush brush = new SolidBrush(Color.FromArgb(128, Color.Green)))
				{
					e.Graphics.FillRectangle(brush, rect);
				}
			}
			if (trackBarRemoveSubrangeFromSubrange.Value < trackBarRemoveSubrangeToSubrange.Value && trackBarRemoveSubrangeFromSubrange.Enabled && trackBarRemoveSubrangeToSubrange.Enabled)
			{
				Rectangle rect2 = default(Rectangle);
				rect2.X = (int)((float)trackBarRemoveSubrangeFromSubrange.Left + 12f + (float)(trackBarRemoveSubrangeFromSubrange.Width - 24) / (float)(trackBarRemoveSubrangeFromSubrange.Maximum - trackBarRemoveSubrangeFromSubrange.Minimum) * (float)(trackBarRemoveSubrangeFromSubrange.Value - trackBarRemoveSubrangeFromSubrange.Minimum));
				rect2.Y = trackBarRemoveSubrangeFromSubrange.Bottom;
				rect2.Width = (int)((float)(trackBarRemoveSubrangeFromSubrange.Width - 24) / (float)(trackBarRemoveSubrangeToSubrange.Maximum - trackBarRemoveSubrangeToSubrange.Minimum) * (float)(trackBarRemoveSubrangeToSubrange.Value - trackBarRemoveSubrangeFromSubrange.Value));
				rect2.Height = trackBarRemoveSubrangeToSubrange.Top - trackBarRemoveSubrangeFromSubrange.Bottom;
				// Draws the same mapping for the subrange pair, using a half-transparent red
				// instead of green.
				using (Brush brush2 = new SolidBrush(Color.FromArgb(128, Color.Red)))
				{
					e.Graphics.FillRectangle(brush2, rect2);
				}
			}
		}

		/// <summary>
		/// Checks, in order, for an empty path, a missing file, a single-page document and then the
		/// active mode's range, stopping at the first failure with a message. Nothing is written
		/// until a save dialog is confirmed.
		/// </summary>
		private void SplitPDFFile(object e, EventArgs args)
		{
			if (textBoxPDFFile.Text.Length == 0)
			{
				MessageBox.Show(n.bev(22208), base.AccessibleDescription);
				return;
			}
			if (!File.Exists(textBoxPDFFile.Text))
			{
				MessageBox.Show(n.bev(22178), base.AccessibleDescription);
				return;
			}
			if (i.ayp <= 1)
			{
				MessageBox.Show(n.bev(4856), base.AccessibleDescription);
				return;
			}
			// Splitting before page 1 would leave the first part empty.
			if (i.ayo == 0 && i.ayq == 1)
			{
				MessageBox.Show(n.bev(4820), base.AccessibleDescription);
				return;
			}
			if (i.ayo == 1 && i.ayr > i.ays)
			{
				MessageBox.Show(n.bev(4778), base.AccessibleDescription);
				return;
			}
			if (i.ayo == 2 && i.ayt > i.ayu)
			{
				MessageBox.Show(n.bev(4778), base.AccessibleDescription);
				return;
			}
			using (DocumentSplitter documentSplitter = new DocumentSplitter(n.bev(29367), n.bev(29345)))
			{
				documentSplitter.OptimizeSplittedDocuments = i.ayv;
				documentSplitter.PasswordRequired += DocumentSplitter_PasswordRequired;
				try
				{
					// This mode produces two outputs: the pages before i.ayq, and the rest. Both
					// paths are proposed from the source file's base name, and one SaveFileDialog
					// is reused for both. Cancelling either dialog ends without splitting.
					if (i.ayo == 0)
					{
						string text = Path.GetFileNameWithoutExtension(i.ayn);
						string text2 = text + n.bev(4763);
						string archiveFileName = text + n.bev(4752);
						SaveFileDialog saveFileDialog = new SaveFileDialog();
						saveFileDialog.Filter = n.bev(26057);
						saveFileDialog.DefaultExt = n.bev(26019);
						saveFileDialog.InitialDirectory = l.bdo.LastSaveFolder;
						saveFileDialog.Title = n.bev(4741);
						saveFileDialog.FileName = text2;
						if (saveFileDialog.ShowDialog() != DialogResult.OK)
						{
							return;
						}
						text2 = saveFileDialog.FileName;
						l.bdo.LastSaveFolder = Path.GetDirectoryName(text2);
						saveFileDialog.Title = n.bev(4464);
						saveFileDialog.FileName = archiveFileName;
						// The folder is read again after the first choice, so the second dialog
						// opens where the first part was saved.
						saveFileDialog.InitialDirectory = l.bdo.LastSaveFolder;
						if (saveFileDialog.ShowDialog() != DialogResult.OK)
						{
							return;
						}
						archiveFileName = saveFileDialog.FileName;
						l.bdo.LastSaveFolder = Path.GetDirectoryName(archiveFileName);
						// The returns inside the inner try still pass through both finally blocks.
						// These restore the main form's cursor and detach the password handler.
						context.Cursor = Cursors.WaitCursor;
						try
						{
							try
							{
								documentSplitter.Split(i.ayn, text2, archiveFileName, i.ayq);
								if (l.bdo.OpenOutputFolder)
								{
									// Only the folder is opened here, because this mode produces
									// two files.
									Process.Start(l.bdo.LastSaveFolder);
								}
								return;
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message, base.AccessibleDescription);
								return;
							}
						}
						finally
						{
							context.Cursor = Cursors.Default;
						}
					}
					// Builds a range string from i.ayr and i.ays and lets the splitter choose the
					// output location. Its first result is then renamed to the path picked in the
					// dialog.
					if (i.ayo == 1)
					{
						string text3 = Path.GetFileNameWithoutExtension(i.ayn);
						string text4 = string.Format(n.bev(4443), text3, i.ayr, i.ays);
						SaveFileDialog saveFileDialog2 = new SaveFileDialog();
						saveFileDialog2.Filter = n.bev(26057);
						saveFileDialog2.DefaultExt = n.bev(26019);
						saveFileDialog2.InitialDirectory = l.bdo.LastSaveFolder;
						saveFileDialog2.Title = n.bev(4422);
						saveFileDialog2.FileName = text4;
						if (saveFileDialog2.ShowDialog() != DialogResult.OK)
						{
							return;
						}
						text4 = saveFileDialog2.FileName;
						l.bdo.LastSaveFolder = Path.GetDirectoryName(text4);
						context.Cursor = Cursors.WaitCursor;
						try
						{
							try
							{
								string rangeString = string.Format(n.bev(4393), i.ayr, i.ays);
								// This overload returns output paths; only the first is used. It
								// is moved to the chosen name, replacing an existing file whose
								// overwrite was confirmed in the save dialog.
								string[] array = documentSplitter.Split(i.ayn, rangeString);
								if (File.Exists(text4))
								{
									File.Delete(text4);
								}
								File.Move(array[0], text4);
								if (l.bdo.OpenOutputFolder)
								{
									Process.Start(l.bdo.LastSaveFolder);
								}
								if (l.bdo.OpenOutputFile)
								{
									Process.Start(text4);
								}
								return;
							}
							catch (Exception ex2)
							{
								MessageBox.Show(ex2.Message, base.AccessibleDescription);
								return;
							}
						}
						finally
						{
							context.Cursor = Cursors.Default;
						}
					}
					// Writes the result of RemovePageRange for pages i.ayt to i.ayu directly to
					// the chosen path, with no rename step.
					if (i.ayo == 2)
					{
						string text5 = Path.GetFileNameWithoutExtension(i.ayn);
						string text6 = string.Format(n.bev(4385), text5, i.ayt, i.ayu);
						SaveFileDialog saveFileDialog3 = new SaveFileDialog();
						saveFileDialog3.Filter = n.bev(26057);
						saveFileDialog3.DefaultExt = n.bev(26019);
						saveFileDialog3.InitialDirectory = l.bdo.LastSaveFolder;
						saveFileDialog3.Title = n.bev(4362);
						saveFileDialog3.FileName = text6;
						if (saveFileDialog3.ShowDialog() != DialogResult.OK)
						{
							return;
						}
						text6 = saveFileDialog3.FileName;
						l.bdo.LastSaveFolder = Path.GetDirectoryName(text6);
						context.Cursor = Cursors.WaitCursor;
						try
						{
							try
							{
								documentSplitter.RemovePageRange(i.ayn, text6, i.ayt, i.ayu);
								if (l.bdo.OpenOutputFolder)
								{
									Process.Start(l.bdo.LastSaveFolder);
								}
								if (l.bdo.OpenOutputFile)
								{
									Process.Start(text6);
								}
							}
							catch (Exception ex3)
							{
								MessageBox.Show(ex3.Message, base.AccessibleDescription);
							}
							return;
						}
						finally
						{
							context.Cursor = Cursors.Default;
						}
					}
				}
				finally
				{
					// Runs on every exit once the splitter exists, so the cached password never
					// outlives one operation.
					documentSplitter.PasswordRequired -= DocumentSplitter_PasswordRequired;
					password = null;
				}
			}
		}

		private void CloseProperties(object e, EventArgs args)
		{
			// FindForm returns null when the control is not placed on a form, and in that case
			// nothing happens.
			Form form = FindForm();
			form?.Close();
		}

		protected override void Dispose(bool disposing)
		{
			// Disposing components also disposes toolTip.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Every slider and numeric box starts at a range of 1 to 1 until the
		/// constructor sets the real maxima. The radio buttons have AutoCheck off so that the Click
		/// handlers control checking. Sliders report changes through Scroll, while numeric boxes
		/// use ValueChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.numericUpDownSplitBefore = new System.Windows.Forms.NumericUpDown();
			this.trackBarSplitBefore = new System.Windows.Forms.TrackBar();
			this.labelSplitBefore = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonOpenFile = new System.Windows.Forms.Button();
			this.textBoxPDFFile = new System.Windows.Forms.TextBox();
			this.panelActionOK = new System.Windows.Forms.Panel();
			this.buttonAction = new System.Windows.Forms.Button();
			this.buttonShowSource = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.labelSplitBeforeWarning = new System.Windows.Forms.Label();
			this.checkBoxOptimize = new System.Windows.Forms.CheckBox();
			this.trackBarRemoveSubrangeFrom = new System.Windows.Forms.TrackBar();
			this.trackBarRemoveSubrangeTo = new System.Windows.Forms.TrackBar();
			this.numericUpDownRemoveSubrangeFrom = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownRemoveSubrangeTo = new System.Windows.Forms.NumericUpDown();
			this.radioButtonRemovePageRange = new System.Windows.Forms.RadioButton();
			this.radioButtonSplit = new System.Windows.Forms.RadioButton();
			this.labelSubrangeFrom = new System.Windows.Forms.Label();
			this.labelSubrangeTo = new System.Windows.Forms.Label();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.labelSubrangeFromWarning = new System.Windows.Forms.Label();
			this.labelSubrangeToWarning = new System.Windows.Forms.Label();
			this.radioButtonRemoveSubrange = new System.Windows.Forms.RadioButton();
			this.numericUpDownRemoveSubrangeFromSubrange = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownRemoveSubrangeToSubrange = new System.Windows.Forms.NumericUpDown();
			this.trackBarRemoveSubrangeFromSubrange = new System.Windows.Forms.TrackBar();
			this.trackBarRemoveSubrangeToSubrange = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSplitBefore)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSplitBefore)).BeginInit();
			this.panelActionOK.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRemoveSubrangeFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRemoveSubrangeTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveSubrangeFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveSubrangeTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveSubrangeFromSubrange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveSubrangeToSubrange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRemoveSubrangeFromSubrange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRemoveSubrangeToSubrange)).BeginInit();
			this.SuspendLayout();
			// 
			// numericUpDownSplitBefore
			// 
			this.numericUpDownSplitBefore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownSplitBefore.Location = new System.Drawing.Point(438, 84);
			this.numericUpDownSplitBefore.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSplitBefore.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownSplitBefore.Name = "numericUpDownSplitBefore";
			this.numericUpDownSplitBefore.Size = new System.Drawing.Size(49, 20);
			this.numericUpDownSplitBefore.TabIndex = 5;
			this.toolTip.SetToolTip(this.numericUpDownSplitBefore, "Page index of the document where new document will be split");
			this.numericUpDownSplitBefore.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownSplitBefore.ValueChanged += new System.EventHandler(this.SplitBeforeFromNumericUpDown);
			// 
			// trackBarSplitBefore
			// 
			this.trackBarSplitBefore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.trackBarSplitBefore.LargeChange = 1;
			this.trackBarSplitBefore.Location = new System.Drawing.Point(92, 84);
			this.trackBarSplitBefore.Maximum = 1;
			this.trackBarSplitBefore.Minimum = 1;
			this.trackBarSplitBefore.Name = "trackBarSplitBefore";
			this.trackBarSplitBefore.Size = new System.Drawing.Size(340, 45);
			this.trackBarSplitBefore.TabIndex = 4;
			this.toolTip.SetToolTip(this.trackBarSplitBefore, "Page index of the document where new document will be split");
			this.trackBarSplitBefore.Value = 1;
			this.trackBarSplitBefore.Scroll += new System.EventHandler(this.SplitBeforeFromTrackBar);
			// 
			// labelSplitBefore
			// 
			this.labelSplitBefore.AutoSize = true;
			this.labelSplitBefore.Location = new System.Drawing.Point(48, 86);
			this.labelSplitBefore.Name = "labelSplitBefore";
			this.labelSplitBefore.Size = new System.Drawing.Size(39, 13);
			this.labelSplitBefore.TabIndex = 12;
			this.labelSplitBefore.Text = "before:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 13);
			this.label1.TabIndex = 9;
			this.label1.Text = "PDF file name:";
			// 
			// buttonOpenFile
			// 
			this.buttonOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOpenFile.Location = new System.Drawing.Point(405, 6);
			this.buttonOpenFile.Name = "buttonOpenFile";
			this.buttonOpenFile.Size = new System.Drawing.Size(27, 23);
			this.buttonOpenFile.TabIndex = 0;
			this.buttonOpenFile.Text = "...";
			this.toolTip.SetToolTip(this.buttonOpenFile, "Opens PDF file with utility split");
			this.buttonOpenFile.UseVisualStyleBackColor = true;
			this.buttonOpenFile.Click += new System.EventHandler(this.OpenFile);
			// 
			// textBoxPDFFile
			// 
			this.textBoxPDFFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxPDFFile.Location = new System.Drawing.Point(92, 8);
			this.textBoxPDFFile.Name = "textBoxPDFFile";
			this.textBoxPDFFile.ReadOnly = true;
			this.textBoxPDFFile.Size = new System.Drawing.Size(307, 20);
			this.textBoxPDFFile.TabIndex = 2;
			this.toolTip.SetToolTip(this.textBoxPDFFile, "Full path of PDF file with utility");
			// 
			// panelActionOK
			// 
			this.panelActionOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panelActionOK.BackColor = System.Drawing.Color.LimeGreen;
			this.panelActionOK.Controls.Add(this.buttonAction);
			this.panelActionOK.Location = new System.Drawing.Point(349, 437);
			this.panelActionOK.Name = "panelActionOK";
			this.panelActionOK.Padding = new System.Windows.Forms.Padding(2);
			this.panelActionOK.Size = new System.Drawing.Size(79, 27);
			this.panelActionOK.TabIndex = 12;
			// 
			// buttonAction
			// 
			this.buttonAction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonAction.Location = new System.Drawing.Point(2, 2);
			this.buttonAction.Name = "buttonAction";
			this.buttonAction.Size = new System.Drawing.Size(75, 23);
			this.buttonAction.TabIndex = 0;
			this.buttonAction.Text = "&Split PDF File";
			this.toolTip.SetToolTip(this.buttonAction, "Start utility selected");
			this.buttonAction.UseVisualStyleBackColor = true;
			this.buttonAction.Click += new System.EventHandler(this.SplitPDFFile);
			// 
			// buttonShowSource
			// 
			this.buttonShowSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonShowSource.Location = new System.Drawing.Point(438, 6);
			this.buttonShowSource.Name = "buttonShowSource";
			this.buttonShowSource.Size = new System.Drawing.Size(71, 23);
			this.buttonShowSource.TabIndex = 1;
			this.buttonShowSource.Text = "Source";
			this.toolTip.SetToolTip(this.buttonShowSource, "Shows current document it Render Element");
			this.buttonShowSource.UseVisualStyleBackColor = true;
			this.buttonShowSource.Click += new System.EventHandler(this.ShowSourceDocument);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Location = new System.Drawing.Point(434, 439);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 13;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.CloseProperties);
			// 
			// labelSplitBeforeWarning
			// 
			this.labelSplitBeforeWarning.AutoSize = true;
			this.labelSplitBeforeWarning.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.labelSplitBeforeWarning.Location = new System.Drawing.Point(90, 116);
			this.labelSplitBeforeWarning.Name = "labelSplitBeforeWarning";
			this.labelSplitBeforeWarning.Size = new System.Drawing.Size(292, 13);
			this.labelSplitBeforeWarning.TabIndex = 4;
			this.labelSplitBeforeWarning.Text = "Splits from first page, resulting in an empty split if set to 1.\r\nThis is default";
			// 
			// checkBoxOptimize
			// 
			this.checkBoxOptimize.AutoSize = true;
			this.checkBoxOptimize.Location = new System.Drawing.Point(11, 402);
			this.checkBoxOptimize.Name = "checkBoxOptimize";
			this.checkBoxOptimize.Size = new System.Drawing.Size(297, 17);
			this.checkBoxOptimize.TabIndex = 11;
			this.checkBoxOptimize.Text = "Optimize document by removing any unused objects";
			this.toolTip.SetToolTip(this.checkBoxOptimize, "Chcek this option if you want extracted pages be saved without any unused data");
			this.checkBoxOptimize.UseVisualStyleBackColor = true;
			this.checkBoxOptimize.CheckedChanged += new System.EventHandler(this.OptimizeDocWhenSplitChanged);
			// 
			// trackBarRemoveSubrangeFrom
			// 
			this.trackBarRemoveSubrangeFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.trackBarRemoveSubrangeFrom.AutoSize = false;
			this.trackBarRemoveSubrangeFrom.LargeChange = 1;
			this.trackBarRemoveSubrangeFrom.Location = new System.Drawing.Point(93, 192);
			this.trackBarRemoveSubrangeFrom.Maximum = 1;
			this.trackBarRemoveSubrangeFrom.Minimum = 1;
			this.trackBarRemoveSubrangeFrom.Name = "trackBarRemoveSubrangeFrom";
			this.trackBarRemoveSubrangeFrom.Size = new System.Drawing.Size(339, 30);
			this.trackBarRemoveSubrangeFrom.TabIndex = 7;
			this.toolTip.SetToolTip(this.trackBarRemoveSubrangeFrom, "Page index of the document whence subrange starts");
			this.trackBarRemoveSubrangeFrom.Value = 1;
			this.trackBarRemoveSubrangeFrom.Scroll += new System.EventHandler(this.RemoveSubrangeFromFromTrackBar);
			// 
			// trackBarRemoveSubrangeTo
			// 
			this.trackBarRemoveSubrangeTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.trackBarRemoveSubrangeTo.AutoSize = false;
			this.trackBarRemoveSubrangeTo.LargeChange = 1;
			this.trackBarRemoveSubrangeTo.Location = new System.Drawing.Point(93, 228);
			this.trackBarRemoveSubrangeTo.Maximum = 1;
			this.trackBarRemoveSubrangeTo.Minimum = 1;
			this.trackBarRemoveSubrangeTo.Name = "trackBarRemoveSubrangeTo";
			this.trackBarRemoveSubrangeTo.Size = new System.Drawing.Size(339, 30);
			this.trackBarRemoveSubrangeTo.TabIndex = 9;
			this.trackBarRemoveSubrangeTo.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.toolTip.SetToolTip(this.trackBarRemoveSubrangeTo, "Page index of the document where subrange ends");
			this.trackBarRemoveSubrangeTo.Value = 1;
			this.trackBarRemoveSubrangeTo.Scroll += new System.EventHandler(this.RemoveSubrangeToFromTrackBar);
			// 
			// numericUpDownRemoveSubrangeFrom
			// 
			this.numericUpDownRemoveSubrangeFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownRemoveSubrangeFrom.Location = new System.Drawing.Point(438, 192);
			this.numericUpDownRemoveSubrangeFrom.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRemoveSubrangeFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRemoveSubrangeFrom.Name = "numericUpDownRemoveSubrangeFrom";
			this.numericUpDownRemoveSubrangeFrom.Size = new System.Drawing.Size(49, 20);
			this.numericUpDownRemoveSubrangeFrom.TabIndex = 8;
			this.toolTip.SetToolTip(this.numericUpDownRemoveSubrangeFrom, "Page index of the document whence subrange starts");
			this.numericUpDownRemoveSubrangeFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRemoveSubrangeFrom.ValueChanged += new System.EventHandler(this.RemoveSubrangeFromFromNumericUpDown);
			// 
			// numericUpDownRemoveSubrangeTo
			// 
			this.numericUpDownRemoveSubrangeTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownRemoveSubrangeTo.Location = new System.Drawing.Point(438, 238);
			this.numericUpDownRemoveSubrangeTo.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRemoveSubrangeTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRemoveSubrangeTo.Name = "numericUpDownRemoveSubrangeTo";
			this.numericUpDownRemoveSubrangeTo.Size = new System.Drawing.Size(49, 20);
			this.numericUpDownRemoveSubrangeTo.TabIndex = 10;
			this.toolTip.SetToolTip(this.numericUpDownRemoveSubrangeTo, "Page index of the document where subrange ends");
			this.numericUpDownRemoveSubrangeTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRemoveSubrangeTo.ValueChanged += new System.EventHandler(this.RemoveSubrangeToFromNumericUpDown);
			// 
			// radioButtonSplit
			// 
			this.radioButtonSplit.AutoCheck = false;
			this.radioButtonSplit.AutoSize = true;
			this.radioButtonSplit.Location = new System.Drawing.Point(11, 48);
			this.radioButtonSplit.Name = "radioButtonSplit";
			this.radioButtonSplit.Size = new System.Drawing.Size(114, 17);
			this.radioButtonSplit.TabIndex = 3;
			this.radioButtonSplit.TabStop = true;
			this.radioButtonSplit.Text = "Split document after:";
			this.toolTip.SetToolTip(this.radioButtonSplit, "PDF file will be splitted; first part must be on disk, other in memory");
			this.radioButtonSplit.UseVisualStyleBackColor = true;
			this.radioButtonSplit.Click += new System.EventHandler(this.ChangeSelectedUtility);
			// 
			// radioButtonRemovePageRange
			// 
			this.radioButtonRemovePageRange.AutoCheck = false;
			this.radioButtonRemovePageRange.AutoSize = true;
			this.radioButtonRemovePageRange.Location = new System.Drawing.Point(11, 157);
			this.radioButtonRemovePageRange.Name = "radioButtonRemovePageRange";
			this.radioButtonRemovePageRange.Size = new System.Drawing.Size(118, 17);
			this.radioButtonRemovePageRange.TabIndex = 6;
			this.radioButtonRemovePageRange.TabStop = true;
			this.radioButtonRemovePageRange.Text = "Remove page range:";
			this.toolTip.SetToolTip(this.radioButtonRemovePageRange, "A consecutive range of pages will be removed from source document");
			this.radioButtonRemovePageRange.UseVisualStyleBackColor = true;
			this.radioButtonRemovePageRange.Click += new System.EventHandler(this.ChangeSelectedUtility2);
			// 
			// labelSubrangeFrom
			// 
			this.labelSubrangeFrom.AutoSize = true;
			this.labelSubrangeFrom.Location = new System.Drawing.Point(57, 194);
			this.labelSubrangeFrom.Name = "labelSubrangeFrom";
			this.labelSubrangeFrom.Size = new System.Drawing.Size(30, 13);
			this.labelSubrangeFrom.TabIndex = 20;
			this.labelSubrangeFrom.Text = "from:";
			// 
			// labelSubrangeTo
			// 
			this.labelSubrangeTo.AutoSize = true;
			this.labelSubrangeTo.Location = new System.Drawing.Point(67, 240);
			this.labelSubrangeTo.Name = "labelSubrangeTo";
			this.labelSubrangeTo.Size = new System.Drawing.Size(20, 13);
			this.labelSubrangeTo.TabIndex = 21;
			this.labelSubrangeTo.Text = "to:";
			// 
			// labelCopyright
			// 
			this.labelCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCopyright.BackColor = System.Drawing.Color.DarkGray;
			this.labelCopyright.ForeColor = System.Drawing.Color.White;
			this.labelCopyright.Location = new System.Drawing.Point(0, 472);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.labelCopyright.Size = new System.Drawing.Size(517, 23);
			this.labelCopyright.TabIndex = 42;
			this.labelCopyright.Text = "Example PDF Multitool 0.0.0.1+";
			this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSubrangeFromWarning
			// 
			this.labelSubrangeFromWarning.AutoSize = true;
			this.labelSubrangeFromWarning.Location = new System.Drawing.Point(67, 364);
			this.labelSubrangeFromWarning.Name = "labelSubrangeFromWarning";
			this.labelSubrangeFromWarning.Size = new System.Drawing.Size(20, 13);
			this.labelSubrangeFromWarning.TabIndex = 49;
			this.labelSubrangeFromWarning.Text = "to:";
			// 
			// labelSubrangeToWarning
			// 
			this.labelSubrangeToWarning.AutoSize = true;
			this.labelSubrangeToWarning.Location = new System.Drawing.Point(57, 318);
			this.labelSubrangeToWarning.Name = "labelSubrangeToWarning";
			this.labelSubrangeToWarning.Size = new System.Drawing.Size(30, 13);
			this.labelSubrangeToWarning.TabIndex = 48;
			this.labelSubrangeToWarning.Text = "from:";
			// 
			// radioButtonRemoveSubrange
			// 
			this.radioButtonRemoveSubrange.AutoCheck = false;
			this.radioButtonRemoveSubrange.AutoSize = true;
			this.radioButtonRemoveSubrange.Location = new System.Drawing.Point(11, 281);
			this.radioButtonRemoveSubrange.Name = "radioButtonRemoveSubrange";
			this.radioButtonRemoveSubrange.Size = new System.Drawing.Size(125, 17);
			this.radioButtonRemoveSubrange.TabIndex = 43;
			this.radioButtonRemoveSubrange.TabStop = true;
			this.radioButtonRemoveSubrange.Text = "Remove subrange:";
			this.toolTip.SetToolTip(this.radioButtonRemoveSubrange, "A part of document between two pages will be removed in two stages: removing first part then removing second part");
			this.radioButtonRemoveSubrange.UseVisualStyleBackColor = true;
			this.radioButtonRemoveSubrange.Click += new System.EventHandler(this.ChangeSelectedUtility3);
			// 
			// numericUpDownRemoveSubrangeToSubrange
			// 
			this.numericUpDownRemoveSubrangeToSubrange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownRemoveSubrangeToSubrange.Location = new System.Drawing.Point(438, 362);
			this.numericUpDownRemoveSubrangeToSubrange.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRemoveSubrangeToSubrange.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRemoveSubrangeToSubrange.Name = "numericUpDownRemoveSubrangeToSubrange";
			this.numericUpDownRemoveSubrangeToSubrange.Size = new System.Drawing.Size(49, 20);
			this.numericUpDownRemoveSubrangeToSubrange.TabIndex = 47;
			this.toolTip.SetToolTip(this.numericUpDownRemoveSubrangeToSubrange, "Page index of the document where subrange ends");
			this.numericUpDownRemoveSubrangeToSubrange.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRemoveSubrangeToSubrange.ValueChanged += new System.EventHandler(this.RemoveSubrangeToSubrangeFromNumericUpDown);
			// 
			// numericUpDownRemoveSubrangeFromSubrange
			// 
			this.numericUpDownRemoveSubrangeFromSubrange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownRemoveSubrangeFromSubrange.Location = new System.Drawing.Point(438, 316);
			this.numericUpDownRemoveSubrangeFromSubrange.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownRemoveSubrangeFromSubrange.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRemoveSubrangeFromSubrange.Name = "numericUpDownRemoveSubrangeFromSubrange";
			this.numericUpDownRemoveSubrangeFromSubrange.Size = new System.Drawing.Size(49, 20);
			this.numericUpDownRemoveSubrangeFromSubrange.TabIndex = 45;
			this.toolTip.SetToolTip(this.numericUpDownRemoveSubrangeFromSubrange, "Page index of the document whence subrange starts");
			this.numericUpDownRemoveSubrangeFromSubrange.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRemoveSubrangeFromSubrange.ValueChanged += new System.EventHandler(this.RemoveSubrangeFromSubrangeFromNumericUpDown);
			// 
			// trackBarRemoveSubrangeToSubrange
			// 
			this.trackBarRemoveSubrangeToSubrange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.trackBarRemoveSubrangeToSubrange.AutoSize = false;
			this.trackBarRemoveSubrangeToSubrange.LargeChange = 1;
			this.trackBarRemoveSubrangeToSubrange.Location = new System.Drawing.Point(93, 352);
			this.trackBarRemoveSubrangeToSubrange.Maximum = 1;
			this.trackBarRemoveSubrangeToSubrange.Minimum = 1;
			this.trackBarRemoveSubrangeToSubrange.Name = "trackBarRemoveSubrangeToSubrange";
			this.trackBarRemoveSubrangeToSubrange.Size = new System.Drawing.Size(339, 30);
			this.trackBarRemoveSubrangeToSubrange.TabIndex = 46;
			this.trackBarRemoveSubrangeToSubrange.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.toolTip.SetToolTip(this.trackBarRemoveSubrangeToSubrange, "Page index of the document where subrange ends");
			this.trackBarRemoveSubrangeToSubrange.Value = 1;
			this.trackBarRemoveSubrangeToSubrange.Scroll += new System.EventHandler(this.RemoveSubrangeToSubrangeFromTrackBar);
			// 
			// trackBarRemoveSubrangeFromSubrange
			// 
			this.trackBarRemoveSubrangeFromSubrange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.trackBarRemoveSubrangeFromSubrange.AutoSize = false;
			this.trackBarRemoveSubrangeFromSubrange.LargeChange = 1;
			this.trackBarRemoveSubrangeFromSubrange.Location = new System.Drawing.Point(93, 316);
			this.trackBarRemoveSubrangeFromSubrange.Maximum = 1;
			this.trackBarRemoveSubrangeFromSubrange.Minimum = 1;
			this.trackBarRemoveSubrangeFromSubrange.Name = "trackBarRemoveSubrangeFromSubrange";
			this.trackBarRemoveSubrangeFromSubrange.Size = new System.Drawing.Size(339, 30);
			this.trackBarRemoveSubrangeFromSubrange.TabIndex = 44;
			this.toolTip.SetToolTip(this.trackBarRemoveSubrangeFromSubrange, "Page index of the document whence subrange starts");
			this.trackBarRemoveSubrangeFromSubrange.Value = 1;
			this.trackBarRemoveSubrangeFromSubrange.Scroll += new System.EventHandler(this.RemoveSubrangeFromSubrangeFromTrackBar);
			// 
			// PropertiesUtilitySplit
			// 
			this.AccessibleDescription = "Action parameters";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelSubrangeFromWarning);
			this.Controls.Add(this.labelSubrangeToWarning);
			this.Controls.Add(this.radioButtonRemoveSubrange);
			this.Controls.Add(this.numericUpDownRemoveSubrangeToSubrange);
			this.Controls.Add(this.numericUpDownRemoveSubrangeFromSubrange);
			this.Controls.Add(this.trackBarRemoveSubrangeToSubrange);
			this.Controls.Add(this.trackBarRemoveSubrangeFromSubrange);
			this.Controls.Add(this.labelCopyright);
			this.Controls.Add(this.labelSubrangeTo);
			this.Controls.Add(this.labelSubrangeFrom);
			this.Controls.Add(this.radioButtonRemovePageRange);
			this.Controls.Add(this.radioButtonSplit);
			this.Controls.Add(this.numericUpDownRemoveSubrangeTo);
			this.Controls.Add(this.numericUpDownRemoveSubrangeFrom);
			this.Controls.Add(this.trackBarRemoveSubrangeTo);
			this.Controls.Add(this.trackBarRemoveSubrangeFrom);
			this.Controls.Add(this.checkBoxOptimize);
			this.Controls.Add(this.labelSplitBeforeWarning);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonShowSource);
			this.Controls.Add(this.panelActionOK);
			this.Controls.Add(this.numericUpDownSplitBefore);
			this.Controls.Add(this.trackBarSplitBefore);
			this.Controls.Add(this.labelSplitBefore);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonOpenFile);
			this.Controls.Add(this.textBoxPDFFile);
			this.MinimumSize = new System.Drawing.Size(517, 495);
			this.Name = "PropertiesUtilitySplit";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(517, 495);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSplitBefore)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSplitBefore)).EndInit();
			this.panelActionOK.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBarRemoveSubrangeFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRemoveSubrangeTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveSubrangeFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveSubrangeTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveSubrangeFromSubrange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRemoveSubrangeToSubrange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRemoveSubrangeFromSubrange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarRemoveSubrangeToSubrange)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
