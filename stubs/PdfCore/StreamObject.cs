// Stand-in for the PDF SDK writer's stream object: bnds takes off the stream's filters (its data is kept decoded
// from then on, and saved so); bndt gives its data as a stream whose writes change the object's data.
using System.IO;

internal sealed class StreamObject : ContentObject
{
    private readonly PdfSharp.Pdf.PdfDictionary dictionary;

    internal StreamObject(PdfSharp.Pdf.PdfDictionary dictionary) : base(dictionary)
    {
        this.dictionary = dictionary;
    }

    internal void bnds()
    {
        dictionary.Stream.TryUnfilter();
    }

    internal Stream bndt()
    {
        return new MemoryStream(dictionary.Stream.Value, true);
    }
}
