// Stand-in for the PDF SDK writer's object (PdfDocument3.bzln.bfib): an object of the document, by its number.
internal class ContentObject
{
    internal ContentObject(PdfSharp.Pdf.PdfObject value)
    {
    }
}
