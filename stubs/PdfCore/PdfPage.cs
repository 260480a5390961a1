// Stand-in for the PDF SDK writer's page: a page of a PdfDocument3, by its index.
internal class PdfPage
{
    internal PdfPage(PdfDocument3 owner, int index)
    {
        Owner = owner;
        Index = index;
    }

    // A new blank page of a size (points), held by a document of its own until it is added to another.
    internal PdfPage(float width, float height) : this(new PdfDocument3(), 0)
    {
        Owner.Pdf.AddPage(new PdfSharp.Pdf.PdfPage { Width = PdfSharp.Drawing.XUnit.FromPoint(width), Height = PdfSharp.Drawing.XUnit.FromPoint(height) });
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

    // What is drawn on the page (its canvas is kept by the document until it is saved).
    internal Canvas Canvas
    {
        get { return Owner.GetCanvas(Index); }
    }

    // the OCR layer's names for the canvas and the page's size
    internal Canvas Graphics => Canvas;

    internal float Width => Size.Width;

    internal float Height => Size.Height;

    // The page's size in points, as it stands (not turned).
    internal System.Drawing.SizeF Size
    {
        get { return new System.Drawing.SizeF((float)Page.Width.Point, (float)Page.Height.Point); }
    }
}
