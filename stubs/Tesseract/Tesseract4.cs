// Stand-in for the Tesseract wrapper's family for Tesseract 4 and later data (PageRenderer3 calls it): the
// engine, the page it processes, the page's layout orientation and its word iterator with boxes and
// confidences. The work is Tesseract's own (TessApi, libtesseract.so.5).
using System;

namespace Tesseract4
{
    // Tesseract's page segmentation modes
    internal enum PageSegMode
    {
        OsdOnly,
        AutoOsd,
        AutoOnly,
        Auto,
        SingleColumn,
        SingleBlockVertText,
        SingleBlock,
        SingleLine,
        SingleWord,
        CircleWord,
        SingleChar,
        SparseText,
        SparseTextOsd,
        RawLine
    }

    internal enum PageIteratorLevel
    {
        Block,
        Para,
        TextLine,
        Word,
        Symbol
    }

    // Where the page's top points in the image
    internal enum Orientation
    {
        PageUp,
        PageRight,
        PageDown,
        PageLeft
    }

    internal class TesseractException : Exception
    {
        internal TesseractException(string message) : base(message)
        {
        }
    }
}

// Tesseract's engine modes: Default takes the data's own (LSTM where it has it)
internal enum EngineMode
{
    Default = 3
}

internal sealed class TesseractEngine4 : IDisposable
{
    private readonly TessApi api;

    internal TesseractEngine4(string dataPath, string language, EngineMode mode)
    {
        api = TessApi.Create(dataPath, language, (int)mode);
        if (api == null)
            throw new Tesseract4.TesseractException("Failed to initialise Tesseract with the language \"" + language + "\" of the data folder \"" + dataPath + "\".");
    }

    // Process: the page of the image, analysed in the segmentation mode
    internal PageProcessor4 ansq(Tesseract4.Pix image, Tesseract4.PageSegMode mode)
    {
        api.SetPage(image, (int)mode);
        return new PageProcessor4(api);
    }

    // SetVariable
    internal bool antd(string name, string value)
    {
        return api.SetVariable(name, value);
    }

    public void Dispose()
    {
        api.Dispose();
    }
}

internal sealed class PageProcessor4 : IDisposable
{
    private readonly TessApi api;

    internal PageProcessor4(TessApi api)
    {
        this.api = api;
    }

    // AnalyseLayout
    internal PageLayout4 anob()
    {
        int orientation = api.LayoutOrientation();
        if (orientation < 0)
            throw new Tesseract4.TesseractException("No text block found on the page.");
        return new PageLayout4((Tesseract4.Orientation)orientation);
    }

    // GetIterator: recognizes the page
    internal ResultIterator4 anoc()
    {
        if (!api.Recognize(out IntPtr iterator))
            throw new Tesseract4.TesseractException("Failed to recognise the page.");
        return new ResultIterator4(iterator);
    }

    public void Dispose()
    {
        api.Clear();
    }
}

internal sealed class PageLayout4
{
    private readonly Tesseract4.Orientation orientation;

    internal PageLayout4(Tesseract4.Orientation orientation)
    {
        this.orientation = orientation;
    }

    // GetProperties
    internal OrientationResult anox()
    {
        return new OrientationResult { bubz = orientation };
    }
}

internal sealed class OrientationResult
{
    // Orientation
    internal Tesseract4.Orientation bubz;
}

// A word's box in pixels: X, Y, Width, Height
internal struct BoundingBox4
{
    internal int bucz;
    internal int buda;
    internal int budd;
    internal int bude;
}

internal sealed class ResultIterator4 : TessWords
{
    internal ResultIterator4(IntPtr iterator) : base(iterator)
    {
    }

    // GetText
    internal string anrd(Tesseract4.PageIteratorLevel level)
    {
        return Text((int)level);
    }

    // GetConfidence
    internal float anrc(Tesseract4.PageIteratorLevel level)
    {
        return Confidence((int)level);
    }

    // TryGetBoundingBox
    internal bool anov(Tesseract4.PageIteratorLevel level, out BoundingBox4 box)
    {
        return Box((int)level, out box.bucz, out box.buda, out box.budd, out box.bude);
    }

    // Next
    internal bool anoo(Tesseract4.PageIteratorLevel level)
    {
        return Next((int)level);
    }
}
