/*
 * Wraps a System.Xml NameTable so every atomization call passes straight through to one private
 * table, plus a GetOrAdd helper.
 */
using System.Xml;
using System.Xml.Schema;
 
internal class NameTableWrapper : XmlNameTable {
    private NameTable nameTable = new NameTable();

    public override string Add(string array) {
        return nameTable.Add(array);
    }

    public override string Add(char[] array, int offset, int length) {
        return nameTable.Add(array, offset, length);
    }

    public override string Get(string array) {
        return nameTable.Get(array);
    }

    public override string Get(char[] array, int offset, int length) {
        return nameTable.Get(array, offset, length);
    }
    /// <summary>
    /// Get returns null for an unseen name, so control falls through to Add; either way the caller
    /// receives the table's one atomized string, comparable by reference.
    /// </summary>
    internal string GetOrAdd(string name) {
		string existing;
		if ((existing = Get(name)) != null) {
			return existing;
		}
		return Add(name);
	}
}
