/*
 * Wraps a list of placements with a count, indexed reads and enumeration. GetItems returns the
 * live list, so changes made through it show here.
 */
using System.Collections;
using System.Collections.Generic;

internal class PlacementList : IEnumerable
{
	public IEnumerator GetEnumerator()
	{
		return this.items.GetEnumerator();
	}

	internal List<Placement> GetItems()
	{
		return this.items;
	}

	public Placement this[int index]
	{
		get
		{
			return this.items[index];
		}
	}

	public int Count
	{
		get
		{
			return this.items.Count;
		}
	}

	private readonly List<Placement> items = new List<Placement>();
}
