// The scale and fit filters: the image resized by a factor (its resolution with it, so that its size in points stays),
// resampled in the given mode.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal static class ScaleFilter
{
    internal static void Apply(ref Bitmap bitmap, double factor, InterpolationMode mode)
    {
        int width = Math.Max(1, (int)Math.Round(bitmap.Width * factor));
        int height = Math.Max(1, (int)Math.Round(bitmap.Height * factor));
        Bitmap scaled = new Bitmap(width, height, PixelFormat.Format24bppRgb);
        scaled.SetResolution((float)(bitmap.HorizontalResolution * factor), (float)(bitmap.VerticalResolution * factor));
        using (Graphics graphics = Graphics.FromImage(scaled))
        {
            graphics.InterpolationMode = mode;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graphics.DrawImage(bitmap, new Rectangle(0, 0, width, height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
        }
        bitmap.Dispose();
        bitmap = scaled;
    }
}
