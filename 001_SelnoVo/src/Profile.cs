// A named set of extractor settings. A profile with keywords is deferred: it is applied once the first page's text
// matches all of them.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

internal sealed class Profile
{
    internal Profile(string name, JObject settings)
    {
        Name = name;
        Settings = settings;
        if (settings["Keywords"] is JArray keywords)
            Keywords.AddRange(keywords.ToObject<List<string>>());
    }

    internal string Name { get; }

    internal JObject Settings { get; }

    internal List<string> Keywords { get; } = new List<string>();

    internal bool IsDeferred => Keywords.Count > 0;

    internal bool IsEnabled { get; set; }
}
