/// <summary>
/// Adds nothing to KeyMaterial; both constructors pass their arguments straight to base
/// constructors.
/// </summary>
internal class ForwardingWrapper : KeyMaterial {
    internal ForwardingWrapper(WrapperOptions options) : base(options) {
    }

    internal ForwardingWrapper(WrapperSource source, WrapperSettings settings) : base(source, settings) {
    }
}
