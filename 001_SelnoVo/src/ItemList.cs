/// <summary>
/// Typed list of dct items over an ArrayList, used as the base for ByteRangeList and WordRangeList,
/// which add casting indexers and Add overloads.
/// </summary>
internal class ItemList
{
    private System.Collections.ArrayList items = new System.Collections.ArrayList();

    internal ItemList()
    {
        // Replaces the list the field initializer already made with a fresh empty one.
        items = new System.Collections.ArrayList();
    }

    internal ItemList(int capacity)
    {
        items = new System.Collections.ArrayList(capacity);
    }

    internal dct this[int index]
    {
        get
        {
            return (dct)items[index];
        }

        set
        {
            items[index] = (object)value;
        }
    }

    internal void Add(dct item)
    {
        items.Add((object)item);
    }

    internal void AddRange(ItemList other)
    {
        items.AddRange((System.Collections.ICollection)other.items);
    }

    public int Count
    {
        get
        {
            return items.Count;
        }
    }
}
