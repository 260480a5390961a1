using Newtonsoft.Json;

namespace ByteScout.DocumentParser
{
    internal static class Helpers
    {
        /// <summary>
        /// The text as one quoted, escaped JSON string.
        /// </summary>
        public static string EscapeString(string text)
        {
            return JsonConvert.ToString(text);
        }
    }
}
