// The tables found on a page, top to bottom.
using System.Collections.Generic;

internal class AutoDetectionResult : List<DetectedTable>
{
}
