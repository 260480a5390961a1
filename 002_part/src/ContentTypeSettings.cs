/*
 * Keeps one shared static content-type string behind a property, alongside a fallback constant and
 * a string-to-string dictionary.
 */
using System.Collections.Generic;

internal static partial class ContentTypeSettings
{
    private const string DefaultContentType = "application/octet-stream";

    private static string contentType;

    private static readonly Dictionary<string, string> contentTypes;

    internal static string ContentType
    {
        get
        {
            return contentType;
        }
        set
        {
            // A null assignment stores the StringTable2.ccbi result instead, and any non-null
            // value is stored unchanged.
            contentType = value ?? StringTable2.ccbi("", 59765);
        }
    }
}
