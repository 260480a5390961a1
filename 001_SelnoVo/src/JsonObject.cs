// Written from its callers (MainForm.LoadRegionsFromJson, ListDocument.cs): a JSON document, Newtonsoft.Json's
// JObject with the project's name for parsing (xoe).
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

internal class JsonObject : JObject
{
    internal JsonObject()
    {
    }

    private JsonObject(JObject other) : base(other)
    {
    }

    internal static JsonObject xoe(string text)
    {
        return new JsonObject(JObject.Parse(text));
    }
}

// The project's names for reading a JSON value as a given type (xhr) and for path queries on a JSON value
// (xtn: all matches, xtl: the first).
internal static class aks
{
    internal static IEnumerable<JToken> xtn(this JToken value, string path)
    {
        return value.SelectTokens(path);
    }

    internal static JToken xtl(this JToken value, string path)
    {
        return value.SelectToken(path);
    }

    internal static T xhr<T>(JToken value)
    {
        return value.Value<T>();
    }
}
