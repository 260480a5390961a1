using System.Collections;

/// <summary>
/// Stores ValueSet values in the order they are added, with lookup by position or by value.
/// </summary>
internal class ValueSetCollection : IEnumerable
{
    private ArrayList items = new ArrayList();

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    /// <summary>
    /// Searches with Equals from the front, returning the first match or -1.
    /// </summary>
    public virtual int IndexOf(ValueSet value)
    {
        return this.items.IndexOf(value);
    }

    /// <summary>
    /// Returns the new element's position, equal to Count before the call.
    /// </summary>
    public virtual int Add(ValueSet value)
    {
        return this.items.Add(value);
    }

    public ValueSet this[int index]
    {
        get
        {
            return (ValueSet)this.items[index];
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
