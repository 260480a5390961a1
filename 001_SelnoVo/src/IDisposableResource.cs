// A tool that holds a document until it is disposed. Nothing calls through it, so it declares no member.
internal interface IDisposableResource
{
}
