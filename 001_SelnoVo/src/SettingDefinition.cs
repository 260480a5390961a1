/*
 * Describes one setting as a plain mutable record: its group and display order, name and label,
 * hidden state, option list and flags, plus a default value, limits and step held as SettingValue
 * objects. No validation or defaults are applied.
 */
using System.Collections.Generic;

class SettingDefinition
{
    private string _group;
    private int _order;
    private string _name;
    private string _label;
    private SettingValue _defaultValue;
    private bool _isHidden;
    private SettingValue _minValue;
    private SettingValue _maxValue;
    private SettingValue _increment;
    private List<SettingOption> _options;
    private SettingFlags _flags;

    public string Group
    {
        get { return _group; }
        set { _group = value; }
    }
    public int Order
    {
        get { return _order; }
        set { _order = value; }
    }
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    public string Label
    {
        get { return _label; }
        set { _label = value; }
    }
    public SettingValue DefaultValue
    {
        get { return _defaultValue; }
        set { _defaultValue = value; }
    }
    public bool IsHidden
    {
        get { return _isHidden; }
        set { _isHidden = value; }
    }
    /// <summary>
    /// Min, max and increment are stored independently, and nothing here checks that min is below
    /// max or that the increment fits the range.
    /// </summary>
    public SettingValue MinValue
    {
        get { return _minValue; }
        set { _minValue = value; }
    }
    public SettingValue MaxValue
    {
        get { return _maxValue; }
        set { _maxValue = value; }
    }
    public SettingValue Increment
    {
        get { return _increment; }
        set { _increment = value; }
    }
    /// <summary>
    /// No list is created here, so Options is null until a caller assigns one, and readers must
    /// check before enumerating it.
    /// </summary>
    internal List<SettingOption> Options
    {
        get { return _options; }
        set { _options = value; }
    }
    internal SettingFlags Flags
    {
        get { return _flags; }
        set { _flags = value; }
    }
}
