using System.IO;
using System.Xml;
using Xunit;

namespace Tests
{
    public class ParsingStyleTests
    {
        private static string Write(System.Action<XmlWriter> write)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                write(writer);
            }
            return text.ToString();
        }

        private static XmlReader ReadElement(string xml)
        {
            var reader = XmlReader.Create(new StringReader(xml));
            reader.MoveToContent();
            return reader;
        }

        [Fact]
        public void AxisOptionsReadBackAsWritten()
        {
            var options = new OptionSet { Option1 = true, Option2 = true, Option10 = true };
            string xml = Write(options.WriteXml);
            var read = new OptionSet(ReadElement(xml));
            Assert.Equal(new[] { true, true, false, false, false, false, false, false, false, true, false },
                new[] { read.Option1, read.Option2, read.Option3, read.Option4, read.Option5, read.Option6, read.Option7, read.Option8, read.Option9, read.Option10, read.Option11 });
        }

        [Fact]
        public void CellStyleNameIsWrittenAndReadIntoTheTokenList()
        {
            var names = new TokenList();
            names.Add(new DefinedName("Heading", 3, 1));
            string xml = Write(names[0].WriteXml);
            Assert.Equal("<cellStyle name=\"Heading\" xfId=\"3\" parentId=\"1\" />", xml);
            Assert.Equal("Heading", new DefinedName(new ItemContext(), ReadElement(xml)).Name);
            const string normal = "<cellStyle name=\"Normal\" xfId=\"4\" />";
            Assert.Equal(normal, Write(new DefinedName(new ItemContext(), ReadElement(normal)).WriteXml));
            // a built-in style's id is not taken for the custom-style flag
            Assert.Equal(normal, Write(new DefinedName(new ItemContext(), ReadElement("<cellStyle name=\"Normal\" xfId=\"4\" builtInId=\"1\" />")).WriteXml));
        }
    }
}
