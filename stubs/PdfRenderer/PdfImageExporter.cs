// Stands in for the PDF renderer SDK's PdfImageExporter (outside code: its PDF core can't be had here), with
// the members 001's main window calls to print: open a PDF file, count its pages, render a page as an image
// at a resolution. Pages are rendered by the viewer stand-in's document (stubs/PdfViewer: PDFium, through the
// library Docnet.Core loads).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Bytescout.PDFViewer;

public class PdfImageExporter : IDisposable
{
    private PdfDocument document;

    /// <summary>Creates a renderer registered to the given name and key.</summary>
    public PdfImageExporter(string registrationName, string registrationKey)
    {
        this.RegistrationName = registrationName;
        this.RegistrationKey = registrationKey;
    }

    public string RegistrationName { get; }

    public string RegistrationKey { get; }

    /// <summary>The password of an encrypted document, given before OpenFile.</summary>
    public string DocumentPassword { get; set; }

    public void OpenFile(string fileName)
    {
        this.Dispose();
        this.document = PdfDocument.Open(File.ReadAllBytes(fileName), this.DocumentPassword, percent => true);
    }

    public int GetPageCount()
    {
        return this.Document.PageCount;
    }

    /// <summary>Renders the page at the given resolution (dots per inch) on a white background.</summary>
    public Image RenderImage(int pageIndex, float resolution)
    {
        using (Bitmap bitmap = this.Document.Render(pageIndex, resolution / 72.0))
        {
            int width = bitmap.Width, height = bitmap.Height;
            Bitmap result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            result.SetResolution(resolution, resolution);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.Clear(Color.White);
                g.DrawImage(bitmap, 0, 0, width, height);
            }
            return result;
        }
    }

    private PdfDocument Document
    {
        get
        {
            if (this.document == null)
            {
                throw new InvalidOperationException("No document is open.");
            }
            return this.document;
        }
    }

    public void Dispose()
    {
        this.document?.Dispose();
        this.document = null;
    }
}
