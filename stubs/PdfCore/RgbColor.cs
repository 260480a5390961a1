// Stand-in for the PDF SDK writer's RGB colour (components 0 to 255).
internal sealed class RgbColor
{
    internal RgbColor(int r, int g, int b)
    {
        R = r;
        G = g;
        B = b;
    }

    internal int R { get; }

    internal int G { get; }

    internal int B { get; }
}
