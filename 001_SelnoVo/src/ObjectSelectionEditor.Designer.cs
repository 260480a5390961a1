partial class ObjectSelectionEditor
{
    private System.Windows.Forms.Button cutButton;
    private System.Windows.Forms.Panel cutPanel;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.LinkLabel poweredByLinkLabel;
    private System.Windows.Forms.Label hintLabel;

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();

        this.cutButton = new System.Windows.Forms.Button();
        this.cutPanel = new System.Windows.Forms.Panel();
        this.closeButton = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.poweredByLinkLabel = new System.Windows.Forms.LinkLabel();
        this.hintLabel = new System.Windows.Forms.Label();
        this.cutPanel.SuspendLayout();
        this.SuspendLayout();

        // cutButton
        this.cutButton.Dock = System.Windows.Forms.DockStyle.Fill;
        this.cutButton.Location = new System.Drawing.Point(3, 3);
        this.cutButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.cutButton.Name = "gby";
        this.cutButton.Size = new System.Drawing.Size(159, 36);
        this.cutButton.TabIndex = 0;
        this.cutButton.Text = " ";
        this.toolTip.SetToolTip(this.cutButton, " ");
        this.cutButton.UseVisualStyleBackColor = true;
        this.cutButton.Click += new System.EventHandler(this.OnCutClick);

        // cutPanel
        this.cutPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cutPanel.BackColor = System.Drawing.Color.LimeGreen;
        this.cutPanel.Controls.Add(this.cutButton);
        this.cutPanel.Location = new System.Drawing.Point(330, 145);
        this.cutPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.cutPanel.Name = "gbz";
        this.cutPanel.Padding = new System.Windows.Forms.Padding(3);
        this.cutPanel.Size = new System.Drawing.Size(165, 42);
        this.cutPanel.TabIndex = 7;

        // closeButton
        this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.closeButton.Location = new System.Drawing.Point(504, 148);
        this.closeButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.closeButton.Name = "gca";
        this.closeButton.Size = new System.Drawing.Size(112, 35);
        this.closeButton.TabIndex = 8;
        this.closeButton.Text = " ";
        this.toolTip.SetToolTip(this.closeButton, "  ");
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.OnCloseClick);

        // poweredByLinkLabel
        this.poweredByLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.poweredByLinkLabel.BackColor = System.Drawing.Color.DarkGray;
        this.poweredByLinkLabel.ForeColor = System.Drawing.Color.White;
        this.poweredByLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(66, 10);
        this.poweredByLinkLabel.Location = new System.Drawing.Point(0, 217);
        this.poweredByLinkLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.poweredByLinkLabel.Name = "gcc";
        this.poweredByLinkLabel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        this.poweredByLinkLabel.Size = new System.Drawing.Size(628, 29);
        this.poweredByLinkLabel.TabIndex = 36;
        this.poweredByLinkLabel.TabStop = true;
        this.poweredByLinkLabel.Text = "Powered by Bytescout PDF Multitool";
        this.poweredByLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.poweredByLinkLabel.UseCompatibleTextRendering = true;
        this.poweredByLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLinkClicked);

        // hintLabel
        this.hintLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.hintLabel.BackColor = System.Drawing.SystemColors.Info;
        this.hintLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.hintLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.hintLabel.Location = new System.Drawing.Point(12, 8);
        this.hintLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.hintLabel.Name = "gcd";
        this.hintLabel.Size = new System.Drawing.Size(604, 44);
        this.hintLabel.TabIndex = 41;
        this.hintLabel.Text = "         PDF       PDF.";
        this.hintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        // ObjectSelectionEditor
        this.AccessibleDescription = "Cut margins from PDF";

        this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.hintLabel);
        this.Controls.Add(this.poweredByLinkLabel);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.cutPanel);
        this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.MinimumSize = new System.Drawing.Size(628, 246);
        this.Name = "AppAppSources";
        this.Padding = new System.Windows.Forms.Padding(8);
        this.Size = new System.Drawing.Size(628, 246);
        this.cutPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
