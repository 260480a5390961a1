/*
 * A List of CellBorders given its own name, adding no members.
 */
using System.Collections.Generic;

	internal class EntryList : List<CellBorders>
	{
		public EntryList()
		{
		}
	}
