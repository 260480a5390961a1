// Stand-in part of the Tesseract wrapper: what both of its families (Tesseract, Tesseract4) hand on to. One
// Tesseract instance of libtesseract.so.5 (Debian's tesseract-ocr) through its C API: init with a data folder
// and languages, the page image, layout analysis, recognition, orientation detection and the result iterator.
using System;
using System.Runtime.InteropServices;
using System.Text;

internal static class TessNative
{
    internal const string Library = "libtesseract.so.5";

    [DllImport(Library)] internal static extern IntPtr TessBaseAPICreate();
    [DllImport(Library)] internal static extern void TessBaseAPIDelete(IntPtr api);
    [DllImport(Library)] internal static extern int TessBaseAPIInit2(IntPtr api, string dataPath, string language, int engineMode);
    [DllImport(Library)] internal static extern int TessBaseAPISetVariable(IntPtr api, string name, string value);
    [DllImport(Library)] internal static extern void TessBaseAPISetPageSegMode(IntPtr api, int mode);
    [DllImport(Library)] internal static extern void TessBaseAPISetImage(IntPtr api, byte[] data, int width, int height, int bytesPerPixel, int bytesPerLine);
    [DllImport(Library)] internal static extern void TessBaseAPISetSourceResolution(IntPtr api, int ppi);
    [DllImport(Library)] internal static extern IntPtr TessBaseAPIAnalyseLayout(IntPtr api);
    [DllImport(Library)] internal static extern int TessBaseAPIRecognize(IntPtr api, IntPtr monitor);
    [DllImport(Library)] internal static extern IntPtr TessBaseAPIGetIterator(IntPtr api);
    [DllImport(Library)] internal static extern int TessBaseAPIDetectOrientationScript(IntPtr api, out int degrees, out float confidence, out IntPtr scriptName, out float scriptConfidence);
    [DllImport(Library)] internal static extern void TessBaseAPIClear(IntPtr api);
    [DllImport(Library)] internal static extern void TessPageIteratorDelete(IntPtr iterator);
    [DllImport(Library)] internal static extern int TessPageIteratorBoundingBox(IntPtr iterator, int level, out int left, out int top, out int right, out int bottom);
    [DllImport(Library)] internal static extern void TessPageIteratorOrientation(IntPtr iterator, out int orientation, out int writingDirection, out int textlineOrder, out float deskewAngle);
    [DllImport(Library)] internal static extern void TessResultIteratorDelete(IntPtr iterator);
    [DllImport(Library)] internal static extern int TessResultIteratorNext(IntPtr iterator, int level);
    [DllImport(Library)] internal static extern IntPtr TessResultIteratorGetUTF8Text(IntPtr iterator, int level);
    [DllImport(Library)] internal static extern float TessResultIteratorConfidence(IntPtr iterator, int level);
    [DllImport(Library)] internal static extern IntPtr TessResultIteratorGetPageIteratorConst(IntPtr iterator);
    [DllImport(Library)] internal static extern void TessDeleteText(IntPtr text);
}

internal sealed class TessApi : IDisposable
{
    private IntPtr handle;

    private TessApi(string dataPath)
    {
        DataPath = dataPath;
        InteropDotNet.LibraryLoader.Instance.Load(TessNative.Library);
        handle = TessNative.TessBaseAPICreate();
    }

    internal string DataPath { get; }

    /// <summary>An instance with the languages ("eng", "eng+deu") of the data folder, or null when they don't load.</summary>
    internal static TessApi Create(string dataPath, string language, int engineMode)
    {
        TessApi api = new TessApi(dataPath);
        if (TessNative.TessBaseAPIInit2(api.handle, dataPath, language, engineMode) == 0)
            return api;
        api.Dispose();
        return null;
    }

    internal bool SetVariable(string name, string value)
    {
        return TessNative.TessBaseAPISetVariable(handle, name, value) != 0;
    }

    /// <summary>Takes the page image (RGB rows) and the page segmentation mode for the next analysis.</summary>
    internal void SetPage(PixImage image, int segMode)
    {
        TessNative.TessBaseAPISetPageSegMode(handle, segMode);
        TessNative.TessBaseAPISetImage(handle, image.Data, image.Width, image.Height, 3, image.Width * 3);
        if (image.Resolution > 0)
            TessNative.TessBaseAPISetSourceResolution(handle, image.Resolution);
    }

    /// <summary>The orientation of the page's first block (Tesseract's 0 up, 1 right, 2 down, 3 left), or -1 with no block.</summary>
    internal int LayoutOrientation()
    {
        IntPtr iterator = TessNative.TessBaseAPIAnalyseLayout(handle);
        if (iterator == IntPtr.Zero)
            return -1;
        TessNative.TessPageIteratorOrientation(iterator, out int orientation, out _, out _, out _);
        TessNative.TessPageIteratorDelete(iterator);
        return orientation;
    }

    /// <summary>Recognizes the page: false when recognition fails. A page with no text has no iterator (zero).</summary>
    internal bool Recognize(out IntPtr iterator)
    {
        bool done = TessNative.TessBaseAPIRecognize(handle, IntPtr.Zero) == 0;
        iterator = done ? TessNative.TessBaseAPIGetIterator(handle) : IntPtr.Zero;
        return done;
    }

    /// <summary>Orientation and script detection: the page's turn clockwise in degrees. It needs an instance of the "osd" model.</summary>
    internal bool DetectOrientation(out int degrees, out float confidence)
    {
        return TessNative.TessBaseAPIDetectOrientationScript(handle, out degrees, out confidence, out _, out _) != 0;
    }

    internal void Clear()
    {
        TessNative.TessBaseAPIClear(handle);
    }

    public void Dispose()
    {
        if (handle != IntPtr.Zero)
            TessNative.TessBaseAPIDelete(handle);
        handle = IntPtr.Zero;
    }
}

/// <summary>The recognized page's elements (words, lines, ...) in reading order, from the first one on.</summary>
internal abstract class TessWords : IDisposable
{
    private IntPtr iterator;

    protected TessWords(IntPtr iterator)
    {
        this.iterator = iterator;
    }

    internal string Text(int level)
    {
        IntPtr text = iterator == IntPtr.Zero ? IntPtr.Zero : TessNative.TessResultIteratorGetUTF8Text(iterator, level);
        if (text == IntPtr.Zero)
            return null;
        int length = 0;
        while (Marshal.ReadByte(text, length) != 0)
            length++;
        byte[] bytes = new byte[length];
        Marshal.Copy(text, bytes, 0, length);
        TessNative.TessDeleteText(text);
        return Encoding.UTF8.GetString(bytes);
    }

    internal float Confidence(int level)
    {
        return iterator == IntPtr.Zero ? 0f : TessNative.TessResultIteratorConfidence(iterator, level);
    }

    /// <summary>The element's box in pixels: left, top, width and height.</summary>
    internal bool Box(int level, out int x, out int y, out int width, out int height)
    {
        x = y = width = height = 0;
        if (iterator == IntPtr.Zero || TessNative.TessPageIteratorBoundingBox(TessNative.TessResultIteratorGetPageIteratorConst(iterator), level, out int left, out int top, out int right, out int bottom) == 0)
            return false;
        x = left;
        y = top;
        width = right - left;
        height = bottom - top;
        return true;
    }

    internal bool Next(int level)
    {
        return iterator != IntPtr.Zero && TessNative.TessResultIteratorNext(iterator, level) != 0;
    }

    public void Dispose()
    {
        if (iterator != IntPtr.Zero)
            TessNative.TessResultIteratorDelete(iterator);
        iterator = IntPtr.Zero;
    }
}
