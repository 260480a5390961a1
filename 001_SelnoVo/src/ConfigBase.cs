// The base of the settings records. Nothing calls through it, so it declares no member.
internal abstract class ConfigBase
{
}
