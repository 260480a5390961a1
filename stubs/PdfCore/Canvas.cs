// Stand-in for the PDF SDK writer's page canvas (PdfPage.Canvas): what is drawn on a page (images, with the
// state saved and restored, rotated and moved), in points from the page's top-left corner. The drawing is
// kept and handed to PDFsharp's XGraphics when the page's document is saved (or the page is added to one).
using System;
using System.Collections.Generic;
using PdfSharp.Drawing;

internal sealed class Canvas
{
    private readonly List<Action<XGraphics>> operations = new List<Action<XGraphics>>();

    internal void Save()
    {
        operations.Add(graphics => graphics.Save());
    }

    internal void Restore()
    {
        operations.Add(graphics => graphics.Restore());
    }

    internal void SetRotate(float angle)
    {
        operations.Add(graphics => graphics.RotateTransform(angle));
    }

    internal void SetTranslate(float x, float y)
    {
        operations.Add(graphics => graphics.TranslateTransform(x, y));
    }

    /// <summary>Draws the image at its own size (its resolution's points).</summary>
    internal void DrawImage(EncodedImage image, float x, float y)
    {
        operations.Add(graphics =>
        {
            using (XImage picture = image.ToXImage())
                graphics.DrawImage(picture, x, y);
        });
    }

    internal void DrawImage(EncodedImage image, float x, float y, float width, float height)
    {
        operations.Add(graphics =>
        {
            using (XImage picture = image.ToXImage())
                graphics.DrawImage(picture, x, y, width, height);
        });
    }

    /// <summary>Draws what was drawn so far onto the PDFsharp page.</summary>
    internal void Flush(PdfSharp.Pdf.PdfPage page)
    {
        if (operations.Count == 0)
            return;
        using (XGraphics graphics = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            foreach (var operation in operations)
                operation(graphics);
        operations.Clear();
    }
}
