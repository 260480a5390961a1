using System.Collections;

/// <summary>
/// Typed list of RangeItem; AddUnique uses ArrayList.IndexOf, so duplicates are found by Equals.
/// </summary>
internal class DmnList
{
    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public RangeItem this[int index]
    {
        get {
            return (RangeItem)m_items[index];
        }
        set {
            m_items[index] = value;
        }
    }

    /// <summary>
    /// Returns the number of items the collection contains.
    /// </summary>
    public int Count
    {
        get {
            return m_items.Count;
        }
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    public void Add(RangeItem item)
    {
        m_items.Add(item);
    }

    /// <summary>
    /// Adds an item if it's not already present.
    /// </summary>
    public void AddUnique(RangeItem item)
    {
        // Linear search, so each unique add costs O(Count).
        if (m_items.IndexOf(item) < 0)
        {
            m_items.Add(item);
        }
    }

    private ArrayList m_items = new System.Collections.ArrayList();
}
