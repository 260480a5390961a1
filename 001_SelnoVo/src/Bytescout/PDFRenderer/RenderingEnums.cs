// The value types of the renderer's options. The orders of OutputFormat and TIFFCompression are those of the raster
// panel's lists (PdfExportOptionsControl casts the selected index); the other version's panels
// (SelnoVo/PropertiesConvertToRasterImage.cs) list them readably in the same places.
namespace Bytescout.PDFRenderer
{
    internal enum OutputFormat
    {
        BMP,
        JPEG,
        PNG,
        TIFF,
        GIF
    }

    internal enum TIFFCompression
    {
        LZW,
        CCITT4,
        CCITT3,
        RLE,
        JPEG,
        None
    }

    /// <summary>Quality of text, vector and image drawing; HighQuality is the renderer's ColorSpace.HighQuality.</summary>
    internal enum GraphicsTransformationQuality
    {
        HighSpeed,
        HighQuality,
        None,
        Default
    }

    internal enum ImageBitsPerPixel
    {
        BPP1,
        BPP8,
        BPP24,
        BPP32
    }

    internal enum OneBitConversionAlgorithm
    {
        OtsuThreshold,
        BayerOrderedDithering,
        OrderedDither = BayerOrderedDithering
    }

    internal enum FontHintingMode
    {
        Default,
        Stronger,
        None
    }

    /// <summary>The rotation of an output image, as System.Drawing.RotateFlipType (Rotate180FlipXY is no change).</summary>
    internal enum RotateFlipType
    {
        RotateNoneFlipNone = 0,
        Rotate90FlipNone = 1,
        Rotate180FlipNone = 2,
        Rotate270FlipNone = 3,
        RotateNoneFlipX = 4,
        Rotate90FlipX = 5,
        Rotate180FlipX = 6,
        Rotate270FlipX = 7,
        Rotate180FlipXY = 0,
        Rotate270FlipXY = 1,
        RotateNoneFlipXY = 2,
        Rotate90FlipXY = 3,
        Rotate180FlipY = 4,
        Rotate270FlipY = 5,
        RotateNoneFlipY = 6,
        Rotate90FlipY = 7
    }
}
