// Written from its caller: PdfImageExporter names it among its interfaces; nothing calls a member through it.
// The OCR engines (PageRenderer3, ImageRecognizer; not yet compiling) name their own interface IPageRenderer
// too, with the recognition members that OcrService calls: that one is another interface under this name.
internal interface IPageRenderer
{
}
