// An extractor that takes an extraction area. Nothing calls through it, so it declares no member.
internal interface IExtractionAreaSupport
{
}
