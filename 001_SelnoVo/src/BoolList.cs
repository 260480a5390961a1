using System;

/// <summary>
/// Growable bool array: only the first m_nItems slots of m_items hold items, the rest is spare
/// capacity.
/// </summary>
internal class BoolList
{
    private const int INITIAL_SIZE = 10;

    private bool[] m_items = new bool[INITIAL_SIZE];
    private int m_nItems;

    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public bool this[int index]
    {
        get {
            // Only the upper bound is checked here; a negative index reaches the array and fails
            // there with the same exception type.
            if (index < m_nItems)
            {
                return m_items[index];
            }
            throw new IndexOutOfRangeException();
        }
        set {
            if (index < m_nItems)
            {
                m_items[index] = value;
                return;
            }
            throw new IndexOutOfRangeException();
        }
    }

    /// <summary>
    /// Returns the number of items the collection contains.
    /// </summary>
    public int Count
    {
        get {return m_nItems;}
    }

    /// <summary>
    /// Gets or sets the size of the inner array.
    /// </summary>
    public int Capacity
    {
        get {
            return m_items.Length;
        }
        set {
            // Shrinking below Count truncates the items but leaves m_nItems unchanged, so Count
            // can then exceed Capacity.
            bool[] newArr = new bool[value];
            if (value > m_items.Length)
            {
                Array.Copy(m_items, 0, newArr, 0, m_nItems);
            }
            else if (value > m_nItems)
            {
                Array.Copy(m_items, 0, newArr, 0, m_nItems);
            }
            else if (value > 0)
            {
                Array.Copy(m_items, 0, newArr, 0, value);
            }
            else
            {
                newArr = new bool[INITIAL_SIZE];
            }
            m_items = newArr;
        }
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    public int Add(bool item)
    {
        // Returns the index the item was stored at, which is the old Count.
        if (m_nItems == m_items.Length) EnsureSize(m_nItems + 1);
        m_items[m_nItems] = item;

        return m_nItems++;
    }

    /// <summary>
    /// Get a copy of the inner array.
    /// </summary>
    /// <returns>The array!</returns>
    public bool[] ToArray()
    {
        bool[] newArr = new bool[m_nItems];
        Array.Copy(m_items, 0, newArr, 0, m_nItems);

        return newArr;
    }

    private void EnsureSize(int minSize)
    {
        int len = m_items.Length;
        if (len < minSize)
        {
            // Doubling keeps appends amortised constant time: a full array of 10 grows to 20, then
            // 40.
            len = (m_items.Length == 0 ? 10 : m_items.Length * 2);
            if (len < minSize) len = minSize;
            Capacity = len;
        }
    }
}
