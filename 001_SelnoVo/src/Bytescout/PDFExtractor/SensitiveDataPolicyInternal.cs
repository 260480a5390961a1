/*
 * One policy from the configuration: Scan filters policies by Id and Locale, then runs each of its
 * Patterns against every scanned page.
 */
namespace Bytescout.PDFExtractor
{
    internal class SensitiveDataPolicyInternal
    {
        public string Id { get; set; }
        public string Description { get; set; }

        [SerializationOption(brki = SerializeMode.IgnoreNull)]
        public string Locale { get; set; }

        public SensitiveDataPattern[] Patterns { get; set; }
    }
}
