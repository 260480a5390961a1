// Written from its callers (the text panels, with Shift held): the settings file that a panel writes beside its
// output, as sections of "key=value" lines.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelnoVo
{
	internal class IniFile
	{
		private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

		public void SetKeyValue(string section, string key, string value)
		{
			if (!sections.TryGetValue(section, out var keys))
				sections[section] = keys = new Dictionary<string, string>();
			keys[key] = value;
		}

		public void Save(string fileName)
		{
			var text = new StringBuilder();
			foreach (var section in sections)
			{
				text.Append('[').Append(section.Key).AppendLine("]");
				foreach (var pair in section.Value)
					text.Append(pair.Key).Append('=').AppendLine(pair.Value);
				text.AppendLine();
			}
			File.WriteAllText(fileName, text.ToString());
		}
	}
}
