/*
 * Defines an assembly-internal exception whose three constructors only pass their arguments to the
 * matching System.Exception constructors.
 */
using System;

internal class WrappedOperationException : System.Exception
{
    public WrappedOperationException() : base()
    {
    }
    public WrappedOperationException(string message) : base(message)
    {
    }
    /// <summary>
    /// The causing exception stays reachable through InnerException.
    /// </summary>
    public WrappedOperationException(string message, System.Exception innerException) : base(message, innerException)
    {
    }
}
