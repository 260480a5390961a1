// Stand-in for the PDF SDK's page rotation (the writer page's Rotation): the page's /Rotate entry, turned
// clockwise in quarter turns.
internal enum PageRotation
{
    None = 0,
    Rotate0 = 0,
    Rotate90 = 1,
    Rotate180 = 2,
    Rotate270 = 3,
    // the searchable layer's names
    By90 = 1,
    By180 = 2,
    By270 = 3
}
