// What the JSON output holds.
namespace Bytescout.PDFExtractor
{
	internal enum OutputStructure
	{
		Legacy,
		LegacyFixed,
		Full,
		FieldValue,
		OnlyFormFields,
		OnlyAnnotations,
		OnlyLinks,
		OnlyText
	}
}
