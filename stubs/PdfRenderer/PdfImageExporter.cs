// Stands in for the PDF renderer SDK's PdfImageExporter (outside code: its PDF core can't be had here), with
// the members 001's main window calls to print: open a PDF file, count its pages, render a page as an image
// at a resolution. Pages are rendered through Docnet.Core (PDFium).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;

public class PdfImageExporter : IDisposable
{
    private byte[] data;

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
        this.data = File.ReadAllBytes(fileName);
        using (DocLib.Instance.GetDocReader(this.data, this.DocumentPassword, new PageDimensions(1.0)))
        {
        }
    }

    public int GetPageCount()
    {
        using (IDocReader reader = this.OpenReader(1.0))
        {
            return reader.GetPageCount();
        }
    }

    /// <summary>Renders the page at the given resolution (dots per inch) on a white background.</summary>
    public Image RenderImage(int pageIndex, float resolution)
    {
        using (IDocReader reader = this.OpenReader(resolution / 72.0))
        using (IPageReader page = reader.GetPageReader(pageIndex))
        {
            int width = page.GetPageWidth(), height = page.GetPageHeight();
            byte[] bgra = page.GetImage(RenderFlags.RenderAnnotations);
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(bgra, y * width * 4, bits.Scan0 + y * bits.Stride, width * 4);
                }
                bitmap.UnlockBits(bits);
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
    }

    private IDocReader OpenReader(double scale)
    {
        if (this.data == null)
        {
            throw new InvalidOperationException("No document is open.");
        }
        return DocLib.Instance.GetDocReader(this.data, this.DocumentPassword, new PageDimensions(scale));
    }

    public void Dispose()
    {
        this.data = null;
    }
}
