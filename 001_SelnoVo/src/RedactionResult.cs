// The content a redaction removes, page by page (rhb).
using System.Collections.Generic;

internal class RedactionResult
{
    internal List<RedactionPage> rhb = new List<RedactionPage>();
}
