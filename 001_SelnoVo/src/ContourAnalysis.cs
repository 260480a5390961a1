// Written from its callers (OcrService.PreprocessPage, OcrPageSettings): the layout analysis of a page image before
// OCR (its text lines and blocks of lines) and the removal of ruling lines. Dark pixels are those under mid grey.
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
        int along = vertical ? pixels.Height : pixels.Width;
        int least = Math.Max(40, along / 15);
        for (int a = 0; a < across; a++)
        {
            int start = -1;
            for (int b = 0; b <= along; b++)
            {
                bool dark = b < along && (vertical ? pixels.Gray(a, b) : pixels.Gray(b, a)) < 128;
                if (dark && start < 0)
                    start = b;
                if (dark || start < 0)
                    continue;
                if (b - start >= least)
                {
                    for (int c = start; c < b; c++)
                    {
                        int i = vertical ? c * pixels.Stride + a * 3 : a * pixels.Stride + c * 3;
                        pixels.Data[i] = pixels.Data[i + 1] = pixels.Data[i + 2] = 255;
                    }
                }
                start = -1;
            }
        }
        pixels.WriteTo(bitmap);
    }
}
