// Stand-in for the PDF SDK writer's page canvas (PdfPage.Canvas): draws onto a page through PDFsharp's
// XGraphics, in points from the page's top-left corner. What is drawn goes into the page's content when the
// document is saved (PdfDocument3.FlushCanvases). bgzo draws text with its baseline's left end at (x, y); DrawText draws the invisible text of the OCR layer.
using System;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;

internal sealed class Canvas : IDisposable
{
    private readonly XGraphics graphics;
    private readonly System.Collections.Generic.Stack<XGraphicsState> states = new System.Collections.Generic.Stack<XGraphicsState>();

    internal Canvas(PdfSharp.Pdf.PdfPage page)
    {
        FontResolver.Install();
        graphics = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append);
    }

    internal void SaveState()
    {
        states.Push(graphics.Save());
    }

    internal void RestoreState()
    {
        if (states.Count > 0)
            graphics.Restore(states.Pop());
    }

    internal void Rotate(float degrees)
    {
        graphics.RotateTransform(degrees);
    }

    internal void Translate(float x, float y)
    {
        graphics.TranslateTransform(x, y);
    }

    internal void FillRectangle(ColorPaint paint, RectangleF rectangle)
    {
        graphics.DrawRectangle(new XSolidBrush(paint.Color), rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
    }

    // the image at its own size (the points of its resolution)
    internal void DrawImage(EncodedImage image, float x, float y)
    {
        using (MemoryStream stream = new MemoryStream(image.Data))
        using (XImage picture = XImage.FromStream(stream))
            graphics.DrawImage(picture, x, y);
    }

    internal void DrawImage(EncodedImage image, float x, float y, float width, float height)
    {
        using (MemoryStream stream = new MemoryStream(image.Data))
        using (XImage picture = XImage.FromStream(stream))
            graphics.DrawImage(picture, x, y, width, height);
    }

    internal void bgzo(string text, PdfFont font, ColorPaint paint, float x, float y, DrawOptions options)
    {
        graphics.DrawString(text, font.Font, new XSolidBrush(paint.Color), x, y, XStringFormats.BaseLineLeft);
    }

    // The searchable layer's text: invisible (rendering mode 3), its top-left corner at (x, y), stretched across by
    // the options' HorizontalScaling (percent).
    internal void DrawText(string text, PdfFont font, ColorPaint paint, float x, float y, DrawOptions options)
    {
        XGraphicsState state = graphics.Save();
        graphics.TranslateTransform(x, y);
        graphics.ScaleTransform(options.HorizontalScaling / 100f, 1f);
        graphics.Internals.ContentStringBuilder.Append("3 Tr\n");
        graphics.DrawString(text, font.Font, new XSolidBrush(paint.Color), 0, 0, XStringFormats.TopLeft);
        graphics.Restore(state);
    }

    public void Dispose()
    {
        graphics.Dispose();
    }
}
