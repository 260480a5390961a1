// The options of a merger. Nothing calls through it, so it declares no member.
internal interface IMergeOptions
{
}
