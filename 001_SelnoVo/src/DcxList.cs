using System.Collections;

/// <summary>
/// Typed list of CellArea3D; searches and removals use Equals through ArrayList.
/// </summary>
internal class DcxList
{
    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public CellArea3D this[int index]
    {
        get {
            return (CellArea3D) m_items[index];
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
    public void Add(CellArea3D item)
    {
        m_items.Add(item);
    }

    public void AddUnique(CellArea3D item)
    {
        // Linear search, so each unique add costs O(Count).
        if (m_items.IndexOf(item) < 0)
        {
            m_items.Add(item);
        }
    }

    public void AddRange(DcxList items)
    {
        // Items are appended by reference; the other list is not modified.
        m_items.AddRange(items.m_items);
    }

    /// <summary>
    /// Search for an item.
    /// </summary>
    /// <param name="item">The item to search for.</param>
    /// <returns>The index of the item, or -1.</returns>
    public int IndexOf(CellArea3D item)
    {
        return m_items.IndexOf(item);
    }

    /// <summary>
    /// Remove an item from the collection.
    /// </summary>
    /// <param name="item">The item to remove.</param>
    public void Remove(CellArea3D item)
    {
        // Removes only the first equal item; nothing happens if it is absent.
        m_items.Remove(item);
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
