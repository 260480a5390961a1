using Newtonsoft.Json;

namespace ByteScout.DocumentParser
{
    internal class TemplateOptions
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string OcrLanguage { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string OcrMode { get; set; }
    }
}
