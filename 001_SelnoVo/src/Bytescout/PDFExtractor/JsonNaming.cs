// The prefix that Newtonsoft.Json gives the names of XML attributes when it writes an XML document as JSON (the
// extractor strips it).
namespace Bytescout.PDFExtractor
{
	internal static class JsonNaming
	{
		internal const string AttributePrefix = "@";
	}
}
