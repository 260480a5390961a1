/// <summary>
/// Byte offset of each colour inside a GDI+ pixel, which is stored as B, G, R (and A for 32bpp);
/// LockedBitmap indexers add the value to the pixel's first byte.
/// </summary>
internal enum ColorChannel : int {
	Blue = 0,
	Green = 1,
	Red = 2,
	Alpha = 3,
}
