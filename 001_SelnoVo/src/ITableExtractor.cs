// An extractor that reads a page's table cells. Nothing calls through it, so it declares no member.
internal interface ITableExtractor
{
}
