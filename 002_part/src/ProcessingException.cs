using System;
using System.Security.Cryptography;

#pragma warning disable 108,169,219,414,546,649

/// <summary>
/// Base exception for the document processing errors.
/// </summary>
internal class ProcessingException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessingException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public ProcessingException(string message)
    : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessingException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="innerException">Inner exception.</param>
    public ProcessingException(string message, Exception innerException)
    : base(message, innerException)
    {
    }
}
