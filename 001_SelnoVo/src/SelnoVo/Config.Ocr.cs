using Bytescout.PDFExtractor;

namespace SelnoVo
{
    /// <summary>
    /// The make unsearchable panel's settings (the other version kept them in Settings.Default): one store with the
    /// rest, cached in Options and saved with it. The defaults are the renderer's own (300 dpi, PNG, quality 90).
    /// </summary>
    partial class Config
    {
        public int UnsearchablePDFRenderingResolution { get { return Get<int>("UnsearchablePDFRenderingResolution", 300); } set { Options["UnsearchablePDFRenderingResolution"] = value; } }
        public EmbeddedImageFormat UnsearchablePDFImageFormat { get { return Get<EmbeddedImageFormat>("UnsearchablePDFImageFormat", EmbeddedImageFormat.PNG); } set { Options["UnsearchablePDFImageFormat"] = value; } }
        public int UnsearchablePDFJPEGQuality { get { return Get<int>("UnsearchablePDFJPEGQuality", 90); } set { Options["UnsearchablePDFJPEGQuality"] = value; } }
        public bool UnsearchablePDFCurrenPage { get { return Get<bool>("UnsearchablePDFCurrenPage", true); } set { Options["UnsearchablePDFCurrenPage"] = value; } }
        public int UnsearchablePDFPageFrom { get { return Get<int>("UnsearchablePDFPageFrom", 0); } set { Options["UnsearchablePDFPageFrom"] = value; } }
        public int UnsearchablePDFPageTo { get { return Get<int>("UnsearchablePDFPageTo", 0); } set { Options["UnsearchablePDFPageTo"] = value; } }
    }
}
