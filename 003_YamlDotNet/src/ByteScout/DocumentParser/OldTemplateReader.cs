using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using YamlDotNet.Core;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace ByteScout.DocumentParser
{
    /// <summary>
    /// Reads V2 and V1 templates from the same shapes as Template.LoadFromString (JSON array or
    /// object, YAML sequence or documents) and refuses a template of another version.
    /// </summary>
    internal static class OldTemplateReader
    {
        public static T[] Load<T>(string templateString, string templateId, string version, Func<T, string> getVersion, Action<T, string> setTemplateId)
        {
            templateString = templateString.Replace("\uFEFF", "");
            var jsonSettings = new JsonSerializerSettings() { ContractResolver = new CamelCasePropertyNamesContractResolver() };
            var ds = new DeserializerBuilder().WithNamingConvention(new CamelCaseNamingConvention()).Build();
            T[] templates;
            if (templateString.StartsWith("["))
                templates = JsonConvert.DeserializeObject<T[]>(templateString, jsonSettings);
            else if (templateString.StartsWith("{"))
                templates = new[] { JsonConvert.DeserializeObject<T>(templateString, jsonSettings) };
            else if (templateString.StartsWith("- "))
                templates = ds.Deserialize<T[]>(templateString);
            else
            {
                var parser = new Parser(new StringReader(templateString));
                parser.Expect<YamlDotNet.Core.Events.StreamStart>();
                var templatesTmp = new List<T>();
                while (parser.Accept<YamlDotNet.Core.Events.DocumentStart>())
                    templatesTmp.Add(ds.Deserialize<T>(parser));
                templates = templatesTmp.ToArray();
            }

            for (int n = 0; n < templates.Length; n++)
            {
                if (getVersion(templates[n]) != version)
                    throw new Exception("Not a version " + version + " template.");
                // Numbered like the YAML documents of Template.LoadFromString: "inv", "inv2", ...
                setTemplateId(templates[n], n == 0 ? templateId : templateId + (n + 1));
            }

            return templates;
        }
    }
}
