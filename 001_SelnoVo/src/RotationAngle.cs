// The angle by which pages are turned clockwise.
internal enum RotationAngle
{
    None,
    Deg90,
    Deg180,
    Deg270
}
