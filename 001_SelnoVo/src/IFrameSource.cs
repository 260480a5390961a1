// The interface under which the SDK hands the image extractor (MultiFrameImage) to its COM clients. It declares no
// members of its own, as the other extractors' (IExtractor3).
internal interface IFrameSource
{
}
