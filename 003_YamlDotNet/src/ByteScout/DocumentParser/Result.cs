/*
 * Holds one parse result: template and source identifiers, extracted entries keyed by field name,
 * and optional tables, which JSON output omits while null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ByteScout.DocumentParser
{
    internal class Result
    {
        public string TemplateId { get; set; }
        public string TemplateVersion { get; set; }
        public string SourceId { get; set; }

        public Dictionary<string, ResultEntry> Fields { get; set; } = new Dictionary<string, ResultEntry>();

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ResultTable> Tables { get; set; }
    }
}
