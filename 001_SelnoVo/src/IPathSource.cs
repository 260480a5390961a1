// An extractor that finds the lines of a page. Nothing calls through it, so it declares no member.
internal interface IPathSource
{
}
