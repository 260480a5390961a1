// Newtonsoft.Json's JsonConvert under the name the code calls it by (Deserialize and tvq: deserialize, tuy and tvd:
// serialize; tvq and tvd with the serializer's settings).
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

    internal static T tvq<T>(string value, JsonSerializerSettings settings)
    {
        return JsonConvert.DeserializeObject<T>(value, settings);
    }

    internal static string tvd(object value, Formatting formatting, JsonSerializerSettings settings)
    {
        return JsonConvert.SerializeObject(value, formatting, settings);
    }
}
