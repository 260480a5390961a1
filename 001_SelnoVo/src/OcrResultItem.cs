/// <summary>
/// Holds one recognized word: its text, the engine's confidence, its bounding rectangle and a
/// color; ToString puts all of them on one line.
/// </summary>
internal class OcrResultItem
{
    public string Text
    {
        get { return text; }
        set { text = value; }
    }
    string text;
    public float Confidence
    {
        get { return confidence; }
        set { confidence = value; }
    }
    float confidence;
    public System.Drawing.Rectangle Bounds
    {
        get { return bounds; }
        set { bounds = value; }
    }
    /// <summary>
    /// Stays Empty when the engine gives no box for the word.
    /// </summary>
    System.Drawing.Rectangle bounds = System.Drawing.Rectangle.Empty;
    public System.Drawing.Color Color
    {
        get { return color; }
        set { color = value; }
    }
    System.Drawing.Color color;
    public override string ToString()
    {
        // Arguments are passed in the order X, Y, Width, Height, Color, Confidence, Text.
        return string.Format(StringDecoder.Lookup("ÂÃÄÅÆÇÈÏÎÍÌËÊÉ", 59396), Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height, Color, Confidence, Text);
    }
}
