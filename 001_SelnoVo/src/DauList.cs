using System.Collections;

/// <summary>
/// Typed list of Format objects with add and indexed access only.
/// </summary>
internal class DauList
{
    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public Format this[int index]
    {
        get {
            return (Format) m_items[index];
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
    public void Add(Format item)
    {
        m_items.Add(item);
    }

    private ArrayList m_items = new System.Collections.ArrayList();
}
