/*
 * One detection rule within a policy: Scan searches each page for Expression, drops hits equal to
 * an Exclusion, and rates each remaining hit with Confidence.
 */
namespace Bytescout.PDFExtractor
{
    internal class SensitiveDataPattern
    {
        [SerializationOption(brki = SerializeMode.IgnoreNull)]
        public string[] Keywords { get; set; }
        public string Expression { get; set; }
        public string[] Exclusions { get; set; }
        public int Confidence { get; set; }
    }
}
