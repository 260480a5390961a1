// Hidden-string holder for PropertiesExtractTextAsJSON: the panel's messages, save dialog texts, selection formats,
// settings keys and registration name and key. The key is not shipped, so each answers "".
namespace SelnoVo
{
	internal static class Strings
	{
		internal static readonly string _088 = "";

		internal static readonly string _635 = "";

		internal static readonly string _789 = "";

		internal static readonly string _792 = "";

		internal static readonly string _793 = "";

		internal static readonly string _794 = "";

		internal static readonly string _795 = "";

		internal static readonly string _796 = "";

		internal static readonly string _797 = "";

		internal static readonly string _799 = "";

		internal static readonly string _800 = "";

		internal static readonly string _801 = "";

		internal static readonly string _802 = "";

		internal static readonly string _803 = "";

		internal static readonly string _804 = "";

		internal static readonly string _805 = "";

		internal static readonly string _806 = "";

		internal static readonly string _807 = "";

		internal static readonly string _808 = "";

		internal static readonly string _809 = "";

		internal static readonly string _810 = "";

		internal static readonly string _811 = "";

		internal static readonly string _812 = "";
	}
}
