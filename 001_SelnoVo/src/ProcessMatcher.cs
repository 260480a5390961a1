// Finds another running copy of this program and answers its process id (0 when there is none), so a second start does
// not open a second main window.
using System;
using System.Diagnostics;
using System.IO;

internal static class ProcessMatcher
{
    internal static int FindProcessId()
    {
        string program = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
        Process[] processes = Process.GetProcesses();
        using (Process current = Process.GetCurrentProcess())
        {
            try
            {
                foreach (Process process in processes)
                {
                    if (process.Id != current.Id && (HasName(process, current.ProcessName) || RunsProgram(process.Id, program)))
                    {
                        return process.Id;
                    }
                }
            }
            finally
            {
                foreach (Process process in processes)
                {
                    process.Dispose();
                }
            }
        }
        return 0;
    }

    // a process that ended during the scan has no name any more
    private static bool HasName(Process process, string name)
    {
        try
        {
            return process.ProcessName == name;
        }
        catch (Exception e) when (e is InvalidOperationException || e is System.ComponentModel.Win32Exception)
        {
            return false;
        }
    }

    // Under a runtime host (mono) another copy's process is named after the host; its command line names
    // the program.
    private static bool RunsProgram(int processId, string program)
    {
        string commandLine = "/proc/" + processId + "/cmdline";
        if (program.Length == 0 || !File.Exists(commandLine))
        {
            return false;
        }
        try
        {
            // the host first, the program right after it (a launcher that only passes the program on does not count)
            string[] arguments = File.ReadAllText(commandLine).Split('\0');
            for (int i = 0; i < Math.Min(2, arguments.Length); i++)
            {
                if (string.Equals(Path.GetFileName(arguments[i]), program, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
        {
        }
        return false;
    }
}
