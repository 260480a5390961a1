// Written from its callers (JSONExtractor): the messages of the licence and document checks, in plain words of mine.
namespace Bytescout.PDFExtractor
{
	internal static class DocRefStrings
	{
		internal static string JSON_EXTRACTOR_NOT_LICENSED => "The licence does not include the JSON extractor.";
		internal static string NOT_INITIALIZED => "No document is loaded.";
	}
}
