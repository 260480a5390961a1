/*
 * Renders the frames of a multi-frame image as a new PDF and draws the recognized words on each
 * page as text. Open must run first: it rewinds the input, decodes the image and creates an empty
 * document. Each DrawOverlays call then appends one page showing frame pageIndex, so pages come
 * out in call order. Save writes the document to the output stream, and Dispose releases the image
 * and the document. With absolute rotation off, the frame pixels and the page size are turned.
 * With it on, the image stays as stored and only the text coordinate system is rotated.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Builds PDF pages from image frames and draws recognized words over them.
/// </summary>
internal class ImagePageStamper : PageStamper, System.IDisposable
{
    private readonly Stream m_input;
    private readonly Stream m_output;
    private readonly string m_textFontPath;
    private readonly bool m_absoluteRotation;
    /// <summary>
    /// Kept open for the object's lifetime, because GetPageImageStream selects a frame from it on
    /// every call.
    /// </summary>
    private Image m_pdfImage;
    private PdfDocument3 m_pdf;

    public Stream InputStream
    {
        get { return m_input; }
    }

    public Stream OutputStream
    {
        get { return m_output; }
    }

    public string FontName
    {
        get { return m_textFontPath; }
    }

    public bool AbsoluteRotation
    {
        get { return m_absoluteRotation; }
    }

    public ImagePageStamper(Stream input, Stream output, string textFontPath, bool absoluteRotation)
    {
        m_input = input;
        m_output = output;
        m_textFontPath = textFontPath;
        m_absoluteRotation = absoluteRotation;
    }

    public void Dispose()
    {
        m_pdfImage.Dispose();
        m_pdf.Dispose();
    }

    private void LoadPdfImage()
    {
        // Rewinds the input so decoding starts at the first byte even if the stream was read
        // before.
        InputStream.Position = 0;
        m_pdfImage = Image.FromStream(InputStream);
    }

    public void Open()
    {
        LoadPdfImage(); 
        m_pdf = new PdfDocument3();
    }

    public void DrawOverlays(int pageIndex, List<OcrWord> words, int rotation)
    {
        float hDpi = m_pdfImage.HorizontalResolution;
        float vDpi = m_pdfImage.VerticalResolution;

        // Converts pixels to PDF points (1/72 inch) through the image DPI; for example, 2480 px at
        // 300 dpi gives 595.2 pt.
        float width = (float)m_pdfImage.Width / hDpi * 72;
        float height = (float)m_pdfImage.Height / vDpi * 72;

        if (!m_absoluteRotation)
        {
            // The frame is rotated to match in this mode, so a quarter turn swaps the page sides;
            // 180 keeps the original size.
            if (rotation == 90 || rotation == 270)
            {
                float b = width;
                width = height;
                height = b;
            }
        }

        PdfPage page = new PdfPage(width, height);
        m_pdf.Pages.Add(page);

        // Pixels are rotated only in relative mode; absolute mode embeds the frame unrotated.
        Stream imageStream = GetPageImageStream(pageIndex, m_absoluteRotation ? 0 : rotation);
        imageStream.Position = 0;
        EncodedImage image = new EncodedImage(imageStream);
        // The image is stretched over the whole page.
        page.Graphics.DrawImage(image, 0, 0, width, height);

        DrawOptions options = new DrawOptions();
        ColorPaint paint = new ColorPaint { Gray = 0f };

        // Turns the coordinate system about the page so the text is drawn rotated over the
        // unrotated image. For 90, it translates by the page width and then rotates 90 degrees.
        // Any other positive angle saves the state without a transform.
        if (m_absoluteRotation && rotation > 0)
        {
            page.Graphics.SaveState();
            switch (rotation)
            {
                case 90:
                    page.Graphics.Translate(page.Width, 0f);
                    page.Graphics.Rotate(90f);
                    break;
                case 180:
                    page.Graphics.Translate(page.Width, page.Height);
                    page.Graphics.Rotate(180f);
                    break;
                case 270:
                    page.Graphics.Translate(0f, page.Height);
                    page.Graphics.Rotate(270f);
                    break;
            }
        }

        foreach (OcrWord word in words)
        {
            PdfFont font;
            if (string.IsNullOrEmpty(FontName))
            {
                // Font size follows the word height with a floor of 4. Helvetica is used when no
                // font path was given.
                font = new PdfFont(Bytescout.PDF.StandardFonts.Helvetica, (float)System.Math.Max(word.Height, 4d));
            }
            else
            {
                font = new PdfFont(FontName, (float)System.Math.Max(word.Height, 4d));
            }

            // Stretches the text so its drawn width equals the word box. For example, a measured
            // width of 50 and a box of 60 gives 120. A text measuring zero width gets 100.
            options.HorizontalScaling = TextScaling.GetHorizontalScale(font, (float)word.Width, word.Text);

            page.Graphics.DrawText(word.Text, font, paint, (float)word.Left, (float)word.Top, options);
        }

        if (m_absoluteRotation)
        {
            if (rotation > 0)
            {
                // Pairs with the SaveState above under the same condition, so every saved state is
                // restored.
                page.Graphics.RestoreState();
            }
        }
    }

    public void Save(bool signingOn)
    {
        m_pdf.Save(OutputStream);
    }

    private Stream GetPageImageStream(int pageIndex, int rotation)
    {
        // Selects the requested frame, then re-encodes it into memory in the image's original
        // format.
        m_pdfImage.SelectActiveFrame(FrameDimension.Page, pageIndex);
        MemoryStream ms = new MemoryStream();
        m_pdfImage.Save(ms, m_pdfImage.RawFormat);
        if (rotation > 0)
        {
            ms.Position = 0;
            using (Image bitmap = Image.FromStream(ms))
            {
                switch (rotation)
                {
                    case 90:
                        // Each angle is undone by turning the opposite way, so 90 uses a
                        // 270-degree clockwise turn and 270 uses a 90-degree one.
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    case 180:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    default:
                        // An angle other than 90, 180 or 270 returns the unrotated stream.
                        return ms;
                }
                MemoryStream newMs = new MemoryStream();
                bitmap.Save(newMs, m_pdfImage.RawFormat);
                // The caller receives the new stream, which is left at its end after Save;
                // DrawOverlays resets its Position before reading.
                ms.Dispose();
                return newMs;
            }
        }
        return ms;
    }
}
