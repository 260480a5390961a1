// The CSV extractor as COM clients see it. Nothing calls through it, so it declares no member.
internal interface ICSVExtractor
{
}
