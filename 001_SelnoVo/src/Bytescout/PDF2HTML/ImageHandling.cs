// How extracted images are saved: not at all, embedded in the output, or as files beside it. The HTML and JSON
// extractors name None also Skip.
namespace Bytescout.PDF2HTML
{
	internal enum ImageHandling
	{
		None,
		Embed,
		OuterFile
	}
}
