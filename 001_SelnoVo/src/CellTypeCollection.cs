/*
 * Stores CellType values in the order they are added, with lookup by position or by value.
 */
using System.Collections;

internal class CellTypeCollection : IEnumerable
{
    private ArrayList items = new ArrayList();

    public CellTypeCollection()
    {
        this.items = new System.Collections.ArrayList();
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    /// <summary>
    /// Searches from the front using Equals, so with duplicates it reports the first position, and
    /// -1 when the value is absent.
    /// </summary>
    public virtual int IndexOf(CellType value)
    {
        return this.items.IndexOf(value);
    }

    /// <summary>
    /// Returns the new element's position, which equals Count before the call.
    /// </summary>
    public virtual int Add(CellType value)
    {
        return this.items.Add(value);
    }

    public CellType this[int index]
    {
        get
        {
            return (CellType)this.items[index];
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
