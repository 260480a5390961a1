/*
 * Loads templates from text in JSON or YAML, as one template or several, and checks each loaded
 * model against the current version string. If loading fails or the version differs, it falls back
 * to the V2 loader and then the V1 loader, converting their models into this one. SaveToString
 * writes one template back as camel-case YAML or JSON, and Clone reloads that output to copy a
 * template. ApplyTemplateIds names templates loaded in the current format from the caller's id,
 * while converted templates keep the ids the older loaders gave them. The other classes here are
 * data shapes whose attributes decide which members each serializer writes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using YamlDotNet.Core;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace ByteScout.DocumentParser
{
    /// <summary>
    /// One template: identification, priority, detection keywords, named fields, and optional
    /// macros, tables and options. ICloneable is met by a serialize-and-reload copy rather than
    /// member-by-member copying.
    /// </summary>
    internal class Template: ICloneable
    {
        /// <summary>
        /// Compared by ordinal string equality with TemplateVersion after each load in the current
        /// format; any other value, such as "2" or "3.0", makes that path throw so the older
        /// loaders take over.
        /// </summary>
        internal const string ACTUAL_TEMPLATE_VERSION = "3";

        /// <summary>
        /// Ignored by both serializers, so the id never appears in template text; loading sets it
        /// from the caller's argument, and Clone passes the current id back in.
        /// </summary>
        [YamlIgnore]
        [JsonIgnore]
        public string TemplateId { get; set; }
        /// <summary>
        /// Defaults to the current version string, so templates built in code and those produced by
        /// the converters all carry "3" and pass the version check when reloaded.
        /// </summary>
        public string TemplateVersion { get; set; } = "3";
        public int TemplatePriority { get; set; }
        public string SourceId { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Culture { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DocumentStart { get; set; }

        /// <summary>
        /// Created non-null so the converters can add keywords without first building the
        /// container.
        /// </summary>
        public TemplateDetectionRules DetectionRules { get; set; } = new TemplateDetectionRules();
        public Dictionary<string, TemplateField> Fields { get; set; } = new Dictionary<string, TemplateField>();

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public OrderedDictionary TemplateMacros { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TemplateTable> Tables { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TemplateOptions Options { get; set; }

        /// <summary>
        /// Always returns an array, even for one template. The format is picked from the first
        /// characters alone, after byte order marks are removed, so leading whitespace or a YAML
        /// comment sends JSON-looking text down the YAML single-document path. Throws
        /// TemplateLoadException only when the current, V2 and V1 loaders all fail.
        /// </summary>
        public static Template[] LoadFromString(string templateString, string templateId)
        {
            // Removes every U+FEFF, not just a leading one, so a byte order mark in front cannot
            // hide the opening "[" or "{".
            templateString = templateString.Replace("\uFEFF", "");
            bool isArray;
            bool isYaml;
            // Examples: "[{...}]" is a JSON array, "{...}" a JSON object, "- sourceId: x" a YAML
            // sequence, and "sourceId: x" a YAML stream of one or more documents.
            if (templateString.StartsWith("["))
            {
                isArray = true;
                isYaml = false;
            }
            else if (templateString.StartsWith("{"))
            {
                isArray = false;
                isYaml = false;
            }
            else if (templateString.StartsWith("- "))
            {
                isArray = true;
                isYaml = true;
            }
            else
            {
                isArray = false;
                isYaml = true;
            }

            Template[] templates;
            try
            {
                if (isYaml)
                {
                    if (isArray)
                    {
                        // Only the first element's TemplateVersion is checked here; a null result
                        // or an empty sequence passes without a check.
                        templates = new DeserializerBuilder().WithNamingConvention(new CamelCaseNamingConvention()).Build().Deserialize<Template[]>(templateString);
                        if (templates != null && templates.Length > 0 && templates[0].TemplateVersion != ACTUAL_TEMPLATE_VERSION)
                            throw new Exception("Old template.");
                    }
                    else
                    {
                        // The parser is stepped by hand so that each document in a multi-document
                        // YAML stream becomes its own template.
                        var stringReader = new System.IO.StringReader(templateString);
                        var ds = new DeserializerBuilder().WithNamingConvention(new CamelCaseNamingConvention()).Build();
                        var parser = new Parser(stringReader);
                        // Consumes the stream-start event so the parser then sits at the first
                        // document, where Deserialize expects to begin.
                        parser.Expect<YamlDotNet.Core.Events.StreamStart>();

                        var templatesTmp = new List<Template>();

                        // Each Deserialize call consumes one whole document, so the loop stops at
                        // stream end; text holding no document yields an empty array.
                        while (parser.Accept<YamlDotNet.Core.Events.DocumentStart>())
                        {
                            var template = ds.Deserialize<Template>(parser);
                            // Every document's version is checked here, unlike the two array
                            // paths.
                            if (template.TemplateVersion != ACTUAL_TEMPLATE_VERSION)
                                throw new Exception("Old template.");

                            templatesTmp.Add(template);
                        }

                        templates = templatesTmp.ToArray();
                    }
                }
                else
                {
                    if (isArray)
                    {
                        // As with the YAML sequence, only the first element's version is checked.
                        templates = JsonConvert.DeserializeObject<Template[]>(templateString, new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() });
                        if (templates != null && templates.Length > 0 && templates[0].TemplateVersion != ACTUAL_TEMPLATE_VERSION)
                            throw new Exception("Old template.");
                    }
                    else
                    {
                        var template = JsonConvert.DeserializeObject<Template>(templateString, new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() });
                        if (template.TemplateVersion != ACTUAL_TEMPLATE_VERSION)
                            throw new Exception("Old template.");
                        // Wrapped in a one-element array so callers get the same shape from every
                        // path.
                        templates = new[] { template };
                    }
                }
                // The first template keeps templateId, and later ones get their number appended:
                // for "inv" this gives "inv", "inv2", "inv3".
                ApplyTemplateIds(templates, templateId);
            }
            catch (Exception ex)
            {
                bool wasOK = false;
                DocumentParser.V2.Template[] templatesNew = null;
                try
                {
                    // The V2 loader gets the same BOM-stripped text and id; any exception it
                    // throws is swallowed and only the success flag is kept.
                    templatesNew = DocumentParser.V2.Template.LoadFromString(templateString, templateId);
                    wasOK = true;
                }
                catch (Exception)
                {
                }

                if (wasOK)
                {
                    // ConvertV2Template copies the ids the V2 loader set; ApplyTemplateIds is not
                    // run on this path.
                    templates = ConvertV2Template(templatesNew);
                }
                else
                {
                    bool wasOKV1 = false;
                    DocumentParser.V1.Template[] templatesNewV1 = null;
                    try
                    {
                        // Reached only when V2 loading threw; its exceptions are swallowed the
                        // same way.
                        templatesNewV1 = DocumentParser.V1.Template.LoadFromString(templateString, templateId);
                        wasOKV1 = true;
                    }
                    catch (Exception)
                    {
                    }
                    if (wasOKV1)
                    {
                        templates = ConvertV1Template(templatesNewV1);
                    }
                    else
                    {
                        // Reports the current-format error and its inner message, not the V2 or V1
                        // errors; with no inner exception the message simply ends in a line break.
                        throw new ByteScout.DocumentParser.TemplateLoadException("Could not load template.\n" + ex.Message + "\n" + ex.InnerException?.Message, ex);
                    }
                }
            }

            return templates;
        }

        /// <summary>
        /// A null array is left alone, and a null entry is skipped but still uses up its index, so
        /// later entries keep numbers taken from their positions.
        /// </summary>
        private static void ApplyTemplateIds(Template[] templates, string templateId)
        {
            if (templates == null)
                return;
            for (int i = 0; i < templates.Length; ++i)
                if (templates[i] != null)
                    templates[i].TemplateId = i == 0 ? templateId : templateId + (i + 1);
        }

        /// <summary>
        /// Writes a single template, not an array, so reading the text back goes through the
        /// single-object JSON path or the YAML document-stream path. Both formats use camel-case
        /// names, and TemplateId is left out by its ignore attributes.
        /// </summary>
        public static string SaveToString(Template template, TemplateFileType outputFormat)
        {
            if (outputFormat == TemplateFileType.YAML)
            {
                // The type inspector is built around the one YamlDotNet would otherwise use, and
                // the override gives TemplatePriority a DefaultValue of -1 for YAML only; the Json
                // attributes on these classes do not affect this serializer.
                var serialize = new SerializerBuilder()
                    .WithNamingConvention(new CamelCaseNamingConvention())
                    .WithTypeInspector(x => new ShouldSerializeContractResolver(x))
                    .WithAttributeOverride(typeof(Template), "TemplatePriority", new DefaultValueAttribute(-1))
                    .Build();
                return serialize.Serialize(template);
            }
            else
            {
                // Newtonsoft applies the JsonProperty null and default handling declared on each
                // class, so unset optional members do not appear.
                return JsonConvert.SerializeObject(template, Formatting.Indented, new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() });
            }
        }

        /// <summary>
        /// Builds one current template per V1 template, in the same order. Members the V1 model
        /// lacks keep the new objects' defaults, and TemplateVersion stays "3".
        /// </summary>
        private static Template[] ConvertV1Template(ByteScout.DocumentParser.V1.Template[] v1)
        {
            var output = new Template[v1.Length];

            for (int i = 0; i < v1.Length; ++i)
            {
                var input = v1[i];
                var newTemplate = new Template();
                newTemplate.TemplateId = input.TemplateId;
                newTemplate.SourceId = input.SourceId;
                newTemplate.Culture = input.Culture;
                newTemplate.DocumentStart = input.DocumentStart;
                newTemplate.TemplatePriority = input.TemplatePriority;
                // Keywords are added to the new template's own list rather than sharing the V1
                // list.
                if (input.DetectionRules.Keywords != null)
                {
                    foreach (var keyword in input.DetectionRules.Keywords)
                        newTemplate.DetectionRules.Keywords.Add(keyword);
                }
                if (input.Fields != null)
                {
                    foreach (var item in input.Fields)
                    {
                        if (newTemplate.Fields == null)
                        { newTemplate.Fields = new Dictionary<string, TemplateField>(); }
                        var field = new TemplateField()
                        {
                            Expression = item.Value.Expression,
                            DataType = item.Value.Type,
                            DateFormat = item.Value.DateFormat,
                            OutputDateFormat = item.Value.OutputDateFormat,
                            Rectangle = item.Value.Rect,
                            PageIndex = item.Value.PageIndex
                        };
                        // The type is derived: Static wins, then a rectangle, else macros. A
                        // static V1 field that also has a Rect is typed static but still keeps the
                        // Rect in Rectangle.
                        if (item.Value.Static)
                        {
                            field.Type = TemplateFieldType.@static;
                        }
                        else if (item.Value.Rect != null)
                        {
                            field.Type = TemplateFieldType.rectangle;
                        }
                        else
                        {
                            field.Type = TemplateFieldType.macros;
                        }
                        newTemplate.Fields.Add(item.Key, field);
                    }
                }
                if (input.Tables != null)
                {
                    foreach (var item in input.Tables)
                    {
                        // The list is created only when the first table is copied, so a template
                        // whose V1 tables are empty or null keeps a null Tables list, which JSON
                        // omits.
                        if (newTemplate.Tables == null)
                        { newTemplate.Tables = new List<TemplateTable>(); }
                        var table = new TemplateTable();
                        table.Name = item.Name;
                        // Start and End are always created, with a null Expression when the V1
                        // table has no bound.
                        table.Start = new TemplateTableBoundProperty() { Expression = item.Start?.Expression };
                        table.End = new TemplateTableBoundProperty() { Expression = item.End?.Expression };
                        // V1 ItemStart and ItemEnd map to SubItemStart and SubItemEnd, which stay
                        // null when absent.
                        if (item.ItemStart != null)
                            table.SubItemStart = new TemplateTableProperty { Expression = item.ItemStart.Expression };
                        if (item.ItemEnd != null)
                            table.SubItemEnd = new TemplateTableProperty { Expression = item.ItemEnd.Expression };
                        if (item.Row != null)
                            table.Row = new TemplateTableRowProperty() { Expression = item.Row?.Expression };
                        // Every table takes the template-wide V1 Multipage option, which is false
                        // when Options is null.
                        table.Multipage = input.Options?.Multipage ?? false;
                        newTemplate.Tables.Add(table);
                    }
                }
                // Only OcrLanguage is carried over from V1 options; other TemplateOptions members
                // keep their defaults.
                if (input.Options != null)
                {
                    newTemplate.Options = new TemplateOptions()
                    {
                        OcrLanguage = input.Options.OcrLanguage,
                    };
                }
                output[i] = newTemplate;
            }

            return output;
        }

        /// <summary>
        /// Uses the same mapping as ConvertV1Template, and also copies row merging and coalescing
        /// on fields, table columns, a per-table Multipage and OcrMode.
        /// </summary>
        private static Template[] ConvertV2Template(ByteScout.DocumentParser.V2.Template[] v2)
        {
            var output = new Template[v2.Length];

            for (int i = 0; i < v2.Length; ++i)
            {
                var input = v2[i];
                var newTemplate = new Template();
                newTemplate.TemplateId = input.TemplateId;
                newTemplate.TemplatePriority = input.TemplatePriority;
                newTemplate.SourceId = input.SourceId;
                newTemplate.Culture = input.Culture;
                newTemplate.DocumentStart = input.DocumentStart;
                if (input.DetectionRules.Keywords != null)
                {
                    foreach (var keyword in input.DetectionRules.Keywords)
                        newTemplate.DetectionRules.Keywords.Add(keyword);
                }
                if (input.Fields != null)
                {
                    foreach (var item in input.Fields)
                    {
                        if (newTemplate.Fields == null)
                        { newTemplate.Fields = new Dictionary<string, TemplateField>(); }
                        var field = new TemplateField()
                        {
                            Expression = item.Value.Expression,
                            DataType = item.Value.Type,
                            DateFormat = item.Value.DateFormat,
                            OutputDateFormat = item.Value.OutputDateFormat,
                            Rectangle = item.Value.Rect,
                            PageIndex = item.Value.PageIndex,
                            RowMergingRule = item.Value.RowMergingRule,
                            CoalesceWith = item.Value.CoalesceWith
                        };
                        // Uses the same Static, then rectangle, else macros rule as the V1
                        // conversion.
                        if (item.Value.Static)
                        {
                            field.Type = TemplateFieldType.@static;
                        }
                        else if (item.Value.Rect != null)
                        {
                            field.Type = TemplateFieldType.rectangle;
                        }
                        else
                        {
                            field.Type = TemplateFieldType.macros;
                        }
                        newTemplate.Fields.Add(item.Key, field);
                    }
                }
                if (input.Tables != null)
                {
                    foreach (var item in input.Tables)
                    {
                        if (newTemplate.Tables == null)
                        { newTemplate.Tables = new List<TemplateTable>(); }
                        var table = new TemplateTable();
                        table.Name = item.Name;
                        table.Start = new TemplateTableBoundProperty() { Expression = item.Start?.Expression };
                        table.End = new TemplateTableBoundProperty() { Expression = item.End?.Expression };
                        if (item.SubItemStart != null)
                            table.SubItemStart = new TemplateTableProperty { Expression = item.SubItemStart.Expression };
                        if (item.SubItemEnd != null)
                            table.SubItemEnd = new TemplateTableProperty { Expression = item.SubItemEnd.Expression };
                        if (item.Row != null)
                            table.Row = new TemplateTableRowProperty() { Expression = item.Row.Expression };
                        // Columns stays null when the V2 table has none, and each column is copied
                        // member by member into a new object.
                        if (item.Columns != null)
                        {
                            table.Columns = new List<TemplateTableColumnProperty>();
                            foreach (var column in item.Columns)
                                table.Columns.Add(new TemplateTableColumnProperty() { X = column.X, Name = column.Name, Type = column.Type, DateFormat = column.DateFormat, OutputDateFormat = column.OutputDateFormat, CoalesceWith = column.CoalesceWith });
                        }
                        // Multipage comes from each V2 table itself, not from template options.
                        table.Multipage = item.Multipage;
                        newTemplate.Tables.Add(table);
                    }
                }
                if (input.Options != null)
                {
                    newTemplate.Options = new TemplateOptions()
                    {
                        OcrLanguage = input.Options.OcrLanguage,
                        OcrMode = input.Options.OcrMode
                    };
                }
                output[i] = newTemplate;
            }

            return output;
        }

        /// <summary>
        /// Deep copy by round trip: the template is written as YAML, loaded again, and the first
        /// result is returned. TemplateId is passed back in because the serializer skips it, and
        /// any other member the YAML serializer skips is not copied. A TemplateVersion other than
        /// "3" sends the reload through the older loaders.
        /// </summary>
        public object Clone()
        {
            return Template.LoadFromString(Template.SaveToString(this, TemplateFileType.YAML), TemplateId)[0];
        }
    }

    /// <summary>
    /// Keywords starts as an empty list, so the converters can add to it without a null check.
    /// </summary>
    internal class TemplateDetectionRules
    {
        public List<string> Keywords { get; set; } = new List<string>();
    }
}
