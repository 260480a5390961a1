using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class ImagePreprocessingFiltersForm {
	private IContainer components;
	private DataGridView dgvFilters;
	private Button btnCancel;
	private Button btnOK;
	private Button btnMoveUp;
	private Button btnMoveDown;
	private Button btnRemove;
	private Button btnAdd;
	private Button btnApply;
	private Panel scrollPlace;
	private ComboBox cbFilterPresets;
	private Label label1;
	private Button btnCreateFilterPreset;
	private Button btnDeleteFilterPreset;
	private ToolTip toolTip;

	private void InitializeComponent() {
		components = new Container();
		dgvFilters = new DataGridView();
		btnCancel = new Button();
		btnOK = new Button();
		btnMoveUp = new Button();
		btnMoveDown = new Button();
		btnRemove = new Button();
		btnAdd = new Button();
		btnApply = new Button();
		scrollPlace = new Panel();
		cbFilterPresets = new ComboBox();
		label1 = new Label();
		btnCreateFilterPreset = new Button();
		btnDeleteFilterPreset = new Button();
		toolTip = new ToolTip(components);

		((ISupportInitialize) (dgvFilters)).BeginInit();
		SuspendLayout();

		dgvFilters.AllowUserToAddRows = false;
		dgvFilters.AllowUserToDeleteRows = false;
		dgvFilters.AllowUserToResizeRows = false;
		dgvFilters.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		dgvFilters.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		dgvFilters.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		dgvFilters.EditMode = DataGridViewEditMode.EditOnEnter;
		dgvFilters.Location = new Point(18, 62);
		dgvFilters.Margin = new Padding(4, 5, 4, 5);
		dgvFilters.MultiSelect = false;
		dgvFilters.Name = "dgvFilters";
		dgvFilters.RowHeadersVisible = false;
		dgvFilters.RowHeadersWidth = 15;
		dgvFilters.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
		dgvFilters.SelectionMode = DataGridViewSelectionMode.CellSelect;
		dgvFilters.ShowEditingIcon = false;
		dgvFilters.Size = new Size(536, 340);
		dgvFilters.TabIndex = 3;
		dgvFilters.VirtualMode = true;
		//
		// btnCancel
		//
		btnCancel.Anchor = (AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right);
		btnCancel.DialogResult = DialogResult.Cancel;
		btnCancel.Location = new Point(562, 411);
		btnCancel.Margin = new Padding(4, 5, 4, 5);
		btnCancel.Name = "btnCancel";
		btnCancel.Size = new Size(112, 38);
		btnCancel.TabIndex = 10;
		btnCancel.Text = "Cancel";
		btnCancel.UseVisualStyleBackColor = true;
		//
		// btnOK
		//
		btnOK.Anchor = (AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right);
		btnOK.DialogResult = DialogResult.OK;
		btnOK.Location = new Point(441, 411);
		btnOK.Margin = new Padding(4, 5, 4, 5);
		btnOK.Name = "btnOK";
		btnOK.Size = new Size(112, 38);
		btnOK.TabIndex = 9;
		btnOK.Text = "OK";
		btnOK.UseVisualStyleBackColor = true;
		//
		// btnMoveUp
		//
		btnMoveUp.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right);
		btnMoveUp.Location = new Point(562, 166);
		btnMoveUp.Margin = new Padding(4, 5, 4, 5);
		btnMoveUp.Name = "btnMoveUp";
		btnMoveUp.Size = new Size(112, 35);
		btnMoveUp.TabIndex = 6;
		btnMoveUp.Text = "Move Up";
		toolTip.SetToolTip(btnMoveUp, "Move selected filter up");
		btnMoveUp.UseVisualStyleBackColor = true;
		btnMoveUp.Click += btnMoveUp_Click;
		//
		// btnMoveDown
		//
		btnMoveDown.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right);
		btnMoveDown.Location = new Point(562, 211);
		btnMoveDown.Margin = new Padding(4, 5, 4, 5);
		btnMoveDown.Name = "btnMoveDown";
		btnMoveDown.Size = new Size(112, 35);
		btnMoveDown.TabIndex = 7;
		btnMoveDown.Text = "Move Down";
		toolTip.SetToolTip(btnMoveDown, "Move selected filter down");
		btnMoveDown.UseVisualStyleBackColor = true;
		btnMoveDown.Click += btnMoveDown_Click;
		//
		// btnRemove
		//
		btnRemove.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right);
		btnRemove.Location = new Point(562, 106);
		btnRemove.Margin = new Padding(4, 5, 4, 5);
		btnRemove.Name = "btnRemove";
		btnRemove.Size = new Size(112, 35);
		btnRemove.TabIndex = 5;
		btnRemove.Text = "Remove";
		toolTip.SetToolTip(btnRemove, "Remove selected filter");
		btnRemove.UseVisualStyleBackColor = true;
		btnRemove.Click += btnRemove_Click;
		//
		// btnAdd
		//
		btnAdd.Anchor = (AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right);
		btnAdd.Location = new Point(562, 62);
		btnAdd.Margin = new Padding(4, 5, 4, 5);
		btnAdd.Name = "btnAdd";
		btnAdd.Size = new Size(112, 35);
		btnAdd.TabIndex = 4;
		btnAdd.Text = "Add";
		toolTip.SetToolTip(btnAdd, "Add new filter");
		btnAdd.UseVisualStyleBackColor = true;
		btnAdd.Click += btnAdd_Click;
		//
		// btnApply
		//
		btnApply.Anchor = (AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Left);
		btnApply.Image = global::SelnoVo.Properties.Resources.bqgy;
		btnApply.Location = new Point(18, 411);
		btnApply.Margin = new Padding(4, 5, 4, 5);
		btnApply.Name = "btnApply";
		btnApply.Size = new Size(134, 38);
		btnApply.TabIndex = 8;
		btnApply.Text = "Apply";
		btnApply.TextAlign = ContentAlignment.MiddleRight;
		btnApply.TextImageRelation = TextImageRelation.ImageBeforeText;
		toolTip.SetToolTip(btnApply, "Apply glyph replacements and close");
		btnApply.UseVisualStyleBackColor = true;
		btnApply.Click += btnApply_Click;
		//
		// scrollPlace
		//
		scrollPlace.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
		scrollPlace.BorderStyle = BorderStyle.FixedSingle;
		scrollPlace.Location = new Point(562, 152);
		scrollPlace.Margin = new Padding(4, 5, 4, 5);
		scrollPlace.Name = "scrollPlace";
		scrollPlace.Size = new Size(112, 0);
		scrollPlace.TabIndex = 43;
		//
		// cbFilterPresets
		//
		cbFilterPresets.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
		cbFilterPresets.DropDownStyle = ComboBoxStyle.DropDownList;
		cbFilterPresets.FormattingEnabled = true;
		cbFilterPresets.Location = new Point(90, 18);
		cbFilterPresets.Margin = new Padding(4, 5, 4, 5);
		cbFilterPresets.Name = "cbFilterPresets";
		cbFilterPresets.Size = new Size(368, 28);
		cbFilterPresets.Sorted = true;
		cbFilterPresets.TabIndex = 0;
		toolTip.SetToolTip(cbFilterPresets, "Change selection to select predefined filter preset");
		cbFilterPresets.SelectedIndexChanged += cbFilterPresets_SelectedIndexChanged;
		cbFilterPresets.Format += cbFilterPresets_Format;
		//
		// label1
		//
		label1.AutoSize = true;
		label1.Location = new Point(18, 23);
		label1.Margin = new Padding(4, 0, 4, 0);
		label1.Name = "label1";
		label1.Size = new Size(63, 20);
		label1.TabIndex = 46;
		label1.Text = "Presets:";
		//
		// btnCreateFilterPreset
		//
		btnCreateFilterPreset.Anchor = ((AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
		btnCreateFilterPreset.Image = global::SelnoVo.Properties.Resources.bqga;
		btnCreateFilterPreset.Location = new Point(470, 14);
		btnCreateFilterPreset.Margin = new Padding(4, 5, 4, 5);
		btnCreateFilterPreset.Name = "btnCreateFilterPreset";
		btnCreateFilterPreset.Size = new Size(39, 40);
		btnCreateFilterPreset.TabIndex = 1;
		toolTip.SetToolTip(btnCreateFilterPreset, "Create new preset of defined filters");
		btnCreateFilterPreset.UseVisualStyleBackColor = true;
		btnCreateFilterPreset.Click += btnCreateFilterPreset_Click;
		//
		// btnDeleteFilterPreset
		//
		btnDeleteFilterPreset.Anchor = ((AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
		btnDeleteFilterPreset.Image = global::SelnoVo.Properties.Resources.bqgh;
		btnDeleteFilterPreset.Location = new Point(514, 14);
		btnDeleteFilterPreset.Margin = new Padding(4, 5, 4, 5);
		btnDeleteFilterPreset.Name = "btnDeleteFilterPreset";
		btnDeleteFilterPreset.Size = new Size(39, 40);
		btnDeleteFilterPreset.TabIndex = 2;
		toolTip.SetToolTip(btnDeleteFilterPreset, "Delete selected preset");
		btnDeleteFilterPreset.UseVisualStyleBackColor = true;
		btnDeleteFilterPreset.Click += btnDeleteFilterPreset_Click;
		//
		// form8
		//
		AcceptButton = btnOK;
		AutoScaleDimensions = new SizeF(144F, 144F);
		AutoScaleMode = AutoScaleMode.Dpi;
		CancelButton = btnCancel;
		ClientSize = new Size(693, 468);
		Controls.Add(btnDeleteFilterPreset);
		Controls.Add(btnCreateFilterPreset);
		Controls.Add(label1);
		Controls.Add(cbFilterPresets);
		Controls.Add(scrollPlace);
		Controls.Add(btnApply);
		Controls.Add(btnAdd);
		Controls.Add(btnRemove);
		Controls.Add(btnMoveDown);
		Controls.Add(btnMoveUp);
		Controls.Add(btnOK);
		Controls.Add(btnCancel);
		Controls.Add(dgvFilters);
		Margin = new Padding(4, 5, 4, 5);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "form8";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Preprocessing Filters";

		((ISupportInitialize) (dgvFilters)).EndInit();

		ResumeLayout(false);
		PerformLayout();
	}
}
