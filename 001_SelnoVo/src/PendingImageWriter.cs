// Temporary stand-in, until issue 11 brings the renderer (ImageWriter, from stubs/PdfCore): a page of a read
// document prepared for rendering, as PdfAreaExtractor's page images and the OCR preview ask for it: its size in
// points and its picture at a resolution, rendered through stubs/PdfRenderer (PDFium). Delete this file when the
// renderer comes in.
using System;
using System.Drawing;
using System.IO;

internal sealed class ImageWriter : IDisposable
{
    private readonly PdfImageExporter exporter = new PdfImageExporter("", "");
    private readonly string file = Path.GetTempFileName();
    private readonly int pageIndex;

    private ImageWriter(int pageIndex, Document document)
    {
        this.pageIndex = pageIndex;
        using (FileStream copy = File.Create(file))
        {
            document.SourceStream.Position = 0;
            document.SourceStream.CopyTo(copy);
        }
        exporter.OpenFile(file);
        var box = document.GetPdfPage(pageIndex).CropBox.Bounds;
        Width = box.Width;
        Height = box.Height;
    }

    internal static ImageWriter Create(int pageIndex, Document document, ImageUtils.ImageType type)
    {
        return new ImageWriter(pageIndex, document);
    }

    internal double Width { get; }

    internal double Height { get; }

    internal Bitmap Render(float resolution)
    {
        return (Bitmap)exporter.RenderImage(pageIndex, resolution);
    }

    public void Dispose()
    {
        exporter.Dispose();
        File.Delete(file);
    }
}
