// The base of the document comparers. Nothing calls through it, so it declares no member.
internal abstract class DiffEngineBase
{
}
