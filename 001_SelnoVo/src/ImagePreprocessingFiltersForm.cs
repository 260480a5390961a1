/*
 * Edits an ordered list of image filters in a virtual-mode grid and lets the user save and reload
 * that list as named presets. The grid holds no data of its own: CellValueNeeded reads each row
 * from Filters and CellValuePushed parses typed arguments back into it, so every change to the
 * list must be followed by RefreshRows or InvalidateColumns before the grid shows it. Buttons and
 * the Add menu change the list, clear the preset selection and then call UpdateButtons. Presets
 * sit in cbFilterPresets as {name, content} string pairs that are loaded from the main config at
 * construction and written back on closing when presetsChanged is set. The nested editor opens the
 * form modally from a property grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bytescout.PDFExtractor;
using PDFCore.Converter;

internal partial class ImagePreprocessingFiltersForm : Form {
	#region Nested class ImagePreprocessingFiltersEditor

	/// <summary>
	/// Shows a working copy of the edited collection in the dialog; on OK the value becomes a new
	/// collection built from the dialog's list, and on Cancel the original value goes to the base
	/// call unchanged.
	/// </summary>
	public class ImagePreprocessingFiltersEditor : UITypeEditor {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			if (context != null && provider != null) {
				IWindowsFormsEditorService editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));

				if (editorService != null) {
					using (ImagePreprocessingFiltersForm dialog = new ImagePreprocessingFiltersForm((ImagePreprocessingFiltersCollection) value)) {
						// Apply is turned off here, so in this path the edited filters come back
						// only through OK.
						dialog.ApplyEnabled = false;

						if (editorService.ShowDialog(dialog) == DialogResult.OK) {
							// add custom set of filters to item
							value = new ImagePreprocessingFiltersCollection(dialog.Filters);
						}
					}
				}
			}

			return base.EditValue(context, provider, value);
		}

		/// <summary>
		/// Modal editing is offered only when a descriptor context exists; without one the base
		/// style is returned.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			if (context != null) {
				return UITypeEditorEditStyle.Modal;
			}

			return base.GetEditStyle(context);
		}
	}

	#endregion

	/// <summary>
	/// Both grid columns are built in the constructor rather than the designer, and Dispose
	/// releases them.
	/// </summary>
	private readonly DataGridViewTextBoxColumn filterColumn;
	private readonly DataGridViewComboBoxColumn argumentColumn;
	/// <summary>
	/// Backing field for Host; setting Host also refreshes the button states.
	/// </summary>
	private IContainerHost host;

	public IContainerHost Host {
		get {
			return host;
		}
		set {
			host = value;
			UpdateButtons();
		}
	}

	/// <summary>
	/// The setter keeps the given list object itself and resyncs the grid's row count to it.
	/// </summary>
	public List<ImageFilter> Filters {
		get {
			return filters;
		}
		set {
			filters = value;
			RefreshRows();
			UpdateButtons();
		}
	}

	public bool ApplyEnabled {
		get {
			return btnApply.Enabled;
		}
		set {
			btnApply.Enabled = value;
		}
	}

	/// <summary>
	/// Keys are the Add menu captions, listed in this order, and values are their tooltips;
	/// AddFilterMenuItem_Click switches on the same strings, so a key only adds a filter if it has
	/// a matching case there.
	/// </summary>
	private readonly Dictionary<string, string> filterDescriptions = new Dictionary<string, string> {
		{"Rebuild", "Rebuilds cleared image by using the dilate morphological operator"},
		{"Remove Vertical Lines", "Removes vertical lines (e.g. table borders) from image"},
		{"Divide", "Divides color channels"},
		{"Median", "Replaces each pixel by median of the original pixel values"},
		{"Deskew", "Uniforms skewed text lines"},
		{"Invert Colors", "Inverts each pixel value to its opposite value (e.g. white to black)"},
		{"Remove Horizontal Lines", "Removes horizontal lines (e.g. table borders) from image"},
		{"Gamma Correction", "Adjusts non-linear pixel values"},
		{"Set Contrast", "Adjusts image contrast"},
		{"Convert to Grayscale", "Converts color image to a black and white one"},
		{"Scale", "Changes image resolution"}
	};
	/// <summary>
	/// Tooltips for the Argument column, keyed by filter type; a type with no entry shows no
	/// tooltip.
	/// </summary>
	private readonly Dictionary<ImageProcessingFilterType, string> argumentHints = new Dictionary<ImageProcessingFilterType, string> {
		{ImageProcessingFilterType.Gamma, "Use gamma value less than 1.0 to brighten dir image or more than 1.0 to make it darker."},
		{ImageProcessingFilterType.Contrast, "Use negative values to reduce and positive values to increase image contrast."},
		{ImageProcessingFilterType.Scale, "Use value greater than 1.0 to increase image resolution (helps with small low-resolution images)."},
		{ImageProcessingFilterType.Fit, "Uses specified value as desired DPI instead of original image DPI."}
	};

	private List<ImageFilter> filters = new List<ImageFilter>();
	/// <summary>
	/// InitializeComponent must run first because LoadPresets fills cbFilterPresets, and the
	/// columns must exist before the grid starts raising value events.
	/// </summary>
	internal ImagePreprocessingFiltersForm() {
		InitializeComponent();
		LoadPresets();

		filterColumn = new DataGridViewTextBoxColumn();
		argumentColumn = new DataGridViewComboBoxColumn();

		filterColumn.HeaderText = "Filter";
		filterColumn.Name = "Filter";
		filterColumn.ValueType = typeof(string);
		filterColumn.ReadOnly = true;
		filterColumn.FillWeight = 70;

		argumentColumn.HeaderText = "Argument";
		argumentColumn.Name = "Argument";
		argumentColumn.ValueType = typeof(string);
		argumentColumn.FillWeight = 30;
		// The drop-down arrow stays hidden until CellEnter shows it on an editable argument cell.
		argumentColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

		dgvFilters.Columns.AddRange(new DataGridViewColumn[] { filterColumn, argumentColumn });

		dgvFilters.CellValueNeeded += dgvFilters_CellValueNeeded;
		dgvFilters.CellValuePushed += dgvFilters_CellValuePushed;
		dgvFilters.DataError += dgvFilters_DataError;
		dgvFilters.CellBeginEdit += dgvFilters_CellBeginEdit;
		dgvFilters.CellEndEdit += dgvFilters_CellEndEdit;
		dgvFilters.CellFormatting += dgvFilters_CellFormatting;
		dgvFilters.CellValidating += dgvFilters_CellValidating;
		dgvFilters.CellValidated += dgvFilters_CellValidated;
		dgvFilters.CurrentCellChanged += dgvFilters_CurrentCellChanged;
		dgvFilters.EditingControlShowing += dgvFilters_EditingControlShowing;
		dgvFilters.CellEnter += dgvFilters_CellEnter;
		dgvFilters.CellLeave += dgvFilters_CellLeave;
		dgvFilters.CellToolTipTextNeeded += dgvFilters_CellToolTipTextNeeded;
	}

	/// <summary>
	/// New ImageFilter objects are made here, so pushing a new brih into a row never touches the
	/// caller's items before OK. The list is filled after this() has run, so the row count is only
	/// set later, in OnLoad.
	/// </summary>
	internal ImagePreprocessingFiltersForm(ImagePreprocessingFiltersCollection filters): this() {
		// clone filters
		foreach (ImageFilter item in filters) {
			this.filters.Add(new ImageFilter(item.Type, item.brih != null ? item.brih.rkg() : null));
		}
	}

	/// <summary>
	/// Unhooks every grid handler that the constructor hooked, then disposes the designer
	/// components and the two columns.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing) {
			dgvFilters.CellValueNeeded -= dgvFilters_CellValueNeeded;
			dgvFilters.CellValuePushed -= dgvFilters_CellValuePushed;
			dgvFilters.DataError -= dgvFilters_DataError;
			dgvFilters.CellBeginEdit -= dgvFilters_CellBeginEdit;
			dgvFilters.CellEndEdit -= dgvFilters_CellEndEdit;
			dgvFilters.CellFormatting -= dgvFilters_CellFormatting;
			dgvFilters.CellValidating -= dgvFilters_CellValidating;
			dgvFilters.CellValidated -= dgvFilters_CellValidated;
			dgvFilters.CurrentCellChanged -= dgvFilters_CurrentCellChanged;
			dgvFilters.EditingControlShowing -= dgvFilters_EditingControlShowing;
			dgvFilters.CellEnter -= dgvFilters_CellEnter;
			dgvFilters.CellLeave -= dgvFilters_CellLeave;
			dgvFilters.CellToolTipTextNeeded -= dgvFilters_CellToolTipTextNeeded;

			components?.Dispose();

			filterColumn.Dispose();
			argumentColumn.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// The collection constructor fills the list without touching the grid, so the row count is set
	/// here before the first cell is selected.
	/// </summary>
	protected override void OnLoad(EventArgs e) {
		RefreshRows();

		if (this.Filters.Count > 0)
			dgvFilters.CurrentCell = dgvFilters[0, 0];

		UpdateButtons();

		base.OnLoad(e);
	}

	/// <summary>
	/// Names and contents are split on '|' and paired by index, so both stored strings must hold
	/// the same count of entries. When no names are stored, a single built-in preset is used and
	/// presetsChanged is set, so that preset is written to the config on close.
	/// </summary>
	private void LoadPresets() {
		string[] names = AppStartup.MainConfig.PreprocessingFiltersPresetNames.Split(new [] {'|'}, StringSplitOptions.RemoveEmptyEntries);
		string[] contents = AppStartup.MainConfig.PreprocessingFiltersPresetContents.Split(new [] {'|'}, StringSplitOptions.RemoveEmptyEntries);
		if (names.Length == 0) {
			names = new[] {StringDecoder.Lookup("", 60106)};
			contents = new[] {StringDecoder.Lookup("", 62699)};
			presetsChanged = true;
		}
		for (int i = 0; i < names.Length; i++) {
			cbFilterPresets.Items.Add(new [] {names[i], contents[i]});
		}
	}
		/// <summary>
		/// Writes the presets back as two '|'-joined strings in list order; an empty list stores
		/// empty strings. This is why '|' is replaced in new preset names.
		/// </summary>
		private void SavePresets() {
			var names = new List<string> ();
			var contents = new List<string> ();
			for (int i = 0; i < cbFilterPresets.Items.Count; i++) {
				var item = (string[])cbFilterPresets.Items [i];

				names.Add (item [0]);
				contents.Add (item [1]);
			}

			if (names.Count > 0) {
				AppStartup.MainConfig.PreprocessingFiltersPresetNames = string.Join ("|", names);
				AppStartup.MainConfig.PreprocessingFiltersPresetContents = string.Join ("|", contents);
			} else {
				AppStartup.MainConfig.PreprocessingFiltersPresetNames = "";
				AppStartup.MainConfig.PreprocessingFiltersPresetContents = "";
			}

			AppStartup.MainConfig.Save ();
		}


	/// <summary>
	/// With 3 filters and row 2 current, Remove and Move Up are enabled and Move Down is not (2
	/// &lt; 3 - 1 fails). Create is disabled while the list is empty, and Delete while no preset is
	/// selected.
	/// </summary>
	private void UpdateButtons() {
		DataGridViewRow row = dgvFilters.CurrentRow;

		btnCreateFilterPreset.Enabled = (Filters.Count > 0);
		btnDeleteFilterPreset.Enabled = (cbFilterPresets.SelectedIndex != -1);
		btnRemove.Enabled = (row != null);
		btnMoveUp.Enabled = (row != null) && (row.Index > 0);
		btnMoveDown.Enabled = (row != null) && (row.Index < Filters.Count - 1);
	}

	/// <summary>
	/// Each item is a {name, content} array, and only the name is shown.
	/// </summary>
	private void cbFilterPresets_Format(object sender, ListControlConvertEventArgs e) {
		e.Value = ((string[]) e.ListItem) [0];
	}

	/// <summary>
	/// In virtual mode the grid pulls every cell's text from here: column 0 shows the filter type
	/// and column 1 the argument, written in invariant culture (gamma 1.4 shows as "1.40"). Each
	/// text is also added to the column's Items, because a combo cell whose value is not in its
	/// items raises DataError.
	/// </summary>
	private void dgvFilters_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
		if (Filters.Count == 0)
			return;

		ImageFilter item = Filters[e.RowIndex];
		string text;
		switch (e.ColumnIndex) {
			case 0:
				ImageProcessingFilterType type = item.Type;
				text = type.ToString();
				break;
			case 1:
				if (item.Type == ImageProcessingFilterType.Gamma) {
					text = ((GammaParams) item.brih).bria.ToString("F2", CultureInfo.InvariantCulture);
				} else if (item.Type == ImageProcessingFilterType.Contrast) {
					text = ((ContrastParams) item.brih).brib.ToString(CultureInfo.InvariantCulture);
				} else if (item.Type == ImageProcessingFilterType.Scale) {
					text = ((ScaleParams) item.brih).brid.ToString("F2", CultureInfo.InvariantCulture);
				} else if (item.Type == ImageProcessingFilterType.Fit) {
					text = ((FitParams) item.brih).brif.ToString();
				} else {
					text = String.Empty;
				}

				DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn) dgvFilters.Columns[1];

				if (!column.Items.Contains(text))
					column.Items.Add(text);
				break;
			default:
				return;
		}

		e.Value = text;
	}

	/// <summary>
	/// Typed text is kept only when it parses and is in range: gamma above 0, contrast from -100 to
	/// 100, scale and fit any parsed number. Otherwise the old brih stays and the next redraw shows
	/// the old value. The type check uses brih's runtime type, so a filter with a null brih is
	/// never updated.
	/// </summary>
	private void dgvFilters_CellValuePushed(object sender, DataGridViewCellValueEventArgs e) {
		if (e.ColumnIndex != 1)
			return;

		ImageFilter item = Filters[e.RowIndex];

		Type argumentType = item.brih?.GetType();

		if (argumentType == typeof(GammaParams)) {
			if (double.TryParse((string) e.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double dbl1) && dbl1 > 0d) 
				item.brih = new GammaParams(dbl1);
		} else if (argumentType == typeof(ContrastParams)) {
			if (int.TryParse((string) e.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int int1) && int1 >= -100 && int1 <= 100) 
				item.brih = new ContrastParams(int1);
		} else if (argumentType == typeof(ScaleParams)) {
			if (double.TryParse((string) e.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double dbl2)) 
				item.brih = new ScaleParams(dbl2);
		} else if (argumentType == typeof(FitParams)) {
			if (int.TryParse((string) e.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int int2)) 
				item.brih = new FitParams(int2);
		}
	}

	/// <summary>
	/// Keeps combo-value errors from surfacing as exception dialogs.
	/// </summary>
	private void dgvFilters_DataError(object sender, DataGridViewDataErrorEventArgs e) {
		e.ThrowException = false;
	}

	/// <summary>
	/// Blocks editing of the filter column and of arguments for filter types that take none.
	/// </summary>
	private void dgvFilters_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
		e.Cancel = !IsArgumentEditable(e.ColumnIndex, e.RowIndex);
	}

	/// <summary>
	/// Repainting every column makes the cells ask CellValueNeeded again, so a rejected entry falls
	/// back to the stored value.
	/// </summary>
	private void dgvFilters_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
		InvalidateColumns();
	}

	/// <summary>
	/// Argument cells of filters without an editable argument get a light gray background.
	/// </summary>
	private void dgvFilters_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
		int filtersCount = Filters.Count;
		for (int i = 0; i < filtersCount; i++) {
			if (e.ColumnIndex != 1)
				break;

			if (!IsArgumentEditable(e.ColumnIndex, e.RowIndex)) {
				e.CellStyle.BackColor = Color.LightGray;
				break;
			}
		}
	}

	/// <summary>
	/// Free text typed in the combo is added to the column's Items so the grid accepts it as a cell
	/// value; CellValuePushed then decides whether to keep it.
	/// </summary>
	private void dgvFilters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
		DataGridViewComboBoxColumn combo = dgvFilters.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
		if (combo == null)
			return;

		string text = e.FormattedValue as string;

		if (text != null) {
			DataGridViewComboBoxColumn dataGridViewComboBoxColumn =
				(DataGridViewComboBoxColumn) dgvFilters.Columns[e.ColumnIndex];
			if (!dataGridViewComboBoxColumn.Items.Contains(text))
				dataGridViewComboBoxColumn.Items.Add(text);
		}
	}

	/// <summary>
	/// Clears any error mark left on the row once the cell has validated.
	/// </summary>
	private void dgvFilters_CellValidated(object sender, DataGridViewCellEventArgs e) {
		dgvFilters.Rows[e.RowIndex].ErrorText = null;
	}

	private void dgvFilters_CurrentCellChanged(object sender, EventArgs e) {
		UpdateButtons();
	}

	/// <summary>
	/// Turns the editing combo into a DropDown so free text can be typed, fills it with suggested
	/// values for the current row's filter type, and selects the entry equal to the cell's text, or
	/// none when nothing matches. Handlers are removed before they are added, so a reused editing
	/// control does not stack them.
	/// </summary>
	private void dgvFilters_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
		DataGridViewRow row = dgvFilters.CurrentRow;

		int rowIndex = row != null ? row.Index : -1;
		int columnIndex = rowIndex;

		if (columnIndex == -1)
			return;

		DataGridViewComboBoxEditingControl comboBox = (DataGridViewComboBoxEditingControl) e.Control;
		ImageFilter filter = Filters[columnIndex];

		comboBox.DropDownStyle = ComboBoxStyle.DropDown;
		comboBox.Items.Clear();

		if (filter.Type == ImageProcessingFilterType.Gamma) {
			comboBox.Items.AddRange(new object[] {"0.50", "0.71", "0.84", "1.19", "1.41", "2.00"});
		} else if (filter.Type == ImageProcessingFilterType.Contrast) {
			comboBox.Items.AddRange(new object[] {"-100", "-50", "-25", "0", "25", "50", "75", "100"});
		} else if (filter.Type == ImageProcessingFilterType.Scale) {
			comboBox.Items.AddRange(new object[] {"0.5", "0.88", "1.5", "2.13", "2.00"});
		} else if (filter.Type == ImageProcessingFilterType.Fit) {
			comboBox.Items.AddRange(new object[] {"60", "150", "300"});
		}

		comboBox.SelectedIndex = comboBox.FindStringExact((string) dgvFilters.CurrentCell.Value);

		comboBox.TextChanged -= comboBox_TextChanged;
		comboBox.TextChanged += comboBox_TextChanged;
		comboBox.KeyDown -= comboBox_KeyDown;
		comboBox.KeyDown += comboBox_KeyDown;
	}

	/// <summary>
	/// Enter commits and Escape cancels the edit, with RefreshEdit reloading the combo text; Up and
	/// Down move to the same column one row up or down within bounds. Marking these keys handled
	/// stops the combo from changing its own selection.
	/// </summary>
	private void comboBox_KeyDown(object sender, KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Enter:
					dgvFilters.CommitEdit(DataGridViewDataErrorContexts.Commit);
					dgvFilters.RefreshEdit();
					e.Handled = true;
					break;
				case Keys.Escape:
					dgvFilters.CancelEdit();
					dgvFilters.RefreshEdit();
					e.Handled = true;
					break;
				case Keys.Up:
					{
						int selectedRowIndex = dgvFilters.CurrentCell.RowIndex;
						int selectedColumnIndex = dgvFilters.CurrentCell.ColumnIndex;

						if (selectedRowIndex > 0)
							dgvFilters.CurrentCell = dgvFilters[selectedColumnIndex, selectedRowIndex - 1];
						e.Handled = true;
					}
					break;
				case Keys.Down: {

						int selectedRowIndex = dgvFilters.CurrentCell.RowIndex;
						int selectedColumnIndex = dgvFilters.CurrentCell.ColumnIndex;

						if (selectedRowIndex < Filters.Count - 1)
							dgvFilters.CurrentCell = dgvFilters[selectedColumnIndex, selectedRowIndex + 1];
						e.Handled = true;
					}
					break;
			}
		}

	/// <summary>
	/// Marks the cell dirty on each keystroke so typed text is committed and pushed rather than
	/// dropped.
	/// </summary>
	private void comboBox_TextChanged(object sender, EventArgs e) {
		dgvFilters.NotifyCurrentCellDirty(true);
	}

	/// <summary>
	/// The drop-down arrow appears only while an editable argument cell is current; CellLeave hides
	/// it again.
	/// </summary>
	private void dgvFilters_CellEnter(object sender, DataGridViewCellEventArgs e) {
		if (dgvFilters.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
			((DataGridViewComboBoxCell) dgvFilters[e.ColumnIndex, e.RowIndex]).DisplayStyle = (IsArgumentEditable(e.ColumnIndex, e.RowIndex)
				? DataGridViewComboBoxDisplayStyle.DropDownButton
				: DataGridViewComboBoxDisplayStyle.Nothing);
	}

	private void dgvFilters_CellLeave(object sender, DataGridViewCellEventArgs e) {
		if (dgvFilters.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
			((DataGridViewComboBoxCell) dgvFilters[e.ColumnIndex, e.RowIndex]).DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
	}

	/// <summary>
	/// Skips the header row (-1) and the filter column, then shows the argument hint for the row's
	/// type.
	/// </summary>
	private void dgvFilters_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e) {
		if (e.RowIndex == -1)
			return;
		if (e.ColumnIndex != 1)
			return;

		ImageFilter item = Filters[e.RowIndex];
		string text;
		if (argumentHints.TryGetValue(item.Type, out text))
			e.ToolTipText = text;
	}

	/// <summary>
	/// In virtual mode the row count alone decides how many rows the grid asks values for.
	/// </summary>
	private void RefreshRows() {
		dgvFilters.RowCount = Filters.Count;
		InvalidateColumns();
	}

	private void InvalidateColumns() {
		for (int i = 0; i < dgvFilters.ColumnCount; i++)
			dgvFilters.InvalidateColumn(i);
	}

	/// <summary>
	/// Filters is indexed before the column check, so rowIndex must be a valid row even for column
	/// 0.
	/// </summary>
	private bool IsArgumentEditable(int columnIndex, int rowIndex) {
        ImageProcessingFilterType type = Filters [rowIndex].Type;

        if (columnIndex != 1)
            return false;

        switch (type) {
            case ImageProcessingFilterType.Gamma:
            case ImageProcessingFilterType.Contrast:
            case ImageProcessingFilterType.Scale:
            case ImageProcessingFilterType.Fit:
                return true;
            default:
                return false;
        }
    }

	/// <summary>
	/// A new menu is built on each click and shown just below the Add button.
	/// </summary>
	private void btnAdd_Click(object sender, EventArgs e) {
		ContextMenuStrip mnu = new ContextMenuStrip();

		// the filters by the names that the menu handler takes (the kinds' own names are not those)
		foreach (string filterName in filterDescriptions.Keys)
			mnu.Items.Add(new ToolStripMenuItem(filterName, null, AddFilterMenuItem_Click) {
				ToolTipText = filterDescriptions[filterName]
			});

		mnu.Show(this, new Point(btnAdd.Left, btnAdd.Bottom));
	}

	/// <summary>
	/// Each filter type appears at most once: any filter of the chosen type is removed and a new
	/// one with default arguments is appended at the end. For example, adding Gamma Correction to
	/// [Gamma 0.50, Median] gives [Median, Gamma 1.40]. The preset selection is cleared because the
	/// list no longer matches it.
	/// </summary>
	private void AddFilterMenuItem_Click(object sender, EventArgs e) {
		string filterName = ((ToolStripMenuItem) sender).Text;

		switch (filterName) {
			case "Deskew":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Deskew);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Deskew, new FilterParams()));
				break;
			case "Rebuild":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Dilate);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Dilate, null));
				break;
			case "Remove Vertical Lines":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.RemoveVerticalLines);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.RemoveVerticalLines, null));
				break;
			case "Remove Horizontal Lines":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.RemoveHorizontalLines);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.RemoveHorizontalLines, null));
				break;
			case "Median":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Median);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Median, new MedianParams()));
				break;
			case "Gamma Correction":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Gamma);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Gamma, new GammaParams(1.4)));
				break;
			case "Set Contrast":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Contrast);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Contrast, new ContrastParams(0)));
				break;
			case "Convert to Grayscale":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Grayscale);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Grayscale, null));
				break;
			case "Invert Colors":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Invert);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Invert, null));
				break;
			case "Scale":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Scale);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Scale, new ScaleParams(2)));
				break;
			case "Fit":
				Filters.RemoveAll(filter => filter.Type == ImageProcessingFilterType.Fit);
				Filters.Add(new ImageFilter(ImageProcessingFilterType.Fit, new FitParams(1000)));
				break;
		}

		RefreshRows();
		cbFilterPresets.SelectedIndex = -1;
		UpdateButtons();
	}

	/// <summary>
	/// After a removal the row above becomes current, or row 0 if the first row was removed:
	/// removing row 2 of 4 leaves row 1 current.
	/// </summary>
	private void btnRemove_Click(object sender, EventArgs e) {
		int rowIndex = (dgvFilters.CurrentCell != null) ? dgvFilters.CurrentCell.RowIndex : -1;
		int columnIndex = (dgvFilters.CurrentCell != null) ? dgvFilters.CurrentCell.ColumnIndex : -1;
		if (rowIndex != -1) {
			Filters.RemoveAt(rowIndex);
			RefreshRows();

			if (Filters.Count > 0)
				dgvFilters.CurrentCell = dgvFilters[columnIndex, Math.Max(0, rowIndex - 1)];

			cbFilterPresets.SelectedIndex = -1;
		}
		UpdateButtons();
	}

	/// <summary>
	/// Swaps the filter with the one above it; the row count does not change, so repainting the
	/// columns is enough.
	/// </summary>
	private void btnMoveUp_Click(object sender, EventArgs e) {
		int rowIndex = (dgvFilters.CurrentCell != null) ? dgvFilters.CurrentCell.RowIndex : -1;
		int columnIndex = (dgvFilters.CurrentCell != null) ? dgvFilters.CurrentCell.ColumnIndex : -1;
		if ((rowIndex > 0) && (Filters.Count > 0)) {
			ImageFilter item = Filters[rowIndex];
			Filters.RemoveAt(rowIndex);
			Filters.Insert(rowIndex - 1, item);

			InvalidateColumns();

			dgvFilters.CurrentCell = dgvFilters[columnIndex, rowIndex - 1];

			cbFilterPresets.SelectedIndex = -1;
		}
		UpdateButtons();
	}

	/// <summary>
	/// Swaps the filter with the one below it, keeping the same column current in the moved row.
	/// </summary>
	private void btnMoveDown_Click(object sender, EventArgs e) {
		int rowIndex = (dgvFilters.CurrentCell != null) ? dgvFilters.CurrentCell.RowIndex : -1;
		int columnIndex = (dgvFilters.CurrentCell != null) ? dgvFilters.CurrentCell.ColumnIndex : -1;
		if ((rowIndex != -1) && (rowIndex < Filters.Count - 1)) {
			ImageFilter item = Filters[rowIndex];
			Filters.RemoveAt(rowIndex);
			Filters.Insert(rowIndex + 1, item);

			InvalidateColumns();

			dgvFilters.CurrentCell = dgvFilters[columnIndex, rowIndex + 1];

			cbFilterPresets.SelectedIndex = -1;
		}
		UpdateButtons();
	}

	/// <summary>
	/// Hands the form's own list object to Host.fqx; nothing happens when Host is null.
	/// </summary>
	private void btnApply_Click(object sender, EventArgs e) {
		Host?.fqx(Filters);
	}

	/// <summary>
	/// The name has '|' replaced (it separates stored presets) and gets a number suffix if it is
	/// already taken. The filters are serialized into a string stored with the name. Selecting the
	/// new item fires SelectedIndexChanged, which reloads Filters from that string.
	/// </summary>
	private void btnCreateFilterPreset_Click(object sender, EventArgs e) {
		if (Filters.Count == 0)
			return;
		string name = TextInputDialog.Show("Enter new preset name:", "New preset");
		if (!string.IsNullOrEmpty(name)) {
			name = MakeNameUnique (name.Replace ("|", "_"));
			JsonObject json = new JsonObject ();
			new ImagePreprocessingFiltersCollection (Filters).SerializeForProfile (ref json, true);
			var serializedFilters = ConfigDeserializer.tuy (json, default(FieldFormat));
			var index = cbFilterPresets.Items.Add (new string[] {name, serializedFilters});
			cbFilterPresets.SelectedIndex = index;
			presetsChanged = true;
		}
		UpdateButtons();
	}

	/// <summary>
	/// Deletes the selected preset only after the user confirms with Yes.
	/// </summary>
	private void btnDeleteFilterPreset_Click(object sender, EventArgs e) {
		int selectedIndex = cbFilterPresets.SelectedIndex;
		if (selectedIndex != -1) {
			if (MessageBox.Show("Do you really want to delete selected preset?", ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes) {
				cbFilterPresets.Items.RemoveAt(selectedIndex);
				presetsChanged = true;

			}
		}
		UpdateButtons();
	}
	/// <summary>
	/// Set when presets are seeded, created or deleted; OnClosing reads it to decide whether to
	/// save.
	/// </summary>
	private bool presetsChanged;
	/// <summary>
	/// Loading a preset replaces the contents of the same list object with filters read from the
	/// stored string. A selection of -1, set by the edit handlers, only updates the buttons, so
	/// clearing the selection never empties the list.
	/// </summary>
	private void cbFilterPresets_SelectedIndexChanged(object sender, EventArgs e) {
		if (cbFilterPresets.SelectedIndex != -1) {
			string content = ((string[])cbFilterPresets.SelectedItem) [1];
			Filters.Clear();
			ImagePreprocessingFiltersCollection filters = new ImagePreprocessingFiltersCollection();
			using (ConfigLoader loader = new ConfigLoader(filters)) {
				loader.Reload(content);
				Filters.AddRange(filters.GetCollection());
			}
			RefreshRows();
		}
		UpdateButtons();
	}

	/// <summary>
	/// Changed presets are saved whether the dialog closes with OK or Cancel.
	/// </summary>
	protected override void OnClosing(CancelEventArgs e) {
		if (presetsChanged)
		SavePresets ();
		base.OnClosing(e);
	}

	/// <summary>
	/// Appends 1, 2, … until the name is not found in the list: if "Scan" and "Scan1" exist, "Scan"
	/// becomes "Scan2".
	/// </summary>
	private string MakeNameUnique(string name) {
		string count = "";
		int index = 0;
		while (cbFilterPresets.FindStringExact (name + count) >= 0) {
			index = ++index;
			string itoa = index.ToString ();
			count = itoa;
		}

		return name + count;
	}
}
