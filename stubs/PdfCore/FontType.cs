// Stand-in for the PDF SDK's font kinds (outside code): a font dictionary's /Subtype, with Type1C for a Type 1 font
// whose program is compact (CFF), as the SDK's renderer tells them apart.
namespace PDFCore.Font
{
	internal enum FontType
	{
		Type1,
		MMType1,
		Type1C,
		TrueType,
		Type3,
		Type0,
		CIDFontType0,
		CIDFontType2
	}
}
