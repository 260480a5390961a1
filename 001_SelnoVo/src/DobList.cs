using System.Collections;

/// <summary>
/// Typed list of Picture items.
/// </summary>
internal class DobList
{
    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public Picture this[int index]
    {
        get {
            return (Picture) m_items[index];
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
        get {return m_items.Count;}
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    public void Add(Picture item)
    {
        m_items.Add(item);
    }

    public void Clear()
    {
        m_items.Clear();
    }

    /// <summary>
    /// Returns the contents as an array.
    /// </summary>
    /// <returns>The array.</returns>
    public Picture[] ToArray()
    {
        // Returns a new array, but the Picture objects in it are shared with the list.
        return (Picture[])m_items.ToArray(typeof(Picture));
    }

    private ArrayList m_items = new System.Collections.ArrayList();
}
