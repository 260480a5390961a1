/*
 * Holds PackagePart objects in order, with replacement by index and a copy to a typed array.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class RelationCollection : IEnumerable
{
    private ArrayList items;

    public RelationCollection()
    {
        this.items = new ArrayList();
    }

    public RelationCollection(int capacity)
    {
        this.items = new ArrayList(capacity);
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    /// <summary>
    /// ArrayList.ToArray(Type) builds a new PackagePart array and throws InvalidCastException if
    /// any element is not a PackagePart.
    /// </summary>
    public virtual PackagePart[] ToArray()
    {
        return this.items.ToArray(typeof(PackagePart)) as PackagePart[];
    }

    public void Clear()
    {
        this.items.Clear();
    }

    public void Add(PackagePart item) 
    {
        this.items.Add(item);
    }

    public PackagePart this[int index]
    {
        get
        {
            return this.items[index] as PackagePart;
        }
        // Replaces an existing slot only; an index equal to Count throws instead of appending.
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
