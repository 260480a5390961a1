/*
 * Shows a read-only text report about the document currently loaded in the owning MainForm, as a
 * panel that implements IExportPanel. The constructor renders the report once and subscribes to
 * the owner's DocumentChanged event, which Dispose unsubscribes from, so each change of document
 * rebuilds the text. Each rebuild reopens the file using the owner's path and password, gathers
 * metadata, flags, fonts, an image log and form fields into one string, and assigns that string to
 * the text box. The IExportPanel members report no status text and no busy state.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

sealed partial class PdfInfoView : UserControl, IExportPanel, IContainerControl
{
    /// <summary>
    /// Supplies the document path, password and load state, and raises the DocumentChanged event
    /// that this control subscribes to here and unsubscribes from in Dispose.
    /// </summary>
    readonly MainForm owner;

    public PdfInfoView(MainForm owner)
    {
        this.owner = owner;

        // Must run before the font override and UpdateDetails, because it creates the text box
        // they write to.
        InitializeComponent();

        if(MainForm.AppFont != null)
            info.Font = MainForm.AppFont;

        // Rendering before subscribing shows the current document at once instead of waiting for
        // the next change.
        UpdateDetails();
        owner.DocumentChanged += UpdateDetails;
    }

    /// <summary>
    /// Adapts UpdateDetails to the DocumentChanged event; both arguments are ignored.
    /// </summary>
    private void UpdateDetails(object sender, EventArgs e)
    {
        UpdateDetails();
    }

    private void UpdateDetails()
    {
        if(owner.IsDocumentLoaded)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                // A new document object is created, loaded and disposed on each call, so no parsed
                // state is kept between refreshes.
                using(var dd = new PdfDocument(AppStartup.PrimaryLabel, AppStartup.SecondaryLabel))
                {
                    dd.Password = owner.DocumentPassword;

                    dd.LoadDocumentFromFile(owner.DocumentPath);

                    var sb = new System.Text.StringBuilder();

                    // Only the analysis time uses the invariant culture; the other values below
                    // use their parameterless ToString.
                    sb.Append(StringDecoder.Lookup("", 61859)).AppendLine(dd.AnalysisTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    sb.Append(StringDecoder.Lookup("", 57434)).AppendLine(dd.FileSize.ToString());
                    sb.AppendLine();

                    // StringBuilder.AppendLine with a null string adds only the line break, so a
                    // missing field leaves its label with an empty value.
                    sb.Append(StringDecoder.Lookup("", 62790)).AppendLine(dd.Author);
                    sb.Append(StringDecoder.Lookup("", 58543)).AppendLine(dd.Title);
                    sb.Append(StringDecoder.Lookup("", 61707)).AppendLine(dd.Subject);
                    sb.Append(StringDecoder.Lookup("", 57558)).AppendLine(dd.Keywords);
                    sb.Append(StringDecoder.Lookup("", 59552)).AppendLine(dd.Producer);
                    sb.Append(StringDecoder.Lookup("", 59240)).AppendLine(dd.Application);
                    sb.Append(StringDecoder.Lookup("", 60644)).AppendLine(dd.Comments);
                    sb.Append(StringDecoder.Lookup("", 60201)).AppendLine(dd.XMP);

                    sb.Append(StringDecoder.Lookup("", 58132)).AppendLine(dd.CreationDate.ToString());
                    sb.Append(StringDecoder.Lookup("", 59221)).AppendLine(dd.ModificationDate.ToString());
                    sb.Append(StringDecoder.Lookup("", 62371)).AppendLine(dd.PrintDate.ToString());
                    sb.AppendLine();

                    sb.AppendLine(StringDecoder.Lookup("", 59273));
                    sb.AppendLine();

                    sb.Append(StringDecoder.Lookup("", 63072)).AppendLine(dd.PdfVersion.ToString());
                    sb.Append(StringDecoder.Lookup("", 59834)).AppendLine(dd.Encrypted.ToString());
                    sb.Append(StringDecoder.Lookup("", 59857)).AppendLine(dd.Linearized.ToString());
                    sb.Append(StringDecoder.Lookup("", 60168)).AppendLine(dd.Optimized.ToString());
                    sb.Append(StringDecoder.Lookup("", 60996)).AppendLine(dd.Tagged.ToString());
                    sb.Append(StringDecoder.Lookup("", 57468)).AppendLine(dd.ContainsFormFilling.ToString());
                    sb.Append(StringDecoder.Lookup("", 59974)).AppendLine(dd.ContainsJavaScript.ToString());
                    sb.Append(StringDecoder.Lookup("", 61282)).AppendLine(dd.ContainsJbig2Pictures.ToString());

                    // The fonts heading is written only when at least one font was found.
                    if(dd.Fonts.Count > 0)
                    {
                        sb.AppendLine();
                        sb.AppendLine(StringDecoder.Lookup("", 60476));
                        sb.AppendLine();
                        foreach(var font in dd.Fonts)
                        {
                            // Each font becomes one line: key and value joined by a looked-up
                            // separator, with the same looked-up text placed before the key and
                            // after the value.
                            sb.AppendLine(StringDecoder.Lookup("", 57869) + font.Key + StringDecoder.Lookup("", 59404) + font.Value + StringDecoder.Lookup("", 57869));
                        }
                    }

                    sb.AppendLine();
                    sb.AppendLine(StringDecoder.Lookup("", 62864));
                    sb.AppendLine();

                    var imagesLog = dd.ExportImagesLog();

                    // A null or empty log is replaced by the same placeholder text that is also
                    // used when there are no form fields.
                    sb.AppendLine(!string.IsNullOrEmpty(imagesLog) ? imagesLog : StringDecoder.Lookup("", 63636));
                    sb.AppendLine();

                    sb.AppendLine(StringDecoder.Lookup("", 63602));
                    sb.AppendLine();

                    Bytescout.PDFExtractor.FormFieldInfo[] formFields = dd.ExtractFormFields();

                    // Null or zero-length field arrays fall back to the placeholder; otherwise the
                    // fields are rendered by ConfigDeserializer.tuy with FieldFormat.Indented.
                    sb.AppendLine((formFields != null) && (formFields.Length>0) ? ConfigDeserializer.tuy(formFields, FieldFormat.Indented) : StringDecoder.Lookup("", 63636));

                    // Text is assigned only here, so if any step above throws, the box keeps the
                    // previous report.
                    info.Text = sb.ToString();
                }
            }
            catch(Exception ex)
            {
                // The error is shown with the control's accessible description as the caption and
                // is not rethrown.
                System.Windows.Forms.MessageBox.Show(ex.Message, AccessibleDescription);
            }
            finally
            {
                // Restores the cursor on both success and failure.
                Cursor = Cursors.Default;
            }
        }
        else
            info.Text = StringDecoder.Lookup("", 62420);
    }

    private void OnCloseClick(object sender, EventArgs e)
    {
        // When the control is not hosted in a form, FindForm returns null and the click does
        // nothing.
        FindForm()?.Close();
    }

    private void OnWebSiteLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            // Starts a process for the looked-up target; a failure is shown in a message box
            // instead of propagating.
            Process.Start(StringDecoder.Lookup("", 60683));
        }
        catch(Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }
    }

    #region IExportPanel Members

    public string BuildStatusText(bool allowDerivedMultipleInputFilesOutput, bool allowDerivedSingleOutput, bool isOutputInputDependentButNotDerived)
    {
        // Returns null whatever the flags, so this panel supplies no status text.
        return null;
    }

    /// <summary>
    /// Ignores the path.
    /// </summary>
    public void SetStatusText(string path)
    {
    }

    /// <summary>
    /// The panel is its own host control.
    /// </summary>
    public UserControl GetHostControl()
    {
        return this;
    }

    public void RefreshLayout()
    {
    }

    /// <summary>
    /// Always reports not busy.
    /// </summary>
    public bool IsBusy { get { return false; } }

    #endregion
}
