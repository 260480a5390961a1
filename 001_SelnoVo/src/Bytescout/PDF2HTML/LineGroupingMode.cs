// Written from its callers (HtmlExtractor, which names it LineGroupingMode2, and the HTML panel): how the HTML
// extractor groups lines; cast to the layout's LayoutMode2 as the text extractor's LineGroupingMode is.
namespace Bytescout.PDF2HTML
{
	internal enum LineGroupingMode
	{
		DetectAutomatically,
		KeepDetectedLines
	}
}
