/*
 * Holds Row objects in order, with replacement by index and a copy to a typed array.
 */
using System.Collections;
internal class RowCollection : IEnumerable
{
    private ArrayList items;

    public RowCollection()
    {
        this.items = new ArrayList();
    }

    public RowCollection(int capacity)
    {
        this.items = new ArrayList(capacity);
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    /// <summary>
    /// Builds a new Row array each call; later changes to the collection do not show in it.
    /// </summary>
    public virtual Row[] ToArray()
    {
        return this.items.ToArray(typeof(Row)) as Row[];
    }

    public void Clear()
    {
        this.items.Clear();
    }

    public void Add(Row item) 
    {
        this.items.Add(item);
    }

    public Row this[int index]
    {
        get
        {
            return this.items[index] as Row;
        }
        // Only existing positions can be set; an index outside 0..Count-1 throws
        // ArgumentOutOfRangeException.
        set
        {
            this.items[index] = value;
        }
    }

    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }
}
