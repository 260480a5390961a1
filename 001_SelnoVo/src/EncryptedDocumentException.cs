// Written from its callers (PdfMerger, FileListControl, XfaExportPanel): an encrypted document that the operation rejects.
using System;

internal class EncryptedDocumentException : Exception
{
    internal EncryptedDocumentException(string message) : base(message)
    {
    }
}
