// Stand-in for the PDF SDK writer's page: a page of a PdfDocument3, by its index, or a new page of a size that
// is not yet in a document (PageCollection.Add takes it in). Its canvas is drawn when the document is saved.
using System.Drawing;

internal class PdfPage
{
    private readonly SizeF size;
    private Canvas canvas;

    internal PdfPage(PdfDocument3 owner, int index)
    {
        Owner = owner;
        Index = index;
    }

    internal PdfPage(float width, float height)
    {
        size = new SizeF(width, height);
    }

    internal PdfDocument3 Owner { get; private set; }

    internal int Index { get; private set; }

    internal PdfSharp.Pdf.PdfPage Page
    {
        get { return Owner.Pdf.Pages[Index]; }
    }

    internal Canvas Canvas
    {
        get
        {
            if (canvas == null)
            {
                canvas = new Canvas();
                Owner?.Draw(canvas, Page);
            }
            return canvas;
        }
    }

    internal PageRotation Orientation
    {
        get { return Owner == null ? PageRotation.None : (PageRotation)((Page.Rotate % 360 + 360) % 360 / 90); }
    }

    internal SizeF MediaSize
    {
        get { return Owner == null ? size : new SizeF((float)Page.MediaBox.Width, (float)Page.MediaBox.Height); }
    }

    // A new page taken into a document at the index: a blank page of its size that gets its drawing.
    internal void Attach(PdfDocument3 owner, int index)
    {
        var page = new PdfSharp.Pdf.PdfPage { Width = PdfSharp.Drawing.XUnit.FromPoint(size.Width), Height = PdfSharp.Drawing.XUnit.FromPoint(size.Height) };
        owner.Pdf.Pages.Insert(index, page);
        Owner = owner;
        Index = index;
        if (canvas != null)
            owner.Draw(canvas, Page);
    }
}
