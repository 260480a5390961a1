using System.Collections;

/// <summary>
/// Typed list of Field items with lookup by name.
/// </summary>
internal class CmuList
{
    /// <summary>
    /// Gets the item at the specified index.
    /// </summary>
    public Field this[int index]
    {
        get {
            return (Field) m_contexts[index];
        }
    }

    /// <summary>
    /// Returns the number of items the collection contains.
    /// </summary>
    public int Count
    {
        get {
            return m_contexts.Count;
        }
    }

    /// <summary>
    /// Add a new item.
    /// </summary>
    public void Add(Field item)
    {
        m_contexts.Add(item);
    }

    /// <summary>
    /// Returns the index of the item with the specified name, or -1.
    /// </summary>
    public int IndexOfName(string name)
    {
        for (int i = 0; i < m_contexts.Count; i++)
        {
            // Name comparison is exact and case-sensitive; the first match wins, and -1 means
            // absent.
            if (this[i].Name == name)
            {
                return i;
            }
        }
        return -1;
    }

    private ArrayList m_contexts = new System.Collections.ArrayList();
}
