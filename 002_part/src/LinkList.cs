/*
 * Wraps an ArrayList of Link objects that callers can enumerate, append to and read by position.
 */
using System.Collections;

	internal class LinkList: IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public Link this[int index]
		{
			get
			{
				return items[index] as Link;
			}
		}
		private ArrayList items=new ArrayList();
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		public void Add(Link item)
		{
			items.Add(item);
		}

		public LinkList()
		{
			items=new ArrayList();
		}
		public LinkList(ICollection collection)
		{
			// Copies the collection's elements in enumeration order; the indexer reads non-Link
			// elements as null.
			items=new ArrayList(collection);
		}
	}
