// Stand-in for the PDF SDK writer's bookmark collection (PdfDocument3.bzkv): the document's top-level
// outline, through PDFsharp's outlines.
internal sealed class BookmarkCollection
{
    private readonly PdfDocument3 owner;

    internal BookmarkCollection(PdfDocument3 owner)
    {
        this.owner = owner;
    }

    internal void Add(BookmarkEntry bookmark)
    {
        owner.Pdf.Outlines.Add(bookmark.Title, bookmark.Destination.Page.Page);
    }
}
