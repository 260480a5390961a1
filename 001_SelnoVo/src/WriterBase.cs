// The base class of MultiPageImageWriter (the stamper); nothing calls a member of it.
internal abstract class WriterBase
{
}
