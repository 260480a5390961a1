/*
 * Describes one table column: its X position, name, value type, input and output date formats, and
 * coalescing setting. JSON omits X while it is NaN and leaves out each string still null;
 * ConvertV2Template fills all six members from the V2 column.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace ByteScout.DocumentParser
{
    internal class TemplateTableColumnProperty
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(float.NaN)]
        public float X { get; set; } = float.NaN;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DateFormat { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string OutputDateFormat { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CoalesceWith { get; set; }
    }
}
