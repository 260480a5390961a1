// Stand-in for the PDF SDK writer's image compressions (EncodedImage): lossless or JPEG.
internal enum ImageCompression
{
    Flate,
    Jpeg
}
