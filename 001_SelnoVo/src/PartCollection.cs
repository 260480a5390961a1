/*
 * Holds Part objects in the order they are added, with enumeration, a read-only index and a count.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class PartCollection : IEnumerable
{
    private ArrayList items = new ArrayList();

    public PartCollection()
    {
        this.items = new ArrayList();
    }

    public PartCollection(ICollection collection)
    {
        this.items = new ArrayList(collection);
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public void Add(Part item) 
    {
        this.items.Add(item);
    }

    public Part this[int index]
    {
        get
        {
            // Gives null for an element that is not a Part; an index outside 0..Count-1 throws.
            return this.items[index] as Part;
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
