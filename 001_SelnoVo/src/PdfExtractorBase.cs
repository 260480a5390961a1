// The base of the page tools. Nothing calls through it, so it declares no member.
internal abstract class PdfExtractorBase
{
}
