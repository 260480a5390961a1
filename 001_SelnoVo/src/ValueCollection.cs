/*
 * Holds Relation objects in order, with replacement by index and a copy to a typed array.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class ValueCollection : IEnumerable
{
    private ArrayList items;

    public ValueCollection()
    {
        this.items = new ArrayList();
    }

    public ValueCollection(int capacity)
    {
        this.items = new ArrayList(capacity);
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    /// <summary>
    /// Copies into a new Relation array and throws InvalidCastException if any element is not a
    /// Relation.
    /// </summary>
    public virtual Relation[] ToArray()
    {
        return this.items.ToArray(typeof(Relation)) as Relation[];
    }

    public void Clear()
    {
        this.items.Clear();
    }

    public void Add(Relation item) 
    {
        this.items.Add(item);
    }

    public Relation this[int index]
    {
        get
        {
            return this.items[index] as Relation;
        }
        // Replaces the element at an existing index; an index outside 0..Count-1 throws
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
