/*
 * Holds Slot objects in an ArrayList whose indexer swaps the first two positions and the next two.
 */
using System.Collections;

	internal class SlotList
	{
		public Slot this[int index]
		{
			get
			{
				// this[0] reads items[1] and this[2] reads items[3], while index 4 and above pass
				// straight through. Reading index 0 therefore needs at least two stored items.
				switch(index)
				{
				case(0):
					return (Slot)items[1];
				case(1):
					return (Slot)items[0];
				case(2):
					return (Slot)items[3];
				case(3):
					return (Slot)items[2];
				default:
					return (Slot)items[index];
				}
			}
		}
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		public void Add(Slot item)
		{
			items.Add(item);
		}
		public void Clear()
		{
			items.Clear();
		}
		protected ArrayList items=new ArrayList();

		public SlotList()
		{
		}
	}
