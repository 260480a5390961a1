// The base of the document processors. Nothing calls through it, so it declares no member.
internal abstract class ProcessorBase
{
}
