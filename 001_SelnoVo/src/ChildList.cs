/// <summary>
/// Ordered list of Record2 items over an ArrayList, with indexed get and set, Add, and both Count
/// and Length giving the item count.
/// </summary>
internal class ChildList
{
    private System.Collections.ArrayList items = new System.Collections.ArrayList();

    /// <summary>
    /// Indexer
    /// </summary>
    public Record2 this[int index]
    {
        get
        {
            return (Record2)items[index];
        }
        set
        {
            items[index] = value;
        }
    }

    public ChildList Clone()
    {
        // Shallow copy: each list gets its own ArrayList, but both refer to the same Record2
        // objects.
        return new ChildList(){items = (System.Collections.ArrayList)items.Clone()};
    }

    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public int Length
    {
        get
        {
            return items.Count;
        }
    }

    public void Add(Record2 item)
    {
        items.Add(item);
    }
}
