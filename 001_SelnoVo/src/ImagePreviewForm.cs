// Shows an image; OK asks the caller to save it.
using System.Drawing;
using System.Windows.Forms;

internal class ImagePreviewForm : Form
{
    private readonly PictureBox pictureBox = new PictureBox();

    internal ImagePreviewForm(bool a)
    {
        this.Text = "Preview";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Size = new Size(800, 600);
        this.pictureBox.Dock = DockStyle.Fill;
        this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
        Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        Button save = new Button { Text = "Save...", DialogResult = DialogResult.OK };
        buttons.Controls.Add(cancel);
        buttons.Controls.Add(save);
        this.Controls.Add(this.pictureBox);
        this.Controls.Add(buttons);
        this.AcceptButton = save;
        this.CancelButton = cancel;
    }

    internal Image PreviewImage
    {
        get { return this.pictureBox.Image; }
        set { this.pictureBox.Image = value; }
    }
}
