/*
 * Keeps StyleEntry values in insertion order without duplicates. An ArrayList holds the order and
 * a Hashtable maps each entry to its position, so Add and IndexOf look entries up by hash instead
 * of scanning.
 */
using System.Collections;

internal class ItemCollection
{
   [System.Runtime.CompilerServices.IndexerName("Item")]
   public StyleEntry this[int index] { get { return (StyleEntry)items[index]; } }
   protected ArrayList items = new ArrayList();
   protected Hashtable indexes = new Hashtable();
   public int Count { get { return items.Count; } }
   public int Add(StyleEntry item)
   {
      // Adding a repeat returns the first position and leaves both tables unchanged.
      if (!indexes.ContainsKey(item))
      {
         int result = items.Add(item);
         indexes.Add(item, result);
         return result;
      }
      return (int)indexes[item];
   }
   public virtual int IndexOf(StyleEntry item)
   {
      int index = -1;
      if (indexes.ContainsKey(item))
      {
         index = (int)indexes[item];
      }
      return index;
   }
   public void Clear()
   {
      // Both tables are cleared together so that no stored position points past the list's end.
      items.Clear();
      indexes.Clear();
   }
}
