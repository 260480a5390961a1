// One found element of a page: its bounds (bvfj, points from the top-left corner), its text, and the font it is drawn
// in (bvfe name, bvff size, bvfc bold, bvfd italic) with its baseline (bvew).
using System.Drawing;

internal class ObjectReference
{
    internal RectangleF bvfj;
    internal string bvfe = "";
    internal double bvff;
    internal bool bvfc;
    internal bool bvfd;
    internal double bvew;

    internal ObjectReference()
    {
    }

    /// <summary>A region of a search result: a part of the found text on one line of the page.</summary>
    internal ObjectReference(int index, PDFPage page, int position, int length, double searchLeftMargin, double searchRightMargin,
        double left, double right, double top, double bottom, double shiftLeft, double shiftRight, double shiftBottom, double shiftTop,
        bool rtl, double angle, double fontSize)
    {
        Text = page.GetSearchText(position, length);
        bvfj = RectangleF.FromLTRB((float)(left - shiftLeft), (float)(top - shiftTop), (float)(right + shiftRight), (float)(bottom + shiftBottom));
        bvew = bottom;
        bvff = fontSize;
    }

    internal string Text = "";
}
