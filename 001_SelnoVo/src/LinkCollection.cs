using System.Collections;

using Bytescout.Spreadsheet;

internal class LinkCollection : IEnumerable
{
    private ArrayList items = new ArrayList();

    public LinkCollection()
    {
        this.items = new ArrayList();
    }

    public LinkCollection(ICollection collection)
    {
        this.items = new ArrayList(collection);
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public void Add(Link item) 
    {
        this.items.Add(item);
    }

    public Link this[int index]
    {
        get
        {
            return this.items[index] as Link;
        }
    }
    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }
}
