// Written from its callers (the tool panels): the panels' settings, kept for the session (the other
// version keeps its merge list on its Program class the same way).
using System.Collections.Generic;

internal static class ExportSettings
{
    // merge (FileListControl): the files in their order, and the merger's options
    internal static readonly List<string> FileNames = new List<string>();

    internal static readonly List<string> BookmarkTitles = new List<string>();

    internal static bool ReuseResources = true;

    internal static bool KeepBookmarks;
}
