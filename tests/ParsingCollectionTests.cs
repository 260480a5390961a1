using System.IO;
using System.Xml;
using Xunit;

namespace Tests
{
    public class ParsingCollectionTests
    {
        [Fact]
        public void KeyedSetSortsByNumberThenByColumnLetters()
        {
            var set = new KeyedSet();
            foreach (string name in new[] { "A10", "B2", "AA2", "C1" })
            {
                set.Add(new NamedItem { Name = name });
            }
            Assert.Equal(new[] { "C1", "B2", "AA2", "A10" }, new[] { set.KeyAt(0), set.KeyAt(1), set.KeyAt(2), set.KeyAt(3) });
        }

        [Fact]
        public void AttributeListFindsXmlAttributeByNameIgnoringCase()
        {
            var document = new XmlDocument();
            document.LoadXml("<cell Ref='B3' Style='2'/>");
            var list = new AttributeList();
            foreach (XmlAttribute attribute in document.DocumentElement.Attributes)
            {
                list.Add(attribute);
            }
            Assert.Equal("2", list["style"].Value);
            Assert.Null(list["missing"]);
        }

        [Fact]
        public void UniqueListAddUniqueReturnsTheFirstIndex()
        {
            var list = new UniqueList();
            var first = new Unit();
            Assert.Equal(0, list.AddUnique(first));
            Assert.Equal(1, list.AddUnique(new Unit()));
            Assert.Equal(0, list.AddUnique(first));
            Assert.Equal(2, list.Count);
        }

        [Fact]
        public void StreamWrapperReadsStreamsAndRejectsOtherObjects()
        {
            var wrapper = new StreamWrapper();
            var buffer = new byte[3];
            Assert.Equal(2, wrapper.Read(new MemoryStream(new byte[] { 4, 5 }), buffer, 0, 3));
            Assert.Equal(-1L, wrapper.Seek(new object(), -1L, SeekOrigin.Begin));
            Assert.Throws<System.ArgumentException>(() => wrapper.GetLength("not a stream"));
        }
    }
}
