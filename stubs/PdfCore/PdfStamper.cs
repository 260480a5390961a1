// Stand-in for the PDF SDK writer's compressor over a reader Document (PdfStamper): rrl compresses the
// document (its content streams and the objects that can be packed), rrm writes it to a stream; rrh is asked
// at each page written, so that the caller can cancel. PDFsharp does the writing.
using System;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

internal sealed class PdfStamper : IDisposable
{
    internal delegate void WriterProgress();

    internal WriterProgress rrh;

    private readonly PdfSharp.Pdf.PdfDocument pdf;

    internal PdfStamper(Document source)
    {
        var data = new MemoryStream();
        long position = source.SourceStream.Position;
        source.SourceStream.Position = 0;
        source.SourceStream.CopyTo(data);
        source.SourceStream.Position = position;
        data.Position = 0;
        pdf = PdfReader.Open(data, PdfDocumentOpenMode.Modify);
    }

    internal void rrl()
    {
        pdf.Options.CompressContentStreams = true;
        pdf.Options.NoCompression = false;
        pdf.Options.UseFlateDecoderForJpegImages = PdfUseFlateDecoderForJpegImages.Automatic;
        pdf.Options.EnableCcittCompressionForBilevelImages = true;
    }

    internal void rrm(Stream output)
    {
        for (int i = 0; i < pdf.PageCount; i++)
            rrh?.Invoke();
        pdf.Save(output, false);
    }

    public void Dispose()
    {
        pdf.Dispose();
    }
}
