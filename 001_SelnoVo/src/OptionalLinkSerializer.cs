/*
 * Writes nothing unless data.bxjz is non-null and non-empty. Otherwise it emits one element
 * holding ContainerSerializer's output, an empty element and an element with one fixed attribute.
 */
using System.Xml;

internal class OptionalLinkSerializer
{
	public static void WriteOptionalLink(XmlWriter writer, ShapeData data)
	{
		if (data.bxjz != null && data.bxjz != "")
		{
			writer.WriteStartElement(StringDecoder.Lookup("", 57672));
			ContainerSerializer.WriteContainer(writer, data);
			writer.WriteElementString(StringDecoder.Lookup("", 62470), "");
			writer.WriteStartElement(StringDecoder.Lookup("", 62286));
			writer.WriteAttributeString(StringDecoder.Lookup("", 58030), StringDecoder.Lookup("", 60807));
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
}
