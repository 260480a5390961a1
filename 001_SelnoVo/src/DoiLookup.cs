using System.Collections;

/// <summary>
/// DrawingRecord lookup by string key.
/// </summary>
internal class DoiLookup
{
    public DoiLookup()
    {
        m_items = new System.Collections.Hashtable();
    }

    public DoiLookup(DoiLookup original)
    {
        // The copy has its own table but shares the DrawingRecord objects.
        m_items = new Hashtable(original.m_items);
    }

    /// <summary>
    /// Returns the item with the specified key.
    /// </summary>
    public DrawingRecord this[string key]
    {
        get {
            // A missing key returns null; Add with an existing key throws.
            return (DrawingRecord) m_items[key];
        }
    }

    public void Add(string key, DrawingRecord value)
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
