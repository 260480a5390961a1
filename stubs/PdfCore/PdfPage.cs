// Stand-in for the PDF SDK writer's page: a page of a PdfDocument3, by its index.
internal class PdfPage
{
    internal PdfPage(PdfDocument3 owner, int index)
    {
        Owner = owner;
        Index = index;
    }

    internal PdfDocument3 Owner { get; }

    internal int Index { get; }

    internal PdfSharp.Pdf.PdfPage Page
    {
        get { return Owner.Pdf.Pages[Index]; }
    }

    // The page's /Rotate entry (PDFsharp's Rotate, in degrees).
    internal PageRotation Rotation
    {
        get { return (PageRotation)((Page.Rotate % 360 + 360) % 360 / 90); }
        set { Page.Rotate = (int)value * 90; }
    }
}
