using System.Collections;

/// <summary>
/// Typed list of CellArea; searches and removals use Equals through ArrayList.
/// </summary>
internal class DcwList
{
    public DcwList()
    {
        m_items = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Capacity only presizes the ArrayList; Count still starts at zero.
    /// </summary>
    public DcwList(int capacity)
    {
        m_items = new System.Collections.ArrayList(capacity);
    }
    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public CellArea this[int index]
    {
        get {
            return (CellArea) m_items[index];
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
    /// Returns a shallow copy of this collection.
    /// </summary>
    /// <returns>The new copy.</returns>
    public DcwList Clone()
    {
        DcwList newV = new DcwList();
        // The clone shares the CellArea objects, so changing an area through one list shows in the
        // other; only adds and removes stay separate.
        newV.m_items = (ArrayList)m_items.Clone();

        return newV;
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    public void Add(CellArea item)
    {
        m_items.Add(item);
    }

    /// <summary>
    /// Adds an item if it's not already present.
    /// </summary>
    public void AddUnique(CellArea item)
    {
        // Linear search, so each unique add costs O(Count).
        if (m_items.IndexOf(item) < 0)
        {
            m_items.Add(item);
        }
    }

    /// <summary>
    /// Adds all items of another collection.
    /// </summary>
    public void AddRange(DcwList items)
    {
        // Items are appended by reference; the other list is not modified.
        m_items.AddRange(items.m_items);
    }

    /// <summary>
    /// Search for an item.
    /// </summary>
    /// <param name="item">The item to search for.</param>
    /// <returns>The index of the item, or -1.</returns>
    public int IndexOf(CellArea item)
    {
        return m_items.IndexOf(item);
    }

    /// <summary>
    /// Insert an item at the specified location.
    /// </summary>
    public void Insert(int index, CellArea item)
    {
        m_items.Insert(index, item);
    }

    /// <summary>
    /// Remove an item from the collection.
    /// </summary>
    /// <param name="item">The item to remove.</param>
    public void Remove(CellArea item)
    {
        // Removes only the first equal item; nothing happens if it is absent.
        m_items.Remove(item);
    }

    /// <summary>
    /// Remove an item from the collection by its index.
    /// </summary>
    public void RemoveAt(int index)
    {
        m_items.RemoveAt(index);
    }

    private ArrayList m_items;
}
