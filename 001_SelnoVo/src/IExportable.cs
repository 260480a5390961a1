// PageRenderer2 names it among its interfaces; nothing calls a member through it.
internal interface IExportable
{
}
