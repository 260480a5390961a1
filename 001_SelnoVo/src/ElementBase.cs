// The raster and image panels name it among their interfaces; nothing calls a member through it.
internal interface ElementBase
{
}
