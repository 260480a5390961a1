// Stand-in for the PDF SDK writer's page collection (PdfDocument3.bzkq). Adding a page of another
// document imports it through PDFsharp.
internal sealed class PageCollection
{
    private readonly PdfDocument3 owner;

    internal PageCollection(PdfDocument3 owner)
    {
        this.owner = owner;
    }

    internal int Count
    {
        get { return owner.Pdf.PageCount; }
    }

    internal PdfPage this[int index]
    {
        get { return new PdfPage(owner, index); }
    }

    internal void Add(PdfPage page)
    {
        owner.Pdf.AddPage(page.Owner == owner ? page.Page : page.Owner.ImportPage(page.Index));
    }
}
