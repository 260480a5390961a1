/*
 * Holds property entries in an ArrayList and finds them by their bysp string with a linear search.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class PropertyCollection : IEnumerable
{
    private ArrayList items = new ArrayList();

    public PropertyCollection()
    {
    }

    public void Add(Property item) 
    {
        // Stores the result of item.bcts(), not item itself.
        this.items.Add(item.bcts());
    }

    public PropertyCollection(ICollection collection)
    {
        this.items = new ArrayList(collection);
    }

    public IEnumerator GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public Property this[string key]
    {
        get
		{
			// Returns the first element whose bysp equals key, or null when none matches; foreach
			// casts each element it reaches to Property.
			foreach (Property property in this.items)
			{
                if (property.bysp == key)
				{
					return property;
				}
			}
			return null;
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
