using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

#pragma warning disable 108,169,219,414,546,649

/// <summary>
/// Document that exposes its text by page, fragment and line.
/// </summary>
internal class LayoutDocument : DocumentBase, IDocumentSource
{
    /// <summary>
    /// The kind of this document.
    /// </summary>
    internal override DocumentKind Kind
    {
        get
        {
            return DocumentKind.Text;
        }
    }

    /// <summary>
    /// Shared random instance.
    /// </summary>
    private readonly Random random = Helpers.gco.bxbz();

    /// <summary>
    /// Initializes a new instance of the <see cref="LayoutDocument"/> class.
    /// </summary>
    public LayoutDocument()
    : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LayoutDocument"/> class.
    /// </summary>
    public LayoutDocument(string user, string key)
    : base(user, key)
    {
    }

    /// <summary>
    /// Overrides main load operation.
    /// </summary>
    /// <param name="stream">Document input stream.</param>
    /// <param name="leaveOpen">Expected to leave the supplied document stream open or not.</param>
    internal override void Initialize(Stream stream, bool leaveOpen)
    {
        base.Initialize(stream, leaveOpen);
        cobk.byfx(0L);
    }

    /// <summary>
    /// Extract document text, from page number specified.
    /// </summary>
    /// <param name="pageIndex">Page number to extract text from.</param>
    public void LayoutLine(int pageIndex)
    {
        if (cobk.cojg && !cobk.coji)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 57837));
        }
        if (bxoh == null)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 60166));
        }
        bxqz();
        TextLine line = (TextLine)Blocks[pageIndex];
        bxqr(line);
        bxqt(line, bxok);
        if (bxqs())
        {
            line.aqnn = true;
        }
        if (codj != null && codj.Length > 0)
        {
            line.aqpb.Clear();
            line.aqpb.AddRange(codj);
        }
        line.aqwf(false);
        cody = line.aqin;
        codz = line.aqin > 0f ? 1 : 0;
        codi = line.aqpa.ToArray();
    }

    /// <summary>
    /// Get the number of fragments the requested page has.
    /// </summary>
    /// <param name="pageIndex">The page to get fragment number from.</param>
    /// <returns>The fragment count.</returns>
    public int GetWidth(int pageIndex)
    {
        if (bxoh == null)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 62397));
        }
        return Blocks[pageIndex].chhx;
    }

    /// <summary>
    /// Gets the fragment lines size.
    /// </summary>
    /// <returns>The fragment line count.</returns>
    /// <param name="pageIndex">Page number.</param>
    /// <param name="fragmentIndex">Fragment number.</param>
    public int GetOffset(int pageIndex, int fragmentIndex)
    {
        if (bxoh == null)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 59970));
        }
        return Blocks[pageIndex].aqwi(fragmentIndex);
    }

    /// <summary>
    /// Gets the text of a line in a fragment.
    /// </summary>
    /// <returns>The fragment text content.</returns>
    /// <param name="pageIndex">Page number.</param>
    /// <param name="fragmentIndex">Fragment number.</param>
    /// <param name="lineIndex">Line number.</param>
    public string GetTextRange(int pageIndex, int fragmentIndex, int lineIndex)
    {
        if (bxoh == null)
        {
            throw new ProcessingException(StringTable2.ccbi("ByteScout.DocumentParser", 61886));
        }
        CellRenderInfo cell = Blocks[pageIndex].aqxd(fragmentIndex, lineIndex);
        string text = Blocks[pageIndex].aqub(cell) ?? "";
        return text;
    }
}
