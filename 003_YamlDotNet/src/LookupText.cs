/*
 * Supplies one fixed text, read through the shared decoder with selector 58318.
 */
#pragma warning disable

internal class LookupText
{
    internal static string Text
    {
        get { return StringDecoder.DecodeString("", 58318); }
    }
}
