/// <summary>
/// Exposes the base's bqlw storage as a read-write Title, constructed with kind ValueKind2.Title.
/// </summary>
internal class ForwardingValueHolder : NamedValueBase {
    internal ForwardingValueHolder(ValueSource a) : base(a, ValueKind2.Title) {
    }
    public string Title {
        get {
            return base.bqlw;
        }
        set {
            base.bqlw = value;
        }
    }
}
