// Stand-in for the PDF SDK writer's text drawing options; the callers draw with the defaults (left-aligned, one
// line), which is how Canvas.bgzo draws. HorizontalScaling (percent) stretches the text of Canvas.DrawText.
internal sealed class DrawOptions
{
    internal float HorizontalScaling = 100f;
}
