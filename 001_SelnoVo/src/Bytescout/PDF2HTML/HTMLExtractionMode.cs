// HTML with CSS positioning, or plain HTML.
namespace Bytescout.PDF2HTML
{
	internal enum HTMLExtractionMode
	{
		HTMLWithCSS,
		PlainHTML
	}
}
