/*
 * A WinForms panel for stamping an image onto pages of the PDF open in MainForm. It mirrors its
 * settings to and from the static UtilityParams, so choices outlive the panel. It listens to
 * MainForm: on document changes it resets the page spinners and reloads the stamp preview, and on
 * selection changes it stores the drawn rectangle as UtilityParams.StampRectangle. The Stamp
 * button checks that a document and an image are present, asks for an output path, then hands the
 * first selection rectangle and a page range to MultiPageImageWriter.PlaceImages.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace SelnoVo
{
	internal class PropertiesUtilityStamper : UserControl, IExportPanel
	{
		private readonly global::MainForm _mainForm;
		/// <summary>
		/// Caches the user password for one stamping run, so the prompt appears at most once per
		/// run even if the writer asks again; btnStartAction_Click clears it in its finally block.
		/// </summary>
		private string _password;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnStartAction;
		private System.Windows.Forms.Panel pnlStartAction;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown udStampPageIndex;
		private System.Windows.Forms.NumericUpDown udLastPage;
		private System.Windows.Forms.RadioButton optAllPages;
		private System.Windows.Forms.RadioButton optSpecificPages;
		private System.Windows.Forms.ToolTip tipAction;
		private System.Windows.Forms.Label lblHint;
		private System.Windows.Forms.ContextMenuStrip ctxUnits;
		private System.Windows.Forms.ToolStripMenuItem mnuChooseUnits;
		private System.Windows.Forms.ToolStripSeparator mnuUnitsSeparator;
		private System.Windows.Forms.ToolStripMenuItem mnuInches;
		private System.Windows.Forms.ToolStripMenuItem mnuCentimeters;
		private System.Windows.Forms.ToolStripMenuItem mnuMillimeters;
		private System.Windows.Forms.Label lblStampImage;
		private System.Windows.Forms.TextBox txtStampImageFilePath;
		private System.Windows.Forms.Button btnBrowseStampImage;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkMakeStampImageTransparent;

		public PropertiesUtilityStamper(global::MainForm mainForm)
		{
			this._mainForm = mainForm;

			this.InitializeComponent();

			this.txtStampImageFilePath.Text = UtilityParams.StampImageFile;
			this.chkMakeStampImageTransparent.Checked = UtilityParams.StampImageTransparent;
			// Both radio buttons are set explicitly because InitializeComponent turns AutoCheck
			// off, so the buttons never clear each other.
			this.optAllPages.Checked = !UtilityParams.StampCurrentPageOnly;
			this.optSpecificPages.Checked = UtilityParams.StampCurrentPageOnly;
			
			// Maximum is set before Value because NumericUpDown throws when Value is above
			// Maximum; with no document both are pinned to 1.
			this.udLastPage.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount: 1;
			this.udLastPage.Value = (1);
			this.udLastPage.Enabled = optAllPages.Checked;

			this.udStampPageIndex.Maximum = _mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1;
			// Defaults the range end to the last page, so a 10-page document starts as pages 1 to
			// 10.
			this.udStampPageIndex.Value = (_mainForm.IsDocumentLoaded ? _mainForm.PageCount : 1);
			this.udStampPageIndex.Enabled = optAllPages.Checked;
			// Green signals that both preconditions of btnStartAction_Click hold (a loaded
			// document and a chosen image), red that one is missing.
			this.pnlStartAction.BackColor = _mainForm.IsDocumentLoaded && !String.IsNullOrEmpty(UtilityParams.StampImageFile) ? Color.LimeGreen : Color.Red;

			_mainForm.DocumentChanged += this._mainForm_DocumentChanged;

			if (!String.IsNullOrEmpty(UtilityParams.StampImageFile))
			{
				_mainForm.MakeImageBackgroundTransparent = UtilityParams.StampImageTransparent;
				_mainForm.LoadImage(UtilityParams.StampImageFile, UtilityParams.StampRectangle);

				if (UtilityParams.StampRectangle.IsEmpty)
				{
					UtilityParams.StampRectangle = _mainForm.ImageBounds;
				}
			}

			// Whenever the user redraws the selection, the new image bounds become the stored
			// stamp rectangle; empty bounds are ignored so a cleared selection does not wipe the
			// saved placement.
			_mainForm.SelectionChanged += delegate
			{
				if (string.IsNullOrEmpty(UtilityParams.StampImageFile))
				{
					return;
				}
				if (!_mainForm.ImageBounds.IsEmpty)
				{
					UtilityParams.StampRectangle = _mainForm.ImageBounds;
				}
			};
		}

		/// <summary>
		/// Re-runs the constructor's spinner and preview setup against the new document, so the
		/// range limits always match the current page count.
		/// </summary>
		private void _mainForm_DocumentChanged(object e, System.EventArgs as_)
		{
			if (_mainForm.IsDocumentLoaded)
			{
				this.udLastPage.Maximum = (_mainForm.PageCount);
				this.udLastPage.Value = (1);

				this.udStampPageIndex.Maximum = (_mainForm.PageCount);
				this.udStampPageIndex.Value = (_mainForm.PageCount);
			}
			else
			{
				this.udLastPage.Maximum = 1;
				this.udLastPage.Value = (1);

				this.udStampPageIndex.Maximum = 1;
				this.udStampPageIndex.Value = (1);
			}

			pnlStartAction.BackColor = _mainForm.IsDocumentLoaded && !String.IsNullOrEmpty(UtilityParams.StampImageFile) ? Color.LimeGreen : Color.Red;

			if (!string.IsNullOrEmpty(UtilityParams.StampImageFile))
			{
				_mainForm.MakeImageBackgroundTransparent = UtilityParams.StampImageTransparent;
			
				// The stored rectangle is passed back, so the stamp reappears where it was last
				// placed rather than at a default position.
				_mainForm.LoadImage(UtilityParams.StampImageFile, UtilityParams.StampRectangle);

				if (UtilityParams.StampRectangle.IsEmpty)
				{
					UtilityParams.StampRectangle = _mainForm.ImageBounds;
				}
			}
		}

		private void btnBrowseStampImage_Click(object _, EventArgs as_)
		{
			var ofd = new OpenFileDialog();

			ofd.Title = ("Select PDF file");
			ofd.Filter = "Supported Image files (*.png, *.jpg, *.jpeg, *.gif, *.bmp)|*.png; *.jpg; *.jpeg; *.gif; *.bmp; *.jfif";

			ofd.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;

			ofd.CheckFileExists = true;
			ofd.CheckPathExists = true;
			ofd.Multiselect = false;
			ofd.SupportMultiDottedExtensions = true;

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				txtStampImageFilePath.Text = ofd.FileName;
				UtilityParams.StampImageFile = ofd.FileName;

				_mainForm.MakeImageBackgroundTransparent = UtilityParams.StampImageTransparent;
				// A newly chosen image is loaded with no placement; the resulting image bounds are
				// adopted only when no rectangle was stored before.
				_mainForm.LoadImage(UtilityParams.StampImageFile, Rectangle.Empty);

				if (UtilityParams.StampRectangle.IsEmpty)
				{
					UtilityParams.StampRectangle = _mainForm.ImageBounds;
				}

				pnlStartAction.BackColor = _mainForm.IsDocumentLoaded && !String.IsNullOrEmpty(UtilityParams.StampImageFile) ? Color.LimeGreen : Color.Red;
			}
		}

		private void chkMakeStampImageTransparent_CheckedChanged(object _, EventArgs as_)
		{
			var isChecked = chkMakeStampImageTransparent.Checked;
			UtilityParams.StampImageTransparent = isChecked;
			_mainForm.MakeImageBackgroundTransparent = UtilityParams.StampImageTransparent;
			// The viewer is refreshed so the preview shows the new transparency at once.
			_mainForm.RefreshViewer();
		}

		/// <summary>
		/// Range mode: both spinners become editable and the stored first and last page values are
		/// used when stamping.
		/// </summary>
		private void optAllPages_Click(object _, EventArgs as_)
		{
			optAllPages.Checked = true;
			optSpecificPages.Checked = false;

			udLastPage.Enabled = true;
			udStampPageIndex.Enabled = true;

			UtilityParams.StampCurrentPageOnly = false;
		}

		private void optSpecificPages_Click(object _, EventArgs as_)
		{
			optAllPages.Checked = false;
			optSpecificPages.Checked = true;

			udLastPage.Enabled = false;
			udStampPageIndex.Enabled = false;

			UtilityParams.StampCurrentPageOnly = true;
		}

		/// <summary>
		/// Despite its name, udLastPage is the first-page spinner. It converts the 1-based UI value
		/// to the 0-based index in StampFirstPage, so 3 becomes 2.
		/// </summary>
		private void udLastPage_ValueChanged(object _, EventArgs as_)
		{
			UtilityParams.StampFirstPage = (((int)udLastPage.Value) - 1);
		}

		private void udStampPageIndex_ValueChanged(object _, EventArgs as_)
		{
			// Likewise, the 1-based end page is stored 0-based as StampLastPage, so page 10
			// becomes 9.
			UtilityParams.StampLastPage = (((int)udStampPageIndex.Value) - 1);
		}

		/// <summary>
		/// Handler for the writer's PasswordRequested event: it hands back the cached password, or
		/// asks the user once and caches the answer.
		/// </summary>
		private void GetUserPassword(object sender, string filePath, ref string userPassword)
		{
			if (string.IsNullOrEmpty(_password))
			{
				_password = TextInputDialog.Show("Password protected file", "Please enter a user password of the PDF. (CANCEL if no user password)");
			}
			userPassword = _password;
		}

		private void btnStartAction_Click(object _, EventArgs as_)
		{
			// Holding Shift while clicking also writes an .ini file next to the output.
			var saveAs = ModifierKeys.HasFlag(Keys.Shift);

			if (!_mainForm.IsDocumentLoaded)
			{
				if (MessageBox.Show(("You haven't opened any PDF files. Do you want to open a file?"), AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					_mainForm.OnOpenClick(this, System.EventArgs.Empty);
				}
				// After either prompt the method returns without stamping, so the user must click
				// Stamp again once the document or image is in place.
				return;
			}

			if (string.IsNullOrEmpty(UtilityParams.StampImageFile))
			{
				if (MessageBox.Show(("You haven't selected a stamp image. Do you want to select one?"), AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					btnBrowseStampImage_Click(this, EventArgs.Empty);
				}
				return;
			}

			var sfd = new SaveFileDialog();

			sfd.Title = ("Save output file as");
			sfd.Filter = "PDF Files (*.pdf)|*.pdf";
			sfd.DefaultExt = "pdf";
			sfd.FileName = Path.GetFileNameWithoutExtension(_mainForm.DocumentPath) + "_stamped.pdf";

			sfd.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;

			if (sfd.ShowDialog() == DialogResult.OK)
			{
				AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(sfd.FileName);

				_mainForm.Cursor = Cursors.WaitCursor;

				try
				{
					using (var stamper = new MultiPageImageWriter("demo", "demo"))
					{
						stamper.PasswordRequested += GetUserPassword;
						stamper.TransparentBackground = UtilityParams.StampImageTransparent;

						try
						{
							// Only the first selection rectangle, in PDF points, is used as the
							// stamp area.
							var selectionInPoints = _mainForm.SelectionInPoints[0];

							if (UtilityParams.StampCurrentPageOnly)
							{
								// In current-page mode the same index is passed as both start and
								// end, so exactly one page is stamped.
								stamper.PlaceImages(_mainForm.DocumentPath, sfd.FileName, UtilityParams.StampImageFile, selectionInPoints, _mainForm.CurrentPageIndex, _mainForm.CurrentPageIndex);
							}
							else
							{
								stamper.PlaceImages(_mainForm.DocumentPath, sfd.FileName, UtilityParams.StampImageFile, selectionInPoints, UtilityParams.StampFirstPage, UtilityParams.StampLastPage);
							}

							if (saveAs)
							{
								var ini = new IniFile();

								ini.SetKeyValue("Params", "sot", "");
								ini.SetKeyValue("Params", "img_file", UtilityParams.StampImageFile);

								// The settings file gets the output name with ".ini" appended, as
								// in "report_stamped.pdf.ini".
								ini.Save(sfd.FileName + ".ini");
							}

							if (MessageBox.Show(("Would you like to open the newly created document?"), ("Stamping finished"), MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								// The stamp image setting and the viewer image are cleared before
								// the output opens.
								txtStampImageFilePath.Text = "";
								UtilityParams.StampImageFile = "";

								_mainForm.ClearImage();
								_mainForm.OpenDocument(sfd.FileName);
							}
							else
							{
								if (AppStartup.MainConfig.OpenOutputFile)
								{
									System.Diagnostics.Process.Start(sfd.FileName);
								}

								if (AppStartup.MainConfig.OpenOutputFolder)
								{
									System.Diagnostics.Process.Start(AppStartup.MainConfig.LastSaveFolder);
								}
							}
						}
						finally
						{
							// Unsubscribing and clearing the cached password here keeps a password
							// from one run out of the next, even if PlaceImages throws.
							stamper.PasswordRequested -= GetUserPassword;

							_password = null;
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure from the writer or the follow-up steps is shown as a message box
					// rather than propagated; the finally below still restores the cursor.
					MessageBox.Show(ex.Message, AccessibleDescription);
				}
				finally
				{
					_mainForm.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Closes the hosting form, if there is one; nothing happens while the panel is not on a
		/// form.
		/// </summary>
		private void btnCancel_Click(object _, EventArgs as_)
		{
			var form = FindForm();

			if (form != null)
			{
				form.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires events. Both radio buttons have AutoCheck off, which is why
		/// their Click handlers set Checked themselves. The units context menu is built here but
		/// never attached to a control or handled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnStartAction = new System.Windows.Forms.Button();
			this.pnlStartAction = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.udStampPageIndex = new System.Windows.Forms.NumericUpDown();
			this.udLastPage = new System.Windows.Forms.NumericUpDown();
			this.optAllPages = new System.Windows.Forms.RadioButton();
			this.optSpecificPages = new System.Windows.Forms.RadioButton();
			this.tipAction = new System.Windows.Forms.ToolTip(this.components);
			this.ctxUnits = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuChooseUnits = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuUnitsSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.mnuInches = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCentimeters = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMillimeters = new System.Windows.Forms.ToolStripMenuItem();
			this.lblHint = new System.Windows.Forms.Label();
			this.lblStampImage = new System.Windows.Forms.Label();
			this.txtStampImageFilePath = new System.Windows.Forms.TextBox();
			this.btnBrowseStampImage = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.chkMakeStampImageTransparent = new System.Windows.Forms.CheckBox();
			this.pnlStartAction.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udStampPageIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udLastPage)).BeginInit();
			this.ctxUnits.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnStartAction
			// 
			this.btnStartAction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnStartAction.Location = new System.Drawing.Point(2, 2);
			this.btnStartAction.Name = "btnStartAction";
			this.btnStartAction.Size = new System.Drawing.Size(106, 23);
			this.btnStartAction.TabIndex = 0;
			this.btnStartAction.Text = "Stamp!";
			this.tipAction.SetToolTip(this.btnStartAction, "Start stamping");
			this.btnStartAction.UseVisualStyleBackColor = true;
			this.btnStartAction.Click += new System.EventHandler(this.btnStartAction_Click);
			// 
			// pnlStartAction
			// 
			this.pnlStartAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlStartAction.BackColor = System.Drawing.Color.LimeGreen;
			this.pnlStartAction.Controls.Add(this.btnStartAction);
			this.pnlStartAction.Location = new System.Drawing.Point(220, 155);
			this.pnlStartAction.Name = "pnlStartAction";
			this.pnlStartAction.Padding = new System.Windows.Forms.Padding(2);
			this.pnlStartAction.Size = new System.Drawing.Size(110, 27);
			this.pnlStartAction.TabIndex = 7;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(336, 157);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Close";
			this.tipAction.SetToolTip(this.btnCancel, "Close this dialog box");
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(202, 121);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(16, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "to";
			// 
			// udStampPageIndex
			// 
			this.udStampPageIndex.Location = new System.Drawing.Point(224, 119);
			this.udStampPageIndex.Maximum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.udStampPageIndex.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.udStampPageIndex.Name = "udStampPageIndex";
			this.udStampPageIndex.Size = new System.Drawing.Size(44, 20);
			this.udStampPageIndex.TabIndex = 6;
			this.tipAction.SetToolTip(this.udStampPageIndex, "Last page to stamp (inclusive)");
			this.udStampPageIndex.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.udStampPageIndex.ValueChanged += new System.EventHandler(this.udStampPageIndex_ValueChanged);
			// 
			// udLastPage
			// 
			this.udLastPage.Location = new System.Drawing.Point(152, 119);
			this.udLastPage.Maximum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.udLastPage.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.udLastPage.Name = "udLastPage";
			this.udLastPage.Size = new System.Drawing.Size(44, 20);
			this.udLastPage.TabIndex = 5;
			this.tipAction.SetToolTip(this.udLastPage, "Fist page to stamp (inclusive)");
			this.udLastPage.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.udLastPage.ValueChanged += new System.EventHandler(this.udLastPage_ValueChanged);
			// 
			// optAllPages
			// 
			this.optAllPages.AutoCheck = false;
			this.optAllPages.AutoSize = true;
			this.optAllPages.Location = new System.Drawing.Point(8, 119);
			this.optAllPages.Name = "optAllPages";
			this.optAllPages.Size = new System.Drawing.Size(135, 17);
			this.optAllPages.TabIndex = 4;
			this.optAllPages.TabStop = true;
			this.optAllPages.Text = "Stamp from page(s):";
			this.tipAction.SetToolTip(this.optAllPages, "Apply stamp to whole PDF file or range of pages");
			this.optAllPages.UseVisualStyleBackColor = true;
			this.optAllPages.Click += new System.EventHandler(this.optAllPages_Click);
			// 
			// optSpecificPages
			// 
			this.optSpecificPages.AutoCheck = false;
			this.optSpecificPages.AutoSize = true;
			this.optSpecificPages.Location = new System.Drawing.Point(8, 96);
			this.optSpecificPages.Name = "optSpecificPages";
			this.optSpecificPages.Size = new System.Drawing.Size(118, 17);
			this.optSpecificPages.TabIndex = 3;
			this.optSpecificPages.TabStop = true;
			this.optSpecificPages.Text = "Stamp only current page";
			this.tipAction.SetToolTip(this.optSpecificPages, "Apply stamp to current page only");
			this.optSpecificPages.UseVisualStyleBackColor = true;
			this.optSpecificPages.Click += new System.EventHandler(this.optSpecificPages_Click);
			// 
			// ctxUnits
			// 
			this.ctxUnits.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuChooseUnits,
			this.mnuUnitsSeparator,
			this.mnuInches,
			this.mnuCentimeters,
			this.mnuMillimeters});
			this.ctxUnits.Name = "ctxUnits";
			this.ctxUnits.Size = new System.Drawing.Size(175, 98);
			// 
			// mnuChooseUnits
			// 
			this.mnuChooseUnits.Enabled = false;
			this.mnuChooseUnits.Name = "mnuChooseUnits";
			this.mnuChooseUnits.Size = new System.Drawing.Size(174, 22);
			this.mnuChooseUnits.Text = "Choose Units (1 inch =)";
			// 
			// mnuUnitsSeparator
			// 
			this.mnuUnitsSeparator.Name = "mnuUnitsSeparator";
			this.mnuUnitsSeparator.Size = new System.Drawing.Size(171, 6);
			// 
			// mnuInches
			// 
			this.mnuInches.Name = "mnuInches";
			this.mnuInches.Size = new System.Drawing.Size(174, 22);
			this.mnuInches.Text = "Inches";
			// 
			// mnuCentimeters
			// 
			this.mnuCentimeters.Name = "mnuCentimeters";
			this.mnuCentimeters.Size = new System.Drawing.Size(174, 22);
			this.mnuCentimeters.Text = "Centimeters";
			// 
			// mnuMillimeters
			// 
			this.mnuMillimeters.Name = "mnuMillimeters";
			this.mnuMillimeters.Size = new System.Drawing.Size(174, 22);
			this.mnuMillimeters.Text = "Millimeters";
			// 
			// lblHint
			// 
			this.lblHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblHint.BackColor = System.Drawing.Color.DarkGray;
			this.lblHint.ForeColor = System.Drawing.Color.White;
			this.lblHint.Location = new System.Drawing.Point(0, 190);
			this.lblHint.Name = "lblHint";
			this.lblHint.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.lblHint.Size = new System.Drawing.Size(419, 23);
			this.lblHint.TabIndex = 36;
			this.lblHint.Text = "To stamp document, please first select an image then draw a rectangle to specify " +
    "image dimensions.";
			this.lblHint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblStampImage
			// 
			this.lblStampImage.AutoSize = true;
			this.lblStampImage.Location = new System.Drawing.Point(8, 17);
			this.lblStampImage.Name = "lblStampImage";
			this.lblStampImage.Size = new System.Drawing.Size(68, 13);
			this.lblStampImage.TabIndex = 38;
			this.lblStampImage.Text = "Stamp image:";
			// 
			// txtStampImageFilePath
			// 
			this.txtStampImageFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtStampImageFilePath.Location = new System.Drawing.Point(82, 14);
			this.txtStampImageFilePath.Name = "txtStampImageFilePath";
			this.txtStampImageFilePath.ReadOnly = true;
			this.txtStampImageFilePath.Size = new System.Drawing.Size(298, 20);
			this.txtStampImageFilePath.TabIndex = 1;
			// 
			// btnBrowseStampImage
			// 
			this.btnBrowseStampImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowseStampImage.Location = new System.Drawing.Point(386, 12);
			this.btnBrowseStampImage.Name = "btnBrowseStampImage";
			this.btnBrowseStampImage.Size = new System.Drawing.Size(25, 23);
			this.btnBrowseStampImage.TabIndex = 0;
			this.btnBrowseStampImage.Text = "...";
			this.btnBrowseStampImage.UseVisualStyleBackColor = true;
			this.btnBrowseStampImage.Click += new System.EventHandler(this.btnBrowseStampImage_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new System.Drawing.Point(79, 39);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(296, 14);
			this.label3.TabIndex = 41;
			this.label3.Text = "Please select Image file that you want to use as a stamp.";
			// 
			// chkMakeStampImageTransparent
			// 
			this.chkMakeStampImageTransparent.AutoSize = true;
			this.chkMakeStampImageTransparent.Location = new System.Drawing.Point(8, 66);
			this.chkMakeStampImageTransparent.Name = "chkMakeStampImageTransparent";
			this.chkMakeStampImageTransparent.Size = new System.Drawing.Size(298, 17);
			this.chkMakeStampImageTransparent.TabIndex = 2;
			this.chkMakeStampImageTransparent.Text = "Make stamp image transparent using a color of its upper left pixel";
			this.chkMakeStampImageTransparent.UseVisualStyleBackColor = true;
			this.chkMakeStampImageTransparent.CheckedChanged += new System.EventHandler(this.chkMakeStampImageTransparent_CheckedChanged);
			// 
			// PropertiesUtilityStamper
			// 
			this.AccessibleDescription = "Stamp";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkMakeStampImageTransparent);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnBrowseStampImage);
			this.Controls.Add(this.txtStampImageFilePath);
			this.Controls.Add(this.lblStampImage);
			this.Controls.Add(this.lblHint);
			this.Controls.Add(this.udLastPage);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.udStampPageIndex);
			this.Controls.Add(this.optAllPages);
			this.Controls.Add(this.optSpecificPages);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pnlStartAction);
			this.MinimumSize = new System.Drawing.Size(419, 213);
			this.Name = "PropertiesUtilityStamper";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(419, 213);
			this.pnlStartAction.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udStampPageIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udLastPage)).EndInit();
			this.ctxUnits.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
