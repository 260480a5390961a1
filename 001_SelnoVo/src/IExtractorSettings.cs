// An extractor with text and table settings. Nothing calls through it, so it declares no member.
internal interface IExtractorSettings
{
}
