using System.Collections;

/// <summary>
/// Typed list of Style objects; AddUnique compares by Equals.
/// </summary>
internal class DasList
{
    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public Style this[int index]
    {
        get {
            return (Style) m_items[index];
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
    public void Add(Style item)
    {
        m_items.Add(item);
    }

    /// <summary>
    /// Adds an item if it's not already present.
    /// </summary>
    public void AddUnique(Style item)
    {
        // Linear search, so each unique add costs O(Count), and an equal style already present is
        // kept instead of the new one.
        if (m_items.IndexOf(item) < 0)
        {
            m_items.Add(item);
        }
    }

    /// <summary>
    /// Insert an item at the specified location.
    /// </summary>
    public void Insert(int index, Style item)
    {
        // Items at and after index move up by one, so stored positions of later styles change.
        m_items.Insert(index, item);
    }

    /// <summary>
    /// Remove an item from the collection by its index.
    /// </summary>
    /// <param name="index">The index of the item to remove.</param>
    public void RemoveAt(int index)
    {
        m_items.RemoveAt(index);
    }

    private ArrayList m_items = new System.Collections.ArrayList();
}
