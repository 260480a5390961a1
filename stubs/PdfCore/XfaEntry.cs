// Stand-in for the PDF SDK reader's XFA entry: one packet of an XFA form (its name in the form's XFA
// array and its decoded content).
using System.IO;

internal sealed class XfaEntry
{
    private readonly byte[] content;

    internal XfaEntry(string name, byte[] content)
    {
        Name = name;
        this.content = content;
    }

    internal string Name { get; }

    // XFA packets belong to the document's form, not to a page.
    internal int PageNumber { get; } = -1;

    internal bool SaveToFile(string path)
    {
        File.WriteAllBytes(path, content);
        return true;
    }

    internal bool SaveToStream(Stream stream)
    {
        stream.Write(content, 0, content.Length);
        return true;
    }
}
