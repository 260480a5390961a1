// An extractor with OCR settings; the wrappers implement the members they keep themselves explicitly.
using Bytescout.PDFExtractor;

internal interface IOcrExtractor
{
    OCRCacheMode OCRCacheMode { get; set; }

    bool OCRDetectLines { get; set; }

    float OcrScale { get; }

    int OcrIndex { get; }
}
