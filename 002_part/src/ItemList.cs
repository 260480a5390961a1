/*
 * Keeps Item objects in insertion order in an ArrayList, with positional get and set, enumeration,
 * append, clear and a typed array copy.
 */
using System.Collections.Generic;
using System.Collections;

	internal class ItemList: IEnumerable
	{
		private ArrayList items;

		public ItemList()
		{
			items=new ArrayList();
		}
		public ItemList(int capacity)
		{
			items=new ArrayList(capacity);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public Item this[int index]
		{
			get
			{
				// The getter uses as, so an element that isn't an Item reads as null.
				return items[index] as Item;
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
		public void Add(Item item)
		{
			items.Add(item);
		}
		public virtual Item[] ToArray()
		{
			// The array is a new copy; changes to the list afterwards don't reach it.
			return items.ToArray(typeof(Item)) as Item[];
		}
		public void Clear()
		{
			items.Clear();
		}
	}
