/*
 * Wraps the kernel32 LoadLibrary, FreeLibrary and GetProcAddress calls so that each request and
 * its outcome are logged, and so that failures come back as IntPtr.Zero or false instead of as
 * exceptions. Callers load a module first, pass the returned handle to GetProcAddress to resolve
 * exports, and hand the same handle to FreeLibrary when done. Message templates come from
 * StringDecoder.Lookup, and most events are written to both Log and TraceLog.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class LibraryLoader : LibraryLoaderBase
{
	/// <summary>
	/// SetLastError lets GetLastError read the Win32 code after a failure, and with BestFitMapping
	/// off and ThrowOnUnmappableChar on, a character the native encoding cannot represent raises an
	/// exception that LoadLibrary's catch handles.
	/// </summary>
	[DllImport("kernel32", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = true)]
	private static extern IntPtr NativeLoadLibrary(string fileName);

	[DllImport("kernel32", EntryPoint = "FreeLibrary", CharSet = CharSet.Auto, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = true)]
	private static extern bool NativeFreeLibrary(IntPtr libraryHandle);

	/// <summary>
	/// No CharSet is given, so functionName is marshalled as ANSI, which is the only form the
	/// native GetProcAddress accepts for export names.
	/// </summary>
	[DllImport("kernel32", EntryPoint = "GetProcAddress", SetLastError = true)]
	private static extern IntPtr NativeGetProcAddress(IntPtr libraryHandle, string functionName);

	public IntPtr LoadLibrary(string fileName)
	{
		// Starting at IntPtr.Zero means an exception thrown by logging or marshalling still
		// returns the failure value.
		IntPtr result = IntPtr.Zero;
		try
		{
			Log.Info(StringDecoder.Lookup("lIKnd48flmYGVF/rkk0W5VM=", 57886), new object[]
			{
				fileName
			});
			TraceLog.Write(StringDecoder.Lookup("lIKnd48flmYGVF/rkk0W5VM=", 57886), new object[]
			{
				fileName
			});
			result = NativeLoadLibrary(fileName);
			if (result != IntPtr.Zero)
			{
				Log.Info(StringDecoder.Lookup("lPNz05mC9WHxbi/eBVl69/7+8rIW", 59497), new object[]
				{
					fileName,
					result
				});
				TraceLog.Write(StringDecoder.Lookup("lPNz05mC9WHxbi/eBVl69/7+8rIW", 59497), new object[]
				{
					fileName,
					result
				});
			}
			else
			{
				// The error code is read before the logging calls run, so later native calls on
				// this thread cannot overwrite it.
				int lastWin32Error = GetLastError();
				Log.Warning(StringDecoder.Lookup("lDSR0KBZ1zZJ7jhNpKPNxnz6a75EmJ9UQ/RqToo/+h8lyU6PmQ==", 58860), new object[]
				{
					fileName,
					lastWin32Error
				});
				TraceLog.Write(StringDecoder.Lookup("lDSR0KBZ1zZJ7jhNpKPNxnz6a75EmJ9UQ/RqToo/+h8lyU6PmQ==", 58860), new object[]
				{
					fileName,
					lastWin32Error
				});
			}
		}
		catch (Exception ex)
		{
			// In the catch path the stored code comes from whatever native call last set it, so it
			// may not relate to the exception.
			int lastWin32Error2 = GetLastError();
			Log.Warning(StringDecoder.Lookup("lIKnd48flmYGVF/rkk0W5ZXL8puxTLKQfDWbHWNHqDJojD5rBdYOsyIH/Q==", 60701), new object[]
			{
				fileName,
				lastWin32Error2,
				ex.ToString()
			});
			TraceLog.Write(StringDecoder.Lookup("lIKnd48flmYGVF/rkk0W5ZXL8puxTLKQfDWbHWNHqDJojD5rBdYOsyIH/Q==", 60701), new object[]
			{
				fileName,
				lastWin32Error2,
				ex.ToString()
			});
		}
		return result;
	}

	public bool FreeLibrary(IntPtr libraryHandle)
	{
		bool result;
		try
		{
			Log.Info(StringDecoder.Lookup("lIKnd48ftG4FdW7akkzAD64=", 62135), new object[]
			{
				libraryHandle
			});
			TraceLog.Write(StringDecoder.Lookup("lIKnd48ftG4FdW7akkzAD64=", 62135), new object[]
			{
				libraryHandle
			});
			// A false result is logged without fetching the Win32 error code.
			bool freeLibrary = NativeFreeLibrary(libraryHandle);
			if (freeLibrary)
			{
				Log.Info(StringDecoder.Lookup("lIKnd4//m3dIX2ifnUFvyZSuxQ==", 60040), new object[]
				{
					libraryHandle
				});
				TraceLog.Write(StringDecoder.Lookup("lIKnd4//m3dIX2ifnUFvyZSuxQ==", 60040), new object[]
				{
					libraryHandle
				});
			}
			else
			{
				Log.Warning(StringDecoder.Lookup("lIKnd40/mn9rVV7tkkBQkn7k=", 60868), new object[]
				{
					libraryHandle
				});
				TraceLog.Write(StringDecoder.Lookup("lIKnd40/mn9rVV7tkkBQkn7k=", 60868), new object[]
				{
					libraryHandle
				});
			}
			result = freeLibrary;
		}
		catch (Exception ex)
		{
			int lastWin32Error = GetLastError();
			Log.Warning(StringDecoder.Lookup("lIKnd40/mn95C1LakT9Q9AF4sERpfl/vWfKn+x9IAGAT8bYlQycZFd1y844jrAYjs", 59922), new object[]
			{
				libraryHandle,
				lastWin32Error,
				ex.ToString()
			});
			TraceLog.Write(StringDecoder.Lookup("lIKnd40/mn95C1LakT9Q9AF4sERpfl/vWfKn+x9IAGAT8bYlQycZFd1y844jrAYjs", 59922), new object[]
			{
				libraryHandle,
				lastWin32Error,
				ex.ToString()
			});
			result = false;
		}
		return result;
	}

	public IntPtr GetProcAddress(IntPtr libraryHandle, string functionName)
	{
		IntPtr result;
		try
		{
			// The request and a successful lookup are written only to Log, while a failed lookup
			// also goes to TraceLog.
			Log.Info(StringDecoder.Lookup("lLr58CGh+iLfBU47XE9tJySB85Q2IwwOIlHKRw==", 58502), new object[]
			{
				functionName,
				libraryHandle
			});
			IntPtr intPtr = NativeGetProcAddress(libraryHandle, functionName);
			if (intPtr != IntPtr.Zero)
			{
				Log.Info(StringDecoder.Lookup("lLMwDwxj5vMMXFB0DyuX72kD7slM3/sWhrJMtfy8Nek=", 57643), new object[]
				{
					functionName,
					intPtr
				});
			}
			else
			{
				// intPtr is always IntPtr.Zero here, so the logged address carries no information.
				Log.Warning(StringDecoder.Lookup("lIKnd4YmmHFc9FHfkk9QknYLHSeuSZ7i/g==", 59824), new object[]
				{
					functionName,
					intPtr
				});
				TraceLog.Write(StringDecoder.Lookup("lIKnd4YmmHFc9FHfkk9QknYLHSeuSZ7i/g==", 59824), new object[]
				{
					functionName,
					intPtr
				});
			}
			result = intPtr;
		}
		catch (Exception ex)
		{
			int lastWin32Error = GetLastError();
			Log.Warning(StringDecoder.Lookup("lIKnd48jmmtA9LHskkkM3yHM1Q==", 58395), new object[]
			{
				libraryHandle,
				lastWin32Error,
				ex.ToString()
			});
			TraceLog.Write(StringDecoder.Lookup("lIKnd48jmmtA9LHskkkM3yHM1Q==", 58395), new object[]
			{
				libraryHandle,
				lastWin32Error,
				ex.ToString()
			});
			result = IntPtr.Zero;
		}
		return result;
	}

	/// <summary>
	/// Null or empty input comes back unchanged. For example, "user32" becomes "user32.dll", while
	/// "X.DLL" is returned as is because the suffix test ignores case.
	/// </summary>
	public string AppendDllExtension(string fileName)
	{
		if (string.IsNullOrEmpty(fileName) || fileName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
		{
			return fileName;
		}
		return fileName + ".dll";
	}

	/// <summary>
	/// Marshal.GetLastWin32Error returns the code saved by the most recent SetLastError P/Invoke on
	/// the calling thread.
	/// </summary>
	private static int GetLastError()
	{
		return Marshal.GetLastWin32Error();
	}
}
