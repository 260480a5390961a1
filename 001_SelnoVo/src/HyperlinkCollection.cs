/*
 * Holds Hyperlink objects in the order they are added; unlike most sibling collections it can also
 * be emptied in place with Clear.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class HyperlinkCollection : IEnumerable
{
    private ArrayList items = new ArrayList();

    public HyperlinkCollection()
    {
        this.items = new ArrayList();
    }

    public HyperlinkCollection(ICollection collection)
    {
        this.items = new ArrayList(collection);
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    /// <summary>
    /// Empties the list but keeps the same ArrayList instance, so enumerators taken earlier become
    /// invalid.
    /// </summary>
    public void Clear()
    {
        this.items.Clear();
    }

    public void Add(Hyperlink item) 
    {
        this.items.Add(item);
    }

    public Hyperlink this[int index]
    {
        get
        {
            // Gives null instead of throwing for an element that is not a Hyperlink; an index
            // outside 0..Count-1 throws.
            return this.items[index] as Hyperlink;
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
