/*
 * Pairs an extracted value with the page it came from. A PageIndex of -1 means no page and is left
 * out of JSON output.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace ByteScout.DocumentParser
{
    internal class ResultEntry
    {
        public object Value { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(-1)]
        public int PageIndex { set; get; } = -1;

        public ResultEntry()
        {
        }

        public ResultEntry(object value, int pageIndex)
        {
            Value = value;
            PageIndex = pageIndex;
        }
    }
}
