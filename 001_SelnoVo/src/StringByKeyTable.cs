/// <summary>
/// Maps uint keys to strings in a SortedList, so KeyAt and ValueAt walk entries in ascending key
/// order; the indexer gives null for an absent key, and Add throws on a duplicate.
/// </summary>
internal class StringByKeyTable
{
    private System.Collections.SortedList table = new System.Collections.SortedList();

    public string this[uint key]
    {
        get
        {
            return (string)table[key];
        }
    }

    public void Add(uint key, string value)
    {
        table.Add(key, value);
    }

    public int Count
    {
        get
        {
            return table.Count;
        }
    }

    public bool ContainsKey(uint key)
    {
        return table.ContainsKey(key);
    }

    public string ValueAt(int index)
    {
        return (string)table.GetByIndex(index);
    }

    public uint KeyAt(int index)
    {
        return (uint)table.GetKey(index);
    }
}
