// The messages of the JSON extractor's licence and document checks, in plain words.
namespace Bytescout.PDFExtractor
{
	internal static class DocRefStrings
	{
		internal static string JSON_EXTRACTOR_NOT_LICENSED => "The licence does not include the JSON extractor.";
		internal static string NOT_INITIALIZED => "No document is loaded.";
	}
}
