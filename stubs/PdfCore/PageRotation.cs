// Stand-in for the PDF SDK writer's page rotation (PdfPage.Orientation), in quarter turns clockwise.
internal enum PageRotation
{
    None,
    Rotate90,
    Rotate180,
    Rotate270
}
