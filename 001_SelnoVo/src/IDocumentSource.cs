// A tool that reads a loaded document. Nothing calls through it, so it declares no member.
internal interface IDocumentSource
{
}
