// A text value of one kind (bqlw), taken from its source.
internal class NamedValueBase
{
    internal string bqlw;

    internal NamedValueBase(ValueSource source, ValueKind2 kind)
    {
    }
}

internal class ValueSource { }

internal enum ValueKind2
{
    Title,
}
