// Written from its caller (Program.cs): finds another running copy of this program and answers its
// process id (0 when there is none), so a second start does not open a second main window.
using System.Diagnostics;

internal static class ProcessMatcher
{
    internal static int FindProcessId()
    {
        Process current = Process.GetCurrentProcess();
        foreach (Process process in Process.GetProcessesByName(current.ProcessName))
        {
            if (process.Id != current.Id)
            {
                return process.Id;
            }
        }
        return 0;
    }
}
