/*
 * A DataGridView that keeps the current cell in place after an edit, moves focus off the grid on
 * Tab, and starts editing on Enter. When an editor appears, the cell's row and column are
 * recorded. On the next selection change the grid returns to that cell.
 */
using System;
using System.Windows.Forms;
using CC;
using Microsoft.Win32;
using System.Drawing.Drawing2D;

class NavigableDataGridView : System.Windows.Forms.DataGridView
{
	protected override void OnEditingControlShowing(System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
	{
		fng = base.CurrentRow.Index;
		fnh = base.CurrentCell.ColumnIndex;
		base.OnEditingControlShowing(e);
	}
	int fng = -1;
	int fnh = -1;
	protected override void OnSelectionChanged(System.EventArgs e)
	{
		int q = fng;
		int zq = -1;
		if (q != zq)
		{
			int uu = fng;
			// This is cleared before CurrentCell is assigned because that assignment raises this
			// handler again. The second call then falls through to the base event.
			fng = -1;
			base.CurrentCell = base.Rows[uu].Cells[fnh];
			return;
		}
		base.OnSelectionChanged(e);
	}
	protected override bool ProcessDataGridViewKey(System.Windows.Forms.KeyEventArgs e)
	{
		switch (e.KeyCode)
		{
            case Keys.Tab:
                {
                    Form form = this.FindForm();
                    if (form != null)
                    {
                        // Shift+Tab searches backwards. Passing the grid itself makes the search
                        // start from it.
                        form.SelectNextControl(this, !e.Shift, true, false, true);
                    }

                    return true;
                }
            case Keys.Return:
				{
                    if (!this.IsCurrentCellInEditMode)
                    {
                        this.BeginEdit(false);
                        e.Handled = true;
                        return true;
                    }

                    break;
                }
		}
		return base.ProcessDataGridViewKey(e);
	}
}
