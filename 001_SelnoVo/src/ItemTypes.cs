// The item types that the small typed collections and records of the spreadsheet part hold. They are
// not in the project; each has only the members that its holders call.

internal class Cell2 { }
internal class Cell3 { }
internal class CellType { }
internal class dbu { }
internal class dcg { }
internal class dct { }
internal class des { }
internal class Format { }
internal class ItemRecord { }
internal class Picture { }
internal class Range { }
internal class RangeItem { }
internal class Row { }
internal class Style2 { }
internal class StyleEntry { }
internal class ValueSet { }

// Held by SortableList, DasList, ChildList, ElementStack, DcwList, DcxList, DoiLookup and DsrLookup.
internal class dbx { }
internal class Style { }
internal class Record2 { }
internal enum RecordType2 { }
internal class CellArea3D { }
internal class DrawingRecord { }
internal class DrawingGroupRecord { }

/// <summary>An entry of ElementStack, which compares its type (bdyf).</summary>
internal class ebe
{
    internal RecordType2 bdyf;
}

/// <summary>A range of cells that ByteRangeList and WordRangeList read the first row (bwoe) and column (bwog) of.</summary>
internal class CellArea
{
    internal int bwoe;
    internal int bwog;
}

/// <summary>What ByteRangeList adds for a range: a row and its first and last column.</summary>
internal class dcu : dct
{
    internal dcu(uint row, int firstColumn, int lastColumn)
    {
    }
}

/// <summary>What WordRangeList adds for a range: a column and its first and last row.</summary>
internal class dcv : dct
{
    internal dcv(uint column, int firstRow, int lastRow)
    {
    }
}

/// <summary>Held by CmuList, which finds an item by its Name.</summary>
internal class Field
{
    public string Name;
}

/// <summary>The shape that the XML link serializers write: its link target (bxka) and text (bxjz).</summary>
internal class ShapeData
{
    internal string bxka;
    internal string bxjz;
}

/// <summary>The kind of substream that PacketBuilder.BuildHeader writes into a BOF record.</summary>
internal enum SubstreamKind : ushort { }

namespace Bytescout.Spreadsheet
{
    internal class Anchor { }
    internal class Attribute { }
    internal class Hyperlink { }
    internal class Image2 { }
    internal class PackagePart { }
    internal class Relation { }
    internal class Shape { }
}
