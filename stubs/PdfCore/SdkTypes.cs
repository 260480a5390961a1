// Stand-in for small types of the PDF SDK (outside code) that 001's layout stage names: a document's source
// mode, the colour/quality setting and image resampling of its renderer, the blend modes of its graphics state and its parsing error.
using System;

/// <summary>Where a document's pages come from.</summary>
internal enum ContextMode
{
    Pdf,
    Image,
    Raster,
    Lines
}

internal enum ColorSpace
{
    Rgb,
    HighQuality
}

/// <summary>How a renderer resamples images.</summary>
internal enum ResamplingMode
{
    Default,
    Averaging
}

internal class PdfSyntaxException : Exception
{
    public PdfSyntaxException(string message, Exception inner) : base(message, inner) { }
}

namespace PDFCore.Rendering
{
    internal enum PDFBlendModes
    {
        Normal,
        Multiply
    }
}
