/// <summary>
/// Keeps a process-wide text log that is off until StartLogging runs. After that, AppendLog adds
/// timestamped lines and WriteLog replaces the file with a single line. All three share enabled,
/// logPath and syncRoot. File writes happen under the lock, and any write error is silently
/// dropped.
/// </summary>
internal static class OcrLog
{
    /// <summary>
    /// Only the first call takes effect: later calls, even with another path, leave the log where
    /// it is and write no header.
    /// </summary>
    public static void StartLogging(string path = null)
    {
        if (!enabled)
        {
            {
                // enabled is set first so the header lines below pass AppendLog's check.
                enabled = true;
            }

            lock (syncRoot)
            {
                logPath = path ?? StringDecoder.Lookup("ĈĹĆĿģĿÇĪġġĐġ", 57915);
                try
                {
                    // The folder is created so the appends below can create the file; if this
                    // fails, later writes fail too and are dropped.
                    string folder = System.IO.Path.GetDirectoryName(logPath);
                    if (folder != null)
                        System.IO.Directory.CreateDirectory(folder);
                }
                catch
                {
                }
            }

            // The header is a fixed line, the description and informational version when those
            // attributes exist, the assembly name, and the process bitness chosen by pointer size.
            AppendLog(StringDecoder.Lookup("ďĄĀĄąĿĴĵħĴĲĿį", 60260));
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            object[] descriptions = assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), true);
            if (descriptions.Length != 0)
            {
                AppendLog(StringDecoder.Lookup("ĖĩĐĸġĪĹļģġĭė", 59094) + ((System.Reflection.AssemblyDescriptionAttribute)descriptions[0]).Description);
            }

            AppendLog(string.Format(StringDecoder.Lookup("ĎėİļįīĮĩĿ", 58361), assembly.GetName()));
            object[] versions = assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyInformationalVersionAttribute), true);
            if (versions.Length != 0)
            {
                AppendLog(StringDecoder.Lookup("ĖěīĨķĭĹļİħĿĪĤ", 59666) + ((System.Reflection.AssemblyInformationalVersionAttribute)versions[0]).InformationalVersion);
            }

            AppendLog(StringDecoder.Lookup("ĺĵķĭĹļİħĿĨ", 61625) + ((System.IntPtr.Size == 4) ? StringDecoder.Lookup("Ā×ÎÂÄÏÐ", 57701) : StringDecoder.Lookup("ĂŐĮ×ÎÂÄÍ", 60919)));
        }
    }

    /// <summary>
    /// The message goes through string.Format, so literal braces in format must be doubled even
    /// when args is empty. The timestamp is the time of day only.
    /// </summary>
    internal static void AppendLog(string format, params object[] args)
    {
        if (!enabled)
            return;

        System.DateTime now = System.DateTime.Now;
        string line = now.ToLongTimeString() + StringDecoder.Lookup("ȵħȳĽȶ", 57475) + string.Format(format, args) + StringDecoder.Lookup("ğćĿģšĿģġħĳĳ", 60178);
        lock (syncRoot)
        {
            try
            {
                System.IO.File.AppendAllText(logPath, line);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Takes the same line shape as AppendLog, but WriteAllText replaces the whole file, so
    /// everything logged earlier is lost and only this line remains.
    /// </summary>
    internal static void WriteLog(string format, params object[] args)
    {
        if (!enabled)
            return;

        System.DateTime now = System.DateTime.Now;
        string line = now.ToLongTimeString() + StringDecoder.Lookup("ǏǚǞǗŀǜ", 57708) + string.Format(format, args) + StringDecoder.Lookup("ǔǏǏņţŠė", 58860);
        lock (syncRoot)
        {
            try
            {
                System.IO.File.WriteAllText(logPath, line);
            }
            catch
            {
            }
        }
    }

    static bool enabled = false;
    static object syncRoot = new object();
    static string logPath = null;
}
