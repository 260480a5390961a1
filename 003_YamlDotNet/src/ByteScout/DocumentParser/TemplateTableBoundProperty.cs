/*
 * A table bound: the inherited expression plus a Y position and a page index, each written to JSON
 * only when it differs from NaN or -1.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace ByteScout.DocumentParser
{
    internal class TemplateTableBoundProperty : TemplateTableProperty
    {
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(float.NaN)]
        public float Y { get; set; } = float.NaN;

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(-1)]
        public int PageIndex { get; set; } = -1;
    }
}
