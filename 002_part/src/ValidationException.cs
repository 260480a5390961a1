using System;

#pragma warning disable 108,169,219,414,546,649

internal class ValidationException : ProcessingException
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ValidationException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public ValidationException(string message)
    : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValidationException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="innerException">Inner exception.</param>
    public ValidationException(string message, Exception innerException)
    : base(message, innerException)
    {
    }
}
