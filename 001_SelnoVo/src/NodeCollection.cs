/*
 * Holds Node objects in the order they are added, with a hash code built from its contents.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class NodeCollection : IEnumerable
{
    private ArrayList items = new ArrayList();

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public virtual int IndexOf(Node value)
    {
        return this.items.IndexOf(value);
    }

    public virtual int Add(Node value)
    {
        return this.items.Add(value);
    }

    public Node this[int index]
    {
        get
        {
            return this.items[index] as Node;
        }
    }
    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }
    /// <summary>
    /// XORs the element hashes, so the result ignores order and equal pairs cancel: [a, a] hashes
    /// to 0. An empty list falls back to the identity hash, and a null element throws.
    /// </summary>
    public override int GetHashCode()
    {
        if (this.items.Count == 0)
        {
            return base.GetHashCode();
        }
        int num = this.items[0].GetHashCode();
        for (int i = 1; i < this.items.Count; i++)
        {
            num ^= this.items[i].GetHashCode();
        }
        return num;
    }
}
