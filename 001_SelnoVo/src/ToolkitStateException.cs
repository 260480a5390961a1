/*
 * Sibling of ToolkitFailureException under ToolkitException, so one ToolkitException handler
 * catches both; its constructors pass their arguments to the base.
 */
using System;

internal class ToolkitStateException : ToolkitException
{
    public ToolkitStateException()
    {
    }

    public ToolkitStateException(string message) : base(message)
    {
    }

    public ToolkitStateException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
