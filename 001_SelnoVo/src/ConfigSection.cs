/*
 * Holds one named section of directives. The parser fills Pairs with property or method paths and
 * their text values, and fills Values with condition entries.
 */
using System;
using System.Collections.Generic;

class ConfigSection
{
    private string _name;
    private bool _enabled;
    private bool _ignored;

    internal string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    private List<KeyValuePair<string, string>> _parameters = new List<KeyValuePair<string, string>>();
    internal List<KeyValuePair<string, string>> Pairs
    {
        get { return _parameters; }
        set { _parameters = value; }
    }
    internal bool IsActivated
    {
        get { return _enabled; }
        set { _enabled = value; }
    }
    /// <summary>
    /// The parser sets this when any condition entry exists. ApplySection then marks the section
    /// activated but skips ApplyPairs.
    /// </summary>
    internal bool IsDeferred
    {
        get { return _ignored; }
        set { _ignored = value; }
    }
    internal List<String> Values
    {
        get { return _ignoreCases; }
        set { _ignoreCases = value; }
    }

    private List<string> _ignoreCases = new List<string>();
}
