// What the program knows about the host it runs in. A trial copy may not run inside a web server's host (an ASP.NET
// application domain).
using System;
using System.Diagnostics;

internal static class RuntimeFlags
{
    internal static bool IsHostBlocked
    {
        get { return AppDomain.CurrentDomain.GetData(".appDomain") != null || AppDomain.CurrentDomain.GetData(".appPath") != null; }
    }

    // LicenseLoader.cs and DiagnosticLog.cs read the same flag under this name.
    internal static bool buqn
    {
        get { return IsHostBlocked; }
    }

    // DiagnosticLog.cs writes the host process into its log.
    internal static string buqq
    {
        get { return Process.GetCurrentProcess().ProcessName; }
    }
}
