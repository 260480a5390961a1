// A cell of a page's grid, that is a composed text item (pwk) and its box (pwl); CellRow and CellSlot are the grid (a
// slot holds the index of its cell in LayoutEngine.Cells, or -1); GroupState holds, while the grid's rows are grouped,
// each row's group and cell count (rfr) and the row whose columns each row takes (rfs).
using System.Collections.Generic;

internal class CellEntry
{
	internal LayoutItem pwk;
	internal LayoutBox pwl;
	// the form field the cell stands for; a cell of plain text has one with no name
	internal FormField Field = new FormField();

	public CellEntry(LayoutItem item, LayoutBox box)
	{
		pwk = item;
		pwl = box;
	}
}

internal class CellRow : List<CellSlot>
{
	public CellRow(int capacity) : base(capacity)
	{
	}
}

internal class CellSlot
{
	internal int rfm;
	private readonly LayoutEngine owner;

	public CellSlot(int index, LayoutEngine owner)
	{
		rfm = index;
		this.owner = owner;
	}

	internal CellEntry Cell => rfm < 0 ? null : owner.Cells[rfm];
}

internal struct GroupState
{
	internal List<KeyValuePair<int, int>> rfr;
	internal List<int> rfs;
}
