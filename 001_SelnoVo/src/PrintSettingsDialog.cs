// Shows the document to print (bqcb) in a print preview, from which it is printed.
using System.Drawing.Printing;
using System.Windows.Forms;

internal class PrintSettingsDialog : PrintPreviewDialog
{
    internal PrintDocument bqcb
    {
        get { return this.Document; }
        set { this.Document = value; }
    }
}
