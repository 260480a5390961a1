/*
 * Wraps InnerContainerSerializer's output for a ShapeData in a single outer XML element that is
 * opened before it and closed after it.
 */
using System.Xml;

internal class ContainerSerializer
{
	public static void WriteContainer(XmlWriter writer, ShapeData data)
	{
		writer.WriteStartElement(StringDecoder.Lookup("", 60464));
		InnerContainerSerializer.WriteInnerContainer(writer, data);
		writer.WriteEndElement();
	}
}
