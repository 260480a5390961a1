/*
 * Holds OutlineGroup objects in the order they are added, with enumeration, a read-only index and
 * a count.
 */
using System.Collections;

internal class OutlineGroupCollection : IEnumerable
{
    private ArrayList items = new ArrayList();
    public OutlineGroupCollection()
    {
        this.items = new ArrayList();
    }

    public OutlineGroupCollection(ICollection collection)
    {
        this.items = new ArrayList(collection);
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public void Add(OutlineGroup item) 
    {
        this.items.Add(item);
    }

    public OutlineGroup this[int index]
    {
        get
        {
            // Gives null for an element that is not an OutlineGroup, which can only come from the
            // ICollection constructor; an index outside 0..Count-1 throws.
            return this.items[index] as OutlineGroup;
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
