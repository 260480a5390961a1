// Written from its callers (CacheConfig, PdfCompressor, ExtractorOptionValues): how much a compressor
// reworks the images of a document.
internal enum CacheMode
{
    None,
    Default,
    Full,
    Light
}
