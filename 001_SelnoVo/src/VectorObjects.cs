// The painted paths of a page that reach into its extraction area.
using System.Collections.Generic;

internal class VectorObjects : List<LayoutItem>
{
    internal VectorObjects(IEnumerable<LayoutItem> paths) : base(paths)
    {
    }
}
