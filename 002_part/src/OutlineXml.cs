/*
 * Reads and writes three channel-set values, one hexadecimal number and two flags, as attributes
 * of a font element.
 */
using System.Xml;

internal class OutlineXml
{
	/// <summary>
	/// Expects the reader to be on the first attribute already, because the do-while reads it
	/// before moving on; defaults are set first, and the reader finishes back on the element.
	/// </summary>
	public static void ReadAttributes(XmlReader reader, ChannelSet channelSet)
	{
		channelSet.cjaz = 0;
		channelSet.cjba = false;
		channelSet.cjbb = false;
		do
		{
			string name = reader.Name;
			switch (name)
			{
			case "Width":
				channelSet.cjaz = ushort.Parse(reader.Value, System.Globalization.NumberStyles.HexNumber);
				break;
			case "Bold":
				channelSet.cjba = BoolParser.bhtm(reader.Value);
				break;
			case "Italic":
				channelSet.cjbb = BoolParser.bhtm(reader.Value);
				break;
			}
		}
		while (reader.MoveToNextAttribute());
		reader.MoveToElement();
	}

	public static void WriteAttributes(XmlWriter writer, ChannelSet channelSet)
	{
		// Nothing is written for 0, which matches the read default; for example, 26 is written as
		// 001A.
		if (channelSet.cjaz != 0)
		{
			writer.WriteStartElement("font");
			writer.WriteAttributeString("Width", channelSet.cjaz.ToString("X4"));
			if (channelSet.cjba)
			{
				writer.WriteAttributeString("Bold", "1");
			}
			if (channelSet.cjbb)
			{
				writer.WriteAttributeString("Italic", "1");
			}
			writer.WriteEndElement();
		}
	}
}
