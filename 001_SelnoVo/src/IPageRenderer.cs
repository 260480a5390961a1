// The OCR engine that PageRenderer3 (Tesseract 4 and later data) and ImageRecognizer (Tesseract 3 data) are. The white
// list, black list and layout flag that OcrService hands on are the engines' ConfigFile, VariablesFile and Enabled.
internal interface IPageRenderer : System.IDisposable
{
    string ConfigFile { get; set; }

    string VariablesFile { get; set; }

    bool Enabled { get; set; }

    void DetectOrientation(System.Drawing.Image image, string tessDataPath, string language, out Orientation2 orientation, out float confidence);

    OcrResultItem[] Recognize(System.Drawing.Image image, string language);
}

// The page orientation that the engines find (they cast Tesseract's to it), under the names each caller gives it.
// Left/Rotated90/RotateCCW: the page's top points right, as in an image turned a quarter clockwise, which the callers
// turn back a quarter counter-clockwise.
internal enum Orientation2
{
    PageUp = 0,
    None = 0,
    Normal = 0,
    Left = 1,
    Rotated90 = 1,
    RotateCCW = 1,
    UpsideDown = 2,
    Rotated180 = 2,
    RotateFlipped = 2,
    Right = 3,
    Rotated270 = 3,
    RotateCW = 3
}
