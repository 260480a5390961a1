// How the HTML extractor groups lines (HtmlExtractor names it LineGroupingMode2); cast to the layout's LayoutMode2 as
// the text extractor's LineGroupingMode is.
namespace Bytescout.PDF2HTML
{
	internal enum LineGroupingMode
	{
		DetectAutomatically,
		KeepDetectedLines
	}
}
