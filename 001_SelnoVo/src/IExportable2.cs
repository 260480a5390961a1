// An extractor that exports pages to a file. Nothing calls through it, so it declares no member.
internal interface IExportable2
{
}
