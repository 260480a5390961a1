/*
 * Keeps Attribute objects in the order they are added, in an untyped ArrayList, and exposes them
 * through enumeration, a read-only index and a count.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class AttributeCollection : IEnumerable
{
    private ArrayList items = new ArrayList();

    public AttributeCollection()
    {
        this.items = new ArrayList();
    }

    public AttributeCollection(ICollection collection)
    {
        this.items = new ArrayList(collection);
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public void Add(Attribute item) 
    {
        this.items.Add(item);
    }

    public Attribute this[int index]
    {
        get
        {
            // The as cast yields null instead of throwing when an element copied in by the
            // ICollection constructor is not an Attribute; an index outside 0..Count-1 still
            // throws.
            return this.items[index] as Attribute;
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
