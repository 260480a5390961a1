using System;
using System.Xml;
using Bytescout.Spreadsheet;

internal class OleObjectSerializer
{
	public const string OleObjectRelationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/oleObject";

	/// <summary>
	/// Resolves package[text] from the first attribute and rewrites its bysq with one substring
	/// replacement to get the target.
	/// </summary>
	public static void ReadOleObject(XmlReader reader, Workbook2 package, Workbook workbook)
	{
		string text = reader.GetAttribute(StringDecoder.Lookup("", 59443));
		string target = package[text].bysq.Replace(StringDecoder.Lookup("", 62833), StringDecoder.Lookup("", 58790));
		string text2 = reader.GetAttribute(StringDecoder.Lookup("", 61879));
		// A missing or empty attribute aborts with OpenXMLParserException before anything is added
		// to the workbook.
		if (text2 == null || text2.Length == 0)
		{
			throw new OpenXMLParserException(string.Format(StringTable.StringValue17, StringDecoder.Lookup("", 61879)));
		}
		ExternalReference reference = new ExternalReference(text2 + '\u0003' + target);
		// Children are parsed only when a third attribute is present and the element is not empty;
		// otherwise the reference is added with no parsed children.
		if (reader.GetAttribute(StringDecoder.Lookup("", 59811)) != null && !reader.IsEmptyElement)
		{
			int depth = reader.Depth;
			// Stops when the reader comes back to the start depth, that is on this element's end
			// tag, so sibling elements are left for the caller.
			while (reader.Read() && reader.Depth > depth)
			{
				if (reader.IsStartElement() && reader.LocalName == StringDecoder.Lookup("", 63339))
				{
					OleObjectReader.bdco(reader, reference);
				}
			}
		}
		workbook.awci.Add(reference);
	}

	public static void WriteOleObject(XmlWriter writer, ExternalReference reference, Workbook2 package)
	{
		string text = reference.byll;
		int i = text.IndexOf('\u0003');
		string text2 = "";
		string text3;
		if (i > -1)
		{
			text2 = text.Substring(0, i);
			text3 = text.Substring(i + 1);
		}
		else
		{
			text3 = text;
		}
		writer.WriteStartElement(StringDecoder.Lookup("", 60184));
		writer.WriteAttributeString(StringDecoder.Lookup("", 62258), StringDecoder.Lookup("", 60985), null, StringDecoder.Lookup("", 58992));
		// package.Add receives the target with one substring replaced and returns the name written
		// as the next attribute.
		string localName = package.Add(StringDecoder.Lookup("", 58920), text3.Replace(StringDecoder.Lookup("", 63706), StringDecoder.Lookup("", 59002)), StringDecoder.Lookup("", 58539));
		writer.WriteAttributeString(StringDecoder.Lookup("", 62398), localName);
		writer.WriteAttributeString(StringDecoder.Lookup("", 59027), text2);
		writer.WriteStartElement(StringDecoder.Lookup("", 60402));
		// Writes each child of the reference in index order through OleObjectReader.bdcp, inside
		// the inner element opened above.
		for (int j = 0; j < reference.bbqy.bwyk; j++)
		{
			OleObjectReader.bdcp(writer, reference.bbrl((ushort)j));
		}
		writer.WriteEndElement();
		writer.WriteEndElement();
	}
}
