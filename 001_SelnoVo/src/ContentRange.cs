// Where an item of a page stands in the page's content: the object number of the content stream (brde), the first byte
// of the operation (brdf) and the byte after its last plus one (brdg; the callers blank brdf to brdg - 2), with the
// item's box (brdh, layout space). An empty range (brde 0) stands for no content. BaseExtractor names it ImageObject,
// the content of an image item.
internal class ContentRange
{
    internal int brde;
    internal int brdf;
    internal int brdg;
    internal LayoutBox brdh;

    internal ContentRange()
    {
    }

    internal ContentRange(OperationSpan span, LayoutBox box)
    {
        brde = span.ObjectNumber;
        brdf = span.Start;
        brdg = span.End + 1;
        brdh = box;
    }
}
