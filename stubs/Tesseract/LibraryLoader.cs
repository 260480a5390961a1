// Stand-in for the Tesseract wrapper's native library loader (InteropDotNet) and its logging. The program points
// CustomSearchPath at the folder it unpacks its own copies of the libraries to; a copy found there (or in a
// folder under it) is loaded first, else the system's library by its name, before the first call into it.
// LibraryLoaderBase is the platform part (dlopen here; 001's LibraryLoader.cs is the Windows one).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace InteropDotNet
{
    internal sealed class LibraryLoader
    {
        internal static readonly LibraryLoader Instance = new LibraryLoader();

        private readonly LibraryLoaderBase platform = new UnixLibraryLoader();
        private readonly Dictionary<string, IntPtr> loaded = new Dictionary<string, IntPtr>();

        internal string CustomSearchPath { get; set; }

        internal IntPtr Load(string fileName)
        {
            lock (loaded)
            {
                if (!loaded.TryGetValue(fileName, out IntPtr handle))
                {
                    string copy = null;
                    if (!string.IsNullOrEmpty(CustomSearchPath) && Directory.Exists(CustomSearchPath))
                        copy = Directory.GetFiles(CustomSearchPath, fileName, SearchOption.AllDirectories).FirstOrDefault();
                    handle = platform.LoadLibrary(copy ?? fileName);
                    loaded[fileName] = handle;
                }
                return handle;
            }
        }
    }
}

internal interface LibraryLoaderBase
{
    IntPtr LoadLibrary(string fileName);
}

internal sealed class UnixLibraryLoader : LibraryLoaderBase
{
    private const int RTLD_NOW = 2;
    private const int RTLD_GLOBAL = 0x100;

    [DllImport("libdl.so.2")]
    private static extern IntPtr dlopen(string fileName, int flags);

    public IntPtr LoadLibrary(string fileName)
    {
        IntPtr handle = dlopen(fileName, RTLD_NOW | RTLD_GLOBAL);
        if (handle == IntPtr.Zero)
            Log.Warning("Failed to load library {0}", fileName);
        return handle;
    }
}

// The wrapper's logging: System.Diagnostics' trace listeners
internal static class Log
{
    internal static void Info(string format, params object[] args)
    {
        Trace.TraceInformation(format, args);
    }

    internal static void Warning(string format, params object[] args)
    {
        Trace.TraceWarning(format, args);
    }
}

internal static class TraceLog
{
    internal static void Write(string format, params object[] args)
    {
        Trace.WriteLine(string.Format(format, args));
    }
}
