using System.Collections;

/// <summary>
/// DrawingGroupRecord lookup by string key.
/// </summary>
internal class DsrLookup
{
    public DsrLookup()
    {
        m_items = new System.Collections.Hashtable();
    }

    public DsrLookup(DsrLookup original)
    {
        // The copy has its own table but shares the DrawingGroupRecord objects.
        m_items = new Hashtable(original.m_items);
    }

    /// <summary>
    /// Returns the item with the specified key.
    /// </summary>
    public DrawingGroupRecord this[string key]
    {
        get {
            // A missing key returns null; Add with an existing key throws.
            return (DrawingGroupRecord) m_items[key];
        }
    }

    public void Add(string key, DrawingGroupRecord value)
    {
        m_items.Add(key, value);
    }

    /// <summary>
    /// Check whether an item exists.
    /// </summary>
    /// <param name="key">The key of the item to find.</param>
    /// <returns>True/false.</returns>
    public bool ContainsKey(string key)
    {
        return m_items.ContainsKey(key);
    }

    private Hashtable m_items;
}
