/// <summary>
/// Last-in-first-out stack of ebe entries that can also report whether any entry's bdyf equals a
/// given RecordType2.
/// </summary>
internal class ElementStack
{
    private System.Collections.Stack stack = new System.Collections.Stack();

    public int Count
    {
        get
        {
            return stack.Count;
        }
    }

    public bool Contains(RecordType2 type)
    {
        object[] entries;
        // Contains scans a snapshot array of all entries, top first, and returns false on an empty
        // stack.
        entries = stack.ToArray();
        for (int i = 0; i < entries.Length; i++)
        {
            RecordType2 entryType = ((ebe)entries[i]).bdyf;
            if (type == entryType)
                return true;
        }
        return false;
    }

    public void Push(ebe item)
    {
        stack.Push(item);
    }

    public ebe Peek()
    {
        return (ebe)stack.Peek();
    }

    public ebe Pop()
    {
        return (ebe)stack.Pop();
    }
}
