using System;

/// <summary>
/// Growable byte array: only the first m_nItems slots of m_items hold items, the rest is spare
/// capacity.
/// </summary>
internal class ByteList
{
    private const int INITIAL_SIZE = 10;

    private byte[] m_items = new byte[INITIAL_SIZE];
    private int m_nItems;

    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public byte this[int index]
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
            byte[] newArr = new byte[value];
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
                newArr = new byte[INITIAL_SIZE];
            }
            m_items = newArr;
        }
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    public int Add(byte item)
    {
        // Returns the index the item was stored at, which is the old Count.
        if (m_nItems == m_items.Length) EnsureSize(m_nItems + 1);
        m_items[m_nItems] = item;

        return m_nItems++;
    }

    /// <summary>
    /// Adds a copy of an array onto the end of this collection.
    /// </summary>
    /// <param name="items"></param>
    public void AddRange(byte[] items)
    {
        InsertRange(m_nItems, items);
    }

    /// <summary>
    /// Adds a copy of another vector onto the end of this one.
    /// </summary>
    /// <param name="items"></param>
    public void AddRange(ByteList items)
    {
        // The source is copied first so only its used part is inserted; appending a list to itself
        // also works from this snapshot.
        byte[] newArr = new byte[items.m_nItems];

        Array.Copy(items.m_items, 0, newArr, 0, items.m_nItems);
        InsertRange(m_nItems, newArr);
    }

    /// <summary>
    /// Clear all contents.
    /// </summary>
    public void Clear()
    {
        // Only the used slots are zeroed; Capacity is kept for reuse.
        Array.Clear(m_items, 0, m_nItems);
        m_nItems = 0;
    }

    /// <summary>
    /// Insert an item at the specified location.
    /// </summary>
    public void Insert(int index, byte item)
    {
        // Index equal to Count appends; anything outside 0..Count throws.
        if (index <= m_nItems && index >= 0)
        {
            if (m_nItems == m_items.Length) EnsureSize(m_nItems + 1);
            if (index < m_nItems)
            {
                // The tail is shifted right by one; Array.Copy handles the overlapping ranges
                // correctly.
                Array.Copy(m_items, index, m_items, index + 1, m_nItems - index);
            }
            m_items[index] = item;
            m_nItems++;
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
    }

    public void InsertRange(int index, byte[] items)
    {
        if (items == null) throw new ArgumentNullException();

        if (index <= m_nItems && index >= 0)
        {
            int nItems = items.Length;
            // An empty array is a no-op, but a bad index still throws.
            if (nItems != 0)
            {
                // Growth happens before the shift, so the tail always has room; for example, 8
                // items plus 5 inserted on a capacity of 10 grows it to 20.
                EnsureSize(m_nItems + nItems);
                if (index < m_nItems)
                {
                    Array.Copy(m_items, index, m_items, index + nItems, m_nItems - index);
                }
                items.CopyTo(m_items, index);
                m_nItems += nItems;
            }
        }
        else
        {
            throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Get a copy of the inner array.
    /// </summary>
    /// <returns>The array!</returns>
    public byte[] ToArray()
    {
        byte[] newArr = new byte[m_nItems];
        Array.Copy(m_items, 0, newArr, 0, m_nItems);

        return newArr;
    }

    private void EnsureSize(int minSize)
    {
        int len = m_items.Length;
        if (len < minSize)
        {
            // Doubling keeps appends amortised constant time, with minSize winning when a range
            // needs more.
            len = (m_items.Length == 0 ? 10 : m_items.Length * 2);
            if (len < minSize) len = minSize;
            Capacity = len;
        }
    }
}
