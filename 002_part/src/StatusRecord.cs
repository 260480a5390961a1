/// <summary>
/// Holds a Blob content value and two flags, readable wherever the class is visible but changed
/// only by code in the same assembly.
/// </summary>
internal class StatusRecord {
    private Blob content;
    private bool isReady;
    private bool isEnabled;
    public Blob Content {
        get {
            return content;
        }
        internal set {
            content = value;
        }
    }
    public bool IsReady {
        get {
            return isReady;
        }
        internal set {
            isReady = value;
        }
    }
    public bool IsEnabled {
        get {
            return isEnabled;
        }
        internal set {
            isEnabled = value;
        }
    }
    /// <summary>
    /// Nothing is set here, so both flags start false and Content holds its type's default until
    /// assembly code assigns them.
    /// </summary>
    public StatusRecord() {
    }
}
