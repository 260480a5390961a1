/// <summary>
/// Typed list of dbx items over an ArrayList with insertion, removal, a duplicate-avoiding add and
/// sorting of a sub-range.
/// </summary>
internal class SortableList
{
    private System.Collections.ArrayList items = new System.Collections.ArrayList();

    public dbx this[int index]
    {
        get
        {
            return (dbx)items[index];
        }

        set
        {
            items[index] = (object)value;
        }
    }

    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public void Add(dbx item)
    {
        items.Add((object)item);
    }

    public void AddIfAbsent(dbx item)
    {
        // Linear Equals search, so each call costs time proportional to Count.
        if (items.IndexOf((object)item) < 0)
            items.Add((object)item);
    }

    public void Insert(int index, dbx item)
    {
        items.Insert(index, (object)item);
    }

    public void RemoveAt(int index)
    {
        items.RemoveAt(index);
    }

    public virtual void Sort(int index, int count, System.Collections.IComparer comparer)
    {
        // Sorts only count items starting at index; a null comparer falls back to each item's
        // IComparable.
        items.Sort(index, count, comparer);
    }
}
