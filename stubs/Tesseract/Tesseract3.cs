// Stand-in for the Tesseract wrapper's family for Tesseract 3 data (ImageRecognizer calls it): the engine, the
// page it processes, the page's best orientation and its word iterator with boxes and confidences. The work
// is Tesseract's own (TessApi, libtesseract.so.5).
using System;

namespace Tesseract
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

// Tesseract's engine modes: Default takes the data's own
internal enum LegacyEngineMode
{
    Default = 3
}

internal sealed class TesseractEngine : IDisposable
{
    private readonly TessApi api;

    internal TesseractEngine(string dataPath, string language, LegacyEngineMode mode)
    {
        api = TessApi.Create(dataPath, language, (int)mode);
        if (api == null)
            throw new Tesseract.TesseractException("Failed to initialise Tesseract with the language \"" + language + "\" of the data folder \"" + dataPath + "\".");
    }

    // Process: the page of the image, analysed in the segmentation mode
    internal PageProcessor angq(Pix2 image, Tesseract.PageSegMode mode)
    {
        api.SetPage(image, (int)mode);
        return new PageProcessor(api, image);
    }

    // SetVariable
    internal bool anhd(string name, string value)
    {
        return api.SetVariable(name, value);
    }

    public void Dispose()
    {
        api.Dispose();
    }
}

internal sealed class PageProcessor : IDisposable
{
    private readonly TessApi api;
    private readonly Pix2 image;

    internal PageProcessor(TessApi api, Pix2 image)
    {
        this.api = api;
        this.image = image;
    }

    // DetectBestOrientation: Tesseract's orientation detection, which takes the "osd" model of the data folder
    internal void anaq(out Tesseract.Orientation orientation, out float confidence)
    {
        using (TessApi osd = TessApi.Create(api.DataPath, "osd", 0))
        {
            if (osd == null)
                throw new Tesseract.TesseractException("Failed to load osd.traineddata from \"" + api.DataPath + "\".");
            osd.SetPage(image, (int)Tesseract.PageSegMode.OsdOnly);
            if (!osd.DetectOrientation(out int degrees, out confidence))
                throw new Tesseract.TesseractException("Failed to detect the page orientation.");
            orientation = (Tesseract.Orientation)(degrees / 90 % 4);
        }
    }

    // GetIterator: recognizes the page
    internal ResultIterator anam()
    {
        if (!api.Recognize(out IntPtr iterator))
            throw new Tesseract.TesseractException("Failed to recognise the page.");
        return new ResultIterator(iterator);
    }

    public void Dispose()
    {
        api.Clear();
    }
}

// A word's box in pixels: X, Y, Width, Height
internal struct BoundingBox
{
    internal int bubg;
    internal int bubh;
    internal int bubk;
    internal int bubl;
}

internal sealed class ResultIterator : TessWords
{
    internal ResultIterator(IntPtr iterator) : base(iterator)
    {
    }

    // GetText
    internal string anft(Tesseract.PageIteratorLevel level)
    {
        return Text((int)level);
    }

    // GetConfidence
    internal float anfs(Tesseract.PageIteratorLevel level)
    {
        return Confidence((int)level);
    }

    // TryGetBoundingBox
    internal bool anbc(Tesseract.PageIteratorLevel level, out BoundingBox box)
    {
        return Box((int)level, out box.bubg, out box.bubh, out box.bubk, out box.bubl);
    }

    // Next
    internal bool anav(Tesseract.PageIteratorLevel level)
    {
        return Next((int)level);
    }
}
