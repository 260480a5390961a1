// The content ranges a redaction removes from one page (rhx).
using System.Collections.Generic;

internal class RedactionPage
{
    internal List<ContentRange> rhx = new List<ContentRange>();
}
