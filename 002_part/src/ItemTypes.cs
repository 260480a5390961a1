// The item types that the typed collections and small records of this library hold. They are
// not in the project; each has only the members that its holders call.

internal class Field { }
internal class Part { }
internal class Rule { }
internal class Setting { }
internal class Tag { }
internal class Link { }
internal class Pair { }
internal class Node { }
internal class Record { }
internal class Item { }
internal class Handle { }
internal class Column { }
internal class Unit { }
internal class Binding { }
internal class Slot { }
internal class Blob { }
internal class CellView { }
internal class RequestOptions { }
internal class ResponseOptions { }
internal class ProxyOptions { }

/// <summary>Held by KeyedSet under its Name.</summary>
internal class NamedItem
{
    public string Name;
}

/// <summary>Held by IntKeyedMap under its Index.</summary>
internal class IndexedItem
{
    public int Index;
}

/// <summary>Held by NamedEntryList, which stores a copy of each entry it is given.</summary>
internal class NamedEntry
{
    public string Name;

    public object Clone()
    {
        return MemberwiseClone();
    }
}

/// <summary>Held by CellRenderInfo, which keeps its own copy.</summary>
internal class CellData
{
    public CellData Clone()
    {
        return (CellData)MemberwiseClone();
    }
}

/// <summary>Parent workbook handed to DefinedName when it reads itself; none of it is used there.</summary>
internal class ItemContext { }

/// <summary>Chart record that OptionSet takes its third option from.</summary>
internal class evj
{
    internal bool ckod;
}
