/*
 * Wraps an ArrayList of Part objects that callers can enumerate, append to and read by position.
 */
using System.Collections;

	internal class PartList: IEnumerable
	{
		private ArrayList items=new ArrayList();
		public PartList()
		{
			items=new ArrayList();
		}
		public PartList(ICollection collection)
		{
			// Copies the collection's elements in enumeration order; the indexer reads non-Part
			// elements as null.
			items=new ArrayList(collection);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public void Add(Part item)
		{
			items.Add(item);
		}
		public Part this[int index]
		{
			get
			{
				return items[index] as Part;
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
