/*
 * Names an extracted table whose rows each map column names to entries.
 */
using System.Collections.Generic;

namespace ByteScout.DocumentParser
{
    internal class ResultTable
    {
        public string Name { get; set; }

        public List<Dictionary<string, ResultEntry>> Rows { get; set; }
    }
}
