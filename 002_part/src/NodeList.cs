/*
 * Keeps Node objects in insertion order in an ArrayList, with positional get and set, enumeration,
 * append, clear and a typed array copy.
 */
using System.Collections;

	internal class NodeList: IEnumerable
	{
		private ArrayList items;

		public NodeList()
		{
			items=new ArrayList();
		}
		public NodeList(int capacity)
		{
			items=new ArrayList(capacity);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		public Node this[int index]
		{
			get
			{
				// The getter uses as, so a slot holding anything but a Node reads as null.
				return items[index] as Node;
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
		public void Add(Node item)
		{
			items.Add(item);
		}
		public virtual Node[] ToArray()
		{
			// Returns a new Node array that doesn't follow later changes to the list.
			return items.ToArray(typeof(Node)) as Node[];
		}
		public void Clear()
		{
			items.Clear();
		}
	}
