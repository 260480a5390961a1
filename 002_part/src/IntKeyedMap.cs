/*
 * Stores IndexedItem objects in a SortedList keyed by each item's Index, so KeyAt and ValueAt
 * return entries in ascending key order.
 */
using System;
using System.Collections;

	internal class IntKeyedMap
	{
		public IndexedItem this[int key]
		{
			get
			{
				// A key that isn't stored reads as null.
				return (IndexedItem)sorted[key];
			}
		}
		public void Add(IndexedItem value)
		{
			// SortedList.Add throws ArgumentException when an item with the same Index is already
			// stored.
			sorted.Add((value as IndexedItem).Index,value);
		}
		private SortedList sorted=new SortedList();
		public int Count
		{
			get
			{
				return sorted.Count;
			}
		}
		public bool ContainsKey(int key)
		{
			return sorted.ContainsKey(key);
		}
		public IndexedItem ValueAt(int index)
		{
			return sorted.GetByIndex(index) as IndexedItem;
		}
		public int KeyAt(int index)
		{
			return (int)sorted.GetKey(index);
		}
		public virtual ICollection Keys
		{
			get
			{
				return sorted.Keys;
			}
		}

		public IntKeyedMap()
		{
		}
	}
