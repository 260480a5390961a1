// Stand-in for the PDF SDK writer's solid colour paint (black unless a colour or a grey is given).
using PdfSharp.Drawing;

internal sealed class ColorPaint
{
    internal ColorPaint() : this(new RgbColor(0, 0, 0))
    {
    }

    internal ColorPaint(RgbColor color)
    {
        Color = XColor.FromArgb(color.R, color.G, color.B);
    }

    internal XColor Color { get; private set; }

    // a grey from 0 (black) to 1 (white)
    internal float Gray
    {
        set { Color = XColor.FromGrayScale(value); }
    }
}
