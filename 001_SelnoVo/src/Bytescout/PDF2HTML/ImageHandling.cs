// Written from its callers (the HTML and JSON extractors, which name None also Skip): how extracted images are
// saved: not at all, embedded in the output, or as files beside it.
namespace Bytescout.PDF2HTML
{
	internal enum ImageHandling
	{
		None,
		Embed,
		OuterFile
	}
}
