// The extractors' default values.
namespace Bytescout.PDFExtractor
{
	internal static class Constants
	{
		// the folder that images saved as files go to (the extractors' ImageFolder default)
		internal const string DefaultImageFolder = "images";
	}
}
