/*
 * Keeps Record objects in insertion order in an ArrayList, with positional get and set,
 * enumeration, append, clear and a typed array copy.
 */
using System.Collections;

	internal class RecordList: IEnumerable
	{
		private ArrayList items;

		public RecordList()
		{
			items=new ArrayList();
		}
		public RecordList(int capacity)
		{
			items=new ArrayList(capacity);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public Record this[int index]
		{
			get
			{
				// The getter uses as, so a slot holding anything but a Record reads as null.
				return items[index] as Record;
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
		public void Add(Record item)
		{
			items.Add(item);
		}
		public virtual Record[] ToArray()
		{
			// Returns a new Record array that doesn't follow later changes to the list.
			return items.ToArray(typeof(Record)) as Record[];
		}
		public void Clear()
		{
			items.Clear();
		}
	}
