// An extractor that takes settings profiles. Nothing calls through it, so it declares no member.
internal interface IProfileSupport
{
}
