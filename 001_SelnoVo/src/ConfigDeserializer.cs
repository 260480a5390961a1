// Newtonsoft.Json's JsonConvert under the name the code calls it by (Deserialize, tuy: serialize).
using Newtonsoft.Json;

internal static class ConfigDeserializer
{
    internal static T Deserialize<T>(string value)
    {
        return JsonConvert.DeserializeObject<T>(value);
    }

    internal static string tuy(object value, Formatting formatting)
    {
        return JsonConvert.SerializeObject(value, formatting);
    }
}
