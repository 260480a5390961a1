using System.Collections.Generic;

namespace ByteScout.DocumentParser.V1
{
    /// <summary>
    /// Version 1 template, read only to be upgraded by Template.ConvertV1Template.
    /// </summary>
    internal class Template
    {
        internal const string TEMPLATE_VERSION = "1";

        public string TemplateId { get; set; }
        public string TemplateVersion { get; set; }
        public int TemplatePriority { get; set; }
        public string SourceId { get; set; }
        public string Culture { get; set; }
        public string DocumentStart { get; set; }
        public TemplateDetectionRules DetectionRules { get; set; } = new TemplateDetectionRules();
        public Dictionary<string, TemplateField> Fields { get; set; }
        public List<TemplateTable> Tables { get; set; }
        public TemplateOptions Options { get; set; }

        public static Template[] LoadFromString(string templateString, string templateId)
        {
            return OldTemplateReader.Load<Template>(templateString, templateId, TEMPLATE_VERSION, t => t.TemplateVersion, (t, id) => t.TemplateId = id);
        }
    }

    internal class TemplateField
    {
        public string Expression { get; set; }
        public string Type { get; set; }
        public string DateFormat { get; set; }
        public string OutputDateFormat { get; set; }
        public float[] Rect { get; set; }
        public int PageIndex { get; set; } = -1;
        public bool Static { get; set; }
    }

    internal class TemplateTable
    {
        public string Name { get; set; }
        public TemplateTableProperty Start { get; set; }
        public TemplateTableProperty End { get; set; }
        public TemplateTableProperty ItemStart { get; set; }
        public TemplateTableProperty ItemEnd { get; set; }
        public TemplateTableProperty Row { get; set; }
    }

    /// <summary>
    /// V1 keeps multipage for the whole template.
    /// </summary>
    internal class TemplateOptions
    {
        public bool Multipage { get; set; }
        public string OcrLanguage { get; set; }
    }
}
