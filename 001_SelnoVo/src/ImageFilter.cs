// One image preprocessing filter that the extraction engine applies before OCR: its kind and its argument (brih).
using System.Collections.Generic;
using Bytescout.PDFExtractor;
using PDFCore.Converter;

internal class ImageFilter
{
    internal ImageFilter(ImageProcessingFilterType type, FilterParams arguments)
    {
        this.Type = type;
        this.brih = arguments;
    }

    internal ImageProcessingFilterType Type { get; }

    internal FilterParams brih;
}

// A panel that takes the filters the dialog (ImagePreprocessingFiltersForm) applies.
internal interface IContainerHost
{
    void fqx(List<ImageFilter> filters);
}

namespace Bytescout.PDFExtractor
{
    // The filter kinds, named as the callers name them.
    internal enum ImageProcessingFilterType
    {
        Deskew,
        Dilate,
        RemoveVerticalLines,
        RemoveHorizontalLines,
        Median,
        Gamma,
        Contrast,
        Grayscale,
        Invert,
        Scale,
        Fit,
        Brightness
    }
}

namespace PDFCore.Converter
{
    // A filter's argument; rkg gives a copy. Brightness: the amount the brightness filter adds to each channel.
    internal class FilterParams
    {
        internal int Brightness;

        internal FilterParams rkg()
        {
            return (FilterParams)this.MemberwiseClone();
        }
    }

    // the median filter's window, Size pixels square
    internal class MedianParams : FilterParams
    {
        internal int Size = 3;
    }

    internal class GammaParams : FilterParams
    {
        internal GammaParams(double value)
        {
            this.bria = value;
        }

        internal double bria;
    }

    internal class ContrastParams : FilterParams
    {
        internal ContrastParams(int value)
        {
            this.brib = value;
        }

        internal int brib;
    }

    internal class ScaleParams : FilterParams
    {
        internal ScaleParams(double value)
        {
            this.brid = value;
        }

        internal double brid;

        // how the scaled image is resampled
        internal System.Drawing.Drawing2D.InterpolationMode Mode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
    }

    internal class FitParams : FilterParams
    {
        internal FitParams(int value)
        {
            this.brif = value;
        }

        internal int brif;

        internal System.Drawing.Drawing2D.InterpolationMode Mode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
    }
}
