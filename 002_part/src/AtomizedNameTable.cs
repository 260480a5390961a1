/*
 * Wraps a private System.Xml.NameTable as an XmlNameTable, forwarding every add and lookup to it
 * so equal names resolve to one shared string instance; GetOrAdd checks first, then adds.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.Security;

internal class AtomizedNameTable : XmlNameTable
{
	public override  string Add(string array)
	{
		return innerTable.Add(array);
	}
	public override  string Add(char[] array, int offset, int length)
	{
		return innerTable.Add(array, offset, length);
	}
	public override  string Get(string array)
	{
		return innerTable.Get(array);
	}
	public override  string Get(char[] array, int offset, int length)
	{
		return innerTable.Get(array, offset, length);
	}
	private System.Xml.NameTable innerTable = new System.Xml.NameTable();

	internal string GetOrAdd(string name)
	{
		// Get returns null for an unseen name; either branch yields the table's single stored
		// instance.
		string existing = Get(name);

		if (existing != null)
		{
			return existing;
		}

		return Add(name);
	}
}
