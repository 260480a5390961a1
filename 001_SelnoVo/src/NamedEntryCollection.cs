/*
 * Holds NamedEntry objects keyed by their byty string in a SortedList ordered by
 * NaturalKeyComparer. GetKeyAt and GetValueAt therefore walk entries in that comparer's order, not
 * in the order they were added.
 */
using System.Collections;

using Bytescout.Spreadsheet;

internal class NamedEntryCollection
{
    private System.Collections.SortedList entries = new System.Collections.SortedList(new NamedEntryCollection.NaturalKeyComparer());
    public virtual System.Collections.ICollection Keys
    {
        get
        {
            return this.entries.Keys;
        }
    }

    public NamedEntry this[string key]
    {
        get
        {
            return (NamedEntry)this.entries[key];
        }
    }

    public void Add(NamedEntry value)
    {
        // SortedList.Add throws ArgumentException when the comparer finds an equal existing key,
        // and ArgumentNullException when byty is null.
        this.entries.Add(value.byty, value);
    }
    public int Count
    {
        get
        {
            return this.entries.Count;
        }
    }

    public bool ContainsKey(string key)
    {
        return this.entries.ContainsKey(key);
    }

    public NamedEntry GetValueAt(int index)
    {
        return (NamedEntry)this.entries.GetByIndex(index);
    }

    public string GetKeyAt(int index)
    {
        return (string)this.entries.GetKey(index);
    }

    /// <summary>
    /// Orders keys by number first and letter prefix second. Each key is split at its first digit,
    /// the rest is parsed as an int (0 if there is no digit), and only when the numbers are equal
    /// are ColumnIndexer.bafg of the prefixes compared. For "B2" against "A10" the numbers are 2
    /// and 10, so "B2" sorts first.
    /// </summary>
    internal class NaturalKeyComparer : IComparer
    {
        int IComparer.Compare(object xx, object yy)
        {
            string text = (string)xx;
            string text2 = (string)yy;
            int num = 0;
            while (num < text.Length && !char.IsDigit(text[num]))
            {
                num++;
            }
            int num2 = 0;
            while (num2 < text2.Length && !char.IsDigit(text2[num2]))
            {
                num2++;
            }
            // int.Parse throws FormatException when a non-digit follows the first digit, as in
            // "A1B", and OverflowException for a number above int.MaxValue.
            int num3 = (num >= text.Length) ? 0 : int.Parse(text.Substring(num));
            int num4 = (num2 >= text2.Length) ? 0 : int.Parse(text2.Substring(num2));
            if (num3 < num4)
            {
                return -1;
            }
            if (num3 > num4)
            {
                return 1;
            }
            ushort num5 = ColumnIndexer.bafg(text.Substring(0, num));
            ushort num6 = ColumnIndexer.bafg(text2.Substring(0, num2));
            if (num5 < num6)
            {
                return -1;
            }
            if (num5 > num6)
            {
                return 1;
            }
            return 0;
        }

    }
}
