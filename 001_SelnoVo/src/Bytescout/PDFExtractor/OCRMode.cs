// The OCR modes of the extraction engine (values as the callers name them).
namespace Bytescout.PDFExtractor
{
    internal enum OCRMode
    {
        Off,
        Auto,
        AutoRepairFonts,
        Disabled,
        TextFromImagesOnly,
        TextFromImagesAndFonts,
        TextFromImagesAndRepairedFonts,
        TextFromImagesAndVectorsOnly,
        TextFromImagesAndVectorsAndFonts,
        TextFromImagesAndVectorsAndRepairedFonts,
        TextFromRepairedFontsOnly,
        TextFromVectorsOnly,
        TextFromVectorsAndFonts,
        TextFromVectorsAndRepairedFonts
    }
}
