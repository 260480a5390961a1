/*
 * Describes one template field: how its value is located (Type, Expression, Rectangle, page), its
 * data type and date formats, and extra matching settings. JSON output drops null members and
 * members still at their declared defaults.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ByteScout.DocumentParser
{
    internal class TemplateField
    {
        /// <summary>
        /// StringEnumConverter writes Type as its name, such as "rectangle", instead of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TemplateFieldType Type { get; set; }

        /// <summary>
        /// -1 is both the initial value and the DefaultValue, so a field with no page set is
        /// omitted from JSON and reads back as -1.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(-1)]
        public int PageIndex { get; set; } = -1;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Expression { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DataType { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DateFormat { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string OutputDateFormat { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public float[] Rectangle { get; set; }

        /// <summary>
        /// Starts at 1 and is left out of JSON while it stays 1; the V1 and V2 converters never set
        /// it or ValueOrdinalNumber, so converted fields keep 1.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(1)]
        public int KeywordOrdinalNumber { get; set; } = 1;

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(1)]
        public int ValueOrdinalNumber { get; set; } = 1;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string RowMergingRule { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CoalesceWith { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public StructureCoordinates StructureCoordinates { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ValueDirection { get; set; }
    }
}
