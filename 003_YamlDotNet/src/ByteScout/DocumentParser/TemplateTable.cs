/*
 * Models a template table: a name, optional left and right limits, start and end bounds, optional
 * introduction, sub-item and row expressions, column definitions and a row-merging rule.
 * TemplateTableProperty carries a single expression, and TemplateTableRowProperty adds up to five
 * sub-expressions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace ByteScout.DocumentParser
{
    internal class TemplateTable
    {
        public string Name { get; set; }

        /// <summary>
        /// NaN stands for no limit; because NaN is also the DefaultValue, JSON leaves Left, and
        /// likewise Right, out until a number is set.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(float.NaN)]
        public float Left { get; set; } = float.NaN;

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(float.NaN)]
        public float Right { get; set; } = float.NaN;

        /// <summary>
        /// Start and End have no null handling, so JSON writes them even when null; both template
        /// converters always create them.
        /// </summary>
        public TemplateTableBoundProperty Start { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(false)]
        public bool Multipage { get; set; } = false;

        public TemplateTableBoundProperty End { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TemplateTableProperty Introduction { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TemplateTableProperty SubItemStart { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TemplateTableProperty SubItemEnd { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TemplateTableRowProperty Row { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TemplateTableColumnProperty> Columns { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string RowMergingRule { get; set; }
    }

    internal class TemplateTableProperty
    {
        public string Expression { get; set; }
    }

    /// <summary>
    /// Expression is always written to JSON, while each of the five sub-expressions is written only
    /// when set.
    /// </summary>
    internal class TemplateTableRowProperty
    {
        public string Expression { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string SubExpression1 { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string SubExpression2 { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string SubExpression3 { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string SubExpression4 { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string SubExpression5 { get; set; }
    }
}
