using System.Collections;

/// <summary>
/// LIFO stack of bytes; Peek and Pop on an empty stack throw from the underlying Stack.
/// </summary>
internal class ByteStack
{
    /// <summary>
    /// Returns the number of items the collection contains.
    /// </summary>
    public int Count
    {
        get {
            return m_items.Count;
        }
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    public void Push(byte item)
    {
        m_items.Push(item);
    }

    public byte Peek()
    {
        return (byte) m_items.Peek();
    }
    public byte Pop()
    {
        return (byte) m_items.Pop();
    }

    private Stack m_items = new Stack();
}
