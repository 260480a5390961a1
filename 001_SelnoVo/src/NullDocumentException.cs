// A document that could not be opened.
using System;

internal class NullDocumentException : Exception
{
    internal NullDocumentException(string message) : base(message)
    {
    }
}
