// Stand-in for the PDF SDK writer's page reference: the destination of a bookmark.
internal sealed class PdfPageReference
{
    internal PdfPageReference(PdfPage page)
    {
        Page = page;
    }

    internal PdfPage Page { get; }
}
