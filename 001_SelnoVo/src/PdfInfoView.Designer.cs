partial class PdfInfoView
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if(disposing && (components != null))
        {
            components.Dispose();
        }
        if(disposing)
            owner.DocumentChanged -= UpdateDetails;
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.info = new System.Windows.Forms.RichTextBox();
        this.btClose = new System.Windows.Forms.Button();
        this.linkLabelWebsite = new System.Windows.Forms.LinkLabel();
        this.panelInfo = new System.Windows.Forms.Panel();
        this.panelInfo.SuspendLayout();
        this.SuspendLayout();
        // 
        // info
        // 
        this.info.BackColor = System.Drawing.SystemColors.Window;
        this.info.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.info.Dock = System.Windows.Forms.DockStyle.Fill;
        this.info.Font = new System.Drawing.Font("Tahoma", 9F);
        this.info.Location = new System.Drawing.Point(6, 3);
        this.info.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.info.Name = "info";
        this.info.ReadOnly = true;
        this.info.Size = new System.Drawing.Size(589, 557);
        this.info.TabIndex = 1;
        this.info.Text = "";
        this.info.WordWrap = false;
        // 
        // btClose
        // 
        this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btClose.Location = new System.Drawing.Point(501, 588);
        this.btClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.btClose.Name = "btClose";
        this.btClose.Size = new System.Drawing.Size(112, 35);
        this.btClose.TabIndex = 31;
        this.btClose.Text = "Close";
        this.btClose.UseVisualStyleBackColor = true;
        this.btClose.Click += new System.EventHandler(this.OnCloseClick);
        // 
        // linkLabelWebsite
        // 
        this.linkLabelWebsite.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right);
        this.linkLabelWebsite.BackColor = System.Drawing.Color.DarkGray;
        this.linkLabelWebsite.ForeColor = System.Drawing.Color.White;
        this.linkLabelWebsite.LinkArea = new System.Windows.Forms.LinkArea(66, 10);
        this.linkLabelWebsite.Location = new System.Drawing.Point(0, 635);
        this.linkLabelWebsite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.linkLabelWebsite.Name = "linkLabelWebsite";
        this.linkLabelWebsite.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        this.linkLabelWebsite.Size = new System.Drawing.Size(626, 29);
        this.linkLabelWebsite.TabIndex = 40;
        this.linkLabelWebsite.TabStop = true;
        this.linkLabelWebsite.Text = "Need to create PDF reports from databases? Try PDF Generator for .NET , click he" +
"re";
        this.linkLabelWebsite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.linkLabelWebsite.UseCompatibleTextRendering = true;
        this.linkLabelWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnWebSiteLinkClicked);
        // 
        // panelInfo
        // 
        this.panelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.panelInfo.AutoScroll = true;
        this.panelInfo.BackColor = System.Drawing.SystemColors.Window;
        this.panelInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelInfo.Controls.Add(this.info);
        this.panelInfo.Location = new System.Drawing.Point(12, 12);
        this.panelInfo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.panelInfo.Name = "panelInfo";
        this.panelInfo.Padding = new System.Windows.Forms.Padding(6, 3, 3, 3);
        this.panelInfo.Size = new System.Drawing.Size(600, 565);
        this.panelInfo.TabIndex = 41;
        // 
        // PdfInfoView
        // 
        this.AccessibleDescription = "View PDF file info";
        this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.panelInfo);
        this.Controls.Add(this.linkLabelWebsite);
        this.Controls.Add(this.btClose);
        this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.MinimumSize = new System.Drawing.Size(626, 665);
        this.Name = "PdfInfoView";
        this.Padding = new System.Windows.Forms.Padding(8, 8, 8, 8);
        this.Size = new System.Drawing.Size(626, 665);
        this.panelInfo.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button btClose;
    private System.Windows.Forms.LinkLabel linkLabelWebsite;
    private System.Windows.Forms.RichTextBox info;
    private System.Windows.Forms.Panel panelInfo;
}
