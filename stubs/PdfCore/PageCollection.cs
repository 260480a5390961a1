// Stand-in for the PDF SDK writer's page collection (PdfDocument3.bzkq). Adding a page of another
// document imports it through PDFsharp; a new page (PdfPage(width, height)) is taken in blank, with its drawing.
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
        if (page.Owner == null)
            page.Attach(owner, Count);
        else
            owner.Pdf.AddPage(page.Owner == owner ? page.Page : page.Owner.ImportPage(page.Index));
    }

    internal void Insert(int index, PdfPage page)
    {
        if (page.Owner == null)
            page.Attach(owner, index);
        else
            owner.Pdf.InsertPage(index, page.Owner == owner ? page.Page : page.Owner.ImportPage(page.Index));
    }

    internal void RemoveAt(int index)
    {
        owner.Pdf.Pages.RemoveAt(index);
    }
}
