// The messages of the JSON extractor's errors, in plain words.
namespace Bytescout.PDFExtractor
{
	internal static class JsonApiReferenceStrings
	{
		internal static string GetJSONData => "No document is loaded.";
		internal static string GetJSONData2 => "The start page is after the end page.";
		internal static string SaveJSONToFile => "The JSON file could not be saved.";
		internal static string SaveJSONToFile2 => SaveJSONToFile;
		internal static string SaveJSONToFile3 => SaveJSONToFile;
		internal static string SaveJSONToFile4 => SaveJSONToFile;
		internal static string SaveJSONToFile5 => SaveJSONToFile;
		internal static string SaveJSONToStream => "The JSON could not be written to the stream.";
		internal static string SaveJSONToStream2 => SaveJSONToStream;
		internal static string SaveJSONToStream3 => SaveJSONToStream;
		internal static string SaveJSONToStream4 => SaveJSONToStream;
		internal static string SaveJSONToStream5 => SaveJSONToStream;
	}
}
