// The brightness filter and the deskew filter of the OCR image preprocessing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal static class ImageFilters
{
    /// <summary>Adds the amount (-255 to 255) to each channel of each pixel.</summary>
    internal static void AdjustBrightness(ref Bitmap bitmap, int brightness)
    {
        byte[] table = new byte[256];
        for (int i = 0; i < 256; i++)
            table[i] = BitmapBytes.Clamp(i + brightness);
        BitmapBytes pixels = new BitmapBytes(bitmap);
        pixels.Map(table);
        pixels.WriteTo(bitmap);
    }

    /// <summary>Turns the page so that its text lines run level: the skew is the angle (within 10 degrees, in
    /// steps of a quarter degree) along which the dark pixels' rows are most unevenly filled; a skew under
    /// minAngle degrees is left as it is.</summary>
    internal static void Deskew(ref Bitmap bitmap, double minAngle)
    {
        BitmapBytes pixels = new BitmapBytes(bitmap);
        int step = Math.Max(1, pixels.Width / 800);
        double bestAngle = 0d, bestScore = double.MinValue;
        for (double angle = -10d; angle <= 10d; angle += 0.25)
        {
            double slope = Math.Tan(angle * Math.PI / 180d);
            int margin = (int)Math.Ceiling(Math.Abs(slope) * pixels.Width);
            int[] rows = new int[pixels.Height + 2 * margin + 1];
            for (int y = 0; y < pixels.Height; y += step)
                for (int x = 0; x < pixels.Width; x += step)
                    if (pixels.Gray(x, y) < 128)
                        rows[(int)Math.Round(y - x * slope) + margin]++;
            double score = 0d;
            foreach (int count in rows)
                score += (double)count * count;
            if (score > bestScore)
            {
                bestScore = score;
                bestAngle = angle;
            }
        }
        if (Math.Abs(bestAngle) < minAngle)
            return;
        Bitmap turned = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
        turned.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
        using (Graphics graphics = Graphics.FromImage(turned))
        {
            graphics.Clear(Color.White);
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.TranslateTransform(bitmap.Width / 2f, bitmap.Height / 2f);
            graphics.RotateTransform((float)-bestAngle);
            graphics.TranslateTransform(-bitmap.Width / 2f, -bitmap.Height / 2f);
            graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
        }
        bitmap.Dispose();
        bitmap = turned;
    }
}
