/// <summary>
/// Product name and version that DiagnosticsLog writes at the head of a log.
/// </summary>
internal static class AppConstants
{
    internal static readonly string coaq = typeof(AppConstants).Assembly.GetName().Name;
    internal static readonly string coan = typeof(AppConstants).Assembly.GetName().Version.ToString();
}
