/*
 * Base exception deriving from WrappedOperationException, so a handler catching it also catches
 * ToolkitFailureException and ToolkitStateException.
 */
using System;

internal class ToolkitException : WrappedOperationException
{
    public ToolkitException()
    {
    }

    public ToolkitException(string message) : base(message)
    {
    }

    public ToolkitException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
