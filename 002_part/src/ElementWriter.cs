/*
 * Writes one XML element for a SourceConfig only when its Value is neither null nor empty, and
 * writes nothing otherwise.
 */
using System.Xml;

	internal class ElementWriter
	{
		public static void WriteElement(XmlWriter writer, SourceConfig config)
		{
			string c=config.Value;
			if(c!=null)
			{
				if(config.Value!="")
				{
					// Element and attribute names come from StringTable2 lookups.
					// ElementBodyWriter's output comes first, then an empty child element, then a
					// child with one attribute. The first WriteEndElement closes that child and
					// the second closes the outer element.
					writer.WriteStartElement(StringTable2.Get("",63308));
					ElementBodyWriter.Write(writer,config);
					writer.WriteElementString(StringTable2.Get("",58638),"");
					writer.WriteStartElement(StringTable2.Get("",58147));
					writer.WriteAttributeString(StringTable2.Get("",58814),StringTable2.Get("",58770));
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
			}
		}
	}
