/*
 * Holds Anchor objects in order. It does not declare IEnumerable, but its public GetEnumerator
 * still lets foreach walk it.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class ShapeCollection
{
    private ArrayList items;

    public ShapeCollection()
    {
        this.items = new ArrayList();
    }

    public ShapeCollection(int capacity)
    {
        this.items = new ArrayList(capacity);
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public void Clear()
    {
        this.items.Clear();
    }

    public void Add(Anchor item) 
    {
        this.items.Add(item);
    }

    /// <summary>
    /// The getter gives null for an element that is not an Anchor; the setter accepts any Anchor,
    /// including null, at an existing index.
    /// </summary>
    public Anchor this[int index]
    {
        get
        {
            return this.items[index] as Anchor;
        }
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
