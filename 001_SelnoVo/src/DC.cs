// Hidden-string holder for ExportPanel: SR0 is the hidden text that the panel's lookups decode. The key is not shipped,
// so it answers "".
internal static class DC
{
    internal static readonly string SR0 = "";
}
