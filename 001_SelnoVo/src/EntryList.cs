/// <summary>
/// Ordered, typed list of dbu items over an ArrayList, with insert, remove, search and clear, plus
/// an AddRange that appends another EntryList.
/// </summary>
internal class EntryList
{
    private System.Collections.ArrayList entries = new System.Collections.ArrayList();

    public dbu this[int index]
    {
        get
        {
            return (dbu)entries[index];
        }

        set
        {
            entries[index] = (object)value;
        }
    }

    public int Count
    {
        get
        {
            return entries.Count;
        }
    }

    public void Add(dbu item)
    {
        entries.Add((object)item);
    }

    public void AddRange(EntryList other)
    {
        // The other list's items are appended in their order; the objects are shared, not copied.
        entries.AddRange((System.Collections.ICollection)other.entries);
    }

    public int IndexOf(dbu item)
    {
        // Returns -1 when no item is equal to the argument.
        return entries.IndexOf((object)item);
    }

    public void Insert(int index, dbu item)
    {
        entries.Insert(index, (object)item);
    }

    public void RemoveAt(int index)
    {
        entries.RemoveAt(index);
    }

    public void Clear()
    {
        entries.Clear();
    }
}
