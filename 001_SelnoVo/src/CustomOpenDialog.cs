// The open dialog that the main window shows when the white-labeling config asks for it: lists the files of a start
// folder (bqci) and answers the chosen one (bqcj).
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal class CustomOpenDialog : Form
{
    private readonly ListBox files = new ListBox();

    internal CustomOpenDialog()
    {
        this.Text = "Open";
        this.StartPosition = FormStartPosition.CenterParent;
        this.ClientSize = new Size(480, 360);
        this.files.Dock = DockStyle.Fill;
        this.files.DoubleClick += (s, e) => { if (this.files.SelectedItem != null) this.DialogResult = DialogResult.OK; };
        FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
        Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        Button open = new Button { Text = "Open", DialogResult = DialogResult.OK };
        buttons.Controls.Add(cancel);
        buttons.Controls.Add(open);
        this.Controls.Add(this.files);
        this.Controls.Add(buttons);
        this.AcceptButton = open;
        this.CancelButton = cancel;
    }

    internal string bqci { get; set; }

    internal string bqcj
    {
        get { return this.files.SelectedItem == null ? null : Path.Combine(this.bqci, (string)this.files.SelectedItem); }
    }

    protected override void OnLoad(System.EventArgs e)
    {
        if (!string.IsNullOrEmpty(this.bqci) && Directory.Exists(this.bqci))
        {
            foreach (string file in Directory.GetFiles(this.bqci))
            {
                this.files.Items.Add(Path.GetFileName(file));
            }
        }
        base.OnLoad(e);
    }
}
