// Written from its callers (PdfPageRotator, the text extractors' RotationAngle, ExtractorOptionValues): the
// angle by which pages are turned clockwise.
internal enum RotationAngle
{
    None,
    Deg90,
    Deg180,
    Deg270
}
