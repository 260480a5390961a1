/*
 * Writes one element that holds two empty child elements and then the item from ItemSerializer,
 * forming the middle layer of ContainerSerializer's output.
 */
using System.Xml;

internal class InnerContainerSerializer
{
	public static void WriteInnerContainer(XmlWriter writer, ShapeData data)
	{
		writer.WriteStartElement(StringDecoder.Lookup("", 59256));
		writer.WriteElementString(StringDecoder.Lookup("", 63248), "");
		writer.WriteElementString(StringDecoder.Lookup("", 60488), "");
		ItemSerializer.WriteItem(writer, data);
		writer.WriteEndElement();
	}
}
