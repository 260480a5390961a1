// Stand-in for the PDF SDK reader's image entry (Document.Images): one image that a page draws, read through
// PdfPig. Places are in points from the page's top-left corner; ScaleX/ScaleY are the drawn size in points
// (the image's matrix); Save writes the image as a file of its Format.
using System;
using System.IO;
using System.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Tokens;

internal sealed class EntryRecord
{
    private readonly byte[] data;

    internal EntryRecord(IPdfImage image, int pageIndex, double pageHeight, string name, IndirectReference? reference)
    {
        Name = name;
        PageIndex = pageIndex;
        Width = image.WidthInSamples;
        Height = image.HeightInSamples;
        Left = (float)image.Bounds.Left;
        Top = (float)(pageHeight - image.Bounds.Top);
        Right = (float)image.Bounds.Right;
        Bottom = (float)(pageHeight - image.Bounds.Bottom);
        ScaleX = (float)image.Bounds.Width;
        ScaleY = (float)image.Bounds.Height;
        Rotation = (float)image.Bounds.Rotation;
        BitsPerComponent = image.BitsPerComponent;
        ColorSpace = image.ColorSpaceDetails?.Type.ToString() ?? "";
        HorizontalResolution = ScaleX > 0 ? Width * 72f / ScaleX : 0;
        VerticalResolution = ScaleY > 0 ? Height * 72f / ScaleY : 0;
        IsMask = image.IsImageMask;
        ObjectIndex = (int)(reference?.ObjectNumber ?? -1);
        Key = reference?.ToString() ?? "";
        Length = image.RawMemory.Length;
        image.ImageDictionary.TryGet(NameToken.Filter, out IToken filter);
        Compression = filter is NameToken single ? single.Data
            : filter is ArrayToken several ? string.Join(" ", several.Data.OfType<NameToken>().Select(n => n.Data)) : "";
        // a JPEG or JPEG 2000 stream is a file of its own; other images are written as PNG
        if (Compression.EndsWith("DCTDecode"))
        {
            Format = "jpg";
            data = image.RawMemory.ToArray();
        }
        else if (Compression.EndsWith("JPXDecode"))
        {
            Format = "jp2";
            data = image.RawMemory.ToArray();
        }
        else if (image.TryGetPng(out byte[] png))
        {
            Format = "png";
            data = png;
        }
        else
        {
            Format = "bin";
            data = image.RawMemory.ToArray();
        }
    }

    internal string Name { get; }
    internal string Format { get; }
    internal int PageIndex { get; }
    internal int Width { get; }
    internal int Height { get; }
    internal float Left { get; }
    internal float Top { get; }
    internal float Right { get; }
    internal float Bottom { get; }
    internal float ScaleX { get; }
    internal float ScaleY { get; }
    internal float Rotation { get; }
    internal int BitsPerComponent { get; }
    internal string ColorSpace { get; }
    internal float HorizontalResolution { get; }
    internal float VerticalResolution { get; }
    internal string Compression { get; }
    internal bool IsMask { get; }
    internal int ObjectIndex { get; }
    internal int Length { get; }
    internal string Key { get; }

    internal void Save(string fileName)
    {
        File.WriteAllBytes(fileName, data);
    }

    internal void Save(Stream stream)
    {
        stream.Write(data, 0, data.Length);
    }
}
