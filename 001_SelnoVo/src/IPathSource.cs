// Written from its implementers (SelnoVo/LineExtractor): an extractor that finds the lines of a page. Nothing calls through it, so it declares no member.
internal interface IPathSource
{
}
