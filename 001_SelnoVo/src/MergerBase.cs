// The base of the document mergers. Nothing calls through it, so it declares no member.
internal abstract class MergerBase
{
}
