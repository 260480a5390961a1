using System.Collections;
using Bytescout.Spreadsheet;

/// <summary>
/// Defined names of one workbook, each carrying its own position in the list via SetIndex.
/// </summary>
internal class DefinedNameCollection : NamedCollectionBase
{
    internal DefinedNameCollection(Workbook owner)
    {
        m_owner = owner;
    }

    /// <summary>
    /// Gets the item at the specified index.
    /// </summary>
    public DefinedName this[int index]
    {
        get {
            return (DefinedName) m_items[index];
        }
    }

    /// <summary>
    /// Gets the item with the specified name.
    /// </summary>
    public DefinedName this[string name]
    {
        get {
            int index = IndexOfName(name);
            if (index > -1)
            {
                return (DefinedName) m_items[index];
            }

            // Unknown names throw instead of returning null.
            throw new DefinedNameException(string.Format(StringTable.StringValue15, name));
        }
    }

    /// <summary>
    /// Returns the number of items the collection contains.
    /// </summary>
    public int Count
    {
        get {return m_items.Count;}
    }

    /// <summary>
    /// Add another item.
    /// </summary>
    internal void Add(DefinedName item)
    {
        // The index is set from Count before adding, so it equals the item's position.
        item.SetIndex(m_items.Count);
        m_items.Add(item);
    }

    /// <summary>
    /// Add another formula.
    /// </summary>
    public DefinedName Add(string name, string formula)
    {
        // Adding an existing name updates its formula and returns the existing item instead of
        // adding a duplicate.
        int index = IndexOfName(name);
        DefinedName value;
        if (index > -1)
        {
            DefinedName existingValue = (DefinedName)m_items[index];
            value = existingValue;
        }
        else
        {
            value = new DefinedName(name);
            value.spreadsheetOwner = m_owner;
        }
        value.Formula = formula;
        // New items go through the internal Add, which sets their index.
        if (index < 0) Add(value);

        return value;
    }

    /// <summary>
    /// Removes a named item.
    /// </summary>
    /// <param name="index">The index of the item to remove.</param>
    public void RemoveAtAndReindex(int index)
    {
        m_items.RemoveAt(index);
        // Every later item has moved down one, so their stored indexes are rewritten to match.
        for (int i = index; i < Count; i++)
        {
            this[i].SetIndex(i);
        }
    }

    /// <summary>
    /// Returns the index of an item by name, or -1 if not present.
    /// </summary>
    /// <param name="name">The name of the item to retrieve.</param>
    /// <returns>See above.</returns>
    public int IndexOfName(string name)
    {
        for (int i = 0; i < m_items.Count; i++)
        {
            // Name comparison is exact and case-sensitive; the first match wins.
            if (name == this[i].Name)
            {
                return i;
            }
        }
        return -1;
    }

    private ArrayList m_items = new System.Collections.ArrayList();
    private Workbook m_owner;
}
