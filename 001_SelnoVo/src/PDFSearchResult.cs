// A text found on a page: its baseline, left and right edges, top and bottom lines (points from the page's top-left
// corner) and its regions, one for each line or cell the text runs through.
using System.Collections.Generic;

internal class PDFSearchResult
{
    internal double searchBaseLine;
    internal double searchLeftMargin;
    internal double searchRightMargin;
    internal double searchTopLine;
    internal double searchBottomLine;
    internal List<PDFSearchRegion> _regions = new List<PDFSearchRegion>();
}
