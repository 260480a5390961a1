// Stand-in for the PDF SDK writer's image compression.
internal enum ImageCompression
{
    Flate,
    Jpeg
}
