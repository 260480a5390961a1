// Stands in for an installed Visual Studio edition started through its ProgID (VisualStudio.DTE.N.0):
// the DTE with its Windows collection and the Toolbox window. An edition counts as installed where its
// folder (e.g. 16.0) exists under the root named by the environment variable VISUALSTUDIO_STANDIN_ROOT
// (by default VisualStudioStandIn in the local application data folder); its toolbox is kept there.
using System;
using System.IO;
using EnvDTE;

namespace VisualStudioStandIn
{
    public sealed class StandInDte
    {
        public const string RootVariable = "VISUALSTUDIO_STANDIN_ROOT";

        readonly Toolbox toolbox;
        readonly object dte, windows, toolboxWindow;

        StandInDte(string folder)
        {
            toolbox = new Toolbox(Path.Combine(folder, "Toolbox.txt"));
            dte = ComStandIn.For(typeof(DTE), this);
            windows = ComStandIn.For(typeof(Windows), this);
            toolboxWindow = ComStandIn.For(typeof(Window), this);
        }

        /// <summary>The DTE of the edition that the ProgID names, or null where that edition is not installed.</summary>
        public static DTE Start(string progId)
        {
            string root = Environment.GetEnvironmentVariable(RootVariable);
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VisualStudioStandIn");
            string folder = Path.Combine(root, progId.Substring("VisualStudio.DTE.".Length));
            return Directory.Exists(folder) ? (DTE)new StandInDte(folder).dte : null;
        }

        // DTE
        public object get_Windows() => windows;
        public void Quit() { }

        // Windows
        public object Item(object index)
        {
            if (!Constants.vsWindowKindToolbox.Equals(index as string, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The stand-in has only the Toolbox window.");
            return toolboxWindow;
        }

        // Window
        public object get_Object() => toolbox.Com;
    }
}
