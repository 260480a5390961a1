/*
 * Stores FormatEntry values in order and maps each entry's Key joined with its FormatCode text to
 * a position. IndexOrAdd builds an entry from a style, format code and palette, then returns the
 * position of a match or appends the new entry.
 */
using System.Collections;

internal class KeyedItemCollection
{
   [System.Runtime.CompilerServices.IndexerName("Item")]
   public FormatEntry this[int index] { get { return (FormatEntry)items[index]; } }
   protected ArrayList items = new ArrayList();
   protected Hashtable indexes = new Hashtable();
   public int Count { get { return items.Count; } }
   public void Add(FormatEntry item)
   {
      // Always appends, even for a duplicate key; the map keeps only the first position, so
      // lookups return the earliest copy.
      items.Add(item);
      string key = string.Concat(item.Key, item.FormatCode.ToString());
      if (!indexes.ContainsKey(key))
      {
         indexes.Add(key, items.Count - 1);
      }
   }
   private int FindIndex(string key)
   {
      if (indexes.ContainsKey(key))
      {
         return (int)indexes[key];
      }
      return -1;
   }
   public int IndexOrAdd(StyleEntry style, ushort formatCode, ColorPalette palette)
   {
      FormatEntry entry = new FormatEntry(style, formatCode, palette);
      int index = FindIndex(entry.Key + formatCode.ToString());
      if (index == -1)
      {
         Add(entry);
         index = (ushort)(items.Count - 1);
      }
      // The unchecked ushort cast wraps positions above 65535, e.g. 65536 becomes 0.
      return (ushort)index;
   }
}
