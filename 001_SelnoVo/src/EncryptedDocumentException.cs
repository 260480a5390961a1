// An encrypted document that the operation rejects.
using System;

internal class EncryptedDocumentException : Exception
{
    internal EncryptedDocumentException(string message) : base(message)
    {
    }
}
