// The part of a found text on one line or cell of a page: where it stands in the page's text (position, length), its
// edges (points from the page's top-left corner), the margins of the line it is on, how far its box reaches beyond the
// glyphs (shift*), its direction, angle and font size.
internal class PDFSearchRegion
{
    internal PDFPage page;
    internal int position;
    internal int length;
    internal double searchLeftMargin;
    internal double searchRightMargin;
    internal double left;
    internal double right;
    internal double top;
    internal double bottom;
    internal double shiftLeft;
    internal double shiftRight;
    internal double shiftBottom;
    internal double shiftTop;
    internal bool rtl;
    internal double angle;
    internal double fontSize;
}
