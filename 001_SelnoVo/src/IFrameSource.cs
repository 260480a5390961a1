// Written from its caller (MultiFrameImage, the SDK family's image extractor): the interface under which the SDK hands
// the image extractor to its COM clients. It declares no members of its own, as the other extractors' (IExtractor3).
internal interface IFrameSource
{
}
