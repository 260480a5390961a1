// Written from its callers (the HTML and JSON extractors, the HTML panel): the format that extracted images are saved in.
// HtmlExtractor casts it to ImageUtils.ImageType, whose order it follows.
namespace Bytescout.PDF2HTML
{
	internal enum OutputImageFormat
	{
		PNG,
		BMP,
		JPEG,
		GIF
	}
}
