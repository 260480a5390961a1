// A source of a form's content. Nothing calls through it, so it declares no member.
internal interface IFormContentSource
{
}
