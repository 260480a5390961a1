// The OCR languages whose data files are installed, by the code of the file (for example "eng"), and a label for each
// code.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SelnoVo
{
	internal static class OCRLanguages
	{
		/// <summary>The codes of the language data files in the program's tessdata folder and the system's, sorted.</summary>
		public static List<string> GetAvailableLanguages()
		{
			string[] folders = { Path.Combine(Path.GetDirectoryName(Application.ExecutablePath) ?? "", "tessdata"), "/usr/share/tesseract-ocr/5/tessdata" };
			return folders.Where(Directory.Exists).SelectMany(folder => Directory.GetFiles(folder, "*.traineddata"))
				.Select(Path.GetFileNameWithoutExtension).Distinct().OrderBy(code => code).ToList();
		}

		/// <summary>The language's English name with its code ("English (eng)"); the code alone for data that names no language.</summary>
		public static string GetLabelByCode(string code)
		{
			CultureInfo culture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(c => c.ThreeLetterISOLanguageName == code);
			return culture != null ? culture.EnglishName + " (" + code + ")" : code;
		}
	}
}
