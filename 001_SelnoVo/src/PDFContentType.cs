// What kind of PDF a document is.
internal enum PDFContentType
{
    Normal,
    PDFA,
    PDF3D
}
