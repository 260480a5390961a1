using System;
using System.IO;
using System.Reflection;

#pragma warning disable 108,169,219,414,546,649

internal static class DiagnosticsLog
{
    private static bool enabled = false;
    private static object syncRoot = new object();
    private static string logPath = null;
    /// <summary>
    /// Setup diagnostic to <code>true</code>, and logging output to the specified path.
    /// Does nothing if diagnostic has already been setup.
    /// </summary>
    public static void StartLogging(string path = null)
    {
        if (enabled)
        {
            return;
        }
        enabled = true;
        lock (syncRoot)
        {
            logPath = path ?? StringTable2.ccbi("ByteScout.DocumentParser", 59572);
            try
            {
                string directory = Path.GetDirectoryName(logPath);
                if (directory != null)
                {
                    Directory.CreateDirectory(directory);
                }
            }
            catch
            {
            }
        }
        AppendLog(StringTable2.ccbi("ByteScout.DocumentParser", 59284));
        AppendLog(StringTable2.ccbi("ByteScout.DocumentParser", 58496) + AppConstants.coaq);
        AppendLog(string.Format(StringTable2.ccbi("ByteScout.DocumentParser", 60197), AppConstants.coan));
        var assembly = Assembly.GetExecutingAssembly();
        var descriptions = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), true);
        if (descriptions.Length > 0)
        {
            AppendLog(StringTable2.ccbi("ByteScout.DocumentParser", 59522) + ((AssemblyDescriptionAttribute)descriptions[0]).Description);
        }
        AppendLog(string.Format(StringTable2.ccbi("ByteScout.DocumentParser", 62537), assembly.GetName()));
        var versions = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), true);
        if (versions.Length > 0)
        {
            AppendLog(StringTable2.ccbi("ByteScout.DocumentParser", 62776) + ((AssemblyInformationalVersionAttribute)versions[0]).InformationalVersion);
        }
        AppendLog(StringTable2.ccbi("ByteScout.DocumentParser", 60175) + (IntPtr.Size == sizeof(int) ? StringTable2.ccbi("ByteScout.DocumentParser", 61090) : StringTable2.ccbi("ByteScout.DocumentParser", 62795)));
    }

    /// <summary>
    /// Output the specified message to the log file, always immediately executed.
    /// Does nothing if diagnostic hasn't been setup.
    /// </summary>
    internal static void AppendLog(string message, params object[] args)
    {
        if (!enabled)
        {
            return;
        }
        DateTime now = DateTime.Now;
        lock (syncRoot)
        {
            string text = now.ToLongTimeString() + StringTable2.ccbi("ByteScout.DocumentParser", 60702) + string.Format(message, args) + StringTable2.ccbi("ByteScout.DocumentParser", 59135);
            try
            {
                File.AppendAllText(logPath, text);
                return;
            }
            catch
            {
                return;
            }
        }
    }

    /// <summary>
    /// Output the specified message to the log file, and overwrite all previous file content with this one message.
    /// Always immediately executed. Does nothing if diagnostic hasn't been setup.
    /// </summary>
    /// <param name="message">Output message, supports C# string formatting (using <see cref="String.Format"/>).</param>
    /// <param name="args">Arguments debug message.</param>
    internal static void WriteLog(string message, params object[] args)
    {
        if (!enabled)
        {
            return;
        }
        DateTime now = DateTime.Now;
        lock (syncRoot)
        {
            string text = now.ToLongTimeString() + StringTable2.ccbi("ByteScout.DocumentParser", 61297) + string.Format(message, args) + StringTable2.ccbi("ByteScout.DocumentParser", 62327);
            try
            {
                File.WriteAllText(logPath, text);
                return;
            }
            catch
            {
                return;
            }
        }
    }
}
