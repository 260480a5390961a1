// The menu shown at start; OK means "open a document".
using System.Drawing;
using System.Windows.Forms;

internal class StartupMenuForm : Form
{
    internal StartupMenuForm()
    {
        this.Text = Application.ProductName;
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ClientSize = new Size(360, 120);
        Button open = new Button { Text = "Open a document...", DialogResult = DialogResult.OK, Location = new Point(20, 40), Size = new Size(200, 32) };
        Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(240, 40), Size = new Size(100, 32) };
        this.Controls.Add(open);
        this.Controls.Add(close);
        this.AcceptButton = open;
        this.CancelButton = close;
    }
}
