/*
 * Keeps Column objects in insertion order in an ArrayList, with positional get and set, a count,
 * append and clear.
 */
using System.Collections;

	internal class ColumnList
	{
		private ArrayList items;

		public ColumnList()
		{
			items=new ArrayList();
		}
		public ColumnList(int capacity)
		{
			items=new ArrayList(capacity);
		}
		public virtual IEnumerator GetItemEnumerator()
		{
			return items.GetEnumerator();
		}
		public Column this[int index]
		{
			get
			{
				// The getter uses as, so any slot holding something other than a Column reads as
				// null; an out-of-range index throws ArgumentOutOfRangeException.
				return items[index] as Column;
			}
			set
			{
				items[index]=value;
			}
		}
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		public void Add(Column item)
		{
			items.Add(item);
		}
		public void Clear()
		{
			items.Clear();
		}
	}
