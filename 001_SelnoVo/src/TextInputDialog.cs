/*
 * Modal one-line text prompt. Show sets the title and description, then returns the typed text
 * when Apply or Enter closes the form, or null when Close or Escape does.
 */
using System.Windows.Forms;
using System.Drawing;

internal class TextInputDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Label descriptionLabel;
    private TextBox inputTextBox;
    private Button closeButton;
    private Button applyButton;

    /// <summary>
    /// Private, so instances come only from Show.
    /// </summary>
    private TextInputDialog()
    {
        InitializeComponent();
    }

    public static string Show(string title, string description)
    {
        TextInputDialog dialog = new TextInputDialog();
        dialog.Text = title;
        dialog.descriptionLabel.Text = description;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            return dialog.inputTextBox.Text;
        }
        return null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.descriptionLabel = new Label();
        this.inputTextBox = new TextBox();
        this.closeButton = new Button();
        this.applyButton = new Button();
        this.SuspendLayout();
        this.descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.descriptionLabel.Location = new Point(0x12, 14);
        this.descriptionLabel.Margin = new Padding(4, 0, 4, 0);
        this.descriptionLabel.Name = "lblDesc";
        this.descriptionLabel.Size = new Size(0x1fa, 0x30);
        this.descriptionLabel.TabIndex = 0;
        this.inputTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.inputTextBox.Location = new Point(0x12, 0x42);
        this.inputTextBox.Margin = new Padding(4, 5, 4, 5);
        this.inputTextBox.Name = "tbText";
        this.inputTextBox.Size = new Size(0x1f8, 0x1a);
        this.inputTextBox.TabIndex = 1;
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Location = new Point(0x19b, 0x7b);
        this.closeButton.Margin = new Padding(4, 5, 4, 5);
        this.closeButton.Name = "btnCancel";
        this.closeButton.Size = new Size(0x70, 0x23);
        this.closeButton.TabIndex = 2;
        this.closeButton.Text = "Close";
        this.closeButton.UseVisualStyleBackColor = true;
        this.applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.applyButton.DialogResult = DialogResult.OK;
        this.applyButton.Location = new Point(0x122, 0x7b);
        this.applyButton.Margin = new Padding(4, 5, 4, 5);
        this.applyButton.Name = "btnOK";
        this.applyButton.Size = new Size(0x70, 0x23);
        this.applyButton.TabIndex = 3;
        this.applyButton.Text = "Apply";
        this.applyButton.UseVisualStyleBackColor = true;
        this.AcceptButton = this.applyButton;
        this.AutoScaleDimensions = new SizeF(144f, 144f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(0x21e, 0xb1);
        this.Controls.Add(this.applyButton);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.inputTextBox);
        this.Controls.Add(this.descriptionLabel);
        this.Margin = new Padding(4, 5, 4, 5);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "NoteDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
