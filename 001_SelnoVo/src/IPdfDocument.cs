// The searchable PDF maker's public face. Nothing calls through it, so it declares no member.
internal interface IPdfDocument
{
}
