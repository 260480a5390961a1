/*
 * Writes one item element: a child holding an empty element, then the link from LinkSerializer,
 * then an element whose attribute carries data.bxka.
 */
using System.Xml;

internal class ItemSerializer
{
	public static void WriteItem(XmlWriter writer, ShapeData data)
	{
		writer.WriteStartElement(StringDecoder.Lookup("", 57566));
		writer.WriteStartElement(StringDecoder.Lookup("", 58741));
		writer.WriteElementString(StringDecoder.Lookup("", 57747), "");
		writer.WriteEndElement();
		LinkSerializer.WriteLink(writer, data);
		writer.WriteStartElement(StringDecoder.Lookup("", 60818));
		// The same data.bxka value is also written by LinkSerializer, so it appears twice in the
		// item's output.
		writer.WriteAttributeString(StringDecoder.Lookup("", 63331), data.bxka);
		writer.WriteEndElement();
		writer.WriteEndElement();
	}
}
