// Asks for the licence name (bqet) and key (bqeu); the main window checks the key's form.
using System.Drawing;
using System.Windows.Forms;

internal class LicenseDialog : Form
{
    private readonly TextBox nameBox = new TextBox();
    private readonly TextBox keyBox = new TextBox();

    internal LicenseDialog()
    {
        this.Text = "License";
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.StartPosition = FormStartPosition.CenterParent;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ClientSize = new Size(420, 150);
        this.Controls.Add(new Label { Text = "Name:", Location = new Point(12, 18), AutoSize = true });
        this.Controls.Add(new Label { Text = "Key:", Location = new Point(12, 54), AutoSize = true });
        this.nameBox.SetBounds(90, 14, 310, 24);
        this.keyBox.SetBounds(90, 50, 310, 24);
        this.Controls.Add(this.nameBox);
        this.Controls.Add(this.keyBox);
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(220, 100) };
        Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(310, 100) };
        this.Controls.Add(ok);
        this.Controls.Add(cancel);
        this.AcceptButton = ok;
        this.CancelButton = cancel;
    }

    internal string bqet
    {
        get { return this.nameBox.Text; }
        set { this.nameBox.Text = value; }
    }

    internal string bqeu
    {
        get { return this.keyBox.Text; }
        set { this.keyBox.Text = value; }
    }
}
