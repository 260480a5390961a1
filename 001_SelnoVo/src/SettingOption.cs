/// <summary>
/// Describes one selectable choice as an id, name, description and hint, plus an index that starts
/// at -1 rather than 0, so an option whose position was never assigned can be told apart.
/// </summary>
class SettingOption
{
    private int _id;
    private string _name;
    private string _description;
    private string _hint;

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }
    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }
    public string Hint
    {
        get { return _hint; }
        set { _hint = value; }
    }

    private int _index = -1;
}
