/*
 * Exports the open PDF, or part of it, to an XFDF file using the Bytescout PDF extractor. It reads
 * the selection, page count, current page and document path from the MainForm it is given. It also
 * subscribes to that form's selection and document events to keep the label, page spinners and
 * status colour current. The extract button checks the state, asks for a target file, and extracts
 * either the current page or a 1-based page range. It can then write the extractor settings to an
 * INI file and open the output. The page mode is stored in AppStartup.MainConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Media;
using Bytescout.PDFExtractor;

namespace SelnoVo
{
	internal class PropertiesExtractXFDF : UserControl
	{
		/// <summary>
		/// Owning main form. Every handler reads the selection, page count and document path from
		/// it at call time rather than caching them.
		/// </summary>
		private readonly MainForm mainForm;
		private IContainer components;
		private Button btnExtract;
		private Label lblSelection;
		private GroupBox grpSelection;
		private Panel pnlExtract;
		private Button btnClose;
		private Label lblTo;
		private NumericUpDown numPageTo;
		private NumericUpDown numPageFrom;
		private RadioButton rbPageRange;
		private RadioButton rbCurrentPage;
		private ToolTip toolTip;
		private ContextMenuStrip cmsSelection;
		private ToolStripMenuItem mnuSelectionHeader;
		private ToolStripSeparator mnuSeparator;
		private ToolStripMenuItem mnuCopyFirstFormat;
		private ToolStripMenuItem mnuCopySecondFormat;
		private ToolStripMenuItem mnuCopyThirdFormat;
		private Label lblFooter;

		public PropertiesExtractXFDF(MainForm mainForm)
		{
			this.mainForm = mainForm;

			InitializeComponent();

			// Only the first selection rectangle is shown. Numbers use the invariant culture, so
			// the decimal separator does not follow the user's locale. With no selection the label
			// shows thys.s6 instead.
			var e = mainForm.SelectionInPoints;
			lblSelection.Text = e.Length > 0 ? String.Format(thys.r0k, e[0].Left.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Top.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Width.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Height.ToString(thys.r0s, CultureInfo.InvariantCulture)) : thys.s6;
			rbCurrentPage.Checked = AppStartup.MainConfig.ExtractCurrentPageOnly;
			rbPageRange.Checked = !AppStartup.MainConfig.ExtractCurrentPageOnly;

			// Maximum is set before Value because NumericUpDown rejects a Value above its Maximum.
			// Without a document both spinners are pinned to 1; a 12-page document gives From=1
			// and To=12.
			numPageFrom.Maximum = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
			numPageFrom.Value = 1;
			numPageFrom.Enabled = rbPageRange.Checked;
			numPageTo.Maximum = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
			numPageTo.Value = mainForm.IsDocumentLoaded ? mainForm.PageCount : 1;
			numPageTo.Enabled = rbPageRange.Checked;

			// Green when a document is loaded, red otherwise. The button fills the panel inside
			// its 2-pixel padding, so only the coloured edge shows.
			pnlExtract.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;

			// These keep the label, spinners and colour in step with the viewer after
			// construction.
			mainForm.SelectionChanged += MainForm_SelectionChanged;
			mainForm.DocumentChanged += MainForm_DocumentChanged;

		}

		private void MainForm_SelectionChanged(object sender, Bytescout.PDFViewer.SelectionChange change, int index)
		{
			var e = mainForm.SelectionInPoints;
			lblSelection.Text = e.Length > 0 ? String.Format(thys.r0k, e[0].Left.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Top.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Width.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Height.ToString(thys.r0s, CultureInfo.InvariantCulture)) : thys.s6;
		}

		/// <summary>
		/// Resets the range to the whole new document, or to 1..1 with none, discarding any range
		/// the user had typed. Maximum is updated first so each Value assignment stays within
		/// range.
		/// </summary>
		private void MainForm_DocumentChanged(object sender, EventArgs args)
		{
			if(mainForm.IsDocumentLoaded)
			{
				this.numPageFrom.Maximum = mainForm.PageCount;
				this.numPageFrom.Value = 1;
				this.numPageTo.Maximum = mainForm.PageCount;
				this.numPageTo.Value = mainForm.PageCount;
			}
			else
			{
				this.numPageFrom.Maximum = 1;
				this.numPageFrom.Value = 1;
				this.numPageTo.Maximum = 1;
				this.numPageTo.Value = 1;
			}
			this.pnlExtract.BackColor = mainForm.IsDocumentLoaded ? Color.LimeGreen : Color.Red;
		}

		/// <summary>
		/// Both radio buttons have AutoCheck off, so these handlers set the pair's Checked state
		/// themselves, toggle the spinners and store the choice in the shared config.
		/// </summary>
		private void rbCurrentPage_Click(object sender, EventArgs args)
		{
			this.rbCurrentPage.Checked = true;
			this.rbPageRange.Checked = false;
			this.numPageFrom.Enabled = false;
			this.numPageTo.Enabled = false;
			AppStartup.MainConfig.ExtractCurrentPageOnly = true;
		}

		private void rbPageRange_Click(object sender, EventArgs args)
		{
			this.rbCurrentPage.Checked = false;
			this.rbPageRange.Checked = true;
			this.numPageFrom.Enabled = true;
			this.numPageTo.Enabled = true;
			AppStartup.MainConfig.ExtractCurrentPageOnly = false;
		}

		private void btnExtract_Click(object sender, EventArgs args)
		{
			if(!mainForm.IsDocumentLoaded)
			{
				// Without a document this offers to open one. Whatever the answer, extraction is
				// abandoned and must be started again.
				var r = MessageBox.Show(thys.r19, this.AccessibleDescription, MessageBoxButtons.YesNo);

				if(r == DialogResult.Yes)
				{
					mainForm.OnOpenClick(this, EventArgs.Empty);
				}
				return;
			}

			// This check also runs in current-page mode, where the spinners are otherwise unused.
			if(numPageFrom.Value > numPageTo.Value)
			{
				MessageBox.Show(thys.r25);
				return;
			}

			// Holding Shift at click time also writes the extractor settings beside the output
			// file.
			bool e = (((Control.ModifierKeys & Keys.Shift) == 0) ? false : true);

			SaveFileDialog saveFileDialog = new SaveFileDialog();

			saveFileDialog.Title = thys.r26;
			saveFileDialog.Filter = thys.r27;
			saveFileDialog.DefaultExt = thys.r28;
			saveFileDialog.FileName = Path.GetFileNameWithoutExtension(mainForm.DocumentPath) + thys.r28; 
			saveFileDialog.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;

			// Cancelling leaves LastSaveFolder and the cursor unchanged.
			if(saveFileDialog.ShowDialog() != DialogResult.OK) return;

			AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog.FileName);
			mainForm.Cursor = Cursors.WaitCursor;

			try
			{
				using(XFDFExtractor xFDFExtractor = new XFDFExtractor(thys.r29, thys.r30))
				{
					// Only the first selection rectangle limits the extraction; with no selection,
					// no area is set.
					if(mainForm.SelectionInPoints.Length > 0)
						xFDFExtractor.SetExtractionArea(mainForm.SelectionInPoints[0]);

					xFDFExtractor.LoadDocumentFromFile(mainForm.DocumentPath);

					// The spinners are 1-based but SaveXFDFToFile takes page indexes, so the range
					// branch subtracts one: pages 3 to 5 become indexes 2 to 4. In current-page
					// mode CurrentPageIndex is passed as both first and last index. Only that
					// branch copies CustomColumnsValues into the viewer's page guides and repaints
					// it.
					if(AppStartup.MainConfig.ExtractCurrentPageOnly)
					{
						xFDFExtractor.SaveXFDFToFile(mainForm.CurrentPageIndex, mainForm.CurrentPageIndex, saveFileDialog.FileName);

						mainForm.PageGuides = xFDFExtractor.CustomColumnsValues;
						mainForm.RefreshViewer();
					}
					else
						xFDFExtractor.SaveXFDFToFile((int)numPageFrom.Value-1, (int)numPageTo.Value-1, saveFileDialog.FileName);

					if(e)
					{
						// Writes the extractor settings as strings under the section thys.r36,
						// with key thys.r42 left empty. The file is named by appending thys.r46 to
						// the output's full path.
						var ts = new IniFile();
						ts.SetKeyValue(thys.r36, thys.r37, Convert.ToString(xFDFExtractor.DetectNewColumnBySpacesRatio));
						ts.SetKeyValue(thys.r36, thys.r38, Convert.ToString(xFDFExtractor.PreserveFormattingOnTextExtraction));
						ts.SetKeyValue(thys.r36, thys.r39, Convert.ToString(xFDFExtractor.TrimSpaces));
						ts.SetKeyValue(thys.r36, thys.r40, Convert.ToString(xFDFExtractor.LineGroupingMode));
						ts.SetKeyValue(thys.r36, thys.r41, Convert.ToString(xFDFExtractor.AutoAlignColumnsToHeader));
						ts.SetKeyValue(thys.r36, thys.r42, "");

						ts.SetKeyValue(thys.r36, thys.r43, Convert.ToString(xFDFExtractor.OCRMode));
						ts.SetKeyValue(thys.r36, thys.r44, Convert.ToString(xFDFExtractor.OCRLanguage));
						ts.SetKeyValue(thys.r36, thys.r45, Convert.ToString(xFDFExtractor.OCRResolution));

						ts.Save(saveFileDialog.FileName + thys.r46);
					}

					if(AppStartup.MainConfig.OpenOutputFile)
						Process.Start(saveFileDialog.FileName);

					// LastSaveFolder was just set to the chosen file's folder, so this opens the
					// folder holding the output.
					if(AppStartup.MainConfig.OpenOutputFolder)
						Process.Start(AppStartup.MainConfig.LastSaveFolder);
				}
			}
			catch(Exception ex)
			{
				// Errors from loading, extracting, saving or launching appear here, captioned with
				// AccessibleDescription. The finally block restores the cursor in every case.
				MessageBox.Show(ex.Message, this.AccessibleDescription);
			}
			finally
			{
				mainForm.Cursor = Cursors.Default;
			}
		}

		private void btnClose_Click(object sender, EventArgs args)
		{
			Form form = this.FindForm();
			if(form != null)
			{
				form.Close();
			}
		}

		/// <summary>
		/// With no selection the menu is cancelled, whether it was opened by right-click or by
		/// lblSelection_Click. Otherwise the copy items are relabelled with the first rectangle's
		/// current values.
		/// </summary>
		private void cmsSelection_Opening(object sender, CancelEventArgs args)
		{
			var e = mainForm.SelectionInPoints;

			switch(e.Length)
			{
				case 0:
					args.Cancel = true;
					return;
				default:
					this.mnuCopyFirstFormat.Text = String.Format(thys.r78, e[0].Left.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Top.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Width.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Height.ToString(thys.r0s, CultureInfo.InvariantCulture));
					this.mnuCopySecondFormat.Text = String.Format(thys.r84, e[0].Left.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Top.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Width.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Height.ToString(thys.r0s, CultureInfo.InvariantCulture));
					break;
			}
			// Reached only after the default branch, because case 0 returns first.
			this.mnuCopyThirdFormat.Text = String.Format(thys.r86, e[0].Left.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Top.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Width.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Height.ToString(thys.r0s, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Copies the first rectangle as text and beeps as confirmation. The three copy handlers
		/// differ only in their format string.
		/// </summary>
		private void mnuCopyFirstFormat_Click(object sender, EventArgs args)
		{
			var e = mainForm.SelectionInPoints;

			Clipboard.SetText(String.Format(thys.r13, e[0].Left.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Top.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Width.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Height.ToString(thys.r0s, CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		private void mnuCopySecondFormat_Click(object sender, EventArgs args)
		{
			var e = mainForm.SelectionInPoints;

			Clipboard.SetText(String.Format(thys.r14, e[0].Left.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Top.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Width.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Height.ToString(thys.r0s, CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}

		private void mnuCopyThirdFormat_Click(object sender, EventArgs args)
		{
			var e = mainForm.SelectionInPoints;

			Clipboard.SetText(String.Format(thys.r15, e[0].Left.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Top.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Width.ToString(thys.r0s, CultureInfo.InvariantCulture), e[0].Height.ToString(thys.r0s, CultureInfo.InvariantCulture)));
			SystemSounds.Beep.Play();
		}
		
		private void lblSelection_Click(object sender, EventArgs args)
		{
			// Left-click shows the same menu at the mouse, so the Opening handler still applies.
			lblSelection.ContextMenuStrip.Show(MousePosition);
		}

		/// <summary>
		/// Disposes the container that owns the context menu and tooltip.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the child controls. The spinners start at 1..1 and are widened by the constructor
		/// once the page count is known.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.btnExtract = new Button();
			this.lblSelection = new Label();
			this.cmsSelection = new ContextMenuStrip(this.components);
			this.mnuSelectionHeader = new ToolStripMenuItem();
			this.mnuSeparator = new ToolStripSeparator();
			this.mnuCopyFirstFormat = new ToolStripMenuItem();
			this.mnuCopySecondFormat = new ToolStripMenuItem();
			this.mnuCopyThirdFormat = new ToolStripMenuItem();
			this.grpSelection = new GroupBox();
			this.pnlExtract = new Panel();
			this.btnClose = new Button();
			this.lblTo = new Label();
			this.numPageTo = new NumericUpDown();
			this.numPageFrom = new NumericUpDown();
			this.rbPageRange = new RadioButton();
			this.rbCurrentPage = new RadioButton();
			this.toolTip = new ToolTip(this.components);
			this.lblFooter = new Label();
			this.cmsSelection.SuspendLayout();
			this.grpSelection.SuspendLayout();
			this.pnlExtract.SuspendLayout();
			this.numPageTo.BeginInit();
			this.numPageFrom.BeginInit();
			this.SuspendLayout();
			// 
			// btnExtract
			// 
			this.btnExtract.Dock = DockStyle.Fill;
			this.btnExtract.Location = new Point(2, 2);
			this.btnExtract.Name = thys.BtnExtractName;
			this.btnExtract.Size = new Size(75, 23);
			this.btnExtract.TabIndex = 0;
			this.btnExtract.Text = thys.BtnExtractText;
			this.toolTip.SetToolTip(this.btnExtract, thys.BtnExtractToolTip);
			this.btnExtract.UseVisualStyleBackColor = true;
			this.btnExtract.Click += new EventHandler(this.btnExtract_Click);
			// 
			// lblSelection
			// 
			this.lblSelection.ContextMenuStrip = this.cmsSelection;
			this.lblSelection.Dock = DockStyle.Fill;
			this.lblSelection.Font = new Font(thys.FontName, 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
			this.lblSelection.ForeColor = SystemColors.GrayText;
			this.lblSelection.Location = new Point(6, 17);
			this.lblSelection.Name = thys.LblSelectionName;
			this.lblSelection.Size = new Size(431, 40);
			this.lblSelection.TabIndex = 14;
			this.lblSelection.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.lblSelection, thys.LblSelectionToolTip);
			this.lblSelection.Click += new EventHandler(this.lblSelection_Click);
			// 
			// cmsSelection
			// 
			this.cmsSelection.Items.AddRange(new ToolStripItem[] {
				this.mnuSelectionHeader,
				this.mnuSeparator,
				this.mnuCopyFirstFormat,
				this.mnuCopySecondFormat,
				this.mnuCopyThirdFormat});
			this.cmsSelection.Name = thys.CmsSelectionName;
			this.cmsSelection.Size = new Size(175, 98);
			this.cmsSelection.Opening += new CancelEventHandler(this.cmsSelection_Opening);
			// 
			// mnuSelectionHeader
			// 
			this.mnuSelectionHeader.Enabled = false;
			this.mnuSelectionHeader.Name = thys.MnuSelectionHeaderName;
			this.mnuSelectionHeader.Size = new Size(174, 22);
			this.mnuSelectionHeader.Text = thys.MnuSelectionHeaderText;
			// 
			// mnuSeparator
			// 
			this.mnuSeparator.Name = thys.MnuSeparatorName;
			this.mnuSeparator.Size = new Size(171, 6);
			// 
			// mnuCopyFirstFormat
			// 
			this.mnuCopyFirstFormat.Name = thys.MnuCopyFirstFormatName;
			this.mnuCopyFirstFormat.Size = new Size(174, 22);
			this.mnuCopyFirstFormat.Text = thys.MnuCopyFirstFormatText;
			this.mnuCopyFirstFormat.Click += new EventHandler(this.mnuCopyFirstFormat_Click);
			// 
			// mnuCopySecondFormat
			// 
			this.mnuCopySecondFormat.Name = thys.MnuCopySecondFormatName;
			this.mnuCopySecondFormat.Size = new Size(174, 22);
			this.mnuCopySecondFormat.Text = thys.MnuCopySecondFormatText;
			this.mnuCopySecondFormat.Click += new EventHandler(this.mnuCopySecondFormat_Click);
			// 
			// mnuCopyThirdFormat
			// 
			this.mnuCopyThirdFormat.Name = thys.MnuCopyThirdFormatName;
			this.mnuCopyThirdFormat.Size = new Size(174, 22);
			this.mnuCopyThirdFormat.Text = thys.MnuCopyThirdFormatText;
			this.mnuCopyThirdFormat.Click += new EventHandler(this.mnuCopyThirdFormat_Click);
			// 
			// grpSelection
			// 
			this.grpSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.grpSelection.Controls.Add(this.lblSelection);
			this.grpSelection.Font = new Font(thys.FontName, 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
			this.grpSelection.Location = new Point(8, 8);
			this.grpSelection.Name = thys.GrpSelectionName;
			this.grpSelection.Padding = new Padding(6, 3, 6, 6);
			this.grpSelection.Size = new Size(443, 63);
			this.grpSelection.TabIndex = 0;
			this.grpSelection.TabStop = false;
			this.grpSelection.Text = thys.GrpSelectionText;
			// 
			// pnlExtract
			// 
			this.pnlExtract.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.pnlExtract.BackColor = Color.LimeGreen;
			this.pnlExtract.Controls.Add(this.btnExtract);
			this.pnlExtract.Location = new Point(291, 146);
			this.pnlExtract.Name = thys.PnlExtractName;
			this.pnlExtract.Padding = new Padding(2);
			this.pnlExtract.Size = new Size(79, 27);
			this.pnlExtract.TabIndex = 11;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.Location = new Point(376, 148);
			this.btnClose.Name = thys.BtnCloseName;
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = thys.BtnCloseText;
			this.toolTip.SetToolTip(this.btnClose, thys.BtnCloseToolTip);
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// lblTo
			// 
			this.lblTo.AutoSize = true;
			this.lblTo.Location = new Point(202, 105);
			this.lblTo.Name = thys.LblToName;
			this.lblTo.Size = new Size(16, 13);
			this.lblTo.TabIndex = 10;
			this.lblTo.Text = thys.LblToText;
			// 
			// numPageTo
			// 
			this.numPageTo.Location = new Point(224, 103);
			this.numPageTo.Maximum = 1;
			this.numPageTo.Minimum = 1;
			this.numPageTo.Name = thys.NumPageToName;
			this.numPageTo.Size = new Size(44, 20);
			this.numPageTo.TabIndex = 4;
			this.toolTip.SetToolTip(this.numPageTo, thys.NumPageToToolTip);
			this.numPageTo.Value = 1;
			// 
			// numPageFrom
			// 
			this.numPageFrom.Location = new Point(152, 103);
			this.numPageFrom.Maximum = 1;
			this.numPageFrom.Minimum = 1;
			this.numPageFrom.Name = thys.NumPageFromName;
			this.numPageFrom.Size = new Size(44, 20);
			this.numPageFrom.TabIndex = 3;
			this.toolTip.SetToolTip(this.numPageFrom, thys.NumPageFromToolTip);
			this.numPageFrom.Value = 1;
			// 
			// rbPageRange
			// 
			this.rbPageRange.AutoCheck = false;
			this.rbPageRange.AutoSize = true;
			this.rbPageRange.Location = new Point(8, 103);
			this.rbPageRange.Name = thys.RbPageRangeName;
			this.rbPageRange.Size = new Size(138, 17);
			this.rbPageRange.TabIndex = 2;
			this.rbPageRange.TabStop = true;
			this.rbPageRange.Text = thys.RbPageRangeText;
			this.toolTip.SetToolTip(this.rbPageRange, thys.RbPageRangeToolTip);
			this.rbPageRange.UseVisualStyleBackColor = true;
			this.rbPageRange.Click += new EventHandler(this.rbPageRange_Click);
			// 
			// rbCurrentPage
			// 
			this.rbCurrentPage.AutoCheck = false;
			this.rbCurrentPage.AutoSize = true;
			this.rbCurrentPage.Location = new Point(8, 80);
			this.rbCurrentPage.Name = thys.RbCurrentPageName;
			this.rbCurrentPage.Size = new Size(121, 17);
			this.rbCurrentPage.TabIndex = 1;
			this.rbCurrentPage.TabStop = true;
			this.rbCurrentPage.Text = thys.RbCurrentPageText;
			this.toolTip.SetToolTip(this.rbCurrentPage, thys.RbCurrentPageToolTip);
			this.rbCurrentPage.UseVisualStyleBackColor = true;
			this.rbCurrentPage.Click += new EventHandler(this.rbCurrentPage_Click);
			// 
			// lblFooter
			// 
			this.lblFooter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lblFooter.BackColor = Color.DarkGray;
			this.lblFooter.ForeColor = Color.White;
			this.lblFooter.Location = new Point(0, 179);
			this.lblFooter.Name = thys.LblFooterName;
			this.lblFooter.Padding = new Padding(5, 0, 0, 0);
			this.lblFooter.Size = new Size(459, 23);
			this.lblFooter.TabIndex = 34;
			this.lblFooter.Text = thys.LblFooterText;
			this.lblFooter.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PropertiesExtractXFDF
			// 
			this.AccessibleDescription = thys.AccessibleDescriptionText;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lblFooter);
			this.Controls.Add(this.grpSelection);
			this.Controls.Add(this.numPageFrom);
			this.Controls.Add(this.lblTo);
			this.Controls.Add(this.numPageTo);
			this.Controls.Add(this.rbPageRange);
			this.Controls.Add(this.rbCurrentPage);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.pnlExtract);
			this.MinimumSize = new Size(459, 202);
			this.Name = thys.ControlName;
			this.Padding = new Padding(5);
			this.Size = new Size(459, 202);
			this.cmsSelection.ResumeLayout(false);
			this.grpSelection.ResumeLayout(false);
			this.pnlExtract.ResumeLayout(false);
			this.numPageTo.EndInit();
			this.numPageFrom.EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
