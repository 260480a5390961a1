/*
 * A WinForms control that builds an ordered list of PDF paths in Program.merger and joins them
 * into one output file with the PDFExtractor DocumentMerger. The ListView runs in virtual mode and
 * holds no items of its own: each add, remove or reorder edits Program.merger and then resets
 * VirtualListSize or invalidates the list, so rows are fetched again through the retrieve handler.
 * Button states and the merge panel colour are recomputed on every Application.Idle rather than
 * inside the click handlers. The folders chosen in the open and save dialogs are written back to
 * Program.settings for the next dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bytescout.PDFRenderer;
using Bytescout.PDFExtractor;
using System.IO;
using System.Diagnostics;

namespace SelnoVo
{
    /// <summary>
    /// Merger
    /// </summary>
    public class PropertiesUtilityMerge
        : UserControl
    {
        /// <summary>
        /// Owning form, used here only to show the wait cursor while a merge runs.
        /// </summary>
        private readonly MainForm mainForm;

        private System.ComponentModel.IContainer _components;
        private ListView pdfList;
        private ColumnHeader fileColumnHeader;
        private Button removeButton;
        private Label pdfListLabel;
        private Button addButton;
        private Panel mergePanel;
        private Button mergeButton;
        private Button riseUpButton;
        private Button riseDownButton;
        private Button closeButton;
        private Label statusLabel;
        private ToolTip toolTip;

        /// <summary>
        /// Sizing the list from Program.merger makes entries already in that shared list visible as
        /// soon as the control is created.
        /// </summary>
        public PropertiesUtilityMerge(MainForm mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();

            // list contents
            pdfList.VirtualListSize = Program.merger.Count;

            // update buttons
            Application.Idle += OnApplicationIdle;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Application.Idle is a static event, so without this unsubscribe the application
                // would keep this control alive and keep calling the handler after disposal.
                Application.Idle -= OnApplicationIdle;

                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the first selected index is checked, so Up or Down can be enabled with several rows
        /// selected, although those handlers act only on a single selection. With 3 files and row 2
        /// selected, 2 &lt; 2 is false and Down is disabled. In virtual mode Items.Count equals
        /// VirtualListSize, so the panel turns green from two files upward.
        /// </summary>
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            // remove-button state
            removeButton.Enabled = pdfList.SelectedIndices.Count > 0;

            // rise-up-button state
            riseUpButton.Enabled = pdfList.SelectedIndices.Count > 0 && pdfList.SelectedIndices[0] > 0;

            // rise-down-button state
            riseDownButton.Enabled = pdfList.SelectedIndices.Count > 0 && pdfList.SelectedIndices[0] < (Program.merger.Count - 1);

            // merge button
            mergePanel.BackColor = pdfList.Items.Count > 1 ? System.Drawing.Color.LimeGreen : System.Drawing.Color.Red;
        }

        private void OnAddButtonClick(Object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Title = "Open PDF File";
            ofd.Filter = "|*.pdf";

            ofd.InitialDirectory =  Program.settings.LastOpenFolder;
            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            Program.settings.LastOpenFolder = Path.GetDirectoryName(ofd.FileName);

            // check that there is no such file
            foreach (string f in Program.merger)
                if (f == ofd.FileName)
                {
                    MessageBox.Show("There is already such a file in the list", AccessibleDescription);
                    return;
                }

            // New files go to the end, so the merge order is the order of adding until rows are
            // moved.
            Program.merger.Add(ofd.FileName);

            // list contents
            pdfList.VirtualListSize = Program.merger.Count;
        }

        private void OnRemoveButtonClick(Object sender, EventArgs e)
        {
            ListView.SelectedIndexCollection selectedIndices = pdfList.SelectedIndices;

            if (selectedIndices.Count > 0)
            {
                int[] removeIndexes = new int[selectedIndices.Count];
                selectedIndices.CopyTo(removeIndexes, 0);
                Array.Sort(removeIndexes); // remove from end to start

                // Walking the sorted indices backwards keeps the remaining ones valid: with rows
                // {1, 3} selected, row 3 is removed first, whereas removing row 1 first would
                // shift the old row 3 to index 2 and remove the wrong file.
                for (int removeIndex = removeIndexes.Length - 1; removeIndex >= 0; removeIndex--)
                {
                    Program.merger.RemoveAt(removeIndexes[removeIndex]);
                }
            }

            // list contents
            pdfList.VirtualListSize = Program.merger.Count;
        }

        private void OnPDFListResize(object sender, EventArgs e)
        {
            // Runs on the control's SizeChanged event; the list is anchored left and right, so it
            // widens with the control and the column follows, leaving 25 pixels spare.
            pdfList.Columns[0].Width = pdfList.Width - 25;
        }

        private void OnPuaVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // The requested index is only valid below VirtualListSize, which is why every change
            // to Program.merger is followed by resetting that size.
            e.Item = new ListViewItem(Program.merger[e.ItemIndex]);
        }

        /// <summary>
        /// Swaps two items of the list
        /// </summary>
        public static void ListMove<T>(List<T> list, int oldIndex, int newIndex)
        {
            // local variables
            T i = list[oldIndex];
            // Swapping two adjacent indices is the same as moving one item by a single place,
            // which is all the Up and Down handlers need. Both indices must be in range.
            T i2 = list[newIndex];
            // swap indexes
            list[newIndex] = i;
            list[oldIndex] = i2;
        }

        private void OnRiseUpButtonClick(Object sender, EventArgs e)
        {
            if (pdfList.SelectedIndices.Count == 1)
            {
                if (pdfList.SelectedIndices[0] > 0)
                {
                    var selectedIndex = pdfList.SelectedIndices[0];

                    // The selection is cleared before the swap and added back at the new index so
                    // the highlight follows the moved file. Invalidate is needed because the count
                    // is unchanged and no refetch is otherwise triggered.
                    pdfList.SelectedIndices.Clear();

                    ListMove(Program.merger, selectedIndex, selectedIndex - 1);
                    pdfList.SelectedIndices.Add(selectedIndex - 1);

                    pdfList.Invalidate();
                    pdfList.Focus();
                }
            }
        }

        private void OnRiseDownButtonClick(Object sender, EventArgs e)
        {
            if (pdfList.SelectedIndices.Count == 1)
            {
                // The mirror of the Up handler: the last row cannot move down.
                if (pdfList.SelectedIndices[0] < (Program.merger.Count - 1))
                {
                    var selectedIndex = pdfList.SelectedIndices[0];

                    pdfList.SelectedIndices.Clear();

                    ListMove(Program.merger, selectedIndex, selectedIndex + 1);
                    pdfList.SelectedIndices.Add(selectedIndex + 1);

                    pdfList.Invalidate();
                    pdfList.Focus();
                }
            }
        }

        private void OnMergeButtonClick(Object sender, EventArgs e)
        {
            if (Program.merger.Count < 2)
            {
                MessageBox.Show("Select at least two files.", AccessibleDescription);
                return;
            }

            using (DocumentMerger merger = new DocumentMerger("YOUR_REGISTRATION_NAME", "YOUR_REGISTRATION_KEY"))
            {
                merger.PasswordRequired += OnPasswordRequired;

                // The order is taken before the dialog opens; the list is the merge order.
                string[] files = Program.merger.ToArray();

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "|*.pdf";
                sfd.DefaultExt = "pdf";
                sfd.InitialDirectory = Program.settings.LastSaveFolder;
                sfd.Title = "Save As";
                sfd.FileName = "Result";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    Program.settings.LastSaveFolder = Path.GetDirectoryName(sfd.FileName);

                    mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    try
                    {
                        // Any exception from the merge or from opening the output is shown with
                        // this control's AccessibleDescription as the caption, and the finally
                        // block restores the cursor in every case.
                        merger.Merge(files, sfd.FileName);

                        if (Program.settings.OpenOutputFile)
                        {
                            Process.Start(sfd.FileName);

                        }

                        if (Program.settings.OpenOutputFolder)
                        {
                            // LastSaveFolder was set at the start of this branch, so this opens
                            // the folder of the output just written.
                            Process.Start(Program.settings.LastSaveFolder);
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, AccessibleDescription);
                    }
                    finally
                    {
                        mainForm.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }

                merger.PasswordRequired -= OnPasswordRequired;
            }
        }

        private void OnPasswordRequired(object sender, string path, ref string password)
        {
            // The text returned by the input box is handed back to the merger through the ref
            // parameter.
            password = InputBox.Show("Enter Password", "Password for " + System.IO.Path.GetFileName(path) + ":");
        }


        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            // FindForm returns null when the control is not on a form, and closing is then
            // skipped.
            Form f = FindForm();

            if (f != null)
            {
                f.Close();
            }
        }

        private void InitializeComponent()
        {
            _components = new System.ComponentModel.Container();
            pdfList = new ListView();
            fileColumnHeader = new ColumnHeader();
            removeButton = new Button();
            pdfListLabel = new Label();
            addButton = new Button();
            mergePanel = new Panel();
            mergeButton = new Button();
            riseUpButton = new Button();
            riseDownButton = new Button();
            closeButton = new Button();
            statusLabel = new Label();
            toolTip = new ToolTip(_components);
            mergePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pdfList
            // 
            pdfList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pdfList.Columns.AddRange(new ColumnHeader[] { fileColumnHeader });
            pdfList.FullRowSelect = true;
            pdfList.HeaderStyle = ColumnHeaderStyle.None;
            pdfList.HideSelection = false;
            pdfList.Location = new Point(8, 21);
            pdfList.Name = "pdfList";
            pdfList.ShowItemToolTips = true;
            pdfList.Size = new Size(346, 133);
            pdfList.TabIndex = 0;
            toolTip.SetToolTip(pdfList, "PDF files to merge");
            pdfList.UseCompatibleStateImageBehavior = false;
            pdfList.View = View.Details;
            pdfList.VirtualMode = true;
            pdfList.RetrieveVirtualItem += OnPuaVirtualItem;
            // 
            // fileColumnHeader
            // 
            fileColumnHeader.Width = 200;
            // 
            // removeButton
            // 
            removeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            removeButton.Location = new Point(360, 53);
            removeButton.Name = "removeButton";
            removeButton.Size = new Size(79, 26);
            removeButton.TabIndex = 2;
            removeButton.Text = "Remove";
            toolTip.SetToolTip(removeButton, "Remove selected files from the list");
            removeButton.UseVisualStyleBackColor = true;
            removeButton.Click += OnRemoveButtonClick;
            // 
            // pdfListLabel
            // 
            pdfListLabel.AutoSize = true;
            pdfListLabel.Location = new Point(8, 5);
            pdfListLabel.Name = "pdfListLabel";
            pdfListLabel.Size = new Size(139, 13);
            pdfListLabel.TabIndex = 11;
            pdfListLabel.Text = "PDF files to merge:";
            // 
            // addButton
            // 
            addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            addButton.Location = new Point(360, 21);
            addButton.Name = "addButton";
            addButton.Size = new Size(79, 26);
            addButton.TabIndex = 1;
            addButton.Text = "Add";
            toolTip.SetToolTip(addButton, "Add a file to the list");
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += OnAddButtonClick;
            // 
            // mergePanel
            // 
            mergePanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            mergePanel.BackColor = Color.LimeGreen;
            mergePanel.Controls.Add(mergeButton);
            mergePanel.Location = new Point(279, 186);
            mergePanel.Name = "mergePanel";
            mergePanel.Padding = new Padding(2);
            mergePanel.Size = new Size(79, 27);
            mergePanel.TabIndex = 7;
            // 
            // mergeButton
            // 
            mergeButton.Dock = DockStyle.Fill;
            mergeButton.Location = new Point(2, 2);
            mergeButton.Name = "mergeButton";
            mergeButton.Size = new Size(75, 23);
            mergeButton.TabIndex = 0;
            mergeButton.Text = "Merge";
            toolTip.SetToolTip(mergeButton, "Merge files into a single PDF");
            mergeButton.UseVisualStyleBackColor = true;
            mergeButton.Click += OnMergeButtonClick;
            // 
            // riseUpButton
            // 
            riseUpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            riseUpButton.Location = new Point(360, 96);
            riseUpButton.Name = "riseUpButton";
            riseUpButton.Size = new Size(79, 26);
            riseUpButton.TabIndex = 3;
            riseUpButton.Text = "Up";
            toolTip.SetToolTip(riseUpButton, "Move selected file up");
            riseUpButton.UseVisualStyleBackColor = true;
            riseUpButton.Click += OnRiseUpButtonClick;
            // 
            // riseDownButton
            // 
            riseDownButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            riseDownButton.Location = new Point(360, 128);
            riseDownButton.Name = "riseDownButton";
            riseDownButton.Size = new Size(79, 26);
            riseDownButton.TabIndex = 4;
            riseDownButton.Text = "Down";
            toolTip.SetToolTip(riseDownButton, "Move selected file down");
            riseDownButton.UseVisualStyleBackColor = true;
            riseDownButton.Click += OnRiseDownButtonClick;
            // 
            // closeButton
            // 
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.Location = new Point(364, 188);
            closeButton.Name = "closeButton";
            closeButton.Size = new Size(75, 23);
            closeButton.TabIndex = 32;
            closeButton.Text = "Close";
            toolTip.SetToolTip(closeButton, "Close this window");
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += OnCloseButtonClick;
            // 
            // statusLabel
            // 
            statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            statusLabel.BackColor = Color.DarkGray;
            statusLabel.ForeColor = Color.White;
            statusLabel.Location = new Point(0, 221);
            statusLabel.Name = "statusLabel";
            statusLabel.Padding = new Padding(5, 0, 0, 0);
            statusLabel.Size = new Size(447, 23);
            statusLabel.TabIndex = 41;
            statusLabel.Text = "Merge PDF";
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // PropertiesUtilityMerge
            // 
            this.AccessibleDescription = "Merge PDF";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(statusLabel);
            this.Controls.Add(closeButton);
            this.Controls.Add(riseDownButton);
            this.Controls.Add(riseUpButton);
            this.Controls.Add(mergePanel);
            this.Controls.Add(pdfList);
            this.Controls.Add(removeButton);
            this.Controls.Add(pdfListLabel);
            this.Controls.Add(addButton);
            this.MinimumSize = new Size(447, 244);
            this.Name = "PropertiesUtilityMerge";
            this.Padding = new Padding(5);
            this.Size = new Size(447, 244);
            this.SizeChanged += OnPDFListResize;
            mergePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
