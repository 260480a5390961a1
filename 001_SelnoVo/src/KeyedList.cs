/// <summary>
/// Ordered list of dcg items with a Hashtable from item to index, so Add returns the existing index
/// for an item already added instead of appending it twice.
/// </summary>
internal class KeyedList : System.Collections.IEnumerable
{
    private System.Collections.ArrayList items = new System.Collections.ArrayList();
    private System.Collections.Hashtable indexByItem = new System.Collections.Hashtable();

    public System.Collections.IEnumerator GetEnumerator()
    {
        return items.GetEnumerator();
    }

    public dcg this[int index]
    {
        get
        {
            return (dcg)items[index];
        }
    }

    public virtual int IndexOf(dcg item)
    {
        int result;
        int notFound = -1;
        result = notFound;
        if (indexByItem.ContainsKey(item))
            result = (int)indexByItem[item];
        return result;
    }

    public virtual int Add(dcg value)
    {
        bool exists = indexByItem.ContainsKey(value);
        if (exists)
        {
            return (int)indexByItem[value];
        }
        int index;
        index = items.Add(value);
        indexByItem.Add(value, index);
        return index;
    }

    /// <summary>
    /// Bypasses the Hashtable: items appended here are not found by IndexOf, and a later Add of the
    /// same item appends it again.
    /// </summary>
    internal virtual int AppendItem(dcg item)
    {
        return items.Add(item);
    }

    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public void Clear()
    {
        // Both collections are cleared together, so the indexes in the Hashtable keep matching
        // list positions.
        items.Clear();
        indexByItem.Clear();
    }
}
