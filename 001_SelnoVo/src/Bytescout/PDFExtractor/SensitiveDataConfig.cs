/*
 * Root of the embedded policy configuration: the array of policies that
 * SensitiveDataDetector.LoadConfig fills from JSON.
 */
namespace Bytescout.PDFExtractor
{
    internal class SensitiveDataConfig
    {
        public SensitiveDataPolicyInternal[] Policies { get; set; }
    }
}
