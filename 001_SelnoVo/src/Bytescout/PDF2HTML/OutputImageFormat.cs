// The format that extracted images are saved in. HtmlExtractor casts it to ImageUtils.ImageType, whose order it
// follows.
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
