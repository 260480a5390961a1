// The base class of PageSplitter; nothing calls a member of it.
internal abstract class SplitterBase
{
}
