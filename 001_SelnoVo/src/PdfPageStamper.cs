/*
 * Adds recognized words as text over the existing pages of a PDF read from the input stream. Open
 * loads the document from the start of the input. Each DrawOverlays call edits page pageIndex in
 * place, setting its display rotation and drawing text, so pages can be handled in any order. Save
 * writes the whole document to the output stream. Dispose releases the document and does nothing
 * if Open never ran.
 */
using System.IO;

/// <summary>
/// Draws recognized words over the pages of a loaded PDF document.
/// </summary>
internal class PdfPageStamper : PageStamper, System.IDisposable
{
    private readonly Stream m_input;
    private readonly Stream m_output;
    private readonly string m_textFontPath;
    private readonly bool m_absoluteRotation;
    /// <summary>
    /// Null until Open loads the document.
    /// </summary>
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

    public PdfPageStamper(Stream input, Stream output, string textFontPath, bool absoluteRotation)
    {
        m_input = input;
        m_output = output;
        m_textFontPath = textFontPath;
        m_absoluteRotation = absoluteRotation;
    }

    public void Dispose()
    {
        if (m_pdf != null)
        {
            m_pdf.Dispose();
        }
    }

    private void LoadPdf()
    {
        InputStream.Position = 0;
        m_pdf = new PdfDocument3(InputStream);
    }

    public void Open()
    {
        LoadPdf();
    }

    public void DrawOverlays(int pageIndex, System.Collections.Generic.List<OcrWord> words, int rotation)
    {
        PdfPage page = m_pdf.Pages[pageIndex];

        DrawOptions options = new DrawOptions();
        ColorPaint paint = new ColorPaint();
        paint.Gray = 0f;

        // The detected angle is subtracted from the page's own rotation. For example, page
        // rotation 0 and detected 90 give 270, while page rotation 90 and detected 90 give 0. In
        // relative mode the page rotation is set to this result; in absolute mode the page keeps
        // its rotation and only the drawing is transformed.
        int currentRotation = IntFromPageRotation(page.Rotation);
        int actualRotation = AbsoluteRotation ? currentRotation : (360 - rotation + currentRotation) % 360;
        // An input above 360 makes the value negative, for example 450 gives -90. Such a value
        // matches no case below and maps to no rotation.
        int transformRotation = (360 - rotation + currentRotation) % 360;
        page.Rotation = PageRotationFromInt(actualRotation);
        // Each case moves the origin to a page corner and turns the axes so the word coordinates
        // land on the rotated content. The angles mirror those used in ImagePageStamper.
        if (transformRotation != 0)
        {
            page.Graphics.SaveState();
            switch (transformRotation)
            {
                case 90:
                    page.Graphics.Translate(0f, page.Height);
                    page.Graphics.Rotate(270f);
                    break;
                case 180:
                    page.Graphics.Translate(page.Width, page.Height);
                    page.Graphics.Rotate(180f);
                    break;
                case 270:
                    page.Graphics.Translate(page.Width, 0f);
                    page.Graphics.Rotate(90f);
                    break;
            }
        }

        foreach (OcrWord word in words)
        {
            // A word is skipped only when all three checks agree: it is whitespace, contains only
            // control characters and has no glyphs.
            if (!GlyphChecks.IsWhiteSpace(word.Text) || !TextInspector.IsControlOnly(word.Text) || TextInspector.CountGlyphs(word.Text) != 0)
            {
                PdfFont font;
                if (string.IsNullOrEmpty(FontName))
                {
                    font = new PdfFont(Bytescout.PDF.StandardFonts.Helvetica, (float)System.Math.Max(word.Height, 4d));
                }
                else
                {
                    font = new PdfFont(FontName, (float)System.Math.Max(word.Height, 4d));
                }
                // Stretches the text so its drawn width equals the OCR box width.
                options.HorizontalScaling = TextScaling.GetHorizontalScale(font, (float)word.Width, word.Text);
                page.Graphics.DrawText(word.Text, font, paint, (float)word.Left, (float)word.Top, options);
            }
        }

        if (transformRotation != 0)
        {
            page.Graphics.RestoreState(); // Restore graphics state to what it was before translations and rotation
        }
    }

    public void Save(bool signingOn)
    {
        m_pdf.Save(OutputStream);
    }

    /// <summary>
    /// Any angle other than 90, 180 or 270, including negative values, becomes no rotation.
    /// </summary>
    private PageRotation PageRotationFromInt(int angle)
    {
        switch (angle)
        {
            case 90:
                return PageRotation.By90;
            case 180:
                return PageRotation.By180;
            case 270:
                return PageRotation.By270;
            default:
                return PageRotation.None;
        }
    }

    /// <summary>
    /// Inverse of PageRotationFromInt; an unknown enum value reads as 0.
    /// </summary>
    private int IntFromPageRotation(PageRotation rotation)
    {
        switch (rotation)
        {
            case PageRotation.By90:
                return 90;
            case PageRotation.By180:
                return 180;
            case PageRotation.By270:
                return 270;
            default:
                return 0;
        }
    }
}
