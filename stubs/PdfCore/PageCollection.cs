// Stand-in for the PDF SDK writer's page collection (PdfDocument3.bzkq). Adding or inserting a page of another
// document imports it through PDFsharp.
internal sealed class PageCollection : System.Collections.Generic.IEnumerable<PdfPage>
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

    internal void Insert(int index, PdfPage page)
    {
        owner.FlushCanvases();
        owner.Pdf.Pages.Insert(index, page.Owner == owner ? page.Page : page.Owner.ImportPage(page.Index));
    }

    internal void RemoveAt(int index)
    {
        owner.FlushCanvases();
        owner.Pdf.Pages.RemoveAt(index);
    }

    public System.Collections.Generic.IEnumerator<PdfPage> GetEnumerator()
    {
        for (int i = 0; i < Count; i++)
            yield return this[i];
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
