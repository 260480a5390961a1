using System.Windows.Forms;

partial class MainForm
{
    private System.ComponentModel.IContainer cg = null;
    private TextBox txtTemplate;
    private LinkLabel linkLabel1;
    private LinkLabel linkLabel2;
    private LinkLabel linkLabel3;
    private Button btnCopyJson;
    private Button btnCopyJsonQuote;

    private void InitializeComponent()
    {
        this.cg = new System.ComponentModel.Container();
        this.txtTemplate = new TextBox();
        this.linkLabel1 = new LinkLabel();
        this.linkLabel2 = new LinkLabel();
        this.linkLabel3 = new LinkLabel();
        this.btnCopyJson = new Button();
        this.btnCopyJsonQuote = new Button();
        this.SuspendLayout();
        // 
        // txtTemplate
        // 
        this.txtTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.txtTemplate.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
        this.txtTemplate.Location = new System.Drawing.Point(12, 12);
        this.txtTemplate.Multiline = true;
        this.txtTemplate.Name = "txtTemplate";
        this.txtTemplate.ReadOnly = true;
        this.txtTemplate.ScrollBars = ScrollBars.Both;
        this.txtTemplate.Size = new System.Drawing.Size(560, 380);
        this.txtTemplate.TabIndex = 0;
        this.txtTemplate.WordWrap = false;
        // 
        // linkLabel1
        // 
        this.linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.linkLabel1.AutoSize = true;
        this.linkLabel1.Location = new System.Drawing.Point(12, 410);
        this.linkLabel1.Name = "linkLabel1";
        this.linkLabel1.TabIndex = 1;
        this.linkLabel1.TabStop = true;
        this.linkLabel1.Text = "linkLabel1";
        this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
        // 
        // linkLabel2
        // 
        this.linkLabel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.linkLabel2.AutoSize = true;
        this.linkLabel2.Location = new System.Drawing.Point(92, 410);
        this.linkLabel2.Name = "linkLabel2";
        this.linkLabel2.TabIndex = 2;
        this.linkLabel2.TabStop = true;
        this.linkLabel2.Text = "linkLabel2";
        this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
        // 
        // linkLabel3
        // 
        this.linkLabel3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.linkLabel3.AutoSize = true;
        this.linkLabel3.Location = new System.Drawing.Point(172, 410);
        this.linkLabel3.Name = "linkLabel3";
        this.linkLabel3.TabIndex = 3;
        this.linkLabel3.TabStop = true;
        this.linkLabel3.Text = "linkLabel3";
        this.linkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
        // 
        // btnCopyJson
        // 
        this.btnCopyJson.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCopyJson.Location = new System.Drawing.Point(302, 404);
        this.btnCopyJson.Name = "btnCopyJson";
        this.btnCopyJson.Size = new System.Drawing.Size(130, 25);
        this.btnCopyJson.TabIndex = 4;
        this.btnCopyJson.Text = "Copy JSON";
        this.btnCopyJson.Click += new System.EventHandler(this.btnCopyJson_Click);
        // 
        // btnCopyJsonQuote
        // 
        this.btnCopyJsonQuote.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCopyJsonQuote.Location = new System.Drawing.Point(442, 404);
        this.btnCopyJsonQuote.Name = "btnCopyJsonQuote";
        this.btnCopyJsonQuote.Size = new System.Drawing.Size(130, 25);
        this.btnCopyJsonQuote.TabIndex = 5;
        this.btnCopyJsonQuote.Text = "Copy quoted JSON";
        this.btnCopyJsonQuote.Click += new System.EventHandler(this.btnCopyJsonQuote_Click);
        // 
        // MainForm
        // 
        this.ClientSize = new System.Drawing.Size(584, 441);
        this.Controls.Add(this.txtTemplate);
        this.Controls.Add(this.linkLabel1);
        this.Controls.Add(this.linkLabel2);
        this.Controls.Add(this.linkLabel3);
        this.Controls.Add(this.btnCopyJson);
        this.Controls.Add(this.btnCopyJsonQuote);
        this.Name = "MainForm";
        this.Text = "Template Editor";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
