/// <summary>
/// Typed ItemList of dcu entries; each Add wraps a CellMerge or CellArea field in a new dcu,
/// appends it and returns it.
/// </summary>
internal class ByteRangeList : ItemList
{
    internal ByteRangeList() :
        base()
    {
    }

    internal ByteRangeList(int capacity) :
        base(capacity)
    {
    }

    public new dcu this[int index]
    {
        get
        {
            return (dcu)base[index];
        }
    }

    public dcu Add(CellMerge range)
    {
        // The field is cut to its low 16 bits, with 0 and 255 as the other constructor arguments.
        dcu cellRange = new dcu((uint)(ushort)range.bwdr, 0, 255);
        Add(cellRange);
        return cellRange;
    }

    public dcu Add(CellArea range)
    {
        dcu cellRange = new dcu((uint)(ushort)range.bwoe, 0, 255);
        Add(cellRange);
        return cellRange;
    }
}
