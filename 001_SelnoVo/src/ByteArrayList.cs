using System.Collections;

/// <summary>
/// Typed list of byte arrays; the arrays are stored by reference, not copied.
/// </summary>
internal class ByteArrayList
{
    public ByteArrayList()
    {
        m_items = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Capacity only presizes the ArrayList; Count still starts at zero.
    /// </summary>
    public ByteArrayList(int capacity)
    {
        m_items = new System.Collections.ArrayList(capacity);
    }
    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public byte[] this[int index]
    {
        get {
            return (byte[]) m_items[index];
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
    public void Add(byte[] item)
    {
        m_items.Add(item);
    }

    /// <summary>
    /// Clear all contents.
    /// </summary>
    public void Clear()
    {
        m_items.Clear();
    }

    private ArrayList m_items;
}
