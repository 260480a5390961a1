// A document could not be opened.
using System;

internal class DocumentLoadingException : Exception
{
    internal DocumentLoadingException(string message) : base(message)
    {
    }

    internal DocumentLoadingException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
