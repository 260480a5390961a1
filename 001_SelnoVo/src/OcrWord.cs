// A word that OCR recognized on a page: its box, text, font size and colour (SearchablePdfMaker makes them; the main window's OCR
// overlay and the page stampers use them).
internal class OcrWord {
    private double _x;
    private double _y;
    private double _width;
    private double _height;
    private string _text;
    private float _fontSize;
    private System.Drawing.Color _color;
    #region Properties
    public double Left {
        get {
            return _x;
        }
        set {
            _x = value;
        }
    }
    public double Top {
        get {
            return _y;
        }
        set {
            _y = value;
        }
    }
    public double Width {
        get {
            return _width;
        }
        set {
            _width = value;
        }
    }
    public double Height {
        get {
            return _height;
        }
        set {
            _height = value;
        }
    }
    public string Text {
        get {
            return _text;
        }
        set {
            _text = value;
        }
    }
    public float FontSize {
        get {
            return _fontSize;
        }
        set {
            _fontSize = value;
        }
    }
    public System.Drawing.Color Color {
        get {
            return _color;
        }
        set {
            _color = value;
        }
    }
    #endregion
    #region Constructor
    internal OcrWord(string text, double left, double top, double right, double bottom, float fontSize, System.Drawing.Color color) {
        Left = left;
        Top = top;
        Width = right;
        Height = bottom;
        Text = text;
        FontSize = fontSize;
        Color = color;
    }
    #endregion
    public override string ToString() {
        return string.Format("Color:{4} FontSize:{5} Text:{6}\nBounds=(X:{0},Y:{1},Width:{2},Height:{3})", Left, Top, Width, Height, Color, FontSize, Text);
    }
}
