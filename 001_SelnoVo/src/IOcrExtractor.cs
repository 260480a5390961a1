// Written from its implementers (TableExtractorBase, PdfExtractor): an extractor with OCR settings. Nothing calls through it, so it declares no member.
internal interface IOcrExtractor
{
}
