/*
 * Holds Shape objects in the order they are added, with enumeration, a read-only index and a
 * count.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class ShapeList : IEnumerable
{
    private ArrayList items = new ArrayList();

    public ShapeList()
    {
        this.items = new ArrayList();
    }

    public ShapeList(ICollection collection)
    {
        this.items = new ArrayList(collection);
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public void Add(Shape item) 
    {
        this.items.Add(item);
    }

    public Shape this[int index]
    {
        get
        {
            // Gives null for an element that is not a Shape; an index outside 0..Count-1 throws.
            return this.items[index] as Shape;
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
