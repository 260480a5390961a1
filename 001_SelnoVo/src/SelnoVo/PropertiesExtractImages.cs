/*
 * Hosts a panel that saves the images embedded in the loaded PDF to a folder as separate files,
 * using the Bytescout ImageExtractor. The constructor fills the controls from Settings.AppSettings
 * and subscribes to the main form's SelectionChanged and DocumentChanged events, so the page range
 * limits and the selection text stay current. Each control handler writes its choice straight back
 * to Settings.AppSettings, and the extract handler reads those settings rather than the controls,
 * apart from the page range. The main form supplies the file, password, page count, current page
 * and selection rectangles that this panel reads.
 */
namespace SelnoVo
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Media;
    using System.Windows.Forms;

    using Bytescout.PDFExtractor;

    #endregion

    /// <summary>
    /// Needs a MainForm at construction, because every handler reads document and selection state
    /// through it.
    /// </summary>
    public class PropertiesExtractImages : UserControl
    {
        #region Fields

        /// <summary>
        /// The main form that supplies the PDF path, password, page count, current page index and
        /// selection rectangles in points.
        /// </summary>
        private readonly MainForm asc;
        private IContainer asd;
        private ComboBox ase;
        private Label asf;
        private Panel asg;
        private Button ash;
        private Button asi;
        private CheckBox asj;
        private Label ask;
        /// <summary>
        /// Last page of the range, 1-based; its Value minus one becomes the inclusive end index in
        /// atf.
        /// </summary>
        private NumericUpDown asl;
        /// <summary>
        /// First page of the range, 1-based; its Value minus one becomes the start index in atf.
        /// </summary>
        private NumericUpDown asm;
        private RadioButton asn;
        private RadioButton aso;
        private GroupBox asp;
        private Label asq;
        private ContextMenuStrip asr;
        private ToolStripMenuItem ass;
        private ToolStripSeparator ast;
        private ToolStripMenuItem asu;
        private ToolStripMenuItem asv;
        private ToolStripMenuItem asw;
        private ToolTip asx;
        private Label asy;

        #endregion

        #region Constructors

        public PropertiesExtractImages(MainForm mainForm)
        {
            asc = mainForm;

            InitializeComponent();

            // Selects the combo item whose text matches the saved ImageFormat's ToString()
            // ignoring case; if nothing matches, the combo is left with no selection.
            for (int ascN = 0; ascN < ase.Items.Count; ascN++)
            {
                string item = (string) ase.Items[ascN];
                if (String.Compare(item, Settings.AppSettings.ImageFormat.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ase.SelectedIndex = ascN;
                    break;
                }
            }

            asj.Checked = Settings.AppSettings.ExtractRaw;

            // Only the first selection rectangle is shown, with coordinates formatted in the
            // invariant culture so the decimal separator does not change with the user's locale.
            RectangleF[] rectangleFs = asc.SelectionInPoints;
            asq.Text = rectangleFs.Length > 0
                           ? String.Format(Messages.A1FormatA2Point3Packets, rectangleFs[0].Left.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Top.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Width.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Height.ToString(Messages.A4Auto, CultureInfo.InvariantCulture))
                           : Messages.ExtractionDestination1;

            aso.Checked = Settings.AppSettings.ExtractAll;
            asn.Checked = !Settings.AppSettings.ExtractAll;
            // Maximum is set before Value on both spinners, since a NumericUpDown rejects a Value
            // above its Maximum; the end spinner starts at the last page, so a fresh range covers
            // the whole document.
            asm.Maximum = asc.IsDocumentLoaded ? asc.PageCount : 1;
            asm.Value = 1;
            asm.Enabled = asn.Checked;
            asl.Maximum = asc.IsDocumentLoaded ? asc.PageCount : 1;
            asl.Value = asc.IsDocumentLoaded ? asc.PageCount : 1;
            asl.Enabled = asn.Checked;

            asg.BackColor = asc.IsDocumentLoaded
                                ? Color.LimeGreen
                                : Color.Red;

            // These subscriptions keep the selection label and page limits in step with the main
            // form after construction.
            asc.SelectionChanged += asz;
            asc.DocumentChanged += ata;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Runs on SelectionChanged and rebuilds the selection label exactly as the constructor
        /// does.
        /// </summary>
        private void asz(object e, EventArgs a)
        {
            RectangleF[] rectangleFs = asc.SelectionInPoints;
            asq.Text = rectangleFs.Length > 0
                           ? String.Format(Messages.A1FormatA2Point3Packets, rectangleFs[0].Left.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Top.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Width.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Height.ToString(Messages.A4Auto, CultureInfo.InvariantCulture))
                           : Messages.ExtractionDestination1;
        }

        /// <summary>
        /// Runs on DocumentChanged and resets the range to 1..PageCount, or to 1..1 when no
        /// document is open; lowering Maximum first keeps each Value assignment within bounds.
        /// </summary>
        private void ata(object e, EventArgs a)
        {
            if (asc.IsDocumentLoaded)
            {
                asm.Maximum = asc.PageCount;
                asm.Value = 1;
                asl.Maximum = asc.PageCount;
                asl.Value = asc.PageCount;
            }
            else
            {
                asm.Maximum = 1;
                asm.Value = 1;
                asl.Maximum = 1;
                asl.Value = 1;
            }

            // The panel behind the extract button shows green while a document is loaded and red
            // otherwise.
            asg.BackColor = asc.IsDocumentLoaded
                                ? Color.LimeGreen
                                : Color.Red;
        }

        /// <summary>
        /// Maps the selected combo text to an ImageFormat and stores it; an item matching no case
        /// leaves the setting unchanged.
        /// </summary>
        private void atb(object e, EventArgs a)
        {
            switch (ase.SelectedItem as string)
            {
                case Settings.More:
                    Settings.AppSettings.ImageFormat = ImageFormat.Png;
                    break;
                case Settings.TerseRegister1:
                    Settings.AppSettings.ImageFormat = ImageFormat.Jpeg;
                    break;
                case Settings.Save:
                    Settings.AppSettings.ImageFormat = ImageFormat.Tiff;
                    break;
                case Settings.TerseRegister2:
                    Settings.AppSettings.ImageFormat = ImageFormat.Gif;
                    break;
                case Settings.Insert:
                    Settings.AppSettings.ImageFormat = ImageFormat.Bmp;
                    break;
            }
        }

        private void atc(object e, EventArgs a)
        {
            Settings.AppSettings.ExtractRaw = asj.Checked;
        }

        /// <summary>
        /// Both radio buttons have AutoCheck off, so this handler and ate set both checked states
        /// by hand and enable or disable the page spinners to match.
        /// </summary>
        private void atd(object e, EventArgs a)
        {
            aso.Checked = true;
            asn.Checked = false;
            asm.Enabled = false;
            asl.Enabled = false;
            Settings.AppSettings.ExtractAll = true;
        }

        private void ate(object e, EventArgs a)
        {
            aso.Checked = false;
            asn.Checked = true;
            asm.Enabled = true;
            asl.Enabled = true;
            Settings.AppSettings.ExtractAll = false;
        }

        /// <summary>
        /// With no document, offers to run the main form's open action instead of extracting;
        /// otherwise validates the range, asks for a folder and writes each found image there.
        /// </summary>
        private void atf(object e, EventArgs a)
        {
            if (!asc.IsDocumentLoaded)
            {
                if (MessageBox.Show(Messages.NoDocumentLoadedTryOpenInViewModeQuestion, AccessibleDescription, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    asc.tsbOpen_ButtonClick(this, EventArgs.Empty);
                }
            }
            else
            {
                // For example, start 5 and end 3 shows a message and returns before the folder
                // dialog opens.
                if (asm.Value > asl.Value)
                {
                    MessageBox.Show(Messages.StartPageGreaterEndPage);
                    return;
                }
                FolderBrowserDialog dialog = new FolderBrowserDialog
                {
                    Description = Messages.SelectfolderWhereExtractedImagesShouldBeSaved,
                    SelectedPath = Settings.AppSettings.LastSaveFolder
                };

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Settings.AppSettings.LastSaveFolder = dialog.SelectedPath;

                    // The outer try/finally restores the cursor even after the inner catch has
                    // shown an error.
                    asc.Cursor = Cursors.WaitCursor;
                    try
                    {
                        try
                        {
                            // The using block disposes the extractor on every path, including when
                            // an exception reaches the catch below.
                            using (
                                ImageExtractor extractor = new ImageExtractor("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
                            {
                                extractor.ExtractRawImages = Settings.AppSettings.ExtractRaw;
                                // The password and the first selection rectangle are applied
                                // before the document is loaded.
                                extractor.Password = asc.Password;
                                if (asc.SelectionInPoints.Length > 0)
                                {
                                    extractor.SetExtractionArea(asc.SelectionInPoints[0]);
                                }
                                extractor.LoadDocumentFromFile(asc.PDFFile);

                                int extractionStart;
                                int extractionEnd;
                                Int32 imagesCount = 0;
                                if (Settings.AppSettings.ExtractAll)
                                {
                                    extractionStart = extractionEnd = asc.CurrentPageIndex;
                                }
                                else
                                {
                                    // Converts the 1-based spinner values to 0-based indexes:
                                    // start 2 and end 4 give indexes 1 to 3, three pages in all.
                                    extractionStart = (int) (asm.Value - 1);
                                    extractionEnd = (int) (asl.Value - 1);
                                }

                                // The loop bounds are inclusive, so a start equal to the end still
                                // processes one page.
                                for (int ascN = extractionStart; ascN <= extractionEnd; ascN++)
                                {
                                    // GetFirstPageImage returns false for a page with no images,
                                    // skipping it; otherwise the do-while saves the current image
                                    // and advances until GetNextImage returns false.
                                    if (extractor.GetFirstPageImage(ascN))
                                    {
                                        do
                                        {
                                            string extension = "";
                                            if (Settings.AppSettings.ImageFormat.Equals(ImageFormat.Png))
                                            {
                                                extension = Settings.Marker;
                                            }
                                            else if (Settings.AppSettings.ImageFormat.Equals(ImageFormat.Jpeg))
                                            {
                                                extension = Settings.PNG;
                                            }
                                            else if (Settings.AppSettings.ImageFormat.Equals(ImageFormat.Tiff))
                                            {
                                                extension = Settings.OmniTable;
                                            }
                                            else if (Settings.AppSettings.ImageFormat.Equals(ImageFormat.Gif))
                                            {
                                                extension = Settings.JPG;
                                            }
                                            else if (Settings.AppSettings.ImageFormat.Equals(ImageFormat.Bmp))
                                            {
                                                extension = Settings.Tags;
                                            }

                                            // imagesCount is not reset per page, so file numbers
                                            // run on across pages and names do not collide within
                                            // one run.
                                            String fileName = Path.Combine(Settings.AppSettings.LastSaveFolder, Settings.ImageFileName + imagesCount.ToString(Settings.O4) + extension);
                                            // Removes any file of the same name before saving;
                                            // File.Delete does not throw when the file is absent.
                                            File.Delete(fileName);
                                            extractor.SaveCurrentImageToFile(fileName, Settings.AppSettings.ImageFormat);

                                            imagesCount++;
                                        } while (extractor.GetNextImage());
                                    }
                                }

                                // A zero count after all pages means nothing was written, so the
                                // user is told instead of the folder being opened.
                                if (imagesCount == 0)
                                {
                                    MessageBox.Show(Messages.NoImageFound, AccessibleDescription);
                                }
                                else if (Settings.AppSettings.OpenOutputFolder)
                                {
                                    // Starting a folder path opens it in the shell's file browser.
                                    Process.Start(Settings.AppSettings.LastSaveFolder);
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message, AccessibleDescription);
                        }
                    }
                    finally
                    {
                        asc.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the form that hosts this control; when the control is not on a form, nothing
        /// happens.
        /// </summary>
        private void atg(object e, EventArgs a)
        {
            Form parentForm = FindForm();
            if (parentForm != null)
            {
                parentForm.Close();
            }
        }

        /// <summary>
        /// Runs as the context menu opens, writing the first selection rectangle into the three
        /// copy items' texts, and cancels the opening when there is no selection.
        /// </summary>
        private void ath(object e, CancelEventArgs a)
        {
            RectangleF[] rectangleFs = asc.SelectionInPoints;
            if (rectangleFs.Length > 0)
            {
                asu.Text = string.Format(Resources.External.H2,
                    rectangleFs[0].Left.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Top.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Width.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Height.ToString(Messages.A4Auto, CultureInfo.InvariantCulture));
                asv.Text = string.Format(Resources.External.H4,
                    rectangleFs[0].Left.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Top.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Width.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Height.ToString(Messages.A4Auto, CultureInfo.InvariantCulture));
                asw.Text = string.Format(Resources.External.H3,
                    rectangleFs[0].Left.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Top.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Width.ToString(Messages.A4Auto, CultureInfo.InvariantCulture),
                    rectangleFs[0].Height.ToString(Messages.A4Auto, CultureInfo.InvariantCulture));
            }
            else
            {
                a.Cancel = true;
            }
        }

        /// <summary>
        /// Indexes rectangleFs[0] without a check because the menu can only open through ath, which
        /// cancels it when the selection is empty.
        /// </summary>
        private void ati(object e, EventArgs a)
        {
            RectangleF[] rectangleFs = asc.SelectionInPoints;
            string clipboardText = String.Format(Settings.cssMediaPrint, rectangleFs[0].Left.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Top.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Width.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Height.ToString(Messages.A4Auto, CultureInfo.InvariantCulture));
            // Places the formatted rectangle on the clipboard and beeps to confirm; atj and atk
            // differ only in the format string used.
            Clipboard.SetText(clipboardText);
            SystemSounds.Beep.Play();
        }

        private void atj(object e, EventArgs a)
        {
            RectangleF[] rectangleFs = asc.SelectionInPoints;
            string clipboardText = string.Format(Settings.uol, rectangleFs[0].Left.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Top.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Width.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Height.ToString(Messages.A4Auto, CultureInfo.InvariantCulture));
            Clipboard.SetText(clipboardText);
            SystemSounds.Beep.Play();
        }

        private void atk(object e, EventArgs a)
        {
            RectangleF[] rectangleFs = asc.SelectionInPoints;
            string clipboardText = string.Format(Settings.cssMediaHandheld, rectangleFs[0].Left.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Top.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Width.ToString(Messages.A4Auto, CultureInfo.InvariantCulture), rectangleFs[0].Height.ToString(Messages.A4Auto, CultureInfo.InvariantCulture));
            Clipboard.SetText(clipboardText);
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Lets a plain left click on the selection label open the same context menu at the mouse
        /// position.
        /// </summary>
        private void atl(object e, EventArgs a)
        {
            asq.ContextMenuStrip.Show(MousePosition);
        }

        #endregion

        /// <summary>
        /// Disposing asd also disposes the context menu and tooltip, because both were created with
        /// it as their container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (asd != null))
            {
                asd.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds and lays out every child control and wires each handler; both spinners start with
        /// minimum, maximum and value all 1 until the constructor raises the limits.
        /// </summary>
        private void InitializeComponent()
        {
            asd = new Container();
            ase = new ComboBox();
            asf = new Label();
            asg = new Panel();
            ash = new Button();
            asi = new Button();
            asj = new CheckBox();
            ask = new Label();
            asl = new NumericUpDown();
            asm = new NumericUpDown();
            asn = new RadioButton();
            aso = new RadioButton();
            asp = new GroupBox();
            asq = new Label();
            asr = new ContextMenuStrip(asd);
            ass = new ToolStripMenuItem();
            ast = new ToolStripSeparator();
            asu = new ToolStripMenuItem();
            asv = new ToolStripMenuItem();
            asw = new ToolStripMenuItem();
            asx = new ToolTip(asd);
            asy = new Label();
            asg.SuspendLayout();
            ((ISupportInitialize) (asl)).BeginInit();
            ((ISupportInitialize) (asm)).BeginInit();
            asp.SuspendLayout();
            asr.SuspendLayout();
            SuspendLayout();
            ase.DropDownStyle = ComboBoxStyle.DropDownList;
            ase.FormattingEnabled = true;
            ase.Items.AddRange(new object[] {Settings.More, Settings.TerseRegister1, Settings.Save, Settings.TerseRegister2, Settings.Insert});
            ase.Location = new Point(116, 8);
            ase.Name = Messages.ex;
            ase.Size = new Size(76, 21);
            ase.TabIndex = 1;
            asx.SetToolTip(ase, Messages.TheOutputImageFormat1);
            ase.SelectedIndexChanged += atb;
            asf.AutoSize = true;
            asf.Location = new Point(8, 11);
            asf.Name = Messages.ATB;
            asf.Size = new Size(102, 13);
            asf.TabIndex = 0;
            asf.Text = Settings.TerseRegister;
            asx.SetToolTip(asf, Messages.TheOutputImageFormat1);
            asg.Anchor = (AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right);
            asg.BackColor = Color.LimeGreen;
            asg.Controls.Add(ash);
            asg.Location = new Point(185, 199);
            asg.Name = Messages.ATC;
            asg.Padding = new Padding(2);
            asg.Size = new Size(79, 27);
            asg.TabIndex = 9;
            ash.Dock = DockStyle.Fill;
            ash.Location = new Point(2, 2);
            ash.Name = Messages.ATX;
            ash.Size = new Size(75, 23);
            ash.TabIndex = 0;
            ash.Text = Messages.ExtractImages1;
            asx.SetToolTip(ash, Messages.ExtractImages);
            ash.UseVisualStyleBackColor = true;
            ash.Click += atf;
            asi.Anchor = (AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right);
            asi.Location = new Point(270, 201);
            asi.Name = Messages.ATY;
            asi.Size = new Size(75, 23);
            asi.TabIndex = 10;
            asi.Text = Messages.Cancel;
            asx.SetToolTip(asi, Messages.CloseThePanel);
            asi.UseVisualStyleBackColor = true;
            asi.Click += atg;
            asj.AutoSize = true;
            asj.Location = new Point(8, 37);
            asj.Name = Messages.ATG;
            asj.Size = new Size(232, 17);
            asj.TabIndex = 2;
            asj.Text = Messages.ExtractImagesAtTheirOriginalQuality;
            asx.SetToolTip(asj, Messages.ExtractImagesAtTheirSlightlyBlurredVersionsOrInHighestPossibleQualityDependingOnHowTheyVeBeenInserted);
            asj.UseVisualStyleBackColor = true;
            asj.CheckedChanged += atc;
            ask.AutoSize = true;
            ask.Location = new Point(202, 161);
            ask.Name = Messages.AUF;
            ask.Size = new Size(16, 13);
            ask.TabIndex = 7;
            ask.Text = Settings.I1;
            asl.Location = new Point(224, 159);
            asl.Maximum = new decimal(new int[] {1, 0, 0, 0});
            asl.Minimum = new decimal(new int[] {1, 0, 0, 0});
            asl.Name = Messages.AUQ;
            asl.Size = new Size(44, 20);
            asl.TabIndex = 8;
            asx.SetToolTip(asl, Messages.LastPageFromWhereImagesShouldBeExtracted);
            asl.Value = new decimal(new int[] {1, 0, 0, 0});
            asm.Location = new Point(152, 159);
            asm.Maximum = new decimal(new int[] {1, 0, 0, 0});
            asm.Minimum = new decimal(new int[] {1, 0, 0, 0});
            asm.Name = Messages.AUR;
            asm.Size = new Size(44, 20);
            asm.TabIndex = 6;
            asx.SetToolTip(asm, Messages.FirstPageFromWhereImagesShouldBeExtracted);
            asm.Value = new decimal(new int[] {1, 0, 0, 0});
            asn.AutoCheck = false;
            asn.AutoSize = true;
            asn.Location = new Point(8, 159);
            asn.Name = Messages.AUS;
            asn.Size = new Size(138, 17);
            asn.TabIndex = 5;
            asn.TabStop = true;
            asn.Text = Messages.OnlyTheseOnes;
            asx.SetToolTip(asn, Messages.OnlyTheImagesFromAGivenPageRangeWillBeExtracted);
            asn.UseVisualStyleBackColor = true;
            asn.Click += ate;
            aso.AutoCheck = false;
            aso.AutoSize = true;
            aso.Location = new Point(8, 136);
            aso.Name = Messages.AUT;
            aso.Size = new Size(121, 17);
            aso.TabIndex = 4;
            aso.TabStop = true;
            aso.Text = Messages.ExtractAll;
            asx.SetToolTip(aso, Messages.AllImagesFromThePDFDocumentWillBeExtracted);
            aso.UseVisualStyleBackColor = true;
            aso.Click += atd;
            asp.Anchor = (AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            asp.Controls.Add(asq);
            asp.Font = new Font(Messages.ATH, 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            asp.Location = new Point(8, 69);
            asp.Name = Messages.WSVfviwv;
            asp.Padding = new Padding(6, 3, 6, 6);
            asp.Size = new Size(337, 53);
            asp.TabIndex = 3;
            asp.TabStop = false;
            asp.Text = Settings.r15;
            asq.ContextMenuStrip = asr;
            asq.Dock = DockStyle.Fill;
            asq.Font = new Font(Messages.ATH, 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (204)));
            asq.ForeColor = SystemColors.GrayText;
            asq.Location = new Point(6, 17);
            asq.Name = Messages.ATW;
            asq.Size = new Size(325, 30);
            asq.TabIndex = 14;
            asq.TextAlign = ContentAlignment.MiddleLeft;
            asx.SetToolTip(asq, Messages.Empty);
            asq.Click += atl;
            asr.Items.AddRange(new ToolStripItem[] {ass, ast, asu, asv, asw});
            asr.Name = Messages.w4;
            asr.Size = new Size(175, 98);
            asr.Opening += ath;
            ass.Enabled = false;
            ass.Name = Messages.AUG;
            ass.Size = new Size(174, 22);
            ass.Text = Messages.LanguageSpecific1;
            ast.Name = Messages.AUM;
            ast.Size = new Size(171, 6);
            asu.Name = Messages.AUO;
            asu.Size = new Size(174, 22);
            asu.Text = Settings.StickySegment;
            asu.Click += ati;
            asv.Name = Messages.AUQA;
            asv.Size = new Size(174, 22);
            asv.Text = Messages.COPYTOCLIPBOARDY;
            asv.Click += atj;
            asw.Name = Messages.AUR;
            asw.Size = new Size(174, 22);
            asw.Text = Messages.SnowFrantic;
            asw.Click += atk;
            asy.Anchor = (AnchorStyles) (((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            asy.BackColor = Color.DarkGray;
            asy.ForeColor = Color.White;
            asy.Location = new Point(0, 234);
            asy.Name = Messages.AUV;
            asy.Padding = new Padding(5, 0, 0, 0);
            asy.Size = new Size(353, 23);
            asy.TabIndex = 31;
            asy.Text = Messages.ExtractImagesFromAPDFDocument;
            asy.TextAlign = ContentAlignment.MiddleLeft;
            AccessibleDescription = Messages.LandedRofCIDh;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(asy);
            Controls.Add(ask);
            Controls.Add(asl);
            Controls.Add(asm);
            Controls.Add(asn);
            Controls.Add(aso);
            Controls.Add(asp);
            Controls.Add(asj);
            Controls.Add(asi);
            Controls.Add(asg);
            Controls.Add(asf);
            Controls.Add(ase);
            MinimumSize = new Size(353, 257);
            Name = Messages.AUX;
            Padding = new Padding(5);
            Size = new Size(353, 257);
            asg.ResumeLayout(false);
            ((ISupportInitialize) (asl)).EndInit();
            ((ISupportInitialize) (asm)).EndInit();
            asp.ResumeLayout(false);
            asr.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
