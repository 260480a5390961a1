// Written from its caller (Program.cs): finds another running copy of this program and answers its
// process id (0 when there is none), so a second start does not open a second main window.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

internal static class ProcessMatcher
{
    internal static int FindProcessId()
    {
        Process current = Process.GetCurrentProcess();
        string program = Path.GetFileName(Assembly.GetEntryAssembly()?.Location ?? "");
        foreach (Process process in Process.GetProcesses())
        {
            if (process.Id != current.Id && (process.ProcessName == current.ProcessName || RunsProgram(process.Id, program)))
            {
                return process.Id;
            }
        }
        return 0;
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
            foreach (string argument in File.ReadAllText(commandLine).Split('\0'))
            {
                if (string.Equals(Path.GetFileName(argument), program, StringComparison.OrdinalIgnoreCase))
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
