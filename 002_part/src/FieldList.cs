/*
 * Wraps an ArrayList of Field objects that callers can enumerate, append to and read by position.
 */
using System.Collections;

	internal class FieldList: IEnumerable
	{
		private ArrayList items=new ArrayList();
		public FieldList()
		{
			items=new ArrayList();
		}
		public FieldList(ICollection collection)
		{
			// The collection's elements are copied into a new list in enumeration order; the
			// indexer reads any element that isn't a Field as null.
			items=new ArrayList(collection);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public void Add(Field item)
		{
			items.Add(item);
		}
		public Field this[int index]
		{
			get
			{
				return items[index] as Field;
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
