// An extractor that finds table regions. Nothing calls through it, so it declares no member.
internal interface IRegionExtractor
{
}
