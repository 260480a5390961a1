extern alias TemplateEditorAssembly;
using System;
using System.Windows.Forms;
using TemplateEditorAssembly::ByteScout.DocumentParser;
using Xunit;

namespace Tests
{
    public class TemplateEditorTests
    {
        const string V3Yaml = "templateVersion: 3\nsourceId: Acme\ndetectionRules:\n  keywords:\n  - Acme Inc\nfields:\n  total:\n    type: macros\n    expression: Total ({{Number}})\n---\ntemplateVersion: 3\nsourceId: Receipt\n";
        const string V3Json = "{\"templateVersion\":\"3\",\"sourceId\":\"Acme\",\"fields\":{\"date\":{\"type\":\"rectangle\",\"rectangle\":[1,2,3,4],\"pageIndex\":0}}}";

        // Loading: one reader per shape of input.

        [Fact]
        public void YamlWithTwoDocumentsGivesTwoNumberedTemplates()
        {
            var templates = Template.LoadFromString(V3Yaml, "inv");
            Assert.Equal(new[] { "inv", "inv2" }, Array.ConvertAll(templates, t => t.TemplateId));
            Assert.Equal(new[] { "Acme", "Receipt" }, Array.ConvertAll(templates, t => t.SourceId));
            Assert.Equal(TemplateFieldType.macros, templates[0].Fields["total"].Type);
            Assert.Equal("Acme Inc", templates[0].DetectionRules.Keywords[0]);
        }

        [Fact]
        public void YamlSequenceGivesOneTemplatePerItem()
        {
            var templates = Template.LoadFromString("- templateVersion: 3\n  sourceId: A\n- templateVersion: 3\n  sourceId: B\n", "seq");
            Assert.Equal(new[] { "A", "B" }, Array.ConvertAll(templates, t => t.SourceId));
        }

        [Fact]
        public void JsonObjectGivesOneTemplate()
        {
            var template = Assert.Single(Template.LoadFromString(V3Json, "j"));
            Assert.Equal("j", template.TemplateId);
            Assert.Equal(new float[] { 1, 2, 3, 4 }, template.Fields["date"].Rectangle);
            Assert.Equal(0, template.Fields["date"].PageIndex);
        }

        [Fact]
        public void JsonArrayGivesOneTemplatePerItem()
        {
            var templates = Template.LoadFromString("[" + V3Json + ",{\"templateVersion\":\"3\",\"sourceId\":\"B\"}]", "a");
            Assert.Equal(new[] { "Acme", "B" }, Array.ConvertAll(templates, t => t.SourceId));
            Assert.Equal(new[] { "a", "a2" }, Array.ConvertAll(templates, t => t.TemplateId));
        }

        [Fact]
        public void TextOfNoKnownVersionFailsWithTemplateLoadException()
        {
            var ex = Assert.Throws<TemplateLoadException>(() => Template.LoadFromString("{\"templateVersion\":\"9\"}", "x"));
            Assert.StartsWith("Could not load template.\nOld template.", ex.Message);
        }

        // Upgrading older templates.

        [Fact]
        public void V2JsonIsUpgradedToV3()
        {
            var json = "{\"templateVersion\":\"2\",\"templatePriority\":4,\"sourceId\":\"Old\",\"detectionRules\":{\"keywords\":[\"K\"]}," +
                "\"fields\":{\"logo\":{\"static\":true,\"expression\":\"Logo\",\"rect\":[1,2,3,4]},\"box\":{\"rect\":[1,2,3,4],\"coalesceWith\":\"logo\"},\"total\":{\"expression\":\"T\",\"type\":\"decimal\"}}," +
                "\"tables\":[{\"name\":\"items\",\"subItemStart\":{\"expression\":\"S\"},\"multipage\":true,\"columns\":[{\"x\":5,\"name\":\"qty\"}]}]," +
                "\"options\":{\"ocrLanguage\":\"deu\",\"ocrMode\":\"Auto\"}}";
            var template = Assert.Single(Template.LoadFromString(json, "v2"));
            Assert.Equal(new object[] { "3", "v2", 4, "K" }, new object[] { template.TemplateVersion, template.TemplateId, template.TemplatePriority, template.DetectionRules.Keywords[0] });
            Assert.Equal(TemplateFieldType.@static, template.Fields["logo"].Type);
            Assert.Equal(TemplateFieldType.rectangle, template.Fields["box"].Type);
            Assert.Equal("logo", template.Fields["box"].CoalesceWith);
            Assert.Equal(TemplateFieldType.macros, template.Fields["total"].Type);
            Assert.Equal("decimal", template.Fields["total"].DataType);
            var table = Assert.Single(template.Tables);
            Assert.Equal(new object[] { "S", true, 5f, "qty" }, new object[] { table.SubItemStart.Expression, table.Multipage, table.Columns[0].X, table.Columns[0].Name });
            Assert.Null(table.Start.Expression);
            Assert.Equal("Auto", template.Options.OcrMode);
        }

        [Fact]
        public void V1JsonIsUpgradedToV3AndNotReadAsV2()
        {
            var json = "{\"templateVersion\":\"1\",\"sourceId\":\"Older\",\"fields\":{\"date\":{\"rect\":[1,2,3,4],\"pageIndex\":0}}," +
                "\"tables\":[{\"name\":\"items\",\"start\":{\"expression\":\"Item\"},\"itemStart\":{\"expression\":\"Sub\"}}]," +
                "\"options\":{\"multipage\":true,\"ocrLanguage\":\"eng\"}}";
            var template = Assert.Single(Template.LoadFromString(json, "v1"));
            Assert.Equal("3", template.TemplateVersion);
            Assert.Equal(TemplateFieldType.rectangle, template.Fields["date"].Type);
            var table = Assert.Single(template.Tables);
            // itemStart is V1's name: a V2 reading would have dropped it.
            Assert.Equal("Sub", table.SubItemStart.Expression);
            Assert.True(table.Multipage);
            Assert.Equal("eng", template.Options.OcrLanguage);
        }

        // Saving and cloning.

        [Fact]
        public void SaveToYamlLoadsBackAndLeavesOutDefaults()
        {
            var template = Template.LoadFromString(V3Json, "j")[0];
            var yaml = Template.SaveToString(template, TemplateFileType.YAML);
            Assert.Contains("templatePriority: 0", yaml);
            Assert.DoesNotContain("keywordOrdinalNumber", yaml);
            Assert.DoesNotContain("templateId", yaml);
            var again = Template.LoadFromString(yaml, "j")[0];
            Assert.Equal(template.Fields["date"].Rectangle, again.Fields["date"].Rectangle);
        }

        [Fact]
        public void SaveToJsonLoadsBack()
        {
            var template = Template.LoadFromString(V3Yaml, "inv")[0];
            var json = Template.SaveToString(template, TemplateFileType.JSON);
            Assert.StartsWith("{", json);
            Assert.Contains("\"type\": \"macros\"", json);
            var again = Template.LoadFromString(json, "inv")[0];
            Assert.Equal("Total ({{Number}})", again.Fields["total"].Expression);
        }

        [Fact]
        public void CloneIsASeparateCopyKeepingTheId()
        {
            var template = Template.LoadFromString(V3Yaml, "inv")[0];
            var clone = (Template)template.Clone();
            Assert.NotSame(template.Fields, clone.Fields);
            Assert.Equal("inv", clone.TemplateId);
            Assert.Equal(template.Fields["total"].Expression, clone.Fields["total"].Expression);
        }

        // The window's copy buttons.

        [Fact]
        public void CopyButtonsPutJsonPlainAndQuotedOnTheClipboard()
        {
            var template = Template.LoadFromString(V3Json, "j")[0];
            var json = Template.SaveToString(template, TemplateFileType.JSON);
            using (var form = new TemplateEditorAssembly::MainForm(template))
            {
                form.Show();
                ((Button)form.Controls.Find("btnCopyJson", true)[0]).PerformClick();
                Assert.Equal(json, Clipboard.GetText());
                ((Button)form.Controls.Find("btnCopyJsonQuote", true)[0]).PerformClick();
                Assert.Equal(Newtonsoft.Json.JsonConvert.ToString(json), Clipboard.GetText());
            }
        }
    }
}
