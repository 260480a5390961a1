using System;

/// <summary>
/// Derives from AppException2 directly, so ToolkitException handlers cannot catch it.
/// </summary>
[Obsolete("Never thrown")]
internal class ToolkitLegacyException : AppException2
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
