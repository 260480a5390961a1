// How much a compressor reworks the images of a document.
internal enum CacheMode
{
    None,
    Default,
    Full,
    Light
}
