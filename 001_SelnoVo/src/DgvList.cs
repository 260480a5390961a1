using System.Collections;

/// <summary>
/// Typed list of Range items with add and indexed access only.
/// </summary>
internal class DgvList
{
    /// <summary>
    /// Returns the item at the specified index.
    /// </summary>
    public Range this[int index]
    {
        get {
            return (Range) m_items[index];
        }
    }

    /// <summary>
    /// Returns the number of items the collection contains.
    /// </summary>
    public int Count
    {
        get {return m_items.Count;}
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    internal void Add(Range item)
    {
        m_items.Add(item);
    }

    private ArrayList m_items = new System.Collections.ArrayList();
}
