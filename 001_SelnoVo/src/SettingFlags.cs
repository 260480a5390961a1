/// <summary>
/// Holds a setting's switches as a name plus four independent booleans: required, read-only, secret
/// and visible. All of them start false, including visibility, and nothing enforces combinations
/// between them.
/// </summary>
class SettingFlags
{
    private string _name;
    private bool _isRequired;
    private bool _isReadOnly;
    private bool _isSecret;
    private bool _isVisible;

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    public bool IsRequired
    {
        get { return _isRequired; }
        set { _isRequired = value; }
    }
    public bool IsReadOnly
    {
        get { return _isReadOnly; }
        set { _isReadOnly = value; }
    }
    public bool IsSecret
    {
        get { return _isSecret; }
        set { _isSecret = value; }
    }
    public bool IsVisible
    {
        get { return _isVisible; }
        set { _isVisible = value; }
    }
}
