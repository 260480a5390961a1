using System;

/// <summary>
/// Derives from WrappedOperationException directly, so ToolkitException handlers cannot catch it.
/// </summary>
[Obsolete("Never thrown")]
internal class ToolkitLegacyException : WrappedOperationException
{
    public ToolkitLegacyException()
    {
    }

    public ToolkitLegacyException(string message) : base(message)
    {
    }

    public ToolkitLegacyException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
