// Written from its implementer (SearchablePdfMaker, bv.cs): the searchable PDF maker's public face. Nothing calls through it, so it declares no member.
internal interface IPdfDocument
{
}
