// Stand-in for the PDF SDK writer's object table (PdfDocument3.bzln): bfib gives the document's object of a number
// (a StreamObject for a stream), or null when there is none.
using PdfSharp.Pdf;

internal sealed class ObjectTable
{
    private readonly PdfDocument3 owner;

    internal ObjectTable(PdfDocument3 owner)
    {
        this.owner = owner;
    }

    internal ContentObject bfib(int objectNumber)
    {
        if (objectNumber <= 0)
            return null;
        PdfObject value = owner.Pdf.Internals.GetObject(new PdfObjectID(objectNumber));
        if (value is PdfDictionary dictionary && dictionary.Stream != null)
            return new StreamObject(dictionary);
        return value == null ? null : new ContentObject(value);
    }
}
