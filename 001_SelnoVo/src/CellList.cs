/*
 * A List of Cell3 values that adds nothing to its base type.
 */
using System.Collections.Generic;
internal class CellList : System.Collections.Generic.List<Cell3>
{
    public CellList() : base() { }
}
