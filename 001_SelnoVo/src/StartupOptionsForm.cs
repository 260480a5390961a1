/*
 * Lets the user edit six startup and after-operation flags in AppStartup.MainConfig. The
 * constructor copies each flag into a check box. Only the OK button's Click handler writes them
 * back, so closing with Cancel or Escape leaves the config unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelnoVo;
internal class StartupOptionsForm : Form
{
    public StartupOptionsForm()
    {
        this.InitializeComponent();
        // Values are read once, at construction.
        this.showStartupMenuCheckBox.Checked = AppStartup.MainConfig.ShowStartupMenu;
        this.maximizedCheckBox.Checked = AppStartup.MainConfig.MaximizeOnStart;
        this.showOpenFileCheckBox.Checked = AppStartup.MainConfig.ShowOpenFileOnStartup;
        this.openRecentCheckBox.Checked = AppStartup.MainConfig.OpenRecentDocumentOnStartup;
        this.openOutputFileCheckBox.Checked = AppStartup.MainConfig.OpenOutputFile;
        this.openOutputFolderCheckBox.Checked = AppStartup.MainConfig.OpenOutputFolder;
    }

    protected override void OnLoad(EventArgs e)
    {
        // CustomSettings may be null, and then the window keeps its normal z-order. TopMost is set
        // before base.OnLoad, so it already holds when the Load event is raised.
        if (AppStartup.CustomSettings != null && AppStartup.CustomSettings.TopmostWindow)
        {
            base.TopMost = true;
        }
        base.OnLoad(e);
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        // This runs before the OK button's DialogResult closes the form. It mirrors the
        // constructor's six assignments one for one.
        AppStartup.MainConfig.ShowStartupMenu = this.showStartupMenuCheckBox.Checked;
        AppStartup.MainConfig.MaximizeOnStart = this.maximizedCheckBox.Checked;
        AppStartup.MainConfig.ShowOpenFileOnStartup = this.showOpenFileCheckBox.Checked;
        AppStartup.MainConfig.OpenRecentDocumentOnStartup = this.openRecentCheckBox.Checked;
        AppStartup.MainConfig.OpenOutputFile = this.openOutputFileCheckBox.Checked;
        AppStartup.MainConfig.OpenOutputFolder = this.openOutputFolderCheckBox.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Tab order runs from 0 to 7, top to bottom. Enter triggers OK and Escape triggers Cancel.
    /// </summary>
    private void InitializeComponent()
    {
        this.showStartupMenuCheckBox = new CheckBox();
        this.showOpenFileCheckBox = new CheckBox();
        this.maximizedCheckBox = new CheckBox();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.openOutputFolderCheckBox = new CheckBox();
        this.openOutputFileCheckBox = new CheckBox();
        this.openRecentCheckBox = new CheckBox();
        base.SuspendLayout();
        this.showStartupMenuCheckBox.AutoSize = true;
        this.showStartupMenuCheckBox.Location = new Point(18, 54);
        this.showStartupMenuCheckBox.Margin = new Padding(4, 5, 4, 5);
        this.showStartupMenuCheckBox.Name = "undockedLocationCheckBox";
        this.showStartupMenuCheckBox.Size = new Size(173, 24);
        this.showStartupMenuCheckBox.TabIndex = 1;
        this.showStartupMenuCheckBox.Text = "General Startup Menu";
        this.showStartupMenuCheckBox.UseVisualStyleBackColor = true;
        this.showOpenFileCheckBox.AutoSize = true;
        this.showOpenFileCheckBox.Location = new Point(18, 125);
        this.showOpenFileCheckBox.Margin = new Padding(4, 5, 4, 5);
        this.showOpenFileCheckBox.Name = "fullscreenCheckBox";
        this.showOpenFileCheckBox.Size = new Size(272, 24);
        this.showOpenFileCheckBox.TabIndex = 3;
        this.showOpenFileCheckBox.Text = "Show Open File Dialog on Startup";
        this.showOpenFileCheckBox.UseVisualStyleBackColor = true;
        this.maximizedCheckBox.AutoSize = true;
        this.maximizedCheckBox.Location = new Point(18, 18);
        this.maximizedCheckBox.Margin = new Padding(4, 5, 4, 5);
        this.maximizedCheckBox.Name = "maximizedCheckBox";
        this.maximizedCheckBox.Size = new Size(229, 24);
        this.maximizedCheckBox.TabIndex = 0;
        this.maximizedCheckBox.Text = "Maximized on Application Start";
        this.maximizedCheckBox.UseVisualStyleBackColor = true;
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(423, 248);
        this.cancelButton.Margin = new Padding(4, 5, 4, 5);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(112, 35);
        this.cancelButton.TabIndex = 7;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(302, 248);
        this.okButton.Margin = new Padding(4, 5, 4, 5);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(112, 35);
        this.okButton.TabIndex = 6;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += this.OkButton_Click;
        this.openOutputFolderCheckBox.AutoSize = true;
        this.openOutputFolderCheckBox.Location = new Point(18, 195);
        this.openOutputFolderCheckBox.Margin = new Padding(4, 5, 4, 5);
        this.openOutputFolderCheckBox.Name = "CustomControlsCheckBox";
        this.openOutputFolderCheckBox.Size = new Size(286, 24);
        this.openOutputFolderCheckBox.TabIndex = 5;
        this.openOutputFolderCheckBox.Text = "Open Output Folder after successful operation";
        this.openOutputFolderCheckBox.UseVisualStyleBackColor = true;
        this.openOutputFileCheckBox.AutoSize = true;
        this.openOutputFileCheckBox.Location = new Point(18, 160);
        this.openOutputFileCheckBox.Margin = new Padding(4, 5, 4, 5);
        this.openOutputFileCheckBox.Name = "NoWin7DisableCheckBox";
        this.openOutputFileCheckBox.Size = new Size(378, 24);
        this.openOutputFileCheckBox.TabIndex = 4;
        this.openOutputFileCheckBox.Text = "Open Output File after successful operation";
        this.openOutputFileCheckBox.UseVisualStyleBackColor = true;
        this.openRecentCheckBox.AutoSize = true;
        this.openRecentCheckBox.Location = new Point(18, 89);
        this.openRecentCheckBox.Margin = new Padding(4, 5, 4, 5);
        this.openRecentCheckBox.Name = "disableBorderShadowCheckBox";
        this.openRecentCheckBox.Size = new Size(274, 24);
        this.openRecentCheckBox.TabIndex = 2;
        this.openRecentCheckBox.Text = "Show \"Open Recent\" Dialog on Startup";
        this.openRecentCheckBox.UseVisualStyleBackColor = true;
        base.AcceptButton = this.okButton;
        base.AutoScaleDimensions = new SizeF(144f, 144f);
        base.AutoScaleMode = AutoScaleMode.Dpi;
        base.CancelButton = this.cancelButton;
        base.ClientSize = new Size(554, 302);
        base.Controls.Add(this.openRecentCheckBox);
        base.Controls.Add(this.openOutputFolderCheckBox);
        base.Controls.Add(this.openOutputFileCheckBox);
        base.Controls.Add(this.okButton);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.maximizedCheckBox);
        base.Controls.Add(this.showOpenFileCheckBox);
        base.Controls.Add(this.showStartupMenuCheckBox);
        base.Margin = new Padding(4, 5, 4, 5);
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "GeneralPropertiesDialog";
        base.ShowIcon = false;
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterParent;
        this.Text = "GeneralPropertiesDialog";
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    private IContainer components;

    private CheckBox showStartupMenuCheckBox;

    private CheckBox showOpenFileCheckBox;

    private CheckBox maximizedCheckBox;

    private Button cancelButton;

    private Button okButton;

    private CheckBox openOutputFolderCheckBox;

    private CheckBox openOutputFileCheckBox;

    private CheckBox openRecentCheckBox;
}
