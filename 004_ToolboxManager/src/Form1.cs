namespace ToolboxManager {
    public class Form1 : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label label;
        public System.Windows.Forms.ProgressBar ToolboxProgressBar;
        public System.Windows.Forms.CheckedListBox listBox1;
        private readonly Installer installer;

        /// <summary>
        /// Lists the tabs of the installed editions, checked where present; the installer's
        /// operations move the progress bar.
        /// </summary>
        public Form1(Installer installer) {
            this.installer = installer;
            InitializeComponent();
            foreach (string tab in installer.TabNames())
                listBox1.Items.Add(tab, true);
            installer.OperationStarted += (sender, e) => { ToolboxProgressBar.Maximum = System.Math.Max(1, installer.Tasks.Count); ToolboxProgressBar.Value = 0; };
            installer.TaskProgressOccurred += (sender, e) => ToolboxProgressBar.PerformStep();
            installer.OperationCompleted += (sender, e) => ToolboxProgressBar.Value = ToolboxProgressBar.Maximum;
            listBox1.ItemCheck += listBox1_ItemCheck;
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            pictureBox = new System.Windows.Forms.PictureBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(32, 32), Image = System.Drawing.SystemIcons.Application.ToBitmap() };
            label = new System.Windows.Forms.Label { Location = new System.Drawing.Point(56, 12), Size = new System.Drawing.Size(256, 32), Text = "Toolbox tabs: uncheck a tab to delete it, check it to create it again." };
            listBox1 = new System.Windows.Forms.CheckedListBox { Location = new System.Drawing.Point(12, 52), Size = new System.Drawing.Size(300, 200), CheckOnClick = true };
            ToolboxProgressBar = new System.Windows.Forms.ProgressBar { Location = new System.Drawing.Point(12, 260), Size = new System.Drawing.Size(300, 16), Step = 1 };
            ClientSize = new System.Drawing.Size(324, 288);
            Controls.AddRange(new System.Windows.Forms.Control[] { pictureBox, label, listBox1, ToolboxProgressBar });
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Text = "Toolbox";
        }

        /// <summary>
        /// Deletes an unchecked tab and creates a checked one again through the installer; it
        /// detaches itself first, and the installer's tab events attach it again.
        /// </summary>
        public void listBox1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
            listBox1.ItemCheck -= listBox1_ItemCheck;
            installer.Tasks.Clear();
            installer.Tasks.Add(listBox1.Items[e.Index]);
            if (e.NewValue == System.Windows.Forms.CheckState.Checked)
                installer.NewTab(true);
            else
                installer.DeleteTabOrControl(true);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
