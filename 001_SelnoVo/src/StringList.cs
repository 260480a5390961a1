using System;
using System.Collections;
using System.Linq;

internal class StringList : System.Collections.IEnumerable
{
    private System.Collections.ArrayList items;

    /// <summary>
    ///  create the ArrayList object
    /// </summary>
    public StringList()
    {
        this.items = new System.Collections.ArrayList();
    }

    /// <summary>
    /// create the ArrayList object : cap the size
    /// </summary>
    public StringList(int cap)
    {
        this.items = new System.Collections.ArrayList(cap);
    }

    /// <summary>
    /// Get an enumerator
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public void Reverse()
    {
        this.items.Reverse();
    }

    /// <summary>
    /// Indexer
    /// </summary>
    public string this[int index]
    {
        get
        {
            return (string)this.items[index];
        }
        set
        {
            this.items[index] = value;
        }
    }


    /// <summary>
    /// Return the collection count for the ArrayList
    /// </summary>
    public int Count =>
        (this.items.Count);

    /// <summary>
    /// Adds item
    /// </summary>
    public void Add(string item)
    {
        this.items.Add(item);
    }

    public int IndexOf(string item)
    {
        return (this.items.IndexOf(item));
    }

    public virtual string[] ToArray()
    {
        return (string[])this.items.ToArray(typeof(string));
    }

    public void Clear()
    {
        this.items.Clear();
    }
}
