/*
 * Wraps an ArrayList of Tag objects that callers can enumerate, append to and read by position.
 */
using System.Collections;

	internal class TagList: IEnumerable
	{
		private ArrayList items=new ArrayList();
		public TagList()
		{
			items=new ArrayList();
		}
		public TagList(ICollection collection)
		{
			// Copies the collection's elements in enumeration order; the indexer reads non-Tag
			// elements as null.
			items=new ArrayList(collection);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public void Add(Tag item)
		{
			items.Add(item);
		}
		public Tag this[int index]
		{
			get
			{
				return items[index] as Tag;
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
