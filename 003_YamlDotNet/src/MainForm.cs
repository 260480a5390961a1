/*
 * Shows a document-parser Template as YAML text and copies it to the clipboard as JSON, either as
 * is or passed through Helpers.EscapeString. The constructor stores the template and fills
 * txtTemplate once. Each copy click serializes the stored template again through SimpleFormatJson,
 * so edits in the text box never change what is copied. Three link handlers each start a process
 * through the shell and show any start failure in a message box.
 */
using ByteScout.DocumentParser;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using OutputFormat = ByteScout.DocumentParser.TemplateFileType;

internal partial class MainForm : Form
{
    private readonly Template template;

    public MainForm(Template template)
    {
        // InitializeComponent must run first so that txtTemplate exists before its Text is set.
        InitializeComponent();
        this.template = template;
        txtTemplate.Text = Template.SaveToString(template, TemplateFileType.YAML);
    }

    /// <summary>
    /// Serializes to whichever format is passed in, and both callers pass JSON.
    /// </summary>
    private string SimpleFormatJson(OutputFormat outputFormat)
    {
        return Template.SaveToString(template, outputFormat);
    }

    private void linkLabel1_LinkClicked(object sender, EventArgs e)
    {
        Process proc = new Process();
        ProcessStartInfo psi = proc.StartInfo;
        string fileName = "";
        psi.FileName = fileName;
        proc.StartInfo.UseShellExecute = true;
        // Failures from Start are shown to the user rather than thrown out of the click handler.
        try
        {
            proc.Start();
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, Application.ProductName);
        }
    }

    private void linkLabel2_LinkClicked(object sender, EventArgs e)
    {
        Process proc = new Process();
        ProcessStartInfo psi = proc.StartInfo;
        string fileName = "";
        psi.FileName = fileName;
        proc.StartInfo.UseShellExecute = true;
        try
        {
            proc.Start();
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, Application.ProductName);
        }
    }

    private void linkLabel3_LinkClicked(object sender, EventArgs e)
    {
        Process proc = new Process();
        ProcessStartInfo psi = proc.StartInfo;
        string fileName = "";
        psi.FileName = fileName;
        proc.StartInfo.UseShellExecute = true;
        try
        {
            proc.Start();
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, Application.ProductName);
        }
    }

    private void btnCopyJson_Click(object sender, EventArgs e)
    {
        Clipboard.SetText(SimpleFormatJson(OutputFormat.JSON));
    }

    private void btnCopyJsonQuote_Click(object sender, EventArgs e)
    {
        Clipboard.SetText(Helpers.EscapeString(SimpleFormatJson(OutputFormat.JSON)));
    }

    protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// cg is disposed only on explicit disposal, before the base form releases its own
			// resources.
			if (cg != null)
			{
				cg.Dispose();
			}
		}
		base.Dispose(disposing);
	}
}
