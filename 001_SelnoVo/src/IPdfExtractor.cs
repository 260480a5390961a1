// An extractor of PDF content. Nothing calls through it, so it declares no member.
internal interface IPdfExtractor
{
}
