namespace ToolboxManager {
    public class Form1 : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label label;
        public System.Windows.Forms.ProgressBar ToolboxProgressBar;
    }
}
