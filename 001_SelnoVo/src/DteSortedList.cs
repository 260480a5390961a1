using System.Collections;

/// <summary>
/// Cells keyed by int and kept in ascending key order by SortedList.
/// </summary>
internal class DteSortedList
{
    /// <summary>
    /// Returns the item with the specified key.
    /// </summary>
    public Cell2 this[int key]
    {
        get {
            // Returns null for a missing key rather than throwing.
            return (Cell2) m_items[key];
        }
    }

    public void Add(int key, Cell2 value)
    {
        // Adding an existing key throws ArgumentException.
        m_items.Add(key, value);
    }

    /// <summary>
    /// Returns the number of items the collection contains.
    /// </summary>
    public int Count
    {
        get {return m_items.Count;}
    }

    /// <summary>
    /// Check whether an item exists.
    /// </summary>
    /// <param name="key">The key of the item to find.</param>
    /// <returns>True/false.</returns>
    public bool ContainsKey(int key)
    {
        return m_items.ContainsKey(key);
    }

    /// <summary>
    /// Returns an item by its index in the list.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Cell2 GetValueAt(int index)
    {
        // Index is the position in key order, not the key itself; GetKeyAt gives the matching key.
        return (Cell2) m_items.GetByIndex(index);
    }

    public int GetKeyAt(int index)
    {
        return (int) m_items.GetKey(index);
    }

    /// <summary>
    /// Returns a collection of the keys used in this list.
    /// </summary>
    public virtual System.Collections.ICollection Keys {
        get {return m_items.Keys;}
    }

    private SortedList m_items = new System.Collections.SortedList();
}
