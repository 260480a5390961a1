// Helpers for COM clients (BaseExtractor.ComHelpers, in the namespace BaseExtractor imports). Nothing sets or reads
// one, so it declares no member.
namespace Bytescout.Internal
{
    internal class ComHelper
    {
    }
}
