// A JSON document, Newtonsoft.Json's JObject with the project's name for parsing (xoe).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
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
// (xtn: all matches, each item of a list one by one; xtl: the first). A path is asked as the XML one is:
// "name" (the value under name) or "name[@key='value']" (the item of the list under name whose key holds that value).
internal static class aks
{
    private static readonly Regex ItemPath = new Regex(@"^(\w+)\[@(\w+)='([^']*)'\]$");

    internal static IEnumerable<JToken> xtn(this JToken value, string path)
    {
        Match match = ItemPath.Match(path);
        IEnumerable<JToken> found = value.SelectTokens(match.Success ? match.Groups[1].Value : path)
            .SelectMany(token => token is JArray ? (IEnumerable<JToken>)token.Children() : new[] { token });
        return match.Success ? found.Where(item => (item as JObject)?[match.Groups[2].Value]?.ToString() == match.Groups[3].Value) : found;
    }

    internal static JToken xtl(this JToken value, string path)
    {
        return ItemPath.IsMatch(path) ? value.xtn(path).FirstOrDefault() : value.SelectToken(path);
    }

    internal static T xhr<T>(JToken value)
    {
        return value.Value<T>();
    }
}
