using System.Collections.Generic;

internal partial class MappingTable
{
    // Fields
    public static Dictionary<int, int> Mappings;

    // Methods
    public MappingTable()
    {
    }
}
