/*
 * Writes one element holding a child whose attribute carries data.bxka, followed by a text element
 * holding data.bxjz.
 */
using System.Xml;

internal class LinkSerializer
{
	public static void WriteLink(XmlWriter writer, ShapeData data)
	{
		writer.WriteStartElement(StringDecoder.Lookup("", 60089));
		writer.WriteStartElement(StringDecoder.Lookup("", 57879));
		writer.WriteAttributeString(StringDecoder.Lookup("", 62936), data.bxka);
		writer.WriteEndElement();
		// On the OptionalLinkSerializer path, bxjz is non-empty by the time it reaches this line.
		writer.WriteElementString(StringDecoder.Lookup("", 59376), data.bxjz);
		writer.WriteEndElement();
	}
}
