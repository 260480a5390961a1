/*
 * Holds OutlineRow objects keyed by their int bytz in a SortedList using default int ordering, so
 * positional reads run from the smallest key to the largest.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class OutlineRowMap
{
    private System.Collections.SortedList entries = new System.Collections.SortedList();

    public virtual System.Collections.ICollection Keys
    {
        get
        {
            return this.entries.Keys;
        }
    }

    public OutlineRow this[int key]
    {
        get
        {
            // An absent key yields null rather than an exception.
            return (OutlineRow)this.entries[key];
        }
    }

    public void Add(OutlineRow value)
    {
        // Throws ArgumentException if a row with the same bytz is already stored.
        this.entries.Add(value.bytz, value);
    }

    public int Count
    {
        get
        {
            return this.entries.Count;
        }
    }

    public bool ContainsKey(int key)
    {
        return this.entries.ContainsKey(key);
    }

    /// <summary>
    /// GetValueAt and GetKeyAt take a position from 0 to Count-1, not a key, and throw
    /// ArgumentOutOfRangeException outside that range.
    /// </summary>
    public OutlineRow GetValueAt(int index)
    {
        return (OutlineRow)this.entries.GetByIndex(index);
    }

    public int GetKeyAt(int index)
    {
        return (int)this.entries.GetKey(index);
    }
}
