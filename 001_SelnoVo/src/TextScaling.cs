/// <summary>
/// Computes the horizontal scale that makes a text fit a required width.
/// </summary>
internal static class TextScaling
{
    public static float GetHorizontalScale(PdfFont font, float requiredWidth, string text)
    {
        float f = font.GetTextWidth(text);
        if (System.Math.Abs(f) < float.Epsilon)
        {
            f = requiredWidth;
        }
        return requiredWidth / f * 100.0f;
    }
}
