/*
 * Turns a request's page into a 24-bit bitmap ready for OCR, and can also keep a copy of its
 * pixels as packed 32-bit values. The bitmap comes either from the page's existing image, cropped
 * in points, or from rendering the page at the requested DPI. Brightness filters run first, then
 * the pixel snapshot and the contour-based line and block regions are taken, and only then the
 * remaining filters, so the snapshot and regions reflect brightness but none of the later filters.
 * GetDominantColor later reads that snapshot, mapping rectangles from a rotated bitmap back onto
 * it, and counts colors through a ColorCounter. DetectDataVersion and ApplyReplacements support
 * the OCR step by checking language files and rewriting recognized text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using PDFCore.Converter;
using Bytescout.PDFExtractor;

internal static partial class OcrService
{
    /// <summary>
    /// Copies a bitmap into a jagged array indexed [row][column], with each pixel packed into one
    /// uint whose top byte is forced to 255. LockBits asks for 24bpp, so each pixel is 3 bytes and
    /// each row starts Stride bytes after the previous one; Stride can exceed width*3 because of
    /// row padding. On a little-endian machine the stored blue, green and red bytes land in the low
    /// three bytes, which is the packed layout that Color.FromArgb reads in GetDominantColor.
    /// </summary>
    private static unsafe uint[][] ReadPixels(Bitmap bitmap)
    {
        int width = bitmap.Width;
        int height = bitmap.Height;
        uint[][] pixels = new uint[bitmap.Height][];
        // The 3-byte step used for the offset below depends on locking with exactly this format.
        BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        int stride = bitmapData.Stride;
        IntPtr scan0 = bitmapData.Scan0;
        byte* ptr = (byte*)scan0.ToPointer();
        for (int i = 0; i < height; i++)
        {
            pixels[i] = new uint[width];
            for (int j = 0; j < width; j++)
            {
                // Example: with stride 1200, the pixel at row 2, column 5 starts at byte 2*1200 +
                // 5*3 = 2415.
                int offset = i * stride + j * 3;
                byte[] components = new byte[4];
                components[0] = ptr[offset];
                components[1] = ptr[offset + 1];
                components[2] = ptr[offset + 2];
                components[3] = byte.MaxValue;
                pixels[i][j] = BitConverter.ToUInt32(components, 0);
            }
        }
        // The pointer is valid only while the bits are locked, so every read must happen before
        // this unlock.
        bitmap.UnlockBits(bitmapData);
        return pixels;
    }

    /// <summary>
    /// Returns the most frequent packed color inside bounds. The bounds use the coordinates of the
    /// bitmap after it was turned by rotation degrees, but pixels were read before the turn. Each
    /// rotated (x, y) is therefore mapped back to the unrotated row and column and counted in a
    /// dictionary. The keys are then sorted by ascending count, so the last one is the most common.
    /// </summary>
    private static Color GetDominantColor(uint[][] pixels, Rectangle bounds, int rotation)
    {
        OcrService.ColorCounter colorCounter = new OcrService.ColorCounter();
        colorCounter.counts = new Dictionary<uint, int>();
        for (int i = bounds.Y; i < bounds.Bottom; i++)
        {
            for (int j = bounds.X; j < bounds.Right; j++)
            {
                uint pixel;
                if (rotation == 90)
                {
                    // For 90, the turned image is as wide as the original is tall: rotated x = j
                    // reads original row H-1-j, column i. With H = 4, rotated point (0, 2) reads
                    // pixels[3][2].
                    int row = pixels.Length - j - 1;
                    pixel = pixels[row][i];
                }
                else if (rotation == 180)
                {
                    // For 180, both axes are mirrored, so rotated point (0, 0) reads the last
                    // column of the last row.
                    int column = pixels[0].Length - j - 1;
                    int row = pixels.Length - i - 1;
                    pixel = pixels[row][column];
                }
                else if (rotation == 270)
                {
                    // For 270, rotated y = i gives original column W-1-i and rotated x = j gives
                    // row j. With W = 6, rotated point (1, 0) reads pixels[1][5].
                    int column = pixels[0].Length - i - 1;
                    int row = j;
                    pixel = pixels[row][column];
                }
                else
                {
                    // Any other value, including 0, reads without mapping, so bounds must then lie
                    // inside the unrotated array.
                    pixel = pixels[i][j];
                }
                int count;
                if (colorCounter.counts.TryGetValue(pixel, out count))
                {
                    colorCounter.counts[pixel] = count + 1;
                }
                else
                {
                    colorCounter.counts[pixel] = 1;
                }
            }
        }
        uint[] colors = new uint[colorCounter.counts.Count];
        colorCounter.counts.Keys.CopyTo(colors, 0);
        // Array.Sort is not stable, so when several colors share the top count, which one ends up
        // last is not fixed.
        Array.Sort<uint>(colors, new Comparison<uint>(colorCounter.CompareByCount));
        // This is the result when bounds cover no pixels, for example a zero-width rectangle.
        uint dominant = 4278190080U;
        if (colors.Length != 0)
        {
            dominant = colors[colors.Length - 1];
            // If the most frequent value equals uint.MaxValue, the runner-up is used instead; when
            // that is the only color present, it is kept.
            if (dominant == 4294967295U)
            {
                if (colors.Length > 1)
                {
                    dominant = colors[colors.Length - 2];
                }
            }
        }
        // The cast keeps the bit pattern, so a top byte of 255 becomes a negative int, which
        // FromArgb reads as alpha 255.
        return Color.FromArgb((int)dominant);
    }

    /// <summary>
    /// Reads the first byte of the .traineddata file for each language in a '+'-separated list such
    /// as "eng+deu". A file whose first byte is 24 counts as version 4, and anything else as
    /// version 3. Languages whose file is missing are skipped, so the result is 0 when none is
    /// found. Files of different versions raise InvalidInputException.
    /// </summary>
    private static int DetectDataVersion(string languages, string dataPath)
    {
        int version = 0;
        string[] languageNames = languages.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < languageNames.Length; i++)
        {
            string language = languageNames[i];
            string fileName = Path.Combine(dataPath, language + ".traineddata");
            if (File.Exists(fileName))
            {
                using (FileStream fileStream = File.OpenRead(fileName))
                {
                    // An empty file makes ReadByte return -1, so it counts as version 3.
                    int fileVersion = ((fileStream.ReadByte() == 24) ? 4 : 3);
                    if (version != 0 && version != fileVersion)
                    {
                        throw new InvalidInputException("Please use OCR language files of the same version.");
                    }
                    version = fileVersion;
                }
            }
        }
        return version;
    }

    /// <summary>
    /// Produces the bitmap to recognize, together with the page height in points. In image mode the
    /// page's own image is used and keeps its resolution; otherwise the page is rendered at
    /// request.Dpi. The caller owns the result and must dispose it. pixels is filled only when
    /// collectColors is true, and LineRegions and BlockRegions, when non-null, receive boxes in
    /// points.
    /// </summary>
    internal static Bitmap PreprocessPage(OcrService.OcrRequest request, out double pageHeight, bool collectColors, out uint[][] pixels)
    {
        ContextMode sourceMode = request.Renderer.nvz;
        if (sourceMode == ContextMode.Image)
        {
            Bitmap bitmap = request.Renderer.GetPageImage(request.PageNumber);
            // Height in points is pixels divided by DPI, times 72: 3300 pixels at 300 DPI give
            // 792.
            pageHeight = (double)bitmap.Height / (double)bitmap.VerticalResolution * 72.0;
            // All four bounds being zero means no crop.
            if (request.Left != 0.0 || request.Top != 0.0 || request.Right != 0.0 || request.Bottom != 0.0)
            {
                // Bounds in points are converted to pixels, with the y origin at pageHeight -
                // Bottom. With pageHeight 792, Top 92 and Bottom 692 at 300 DPI, y = 100/72*300 ≈
                // 416.7 and height = 600/72*300 = 2500.
                RectangleF cropArea = new RectangleF((float)(request.Left / 72.0 * (double)bitmap.HorizontalResolution), (float)((pageHeight - request.Bottom) / 72.0 * (double)bitmap.VerticalResolution), (float)((request.Right - request.Left) / 72.0 * (double)bitmap.HorizontalResolution), (float)((request.Bottom - request.Top) / 72.0 * (double)bitmap.VerticalResolution));
                cropArea.Intersect(new RectangleF(0f, 0f, (float)bitmap.Width, (float)bitmap.Height));
                // A crop lying entirely outside the image would leave an empty rectangle, so a
                // 1-by-1 area at the origin is copied instead.
                if (cropArea.IsEmpty)
                {
                    cropArea = new RectangleF(0f, 0f, 1f, 1f);
                }
                Bitmap cropped = bitmap.Clone(cropArea, bitmap.PixelFormat);
                bitmap.Dispose();
                bitmap = cropped;
            }
            // The pixel snapshot, contour analysis and filters that follow all work on a 24bpp
            // bitmap.
            OcrService.ConvertTo24bpp(ref bitmap);
            // Brightness runs here, before the snapshot and region detection, and has no case in
            // the later switch, so it is applied exactly once.
            foreach (ImageFilter filter in request.Filters)
            {
                if (filter.Type == ImageProcessingFilterType.Brightness)
                {
                    ImageFilters.AdjustBrightness(ref bitmap, filter.brih.Brightness);
                }
            }
            if (collectColors)
            {
                pixels = OcrService.ReadPixels(bitmap);
            }
            else
            {
                pixels = null;
            }
            // FindRegions runs if either list was requested, but each list is filled only when it
            // is non-null.
            if (request.LineRegions != null || request.BlockRegions != null)
            {
                List<ContourAnalysis.ContourBlob> lineBlobs = new List<ContourAnalysis.ContourBlob>();
                List<ContourAnalysis.ContourBlob> blockBlobs = new List<ContourAnalysis.ContourBlob>();
                ContourAnalysis.FindRegions(ref bitmap, ref lineBlobs, ref blockBlobs);
                lineBlobs = ContourAnalysis.MergeBlobs(lineBlobs);
                blockBlobs = ContourAnalysis.MergeBlobs(blockBlobs);
                int blockIndex = 0;
                while (request.BlockRegions != null && blockIndex < blockBlobs.Count)
                {
                    ContourAnalysis.ContourBlob block = blockBlobs[blockIndex];
                    // Pixel positions are converted back to points and shifted by the crop origin,
                    // so the boxes use page coordinates rather than bitmap coordinates.
                    double left = request.Left + (double)block.Location.X / (double)bitmap.HorizontalResolution * 72.0;
                    double top = pageHeight - request.Bottom + (double)block.Location.Y / (double)bitmap.VerticalResolution * 72.0;
                    // A block's width is kept at 1 point or more, so even a very narrow block
                    // yields a box with some width.
                    double width = Math.Max(1.0, (double)(block.Width / bitmap.HorizontalResolution * 72f));
                    double height = (double)(block.Height / bitmap.VerticalResolution * 72f);
                    request.BlockRegions.Add(new LayoutBox(left, top, left + width, top + height));
                    blockIndex++;
                }
                int lineIndex = 0;
                while (request.LineRegions != null && lineIndex < lineBlobs.Count)
                {
                    ContourAnalysis.ContourBlob line = lineBlobs[lineIndex];
                    double left = request.Left + (double)line.Location.X / (double)bitmap.HorizontalResolution * 72.0;
                    double top = pageHeight - request.Bottom + (double)line.Location.Y / (double)bitmap.VerticalResolution * 72.0;
                    double width = (double)(line.Height / bitmap.HorizontalResolution * 72f);
                    double height = Math.Max(1.0, (double)(line.Width / bitmap.VerticalResolution * 72f));
                    request.LineRegions.Add(new LayoutBox(left, top, left + width, top + height));
                    lineIndex++;
                }
            }
            // The remaining filters run in request order after the regions were measured, so Scale
            // and Fit change the returned bitmap's size but not the recorded regions.
            foreach (ImageFilter filter in request.Filters)
            {
                ImageProcessingFilterType type = filter.Type;
                switch (type)
                {
                    case ImageProcessingFilterType.Dilate:
                        DilateFilter.Apply(ref bitmap);
                        break;
                    case ImageProcessingFilterType.RemoveVerticalLines:
                        ContourAnalysis.RemoveLines(ref bitmap, true);
                        break;
                    case ImageProcessingFilterType.RemoveHorizontalLines:
                        ContourAnalysis.RemoveLines(ref bitmap, false);
                        break;
                    case ImageProcessingFilterType.Median:
                        {
                            int size = ((MedianParams)filter.brih).Size;
                            MedianFilter.Apply(ref bitmap, size, size);
                            break;
                        }
                    case ImageProcessingFilterType.Gamma:
                        {
                            double gamma = ((GammaParams)filter.brih).bria;
                            GammaFilter.Apply(ref bitmap, gamma);
                            break;
                        }
                    case ImageProcessingFilterType.Contrast:
                        ContrastFilter.Apply(ref bitmap, ((ContrastParams)filter.brih).brib);
                        break;
                    case ImageProcessingFilterType.Grayscale:
                        GrayscaleFilter.Apply(ref bitmap);
                        break;
                    case ImageProcessingFilterType.Invert:
                        InvertFilter.Apply(ref bitmap);
                        break;
                    case ImageProcessingFilterType.Scale:
                        {
                            double scale = ((ScaleParams)filter.brih).brid;
                            // A factor within double.Epsilon of 1 is skipped, so no resample
                            // happens when the size would not change.
                            if (Math.Abs(scale - 1.0) > double.Epsilon)
                            {
                                ScaleFilter.Apply(ref bitmap, scale, ((ScaleParams)filter.brih).Mode);
                            }
                            break;
                        }
                    case ImageProcessingFilterType.Fit:
                        {
                            FitParams fitParams = (FitParams)filter.brih;
                            // Fit only shrinks: when either side exceeds the limit, the longer
                            // side is scaled down to it. A 4000-by-3000 image with limit 2000 gets
                            // factor 0.5 and becomes 2000 by 1500, while a 1500-by-1800 image is
                            // left alone.
                            if (bitmap.Width > fitParams.brif || bitmap.Height > fitParams.brif)
                            {
                                double factor;
                                if (bitmap.Width > bitmap.Height)
                                {
                                    factor = (double)fitParams.brif / (double)bitmap.Width;
                                }
                                else
                                {
                                    factor = (double)fitParams.brif / (double)bitmap.Height;
                                }
                                if (Math.Abs(factor - 1.0) > double.Epsilon)
                                {
                                    ScaleFilter.Apply(ref bitmap, factor, ((FitParams)filter.brih).Mode);
                                }
                            }
                            break;
                        }
                }
            }
            return bitmap;
        }
        // In the render path, an ImageWriter draws the page onto a white 24bpp bitmap sized from
        // request.Dpi.
        Bitmap page = null;
        pageHeight = 0.0;
        pixels = null;
        using (ImageWriter writer = ImageWriter.Create(request.Source, request.Renderer, ImageUtils.ImageType.png))
        {
            pageHeight = writer.PageHeight;
            writer.RebuildRequested = true;
            // The crop bounds are handed to the writer rather than applied to the bitmap
            // afterwards; pageHeight was already read before they were set.
            if (request.Left != 0.0 || request.Top != 0.0 || request.Right != 0.0 || request.Bottom != 0.0)
            {
                writer.ContentLeft = request.Left;
                writer.BottomMargin = request.Top;
                writer.ContentWidth = request.Right;
                writer.ContentHeight = request.Bottom;
            }
            // The page size in points is first rounded to a whole number and then converted to
            // pixels. For example, 595.3 points at 300 DPI give 595/72*300 + 0.5 ≈ 2479.67, which
            // rounds to 2480 pixels.
            int pixelWidth = (int)Math.Round(Math.Round(writer.PageWidth, 0, MidpointRounding.AwayFromZero) / 72.0 * (double)request.Dpi + 0.5, 0);
            int pixelHeight = (int)Math.Round(Math.Round(writer.PageHeight, 0, MidpointRounding.AwayFromZero) / 72.0 * (double)request.Dpi + 0.5, 0);
            page = new Bitmap(pixelWidth, pixelHeight, PixelFormat.Format24bppRgb);
            Graphics graphics = Graphics.FromImage(page);
            // Starting from white means any area the writer does not paint comes out white.
            graphics.Clear(Color.White);
            writer.OutputWidth = pixelWidth;
            writer.ObjectsColorSpace = ColorSpace.Rgb;
            writer.SurfaceColorSpace = ColorSpace.Rgb;
            writer.PrintColorSpace = ColorSpace.Rgb;
            // Each mode chooses which of images, lines and text are smoothed; a mode not listed
            // keeps the writer's current settings.
            if (request.Mode == ImageMode.Text)
            {
                writer.SmoothImages = false;
                writer.SmoothLines = true;
                writer.SmoothText = true;
            }
            else if (request.Mode == ImageMode.Comics)
            {
                writer.SmoothImages = true;
                writer.SmoothLines = true;
                writer.SmoothText = true;
            }
            else if (request.Mode == ImageMode.Photo)
            {
                writer.SmoothImages = true;
                writer.SmoothLines = false;
                writer.SmoothText = false;
            }
            else if (request.Mode == ImageMode.Illustration)
            {
                writer.SmoothImages = true;
                writer.SmoothLines = true;
                writer.SmoothText = false;
            }
            else if (request.Mode == ImageMode.Manga)
            {
                writer.SmoothImages = false;
                writer.SmoothLines = true;
                writer.SmoothText = false;
            }
            else if (request.Mode == ImageMode.Graph)
            {
                writer.SmoothImages = false;
                writer.SmoothLines = true;
                writer.SmoothText = false;
            }
            else if (request.Mode == ImageMode.Painting)
            {
                writer.SmoothImages = false;
                writer.SmoothLines = false;
                writer.SmoothText = true;
            }
            else if (request.Mode == ImageMode.Scan)
            {
                writer.SmoothImages = false;
                writer.SmoothLines = true;
                writer.SmoothText = true;
            }
            else if (request.Mode == ImageMode.SmartPhoto)
            {
                writer.SmoothImages = true;
                writer.SmoothLines = false;
                writer.SmoothText = true;
            }
            else if (request.Mode == ImageMode.Poster)
            {
                writer.SmoothImages = false;
                writer.SmoothLines = false;
                writer.SmoothText = true;
            }
            // Kind is then set to Default whatever Mode was, so only the smoothing flags above
            // carry the mode.
            writer.Kind = ImageMode.Default;
            writer.Resampling = ResamplingMode.Averaging;
            // Render takes graphics and page by ref, and the 24bpp conversion after it ensures
            // that format for whatever page now holds.
            writer.Render(ref graphics, ref page);
            OcrService.ConvertTo24bpp(ref page);
            foreach (ImageFilter filter in request.Filters)
            {
                if (filter.Type == ImageProcessingFilterType.Brightness)
                {
                    ImageFilters.AdjustBrightness(ref page, filter.brih.Brightness);
                }
            }
            if (collectColors)
            {
                pixels = OcrService.ReadPixels(page);
            }
            if (request.LineRegions != null || request.BlockRegions != null)
            {
                List<ContourAnalysis.ContourBlob> lineBlobs = new List<ContourAnalysis.ContourBlob>();
                List<ContourAnalysis.ContourBlob> blockBlobs = new List<ContourAnalysis.ContourBlob>();
                ContourAnalysis.FindRegions(ref page, ref lineBlobs, ref blockBlobs);
                lineBlobs = ContourAnalysis.MergeBlobs(lineBlobs);
                blockBlobs = ContourAnalysis.MergeBlobs(blockBlobs);
                // Positions here are divided by request.Dpi rather than by the bitmap's
                // resolution, because that resolution is only set at the end.
                for (int i = 0; request.BlockRegions != null && i < blockBlobs.Count; i++)
                {
                    ContourAnalysis.ContourBlob block = blockBlobs[i];
                    double left = request.Left + (double)block.Location.X / (double)request.Dpi * 72.0;
                    double top = pageHeight - request.Bottom + (double)block.Location.Y / (double)request.Dpi * 72.0;
                    double width = Math.Max(1.0, (double)(block.Width / request.Dpi * 72));
                    double height = (double)(block.Height / request.Dpi * 72);
                    request.BlockRegions.Add(new LayoutBox(left, top, left + width, top + height));
                }
                for (int j = 0; request.LineRegions != null && j < lineBlobs.Count; j++)
                {
                    ContourAnalysis.ContourBlob line = lineBlobs[j];
                    double left = request.Left + (double)line.Location.X / (double)request.Dpi * 72.0;
                    double top = pageHeight - request.Bottom + (double)line.Location.Y / (double)request.Dpi * 72.0;
                    double width = (double)(line.Height / request.Dpi * 72);
                    double height = Math.Max(1.0, (double)(line.Width / request.Dpi * 72f));
                    request.LineRegions.Add(new LayoutBox(left, top, left + width, top + height));
                }
            }
            foreach (ImageFilter filter in request.Filters)
            {
                ImageProcessingFilterType type = filter.Type;
                switch (type)
                {
                    case ImageProcessingFilterType.Dilate:
                        DilateFilter.Apply(ref page);
                        break;
                    case ImageProcessingFilterType.RemoveVerticalLines:
                        ContourAnalysis.RemoveLines(ref page, true);
                        break;
                    case ImageProcessingFilterType.RemoveHorizontalLines:
                        ContourAnalysis.RemoveLines(ref page, false);
                        break;
                    case ImageProcessingFilterType.Median:
                        {
                            int size = ((MedianParams)filter.brih).Size;
                            MedianFilter.Apply(ref page, size, size);
                            break;
                        }
                    case ImageProcessingFilterType.Gamma:
                        {
                            double gamma = ((GammaParams)filter.brih).bria;
                            GammaFilter.Apply(ref page, gamma);
                            break;
                        }
                    case ImageProcessingFilterType.Contrast:
                        ContrastFilter.Apply(ref page, ((ContrastParams)filter.brih).brib);
                        break;
                    case ImageProcessingFilterType.Grayscale:
                        GrayscaleFilter.Apply(ref page);
                        break;
                    case ImageProcessingFilterType.Invert:
                        InvertFilter.Apply(ref page);
                        break;
                    case ImageProcessingFilterType.Scale:
                        {
                            double scale = ((ScaleParams)filter.brih).brid;
                            if (Math.Abs(scale - 1.0) > double.Epsilon)
                            {
                                ScaleFilter.Apply(ref page, scale, ((ScaleParams)filter.brih).Mode);
                            }
                            break;
                        }
                    case ImageProcessingFilterType.Fit:
                        {
                            FitParams fitParams = (FitParams)filter.brih;
                            if (page.Width > fitParams.brif || page.Height > fitParams.brif)
                            {
                                double factor;
                                if (page.Width > page.Height)
                                {
                                    factor = (double)fitParams.brif / (double)page.Width;
                                }
                                else
                                {
                                    factor = (double)fitParams.brif / (double)page.Height;
                                }
                                if (Math.Abs(factor - 1.0) > double.Epsilon)
                                {
                                    ScaleFilter.Apply(ref page, factor, ((FitParams)filter.brih).Mode);
                                }
                            }
                            break;
                        }
                }
            }
            // Setting the resolution to Dpi lets callers convert pixel bounds to points by
            // dividing by HorizontalResolution and VerticalResolution.
            page.SetResolution((float)request.Dpi, (float)request.Dpi);
            graphics.Dispose();
        }
        return page;
    }

    /// <summary>
    /// Applies the rules in list order, each to the previous rule's output, so an earlier rule can
    /// create or remove matches for a later one. Regex rules go through Regex.Replace with the
    /// rule's options; the others replace every literal, case-sensitive occurrence.
    /// </summary>
    internal static string ApplyReplacements(string text, ArrayList rules)
    {
        foreach (ReplacementRule rule in rules)
        {
            text = (rule.UseRegex ? Regex.Replace(text, rule.Pattern, rule.Replacement, rule.Options) : text.Replace(rule.Pattern, rule.Replacement));
        }
        return text;
    }

    /// <summary>
    /// Redraws a bitmap of any other format into a new 24bpp bitmap of the same size and
    /// resolution, disposes the old one and puts the new one in the caller's variable. A bitmap
    /// that is already 24bpp is left untouched.
    /// </summary>
    private static void ConvertTo24bpp(ref Bitmap bitmap)
    {
        PixelFormat pixelFormat = bitmap.PixelFormat;
        if (pixelFormat == PixelFormat.Format24bppRgb)
        {
            return;
        }
        Bitmap converted = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
        // The resolution must be kept because coordinates are later converted to points by
        // dividing by it.
        converted.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
        using (Graphics graphics = Graphics.FromImage(converted))
        {
            // Passing an explicit width and height draws pixel for pixel instead of scaling by the
            // two images' DPI.
            graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
        }
        ImageUtils.DisposeAndClear(ref bitmap);
        bitmap = converted;
    }

    /// <summary>
    /// Holds the per-color counts for one GetDominantColor call; counts must be assigned before
    /// CompareByCount is used.
    /// </summary>
    private sealed class ColorCounter
    {
        public Dictionary<uint, int> counts;

        /// <summary>
        /// Orders colors by ascending count; the subtraction cannot overflow because both counts
        /// are positive ints.
        /// </summary>
        internal int CompareByCount(uint first, uint second)
        {
            return this.counts[first] - this.counts[second];
        }
    }
}
