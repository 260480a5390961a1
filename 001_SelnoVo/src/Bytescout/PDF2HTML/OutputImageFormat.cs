// Written from its callers (the HTML and JSON extractors, the HTML panel): the format that extracted images are saved in.
namespace Bytescout.PDF2HTML
{
	internal enum OutputImageFormat
	{
		PNG,
		JPEG,
		BMP,
		GIF
	}
}
