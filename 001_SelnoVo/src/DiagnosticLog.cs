/*
 * Keeps one process-wide text log. Initialize fixes the path once and writes a header about the
 * running assembly. After that, WriteLog appends timestamped lines and OverwriteLog replaces the
 * file. File access goes through one lock, and writes are dropped before initialization or when
 * I/O fails.
 */
using System;
using System.IO;
using System.Reflection;

internal static class DiagnosticLog
{
	/// <summary>
	/// The flag is set on entry, so only the first call has any effect and the path cannot be
	/// changed later. A null path becomes the empty string.
	/// </summary>
	public static void Initialize(string path = null)
	{
		bool flag = DiagnosticLog.initialized;
		if (!flag)
		{
			DiagnosticLog.initialized = true;
			object obj = DiagnosticLog.syncRoot;
			lock (obj)
			{
				DiagnosticLog.logPath = (path ?? "");
				try
				{
					string directoryName = Path.GetDirectoryName(DiagnosticLog.logPath);
					if (directoryName != null)
					{
						Directory.CreateDirectory(directoryName);
					}
				}
				catch
				{
				}
			}
			DiagnosticLog.WriteLog("", Array.Empty<object>());
			DiagnosticLog.WriteLog("" + RuntimeFlags.buqq, Array.Empty<object>());
			DiagnosticLog.WriteLog(string.Format("", RuntimeFlags.buqn), Array.Empty<object>());
			// Attributes are read from the assembly that contains this class. The description and
			// version lines are written only when those attributes exist.
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			object[] customAttributes = executingAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), true);
			bool flag2 = customAttributes.Length != 0;
			if (flag2)
			{
				DiagnosticLog.WriteLog("" + ((AssemblyDescriptionAttribute)customAttributes[0]).Description, Array.Empty<object>());
			}
			DiagnosticLog.WriteLog(string.Format("", executingAssembly.GetName()), Array.Empty<object>());
			object[] customAttributes2 = executingAssembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), true);
			bool flag3 = customAttributes2.Length != 0;
			if (flag3)
			{
				DiagnosticLog.WriteLog("" + ((AssemblyInformationalVersionAttribute)customAttributes2[0]).InformationalVersion, Array.Empty<object>());
			}
			// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so this line records the
			// process bitness.
			DiagnosticLog.WriteLog("" + ((IntPtr.Size == 4) ? "" : ""), Array.Empty<object>());
		}
	}

	internal static void WriteLog(string format, params object[] args)
	{
		bool flag = !DiagnosticLog.initialized;
		if (!flag)
		{
			DateTime now = DateTime.Now;
			// A format with more placeholders than args makes string.Format throw here, outside
			// the try, so the caller gets that exception.
			string text = now.ToLongTimeString() + "" + string.Format(format, args) + "";
			object obj = DiagnosticLog.syncRoot;
			lock (obj)
			{
				try
				{
					File.AppendAllText(DiagnosticLog.logPath, text);
				}
				catch
				{
				}
			}
		}
	}

	internal static void OverwriteLog(string format, params object[] args)
	{
		bool flag = !DiagnosticLog.initialized;
		if (!flag)
		{
			DateTime now = DateTime.Now;
			string text = now.ToLongTimeString() + "" + string.Format(format, args) + "";
			object obj = DiagnosticLog.syncRoot;
			lock (obj)
			{
				try
				{
					// This replaces the whole file, so the Initialize header and all earlier lines
					// are lost.
					File.WriteAllText(DiagnosticLog.logPath, text);
				}
				catch
				{
				}
			}
		}
	}

	private static bool initialized = false;

	private static object syncRoot = new object();

	private static string logPath = null;
}
