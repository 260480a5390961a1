// Stand-in for the PDF SDK's page renderer (ImageWriter, outside code). In the SDK it is a kind of the page
// that 001's layout stage reads (LayoutEngine, own code: 001's code hands ImageWriter pages on as
// LayoutEngine and names 001's ImageUtils.ImageType in its factory), so this file sits with the PdfCore
// stand-in but is compiled into 001 (SelnoVo.csproj; PdfCore.csproj leaves the Rendering folder out). The
// drawing is PdfCore's PdfiumDocument (PDFium through Docnet.Core).
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal class ImageWriter : LayoutEngine
{
    private readonly int pageIndex;
    private readonly SizeF shownSize;
    private RectangleF area = RectangleF.Empty;

    internal ImageWriter(int pageIndex, Document document, ImageUtils.ImageType type) : base(pageIndex, document)
    {
        this.pageIndex = pageIndex;
        imageType = type;
        shownSize = document.Raster.GetPageSize(pageIndex);
    }

    internal static ImageWriter Create(int pageIndex, Document document, ImageUtils.ImageType type)
    {
        return new ImageWriter(pageIndex, document, type);
    }

    // the writer of a layout page (its page index)
    internal static ImageWriter Create(LayoutEngine page, Document document, ImageUtils.ImageType type)
    {
        return new ImageWriter(page.PageIndex, document, type);
    }

    internal static ImageWriter[] CreatePages(Document document, ImageUtils.ImageType type)
    {
        ImageWriter[] pages = new ImageWriter[document.PageCount];
        for (int i = 0; i < pages.Length; i++)
            pages[i] = new ImageWriter(i, document, type);
        return pages;
    }

    // whether the page's items are read again before a render (PDFium reads the page at each render)
    internal bool RebuildRequested;

    internal bool RenderTextObjects = true;
    internal bool RenderImageObjects = true;
    internal bool RenderVectorObjects = true;
    internal bool DisableBeziers;
    // whether the page's annotations (form fields aside) and its form fields are drawn
    internal bool RenderAnnotations;
    internal bool RenderFormFields;

    /// <summary>The width in pixels that the page (or its area) is drawn at; 0: the target image's width.</summary>
    internal int OutputWidth;

    // the colour spaces and resampling of the output: PDFium draws RGB
    internal ColorSpace FillColorSpace;
    internal ColorSpace StrokeColorSpace;
    internal ColorSpace ImageColorSpace;
    internal ResamplingMode Resampling;

    // the area drawn (qtw: only the area set by qyo; brgo: keep it when the area is reset)
    internal bool qtw;
    internal bool brgo;

    /// <summary>The width and height in points of what is drawn: the page as shown, or its area.</summary>
    internal double Width => qtw && !area.IsEmpty ? area.Width : shownSize.Width;

    internal double Height => qtw && !area.IsEmpty ? area.Height : shownSize.Height;

    // The OCR service's names: the colour spaces, the smoothing of images, lines and text, and the size in points
    // of what Render draws: the content area (LayoutEngine's, PDF space), or the page as shown when it is whole.
    internal ColorSpace ObjectsColorSpace { set { FillColorSpace = value; } }
    internal ColorSpace SurfaceColorSpace { set { StrokeColorSpace = value; } }
    internal ColorSpace PrintColorSpace { set { ImageColorSpace = value; } }
    internal bool SmoothImages { set { InterpolationQuality = value ? ColorSpace.HighQuality : ColorSpace.Rgb; } }
    internal bool SmoothLines { set { SmoothingQuality = value ? ColorSpace.HighQuality : ColorSpace.Rgb; } }
    internal bool SmoothText { set { TextQuality = value ? ColorSpace.HighQuality : ColorSpace.Rgb; } }

    private bool HasContentArea => ContentLeft != 0d || BottomMargin != 0d || ContentWidth != brgu || ContentHeight != brgv;

    internal double PageWidth => HasContentArea ? ContentWidth - ContentLeft : shownSize.Width;

    internal double PageHeight => HasContentArea ? ContentHeight - BottomMargin : shownSize.Height;

    /// <summary>Draws the content area (or the whole page) as RenderPage does.</summary>
    internal void Render(ref Graphics graphics, ref Bitmap image)
    {
        if (HasContentArea)
        {
            qyo(ContentLeft, brgv - ContentHeight, ContentWidth - ContentLeft, ContentHeight - BottomMargin);
            qtw = true;
        }
        RenderPage(ref graphics, ref image);
    }

    /// <summary>Sets the area drawn, in points from the shown page's top-left corner.</summary>
    internal void qyo(double left, double top, double width, double height)
    {
        area = new RectangleF((float)left, (float)top, (float)width, (float)height);
    }

    internal void qyq()
    {
        area = RectangleF.Empty;
    }

    /// <summary>The page's size in points as shown, or (ignoreCropBox) its media box.</summary>
    internal RectangleF qyj(bool ignoreCropBox)
    {
        if (!ignoreCropBox)
            return new RectangleF(PointF.Empty, shownSize);
        var media = Context.GetPdfPage(pageIndex).MediaBox.Bounds;
        bool turned = brgw % 180 != 0;
        return new RectangleF(0f, 0f, (float)(turned ? media.Height : media.Width), (float)(turned ? media.Width : media.Height));
    }

    /// <summary>Draws the page (or its area) onto the image through its graphics, at the image's width (or
    /// OutputWidth), over what the image holds. The kinds of objects that are off are left out; with
    /// InvertColors the colours are inverted (the night mode).</summary>
    internal void RenderPage(ref Graphics graphics, ref Bitmap image)
    {
        int width = OutputWidth > 0 ? OutputWidth : image.Width;
        int height = System.Math.Max(1, (int)System.Math.Round(width * Height / Width));
        PageObjects keep = PageObjects.Other | (RenderTextObjects ? PageObjects.Text : 0) | (RenderImageObjects ? PageObjects.Images : 0)
            | (RenderVectorObjects ? PageObjects.Paths : 0) | (RenderVectorObjects && !DisableBeziers ? PageObjects.Curves : 0)
            | (RenderAnnotations ? PageObjects.Annotations : 0) | (RenderFormFields ? PageObjects.FormFields : 0);
        int flags = (TextQuality != ColorSpace.HighQuality ? Pdfium.NoSmoothText : 0) | (InterpolationQuality != ColorSpace.HighQuality ? Pdfium.NoSmoothImage : 0)
            | (SmoothingQuality != ColorSpace.HighQuality ? Pdfium.NoSmoothPath : 0);
        using (Bitmap layer = new Bitmap(width, height, PixelFormat.Format32bppArgb))
        {
            CheckCancellation();
            Context.Raster.Render(pageIndex, layer, qtw ? area : RectangleF.Empty, keep, -1, flags);
            if (InvertColors)
                Invert(layer);
            graphics.DrawImage(layer, new Rectangle(0, 0, width, height));
        }
        currentOffset = 100d;
        CheckCancellation();
    }

    private static void Invert(Bitmap layer)
    {
        BitmapData bits = layer.LockBits(new Rectangle(0, 0, layer.Width, layer.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
        byte[] pixels = new byte[bits.Stride * layer.Height];
        Marshal.Copy(bits.Scan0, pixels, 0, pixels.Length);
        for (int i = 0; i < pixels.Length; i += 4)
        {
            pixels[i] = (byte)(255 - pixels[i]);
            pixels[i + 1] = (byte)(255 - pixels[i + 1]);
            pixels[i + 2] = (byte)(255 - pixels[i + 2]);
        }
        Marshal.Copy(pixels, 0, bits.Scan0, pixels.Length);
        layer.UnlockBits(bits);
    }
}
