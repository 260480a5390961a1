/*
 * Lets the user turn the loaded document into a PDF whose pages are rendered images, choosing
 * resolution, image format, JPEG quality and either the current page or a page range. Each control
 * handler writes its value into AppStartup.MainConfig straight away, so the settings object, not
 * the controls, is what Open reads when rendering. The host form supplies document state (loaded
 * flag, path, password, page count, current page) and raises DocumentChanged, which resets the
 * page spinners and the button colour. Open asks for a target file, renders with PageRenderer2,
 * and optionally writes a settings file and opens the result.
 */
namespace SelnoVo
{
    using System;
    using System.Windows.Forms;

    using Bytescout.PDFExtractor;
    using System.IO;
    using System.Diagnostics;
    using Bytescout.PDFRenderer;

    /// <summary>
    /// Settings panel that renders the open document, either the current page or a page range, into
    /// an image-only PDF. Every option is written to the settings (AppStartup.MainConfig) as soon as it changes, and
    /// Open reads the options back from there.
    /// </summary>
    internal class PropertiesMakeUnsearchable : UserControl
    {
        /// <summary>
        /// Host form queried for document state on every action; its DocumentChanged event is
        /// subscribed in the constructor so the page limits follow the open document.
        /// </summary>
        private readonly global::MainForm mainForm;
        private System.ComponentModel.IContainer components;
        private Button btMakePDFUnsearchable;
        private Panel panelBTMakePDFUnsearchable;
        private Button btClose;
        private Label label1;
        private NumericUpDown nudPageTo;
        private NumericUpDown nudPageFrom;
        private RadioButton rbCurrentPage;
        private RadioButton rbPageRange;
        private ToolTip toolTip;
        private Label labelOpenDoc;
        private ContextMenuStrip ctxClickOnRed;
        private ToolStripMenuItem ctxMenuItemClickOnRed;
        private ToolStripSeparator ctxSeparator;
        private ToolStripMenuItem ctxOpen;
        private ToolStripMenuItem ctxExport;
        private ToolStripMenuItem ctxForms;
        private Label label9;
        private ComboBox cbImageResolution;
        private Label label2;
        private ComboBox cbImageFormat;
        private Label label3;
        private Label label4;
        private NumericUpDown nudImageQuality;

        public PropertiesMakeUnsearchable(global::MainForm mainForm)
        {
            this.mainForm = mainForm;
            this.InitializeComponent();

            this.cbImageResolution.Text = AppStartup.MainConfig.UnsearchablePDFRenderingResolution.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The combo's item order has to match the numeric values of EmbeddedImageFormat,
            // because the enum is used directly as the list index.
            this.cbImageFormat.SelectedIndex = (int)AppStartup.MainConfig.UnsearchablePDFImageFormat;
            // NumericUpDown keeps its default 0 to 100 range here, so a stored quality outside it
            // would throw on assignment.
            this.nudImageQuality.Value = AppStartup.MainConfig.UnsearchablePDFJPEGQuality;
            this.nudImageQuality.Enabled = AppStartup.MainConfig.UnsearchablePDFImageFormat == EmbeddedImageFormat.JPEG;

            this.rbCurrentPage.Checked = AppStartup.MainConfig.UnsearchablePDFCurrenPage;
            this.rbPageRange.Checked = !AppStartup.MainConfig.UnsearchablePDFCurrenPage;

            // Maximum is set before Value so the new Value always lies within range; with no
            // document both limits stay at 1.
            this.nudPageFrom.Maximum = this.mainForm.IsDocumentLoaded ? this.mainForm.PageCount : 1;
            this.nudPageFrom.Value = 1;
            this.nudPageFrom.Enabled = this.rbPageRange.Checked;

            this.nudPageTo.Maximum = this.mainForm.IsDocumentLoaded ? this.mainForm.PageCount : 1;
            this.nudPageTo.Value = this.mainForm.IsDocumentLoaded ? this.mainForm.PageCount : 1;
            this.nudPageTo.Enabled = this.rbPageRange.Checked;
            // A value that is already shown raises no change, so the stored range is taken from the
            // spinners here.
            this.nudPageFrom_ValueChanged(this, EventArgs.Empty);
            this.nudPageTo_ValueChanged(this, EventArgs.Empty);

            // Green marks a loaded document and red marks none; Open checks the loaded state
            // itself rather than relying on this colour.
            this.panelBTMakePDFUnsearchable.BackColor = this.mainForm.IsDocumentLoaded ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
            this.mainForm.DocumentChanged += this.OnDocumentChanged;
        }

        private void OnDocumentChanged(object sender, EventArgs e)
        {
            // Setting Value raises ValueChanged when it differs, which rewrites the zero-based
            // range in the settings, so a new document always starts as the full range.
            if (this.mainForm.IsDocumentLoaded)
            {
                this.nudPageFrom.Maximum = this.mainForm.PageCount;
                this.nudPageFrom.Value = 1;
                this.nudPageTo.Maximum = this.mainForm.PageCount;
                this.nudPageTo.Value = this.mainForm.PageCount;
            }
            else
            {
                this.nudPageFrom.Maximum = 1;
                this.nudPageFrom.Value = 1;
                this.nudPageTo.Maximum = 1;
                this.nudPageTo.Value = 1;
            }
            this.panelBTMakePDFUnsearchable.BackColor = this.mainForm.IsDocumentLoaded ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every list entry is a whole number, so the selected text converts directly.
            AppStartup.MainConfig.UnsearchablePDFRenderingResolution = System.Convert.ToInt32(
                this.cbImageResolution.Text
            );
        }

        /// <summary>
        /// Also fires for typed values that are not in the list; text that is not a number is
        /// not taken.
        /// </summary>
        private void comboBox2_TextChanged(object sender, EventArgs e)
        {
            int resolution;
            if (int.TryParse(this.cbImageResolution.Text, out resolution))
                AppStartup.MainConfig.UnsearchablePDFRenderingResolution = resolution;
        }

        private void cbImageFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Quality only applies to JPEG, so the spinner is greyed out for any other format.
            AppStartup.MainConfig.UnsearchablePDFImageFormat = (EmbeddedImageFormat)this.cbImageFormat.SelectedIndex;
            this.nudImageQuality.Enabled = AppStartup.MainConfig.UnsearchablePDFImageFormat == EmbeddedImageFormat.JPEG;
        }

        private void nudImageQuality_ValueChanged(object sender, EventArgs e)
        {
            AppStartup.MainConfig.UnsearchablePDFJPEGQuality = (int)this.nudImageQuality.Value;
        }

        /// <summary>
        /// The radio buttons have AutoCheck off, so these click handlers set both Checked states,
        /// the spinners' Enabled state and the setting by hand.
        /// </summary>
        private void rbCurrentPage_Click(object sender, EventArgs e)
        {
            this.rbCurrentPage.Checked = true;
            this.rbPageRange.Checked = false;
            this.nudPageFrom.Enabled = false;
            this.nudPageTo.Enabled = false;

            AppStartup.MainConfig.UnsearchablePDFCurrenPage = true;
        }

        private void rbPageRange_Click(object sender, EventArgs e)
        {
            this.rbCurrentPage.Checked = false;
            this.rbPageRange.Checked = true;
            this.nudPageFrom.Enabled = true;
            this.nudPageTo.Enabled = true;

            AppStartup.MainConfig.UnsearchablePDFCurrenPage = false;
        }

        private void nudPageFrom_ValueChanged(object sender, EventArgs e)
        {
            // Stored zero-based: a spinner showing 3 stores 2, and the range setting is handed
            // unchanged to PageRenderer2.Save.
            AppStartup.MainConfig.UnsearchablePDFPageFrom = ((int)this.nudPageFrom.Value) - 1;
        }

        private void nudPageTo_ValueChanged(object sender, EventArgs e)
        {
            AppStartup.MainConfig.UnsearchablePDFPageTo = ((int)this.nudPageTo.Value) - 1;
        }

        private void Open(object sender, EventArgs e)
        {
            // The Shift state is read when the button is clicked, before any dialog appears, so
            // holding Shift while clicking is what requests the settings file.
            bool saveParam = (ModifierKeys & Keys.Shift) != 0;
            if (!this.mainForm.IsDocumentLoaded)
            {
                // With no document, the user may start the host's open command instead, but
                // nothing is rendered on this click either way.
                if (MessageBox.Show(
                    Resources.language.Strings.AskOpen,
                    this.AccessibleDescription,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.mainForm.OnOpenClick(this, EventArgs.Empty);
                }
                return;
            }
            // When Functions.FileAccessibleExclusively returns false, the method stops with a
            // message before any dialog or rendering.
            if (Functions.FileAccessibleExclusively(this.mainForm.DocumentPath) == false)
            {
                MessageBox.Show(Resources.language.Strings.ErrorFileAccess, this.AccessibleDescription);
                return;
            }

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Title = Resources.language.Strings.ChooseSavePathUnsearchablePDF;
            saveFileDialog1.Filter = Resources.language.Strings.PDFFilter;
            saveFileDialog1.DefaultExt = Resources.language.Strings.PDFExtension;
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(this.mainForm.DocumentPath) + Resources.language.Strings.UnsearchablePDFSuffix;
            saveFileDialog1.InitialDirectory = AppStartup.MainConfig.LastSaveFolder;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            // The folder is recorded as soon as the dialog is confirmed, so it becomes the next
            // initial directory even when rendering then fails.
            AppStartup.MainConfig.LastSaveFolder = Path.GetDirectoryName(saveFileDialog1.FileName);
            this.mainForm.Cursor = Cursors.WaitCursor;
            try
            {
                // The renderer is disposed by the using block whether saving succeeds or throws;
                // its options must be set before LoadDocumentFromFile.
                using (PageRenderer2 maker = new PageRenderer2(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
                {
                    maker.Password = this.mainForm.DocumentPassword;
                    maker.RenderingResolution = AppStartup.MainConfig.UnsearchablePDFRenderingResolution;
                    maker.ImageFormat = AppStartup.MainConfig.UnsearchablePDFImageFormat;
                    maker.JPEGQuality = AppStartup.MainConfig.UnsearchablePDFJPEGQuality;
                    maker.LoadDocumentFromFile(this.mainForm.DocumentPath);

                    // Current-page mode passes the host's current page index; range mode passes
                    // the zero-based start and end taken from the spinners.
                    if (AppStartup.MainConfig.UnsearchablePDFCurrenPage)
                    {
                        maker.Save(saveFileDialog1.FileName, this.mainForm.CurrentPageIndex);
                    }
                    else
                    {
                        maker.Save(
                            saveFileDialog1.FileName,
                            AppStartup.MainConfig.UnsearchablePDFPageFrom,
                            AppStartup.MainConfig.UnsearchablePDFPageTo
                        );
                    }

                    // The settings file sits next to the output, named after it plus the
                    // configured extension, and records the values actually applied to the
                    // renderer.
                    if (saveParam)
                    {
                        IniFile iniFile = new IniFile();
                        iniFile.SetKeyValue(Resources.language.Strings.IniFileSection, Resources.language.Strings.IniParamPasswordName, "");
                        iniFile.SetKeyValue(Resources.language.Strings.IniFileSection, Resources.language.Strings.IniParamImageResolutionName, System.Convert.ToString(maker.RenderingResolution));
                        iniFile.SetKeyValue(Resources.language.Strings.IniFileSection, Resources.language.Strings.IniParamImageFormatName, System.Convert.ToString(maker.ImageFormat));
                        iniFile.SetKeyValue(Resources.language.Strings.IniFileSection, Resources.language.Strings.IniParamQualityName, System.Convert.ToString(maker.JPEGQuality));
                        iniFile.Save(saveFileDialog1.FileName + Resources.language.Strings.IniExtension);
                    }
                    // Process.Start hands the file or folder to the shell, which opens it with its
                    // associated program.
                    if (AppStartup.MainConfig.OpenOutputFile)
                        Process.Start(saveFileDialog1.FileName);
                    if (AppStartup.MainConfig.OpenOutputFolder)
                        Process.Start(AppStartup.MainConfig.LastSaveFolder);
                }
            }
            catch (Exception ex)
            {
                // Any failure from loading, rendering or saving is shown as a message instead of
                // propagating out of the click handler.
                MessageBox.Show(ex.Message, this.AccessibleDescription);
            }
            finally
            {
                // Runs on success and on error, so the wait cursor never stays on the host form.
                this.mainForm.Cursor = Cursors.Default;
            }
        }

        private void Close(object sender, EventArgs e)
        {
            // FindForm returns null when the control is not on a form, in which case the click
            // does nothing.
            Form parent = this.FindForm();
            if (parent != null)
                parent.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events; the spinners start with both limits at 1
        /// until the constructor applies the page count, and BeginInit/EndInit let Minimum, Maximum
        /// and Value be set in any order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btMakePDFUnsearchable = new System.Windows.Forms.Button();
            this.panelBTMakePDFUnsearchable = new System.Windows.Forms.Panel();
            this.btClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.nudPageTo = new System.Windows.Forms.NumericUpDown();
            this.nudPageFrom = new System.Windows.Forms.NumericUpDown();
            this.rbCurrentPage = new System.Windows.Forms.RadioButton();
            this.rbPageRange = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cbImageResolution = new System.Windows.Forms.ComboBox();
            this.cbImageFormat = new System.Windows.Forms.ComboBox();
            this.nudImageQuality = new System.Windows.Forms.NumericUpDown();
            this.ctxClickOnRed = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxMenuItemClickOnRed = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ctxOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxExport = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxForms = new System.Windows.Forms.ToolStripMenuItem();
            this.labelOpenDoc = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelBTMakePDFUnsearchable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPageTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPageFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudImageQuality)).BeginInit();
            this.ctxClickOnRed.SuspendLayout();
            this.SuspendLayout();
            // 
            // btMakePDFUnsearchable
            // 
            this.btMakePDFUnsearchable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btMakePDFUnsearchable.Location = new System.Drawing.Point(2, 2);
            this.btMakePDFUnsearchable.Name = "btMakePDFUnsearchable";
            this.btMakePDFUnsearchable.Size = new System.Drawing.Size(106, 23);
            this.btMakePDFUnsearchable.TabIndex = 0;
            this.btMakePDFUnsearchable.Text = Resources.language.Strings.MakePDFUnsearchableUnsearchable;
            this.toolTip.SetToolTip(this.btMakePDFUnsearchable, Resources.language.Strings.ToolTipPropertiesMakePDFUnsearchableButton);
            this.btMakePDFUnsearchable.UseVisualStyleBackColor = true;
            this.btMakePDFUnsearchable.Click += new System.EventHandler(this.Open);
            // 
            // panelBTMakePDFUnsearchable
            // 
            this.panelBTMakePDFUnsearchable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBTMakePDFUnsearchable.BackColor = System.Drawing.Color.LimeGreen;
            this.panelBTMakePDFUnsearchable.Controls.Add(this.btMakePDFUnsearchable);
            this.panelBTMakePDFUnsearchable.Location = new System.Drawing.Point(220, 182);
            this.panelBTMakePDFUnsearchable.Name = "panelBTMakePDFUnsearchable";
            this.panelBTMakePDFUnsearchable.Padding = new System.Windows.Forms.Padding(2);
            this.panelBTMakePDFUnsearchable.Size = new System.Drawing.Size(110, 27);
            this.panelBTMakePDFUnsearchable.TabIndex = 5;
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.Location = new System.Drawing.Point(336, 184);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(75, 23);
            this.btClose.TabIndex = 6;
            this.btClose.Text = Resources.language.Strings.Close;
            this.toolTip.SetToolTip(this.btClose, Resources.language.Strings.ToolTipPropertiesMakePDFUnsearchableCloseButton);
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.Close);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(202, 133);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = Resources.language.Strings.LabelTextTo;
            // 
            // nudPageTo
            // 
            this.nudPageTo.Location = new System.Drawing.Point(224, 131);
            this.nudPageTo.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPageTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPageTo.Name = "nudPageTo";
            this.nudPageTo.Size = new System.Drawing.Size(44, 20);
            this.nudPageTo.TabIndex = 4;
            this.toolTip.SetToolTip(this.nudPageTo, Resources.language.Strings.ToolTipLastPage);
            this.nudPageTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPageTo.ValueChanged += new System.EventHandler(this.nudPageTo_ValueChanged);
            // 
            // nudPageFrom
            // 
            this.nudPageFrom.Location = new System.Drawing.Point(152, 131);
            this.nudPageFrom.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPageFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPageFrom.Name = "nudPageFrom";
            this.nudPageFrom.Size = new System.Drawing.Size(44, 20);
            this.nudPageFrom.TabIndex = 3;
            this.toolTip.SetToolTip(this.nudPageFrom, Resources.language.Strings.ToolTipFirstPage);
            this.nudPageFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudPageFrom.ValueChanged += new System.EventHandler(this.nudPageFrom_ValueChanged);
            // 
            // rbCurrentPage
            // 
            this.rbCurrentPage.AutoCheck = false;
            this.rbCurrentPage.AutoSize = true;
            this.rbCurrentPage.Location = new System.Drawing.Point(8, 108);
            this.rbCurrentPage.Name = "rbCurrentPage";
            this.rbCurrentPage.Size = new System.Drawing.Size(126, 17);
            this.rbCurrentPage.TabIndex = 2;
            this.rbCurrentPage.TabStop = true;
            this.rbCurrentPage.Text = Resources.language.Strings.LabelTextCurrentPage;
            this.toolTip.SetToolTip(this.rbCurrentPage, Resources.language.Strings.ToolTipForLabelCurrentPage);
            this.rbCurrentPage.UseVisualStyleBackColor = true;
            this.rbCurrentPage.Click += new System.EventHandler(this.rbCurrentPage_Click);
            // 
            // rbPageRange
            // 
            this.rbPageRange.AutoCheck = false;
            this.rbPageRange.AutoSize = true;
            this.rbPageRange.Location = new System.Drawing.Point(8, 131);
            this.rbPageRange.Name = "rbPageRange";
            this.rbPageRange.Size = new System.Drawing.Size(143, 17);
            this.rbPageRange.TabIndex = 3;
            this.rbPageRange.TabStop = true;
            this.rbPageRange.Text = Resources.language.Strings.LabelTextPageRange;
            this.toolTip.SetToolTip(this.rbPageRange, Resources.language.Strings.ToolTipForLabelPageRange);
            this.rbPageRange.UseVisualStyleBackColor = true;
            this.rbPageRange.Click += new System.EventHandler(this.rbPageRange_Click);
            // 
            // cbImageResolution
            // 
            this.cbImageResolution.FormattingEnabled = true;
            this.cbImageResolution.Items.AddRange(new object[] {
            "300",
            "200",
            "150",
            "96",
            "75",
            "50",
            "36",
            "24"});
            this.cbImageResolution.Location = new System.Drawing.Point(129, 14);
            this.cbImageResolution.Name = "cbImageResolution";
            this.cbImageResolution.Size = new System.Drawing.Size(90, 21);
            this.cbImageResolution.TabIndex = 0;
            this.toolTip.SetToolTip(this.cbImageResolution, Resources.language.Strings.ToolTipRenderingResolution);
            this.cbImageResolution.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.cbImageResolution.TextChanged += new System.EventHandler(this.comboBox2_TextChanged);
            // 
            // cbImageFormat
            // 
            this.cbImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImageFormat.FormattingEnabled = true;
            this.cbImageFormat.Items.AddRange(new object[] {
            Resources.language.Strings.ToolTipJPG,
            Resources.language.Strings.ToolTipPNG});
            this.cbImageFormat.Location = new System.Drawing.Point(129, 41);
            this.cbImageFormat.Name = "cbImageFormat";
            this.cbImageFormat.Size = new System.Drawing.Size(90, 21);
            this.cbImageFormat.TabIndex = 1;
            this.toolTip.SetToolTip(this.cbImageFormat, Resources.language.Strings.ToolTipImageFormatTip);
            this.cbImageFormat.SelectedIndexChanged += new System.EventHandler(this.cbImageFormat_SelectedIndexChanged);
            // 
            // nudImageQuality
            // 
            this.nudImageQuality.Location = new System.Drawing.Point(129, 68);
            this.nudImageQuality.Name = "nudImageQuality";
            this.nudImageQuality.Size = new System.Drawing.Size(48, 20);
            this.nudImageQuality.TabIndex = 2;
            this.toolTip.SetToolTip(this.nudImageQuality, Resources.language.Strings.ToolTipJPEGQualityTip);
            this.nudImageQuality.ValueChanged += new System.EventHandler(this.nudImageQuality_ValueChanged);
            // 
            // ctxClickOnRed
            // 
            this.ctxClickOnRed.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuItemClickOnRed,
            this.ctxSeparator,
            this.ctxOpen,
            this.ctxExport,
            this.ctxForms});
            this.ctxClickOnRed.Name = "ctxClickOnRed";
            this.ctxClickOnRed.Size = new System.Drawing.Size(175, 98);
            // 
            // ctxMenuItemClickOnRed
            // 
            this.ctxMenuItemClickOnRed.Enabled = false;
            this.ctxMenuItemClickOnRed.Name = "ctxMenuItemClickOnRed";
            this.ctxMenuItemClickOnRed.Size = new System.Drawing.Size(174, 22);
            this.ctxMenuItemClickOnRed.Text = Resources.language.Strings.ClickOnRedButtonsToUseFollowing;
            // 
            // ctxSeparator
            // 
            this.ctxSeparator.Name = "ctxSeparator";
            this.ctxSeparator.Size = new System.Drawing.Size(171, 6);
            // 
            // ctxOpen
            // 
            this.ctxOpen.Name = "ctxOpen";
            this.ctxOpen.Size = new System.Drawing.Size(174, 22);
            this.ctxOpen.Text = Resources.language.Strings.MenuFileOpen;
            // 
            // ctxExport
            // 
            this.ctxExport.Name = "ctxExport";
            this.ctxExport.Size = new System.Drawing.Size(174, 22);
            this.ctxExport.Text = Resources.language.Strings.Export;
            // 
            // ctxForms
            // 
            this.ctxForms.Name = "ctxForms";
            this.ctxForms.Size = new System.Drawing.Size(174, 22);
            this.ctxForms.Text = Resources.language.Strings.Forms;
            // 
            // labelOpenDoc
            // 
            this.labelOpenDoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOpenDoc.BackColor = System.Drawing.Color.DarkGray;
            this.labelOpenDoc.ForeColor = System.Drawing.Color.White;
            this.labelOpenDoc.Location = new System.Drawing.Point(0, 217);
            this.labelOpenDoc.Name = "labelOpenDoc";
            this.labelOpenDoc.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelOpenDoc.Size = new System.Drawing.Size(419, 23);
            this.labelOpenDoc.TabIndex = 36;
            this.labelOpenDoc.Text = Resources.language.Strings.PleaseOpenOrCreateASourceDocumentMenuFileCommandsOrTheButto;
            this.labelOpenDoc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 17);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(104, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = Resources.language.Strings.LabelRenderingResolutionImage;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 13);
            this.label2.TabIndex = 40;
            this.label2.Text = Resources.language.Strings.LabelImageFormat;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(183, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(150, 13);
            this.label3.TabIndex = 43;
            this.label3.Text = Resources.language.Strings.LabelJPEGQuality;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 13);
            this.label4.TabIndex = 42;
            this.label4.Text = Resources.language.Strings.LabelJPEGQuality;
            // 
            // PropertiesMakeUnsearchable
            // 
            this.AccessibleDescription = Resources.language.Strings.SelnoVo;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudImageQuality);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbImageFormat);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cbImageResolution);
            this.Controls.Add(this.labelOpenDoc);
            this.Controls.Add(this.nudPageFrom);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nudPageTo);
            this.Controls.Add(this.rbPageRange);
            this.Controls.Add(this.rbCurrentPage);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.panelBTMakePDFUnsearchable);
            this.MinimumSize = new System.Drawing.Size(419, 240);
            this.Name = "PropertiesMakeUnsearchable";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(419, 240);
            this.panelBTMakePDFUnsearchable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudPageTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPageFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudImageQuality)).EndInit();
            this.ctxClickOnRed.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
