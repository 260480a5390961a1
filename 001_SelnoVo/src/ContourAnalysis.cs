// The layout analysis of a page image before OCR (its text lines and blocks of lines), the removal of ruling lines, and
// the ruling lines themselves. Dark pixels are those under mid grey.
using System;
using System.Collections.Generic;
using System.Drawing;

internal static class ContourAnalysis
{
    /// <summary>A region of dark pixels (pixels). A text line's blob is measured along the line: Height is its
    /// length and Width its thickness, as the callers read it; a block's is its box.</summary>
    internal class ContourBlob
    {
        internal Point Location;
        // a ruling line's other end (Location is its start, both on the line's middle)
        internal Point End;
        internal int Width;
        internal int Height;

        internal ContourBlob(int x, int y, int width, int height)
        {
            Location = new Point(x, y);
            Width = width;
            Height = height;
        }

        internal Rectangle Bounds => new Rectangle(Location.X, Location.Y, Width, Height);
    }

    /// <summary>The text lines (bands of rows holding dark pixels) and the blocks (lines closer to the one before
    /// than its own height) of the image.</summary>
    internal static void FindRegions(ref Bitmap bitmap, ref List<ContourBlob> lines, ref List<ContourBlob> blocks)
    {
        BitmapBytes pixels = new BitmapBytes(bitmap);
        ContourBlob block = null;
        int blockRight = 0, lastBottom = 0, lastHeight = 0;
        for (int y = 0; y < pixels.Height;)
        {
            int left = int.MaxValue, right = -1, top = y;
            while (y < pixels.Height && Extent(pixels, y, ref left, ref right))
                y++;
            if (y == top)
            {
                y++;
                continue;
            }
            int height = y - top;
            lines.Add(new ContourBlob(left, top, height, right - left + 1));
            if (block != null && top - lastBottom < lastHeight)
            {
                int blockLeft = Math.Min(block.Location.X, left);
                blockRight = Math.Max(blockRight, right);
                block.Location = new Point(blockLeft, block.Location.Y);
                block.Width = blockRight - blockLeft + 1;
                block.Height = y - block.Location.Y;
            }
            else
            {
                block = new ContourBlob(left, top, right - left + 1, height);
                blockRight = right;
                blocks.Add(block);
            }
            lastBottom = y;
            lastHeight = height;
        }
    }

    // whether a row holds dark pixels, widening [left, right] to them
    private static bool Extent(BitmapBytes pixels, int y, ref int left, ref int right)
    {
        bool dark = false;
        for (int x = 0; x < pixels.Width; x++)
        {
            if (pixels.Gray(x, y) < 128)
            {
                dark = true;
                left = Math.Min(left, x);
                right = Math.Max(right, x);
            }
        }
        return dark;
    }

    /// <summary>The blobs with those that overlap or touch joined into one.</summary>
    internal static List<ContourBlob> MergeBlobs(List<ContourBlob> blobs)
    {
        List<Rectangle> boxes = blobs.ConvertAll(blob => blob.Bounds);
        for (bool joined = true; joined;)
        {
            joined = false;
            for (int i = 0; i < boxes.Count && !joined; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Rectangle grown = boxes[i];
                    grown.Inflate(1, 1);
                    if (!grown.IntersectsWith(boxes[j]))
                        continue;
                    boxes[i] = Rectangle.Union(boxes[i], boxes[j]);
                    boxes.RemoveAt(j);
                    joined = true;
                    break;
                }
            }
        }
        return boxes.ConvertAll(box => new ContourBlob(box.X, box.Y, box.Width, box.Height));
    }

    /// <summary>Whitens the runs of dark pixels down the columns (vertical) or along the rows that are longer than
    /// a fifteenth of the image (at least 40 pixels): ruling lines, which text strokes are not.</summary>
    internal static void RemoveLines(ref Bitmap bitmap, bool vertical)
    {
        BitmapBytes pixels = new BitmapBytes(bitmap);
        int across = vertical ? pixels.Width : pixels.Height;
        for (int a = 0; a < across; a++)
        {
            foreach (int[] run in DarkRuns(pixels, vertical, a))
            {
                for (int c = run[0]; c < run[1]; c++)
                {
                    int i = vertical ? c * pixels.Stride + a * 3 : a * pixels.Stride + c * 3;
                    pixels.Data[i] = pixels.Data[i + 1] = pixels.Data[i + 2] = 255;
                }
            }
        }
        pixels.WriteTo(bitmap);
    }

    // The runs of dark pixels down column a (vertical) or along row a that are longer than a fifteenth of the
    // image (at least 40 pixels): start and end (exclusive) along it.
    private static IEnumerable<int[]> DarkRuns(BitmapBytes pixels, bool vertical, int a)
    {
        int along = vertical ? pixels.Height : pixels.Width;
        int least = Math.Max(40, along / 15);
        for (int b = 0, start = -1; b <= along; b++)
        {
            bool dark = b < along && (vertical ? pixels.Gray(a, b) : pixels.Gray(b, a)) < 128;
            if (dark && start < 0)
                start = b;
            if (dark || start < 0)
                continue;
            if (b - start >= least)
                yield return new[] { start, b };
            start = -1;
        }
    }

    /// <summary>The ruling lines of the image: the runs of dark pixels down the columns (crossing: vertical lines,
    /// which cross the text lines) and along the rows (along: horizontal lines) as long as RemoveLines takes them;
    /// the runs of neighbouring columns (rows) that overlap make one line, as thick as they are many. A list that
    /// is null is not looked for.</summary>
    internal static void DetectOutlines(ref Bitmap bitmap, ref List<ContourBlob> crossing, ref List<ContourBlob> along)
    {
        BitmapBytes pixels = new BitmapBytes(bitmap);
        crossing?.AddRange(Rulings(pixels, true));
        along?.AddRange(Rulings(pixels, false));
    }

    private static List<ContourBlob> Rulings(BitmapBytes pixels, bool vertical)
    {
        int across = vertical ? pixels.Width : pixels.Height;
        List<ContourBlob> lines = new List<ContourBlob>();
        // the lines still growing: first and last column (row), start and end (exclusive) along it
        List<int[]> open = new List<int[]>();
        for (int a = 0; a <= across; a++)
        {
            List<int[]> next = new List<int[]>();
            foreach (int[] run in a < across ? DarkRuns(pixels, vertical, a) : new int[0][])
            {
                int[] line = open.Find(l => l[2] < run[1] && run[0] < l[3]);
                if (line == null)
                    line = new[] { a, a, run[0], run[1] };
                else
                {
                    open.Remove(line);
                    line[1] = a;
                    line[2] = Math.Min(line[2], run[0]);
                    line[3] = Math.Max(line[3], run[1]);
                }
                next.Add(line);
            }
            foreach (int[] line in open)
                lines.Add(Ruling(vertical, line[0], line[1], line[2], line[3]));
            open = next;
        }
        return lines;
    }

    // a line from its first to last column (row) across, and from start to end (exclusive) along it
    private static ContourBlob Ruling(bool vertical, int first, int last, int start, int end)
    {
        int middle = (first + last) / 2;
        return new ContourBlob(vertical ? middle : start, vertical ? start : middle, last - first + 1, end - start)
        {
            End = vertical ? new Point(middle, end - 1) : new Point(end - 1, middle)
        };
    }

    /// <summary>The ruling lines with the pieces of one line joined: lines of one direction whose bands touch across
    /// it and whose spans overlap or stand no further apart than the thicker is thick.</summary>
    internal static List<ContourBlob> Optimize(List<ContourBlob> lines)
    {
        List<ContourBlob> result = new List<ContourBlob>(lines);
        for (bool joined = true; joined;)
        {
            joined = false;
            for (int i = 0; i < result.Count && !joined; i++)
            {
                for (int j = i + 1; j < result.Count; j++)
                {
                    ContourBlob a = result[i], b = result[j];
                    bool vertical = a.Location.X == a.End.X && a.Location.Y != a.End.Y;
                    if (vertical != (b.Location.X == b.End.X && b.Location.Y != b.End.Y))
                        continue;
                    int aFirst = (vertical ? a.Location.X : a.Location.Y) - (a.Width - 1) / 2, aLast = aFirst + a.Width - 1;
                    int bFirst = (vertical ? b.Location.X : b.Location.Y) - (b.Width - 1) / 2, bLast = bFirst + b.Width - 1;
                    int aStart = vertical ? a.Location.Y : a.Location.X, aEnd = vertical ? a.End.Y : a.End.X;
                    int bStart = vertical ? b.Location.Y : b.Location.X, bEnd = vertical ? b.End.Y : b.End.X;
                    int gap = Math.Max(a.Width, b.Width);
                    if (aLast + 1 < bFirst || bLast + 1 < aFirst || aEnd + gap < bStart || bEnd + gap < aStart)
                        continue;
                    result[i] = Ruling(vertical, Math.Min(aFirst, bFirst), Math.Max(aLast, bLast), Math.Min(aStart, bStart), Math.Max(aEnd, bEnd) + 1);
                    result.RemoveAt(j);
                    joined = true;
                    break;
                }
            }
        }
        return result;
    }
}
