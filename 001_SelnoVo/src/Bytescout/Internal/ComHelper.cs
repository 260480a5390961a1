// Written from its caller (BaseExtractor.ComHelpers, in the namespace BaseExtractor imports): helpers for
// COM clients. Nothing sets or reads one, so it declares no member.
namespace Bytescout.Internal
{
    internal class ComHelper
    {
    }
}
