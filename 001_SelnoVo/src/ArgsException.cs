using System;

/// <summary>
/// Thrown by ConfigApplier when a runtime directive can't be read or applied.
/// </summary>
internal class ArgsException : Exception
{
    public ArgsException(string message) : base(message)
    {
    }

    public ArgsException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
