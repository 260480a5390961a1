// Stand-in for the PDF SDK's page reader (outside code, the content side of its Document): what one page
// draws, read through PdfPig. Text comes as runs (the letters of one show-text operation, with their
// advances, the gaps between them, font, size, direction and colours), paths as painted shapes in PDF
// space, images as their placed rectangles. Each carries its place in the page's drawing order.
// 001's layout stage (LayoutEngine) turns them into its own items.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Graphics.Colors;
using UglyToad.PdfPig.Graphics.Operations;
using UglyToad.PdfPig.Graphics.Operations.SpecialGraphicsState;
using UglyToad.PdfPig.Graphics.Operations.TextObjects;
using UglyToad.PdfPig.Graphics.Operations.TextShowing;
using UglyToad.PdfPig.Graphics.Operations.TextState;
using UglyToad.PdfPig.Tokens;

internal sealed class PageContent : IDisposable
{
    // crop box in PDF space (points, y up)
    internal readonly double Width, Height, OriginX, OriginY;
    internal readonly int Rotation;
    internal readonly List<TextRun> Runs = new List<TextRun>();
    internal readonly List<PathShape> Paths = new List<PathShape>();
    internal readonly List<ImageShape> Images = new List<ImageShape>();

    internal PageContent(Document document, int pageIndex)
    {
        Page page = document.GetPdfPage(pageIndex);
        PdfRectangle crop = page.CropBox.Bounds;
        Width = crop.Width;
        Height = crop.Height;
        OriginX = crop.Left;
        OriginY = crop.Bottom;
        Rotation = page.Rotation.Value;

        // Drawing order: the index of each show-text, path-painting and image operation of the page.
        var textOps = new List<int>();
        var pathOps = new List<int>();
        var imageOps = new List<int>();
        // for each show-text operation: its codes, the font that Tf set (q/Q keep it), whether it begins a text object
        var textCodes = new List<byte[]>();
        var textFonts = new List<NameToken>();
        var textStarts = new List<bool>();
        var fontStack = new Stack<NameToken>();
        NameToken currentFont = null;
        bool begun = false;
        int index = 0;
        foreach (var operation in page.Operations)
        {
            switch (operation)
            {
                case SetFontAndSize tf: currentFont = tf.Font; break;
                case Push _: fontStack.Push(currentFont); break;
                case Pop _: currentFont = fontStack.Count > 0 ? fontStack.Pop() : currentFont; break;
                case BeginText _: begun = true; break;
            }
            switch (operation.Operator)
            {
                case "Tj": case "TJ": case "'": case "\"":
                    textCodes.Add(Codes(operation));
                    textFonts.Add(currentFont);
                    textStarts.Add(begun);
                    begun = false;
                    textOps.Add(index); break;
                case "S": case "s": case "f": case "F": case "f*": case "B": case "B*": case "b": case "b*":
                    pathOps.Add(index); break;
                case "Do": case "BI":
                    imageOps.Add(index); break;
            }
            index++;
        }
        int Order(List<int> ops, int k) => k < ops.Count ? ops[k] : index + k;
        // where each operation stands in the content streams (for the tools that remove content)
        var spans = new ContentSpans(document, page.Dictionary);
        OperationSpan Span(List<OperationSpan> list, int k) => k >= 0 && k < list.Count ? list[k] : null;

        var spaceWidths = new Dictionary<string, double>();
        foreach (Letter letter in page.Letters)
        {
            if (letter.Value == " " && letter.FontSize > 0 && letter.PointSize > 0 && !spaceWidths.ContainsKey(letter.FontName ?? ""))
                spaceWidths[letter.FontName ?? ""] = letter.Width / letter.PointSize;
        }
        foreach (var sequence in page.Letters.GroupBy(l => l.TextSequence))
        {
            List<Letter> letters = sequence.ToList();
            Letter first = letters[0];
            double size = first.FontSize > 0 ? first.FontSize : first.PointSize;
            var run = new TextRun
            {
                Order = Order(textOps, sequence.Key - 1),
                Span = Span(spans.Text, sequence.Key - 1),
                FontSize = size,
                Scale = first.PointSize > 0 && size > 0 ? first.PointSize / size : 1,
                X = first.StartBaseLine.X,
                Y = first.StartBaseLine.Y,
                Fill = ToColor(first.FillColor ?? first.Color),
                Stroke = ToColor(first.StrokeColor),
                RenderMode = (int)first.RenderingMode,
                Font = document.RegisterFont(first, spaceWidths)
            };
            int op = sequence.Key - 1;
            if (op >= 0 && op < textCodes.Count)
            {
                run.Codes = textCodes[op];
                run.NewTextObject = textStarts[op];
                if (run.Font.Entry == null && textFonts[op] != null)
                    run.Font.Entry = document.GetEntry(FontReference(document, page.Dictionary, textFonts[op].Data));
            }
            PdfPoint end = letters[letters.Count - 1].EndBaseLine;
            run.Angle = Math.Abs(end.X - run.X) + Math.Abs(end.Y - run.Y) > 1e-6
                ? Math.Atan2(end.Y - run.Y, end.X - run.X)
                : Math.Atan2(first.EndBaseLine.Y - first.StartBaseLine.Y, first.EndBaseLine.X - first.StartBaseLine.X);
            double cos = Math.Cos(run.Angle), sin = Math.Sin(run.Angle);
            for (int i = 0; i < letters.Count; i++)
            {
                Letter letter = letters[i];
                string value = letter.Value ?? "";
                double gap = 0;
                if (i < letters.Count - 1)
                {
                    PdfPoint next = letters[i + 1].StartBaseLine;
                    gap = (next.X - letter.EndBaseLine.X) * cos + (next.Y - letter.EndBaseLine.Y) * sin;
                }
                if (value.Length == 0)
                {
                    // a letter with no text adds its advance to the gap before the next one
                    if (run.Gaps.Count > 0)
                        run.Gaps[run.Gaps.Count - 1] += letter.Width + gap;
                    continue;
                }
                // one entry per character: a ligature's advance is shared among its characters
                for (int c = 0; c < value.Length; c++)
                {
                    run.Glyphs.Add(value[c]);
                    run.Widths.Add(letter.Width / value.Length);
                    run.Gaps.Add(c == value.Length - 1 ? gap : 0);
                }
            }
            if (run.Glyphs.Count > 0)
            {
                run.Gaps[run.Gaps.Count - 1] = 0;
                Runs.Add(run);
            }
        }

        int pathIndex = 0;
        foreach (var path in page.Paths)
        {
            if (!path.IsFilled && !path.IsStroked)
                continue;
            var shape = new PathShape
            {
                Span = Span(spans.Paths, pathIndex),
                Order = Order(pathOps, pathIndex++),
                Filled = path.IsFilled,
                Stroked = path.IsStroked,
                EvenOdd = path.FillingRule == FillingRule.EvenOdd,
                Fill = ToColor(path.FillColor),
                Stroke = ToColor(path.StrokeColor),
                LineWidth = (double)path.LineWidth,
                Cap = (int)path.LineCapStyle,
                Join = (int)path.LineJoinStyle
            };
            if (path.LineDashPattern.HasValue && path.LineDashPattern.Value.Array.Count > 0)
            {
                var dash = path.LineDashPattern.Value;
                shape.Dash = dash.Array.Select(v => (float)v).Concat(new[] { (float)dash.Phase }).ToArray();
            }
            foreach (PdfSubpath subpath in path)
            {
                shape.Path.StartFigure();
                foreach (var command in subpath.Commands)
                {
                    if (command is PdfSubpath.Line line)
                        shape.Path.AddLine(ToPoint(line.From), ToPoint(line.To));
                    else if (command is PdfSubpath.CubicBezierCurve curve)
                        shape.Path.AddBezier(ToPoint(curve.StartPoint), ToPoint(curve.FirstControlPoint), ToPoint(curve.SecondControlPoint), ToPoint(curve.EndPoint));
                    else if (command is PdfSubpath.Close)
                        shape.Path.CloseFigure();
                }
            }
            Paths.Add(shape);
        }

        int imageIndex = 0;
        foreach (var image in page.GetImages())
        {
            PdfRectangle bounds = image.Bounds;
            Images.Add(new ImageShape
            {
                Span = Span(spans.Images, imageIndex),
                Order = Order(imageOps, imageIndex++),
                Image = image,
                Bounds = new RectangleF((float)bounds.Left, (float)bounds.Bottom, (float)bounds.Width, (float)bounds.Height)
            });
        }
    }

    public void Dispose()
    {
        foreach (PathShape shape in Paths)
            shape.Path.Dispose();
    }

    private static PointF ToPoint(PdfPoint point) => new PointF((float)point.X, (float)point.Y);

    // the codes that a show-text operation shows
    private static byte[] Codes(IGraphicsStateOperation operation)
    {
        switch (operation)
        {
            case ShowText tj: return Codes(tj.Bytes.ToArray(), tj.Text);
            case MoveToNextLineShowText quote: return Codes(quote.Bytes.ToArray(), quote.Text);
            case MoveToNextLineShowTextWithSpacing quotes: return Codes(quotes.Bytes.ToArray(), quotes.Text);
            case ShowTextsWithPositioning array:
                return array.Array.SelectMany(item => item is HexToken hex ? hex.Bytes.ToArray() : item is StringToken text ? text.GetBytes() : new byte[0]).ToArray();
            default: return new byte[0];
        }
    }

    // the operation's bytes, or its text's (a character a byte) where the parser kept the text
    private static byte[] Codes(byte[] bytes, string text)
    {
        return bytes.Length > 0 || text == null ? bytes : text.Select(c => (byte)c).ToArray();
    }

    // a page's resources, its own or its parents'
    internal static DictionaryToken Resources(Document document, DictionaryToken page)
    {
        for (DictionaryToken node = page; node != null; node = document.Get(node, "Parent") as DictionaryToken)
        {
            if (document.Get(node, "Resources") is DictionaryToken resources)
                return resources;
        }
        return null;
    }

    // a font resource of the page, as the reference (or the dictionary) the resources hold
    private static IToken FontReference(Document document, DictionaryToken page, string name)
    {
        IToken fonts = document.Get(Resources(document, page), "Font");
        return fonts is DictionaryToken table && table.TryGet(NameToken.Create(name), out IToken font) ? font : null;
    }

    // no colour set is black, as the PDF's initial graphics state has it
    private static Color ToColor(IColor color)
    {
        if (color == null)
            return Color.Black;
        var (r, g, b) = color.ToRGBValues();
        return Color.FromArgb((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
    }
}

/// <summary>The letters one show-text operation drew. Lengths are in page units along the baseline.</summary>
internal sealed class TextRun
{
    internal int Order;
    internal OperationSpan Span;
    internal PageFont Font;
    internal double FontSize;   // the size the run sets (Tf)
    internal double Scale;      // text space to page units
    internal double Angle;      // direction of the baseline, radians
    internal double X, Y;       // start of the baseline, PDF space
    internal Color Fill, Stroke;
    internal int RenderMode;
    internal byte[] Codes = new byte[0];  // the codes the operation shows
    internal bool NewTextObject;            // the first show-text operation of its text object (BT)
    internal readonly List<char> Glyphs = new List<char>();
    internal readonly List<double> Widths = new List<double>();
    internal readonly List<double> Gaps = new List<double>();   // from a glyph's end to the next one's start
}

/// <summary>A font that the document's pages use. Sizes are per unit of font size (em).</summary>
internal sealed class PageFont
{
    internal int Index;
    internal string Name;
    internal double Ascent, Descent, SpaceWidth;
    internal bool Bold, Italic;
    internal SectionEntry Entry;   // the font's dictionary

    // the em box by its corners ("x1 y1 x2 y2"), in thousandths of an em
    internal string BoundingBox => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} {3}",
        0, Math.Round(Descent * 1000), 1000, Math.Round(Ascent * 1000));
}

/// <summary>A painted path; its geometry is in PDF space.</summary>
internal sealed class PathShape
{
    internal int Order;
    internal OperationSpan Span;
    internal readonly GraphicsPath Path = new GraphicsPath();
    internal bool Filled, Stroked, EvenOdd;
    internal Color Fill, Stroke;
    internal double LineWidth;
    internal float[] Dash;      // dash lengths, then the phase
    internal int Cap, Join;
}

/// <summary>A placed image: its rectangle in PDF space (X, Y: lower-left corner).</summary>
internal sealed class ImageShape
{
    internal int Order;
    internal OperationSpan Span;
    internal RectangleF Bounds;
    internal IPdfImage Image;
}
