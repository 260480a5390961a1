/*
 * Subclass of ToolkitException whose constructors forward their message and inner exception to the
 * matching base constructor, so ToolkitException handlers catch it.
 */
using System;

internal class ToolkitFailureException : ToolkitException
{
    public ToolkitFailureException()
    {
    }

    public ToolkitFailureException(string message) : base(message)
    {
    }

    public ToolkitFailureException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
