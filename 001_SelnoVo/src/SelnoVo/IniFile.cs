// An INI file of sections and key=value lines, for the other version's panels (PropertiesUtilityStamper's Shift+click
// keeps the run's settings beside the output).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelnoVo
{
    internal sealed class IniFile
    {
        private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

        internal void SetKeyValue(string section, string key, string value)
        {
            if (!sections.TryGetValue(section, out var keys))
                sections[section] = keys = new Dictionary<string, string>();
            keys[key] = value ?? "";
        }

        internal void Save(string path)
        {
            var text = new StringBuilder();
            foreach (var section in sections)
            {
                text.Append('[').Append(section.Key).AppendLine("]");
                foreach (var pair in section.Value)
                    text.Append(pair.Key).Append('=').AppendLine(pair.Value);
            }
            File.WriteAllText(path, text.ToString());
        }
    }
}
