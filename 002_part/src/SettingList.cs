/*
 * Wraps an ArrayList of Setting objects that callers can enumerate, append to and read by
 * position.
 */
using System.Collections;

	internal class SettingList: IEnumerable
	{
		private ArrayList items=new ArrayList();
		public SettingList()
		{
			items=new ArrayList();
		}
		public SettingList(ICollection collection)
		{
			// Copies the collection's elements in enumeration order; the indexer reads non-Setting
			// elements as null.
			items=new ArrayList(collection);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public void Add(Setting item)
		{
			items.Add(item);
		}
		public Setting this[int index]
		{
			get
			{
				return items[index] as Setting;
			}
		}
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
	}
