/*
 * A growable list of doubles kept in an array plus a count of used slots. Add and AddRange call
 * EnsureSize when the array is too small, and EnsureSize grows it through the Capacity setter.
 * ToArray returns a copy trimmed to the count.
 */
using System;

internal class DoubleList
{
    private const int INITIAL_SIZE = 10;

    private double[] m_items = new double[INITIAL_SIZE];
    /// <summary>
    /// Number of slots in use; slots from here up to m_items.Length are spare capacity.
    /// </summary>
    private int m_nItems;

    /// <summary>
    /// Gets/sets the item at the specified index.
    /// </summary>
    public double this[int index]
    {
        get {
            // Only the upper bound is checked here; a negative index reaches the array itself,
            // which throws IndexOutOfRangeException.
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
            double[] newArr = new double[value];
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
                // A negative value already throws at the allocation above, so this branch runs
                // only for zero and gives a fresh 10-slot array.
                newArr = new double[INITIAL_SIZE];
            }
            m_items = newArr;
        }
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    public int Add(double item)
    {
        if (m_nItems == m_items.Length) EnsureSize(m_nItems + 1);
        m_items[m_nItems] = item;

        // Returns the slot the item was stored in, then advances the count.
        return m_nItems++;
    }

    public void AddRange(double[] items)
    {
        if (items == null) throw new ArgumentNullException();

        int nItems = items.Length;
        if (nItems != 0)
        {
            // Grows before copying so CopyTo has room; e.g. 8 items in 10 slots plus 5 more needs
            // 13, and doubling gives 20.
            EnsureSize(m_nItems + nItems);
            items.CopyTo(m_items, m_nItems);
            m_nItems += nItems;
        }
    }

    /// <summary>
    /// Get a copy of the inner array.
    /// </summary>
    /// <returns>The array!</returns>
    public double[] ToArray()
    {
        double[] newArr = new double[m_nItems];
        Array.Copy(m_items, 0, newArr, 0, m_nItems);

        return newArr;
    }

    private void EnsureSize(int minSize)
    {
        int len = m_items.Length;
        if (len < minSize)
        {
            // Doubles the length, e.g. 10 to 20 for minSize 11; if that is still short (minSize
            // 25), minSize itself is used.
            len = (m_items.Length == 0 ? 10 : m_items.Length * 2);
            if (len < minSize) len = minSize;
            Capacity = len;
        }
    }
}
