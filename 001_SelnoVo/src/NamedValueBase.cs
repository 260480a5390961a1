// A text value of one kind (bqlw), taken from its source.
internal class NamedValueBase
{
    internal readonly ValueSource Source;
    internal readonly ValueKind2 Kind;
    internal string bqlw;

    internal NamedValueBase(ValueSource source, ValueKind2 kind)
    {
        Source = source;
        Kind = kind;
    }
}

internal class ValueSource { }

internal enum ValueKind2
{
    Title,
}
