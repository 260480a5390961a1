using System.Collections;

/// <summary>
/// Thin typed wrapper over an ArrayList of ItemRecord; items can be added but not removed.
/// </summary>
internal class DacList
{
    /// <summary>
    /// Returns the item at the specified index.
    /// </summary>
    public ItemRecord this[int index]
    {
        get {
            return (ItemRecord) m_items[index];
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
    internal void Add(ItemRecord item)
    {
        m_items.Add(item);
    }

    private ArrayList m_items = new System.Collections.ArrayList();
}
