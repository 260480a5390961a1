/// <summary>
/// Typed ItemList of dcv entries; each Add wraps a CellMerge or CellArea field in a new dcv,
/// appends it and returns it.
/// </summary>
internal class WordRangeList : ItemList
{
    internal WordRangeList() :
        base()
    {
    }

    internal WordRangeList(int capacity) :
        base(capacity)
    {
    }

    public new dcv this[int index]
    {
        get
        {
            return (dcv)base[index];
        }
    }

    public dcv Add(CellMerge range)
    {
        // The field is cut to its low 16 bits, with 0 and 65535 as the other constructor
        // arguments.
        dcv cellRange = new dcv((uint)(ushort)range.bwdt, 0, 65535);
        Add(cellRange);
        return cellRange;
    }

    public dcv Add(CellArea range)
    {
        dcv cellRange = new dcv((uint)(ushort)range.bwog, 0, 65535);
        Add(cellRange);
        return cellRange;
    }
}
