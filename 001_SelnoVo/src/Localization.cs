/*
 * Resolves text keys to display strings through a shared static table and lists the language files
 * found on disk. Translate reads the shared Translations table and also adds to it, so
 * FindKeyByValue, which searches the same table by value, also sees keys that Translate has added.
 * GetAvailableLanguages does not use the table and only reads the file system beside the running
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


using System.Drawing.Imaging;

internal static class Localization
    {
        /// <summary>
        /// Every preset entry maps a key to an identical string, so a lookup returns the key itself
        /// unless an entry's value is replaced; all callers share this table, and Translate adds to
        /// it at run time.
        /// </summary>
        public static readonly Dictionary<string, string> Translations = new Dictionary<string, string>() {{@"add_file", @"add_file"},{@"create_task_id_label", @"create_task_id_label"},{@"crumble_pdf_label", @"crumble_pdf_label"},{@"drcpg", @"drcpg"},{@"embed_font_archive", @"embed_font_archive"},{@"est_file_size", @"est_file_size"},{@"excessMargins", @"excessMargins"},{@"ext_class", @"ext_class"},{@"extttr", @"extttr"},{@"fill_form", @"fill_form"},{@"final_suggested_height_label", @"final_suggested_height_label"},{@"final_suggested_width_label", @"final_suggested_width_label"},{@"form_button", @"form_button"},{@"form_date_combobox", @"form_date_combobox"},{@"form_date_radiobutton", @"form_date_radiobutton"},{@"form_date_resizablebutton", @"form_date_resizablebutton"},{@"form_date_textbox", @"form_date_textbox"},{@"form_list_listbox", @"form_list_listbox"},{@"form_text_combobox", @"form_text_combobox"},{@"form_text_radiobutton", @"form_text_radiobutton"},{@"form_text_resizablebutton", @"form_text_resizablebutton"},{@"form_text_textbox", @"form_text_textbox"},{@"ggtybl", @"ggtybl"},{@"gs_ver", @"gs_ver"},{@"h_10_label", @"h_10_label"},{@"h_11_label", @"h_11_label"},{@"h_12_label", @"h_12_label"},{@"h_13_label", @"h_13_label"},{@"h_14_label", @"h_14_label"},{@"h_15_label", @"h_15_label"},{@"h_16_label", @"h_16_label"},{@"h_17_label", @"h_17_label"},{@"h_18_label", @"h_18_label"},{@"h_19_label", @"h_19_label"},{@"h_1_label", @"h_1_label"},{@"h_20_label", @"h_20_label"},{@"h_21_label", @"h_21_label"},{@"h_22_label", @"h_22_label"},{@"h_23_label", @"h_23_label"},{@"h_24_label", @"h_24_label"},{@"h_25_label", @"h_25_label"},{@"h_26_label", @"h_26_label"},{@"h_27_label", @"h_27_label"},{@"h_28_label", @"h_28_label"},{@"h_29_label", @"h_29_label"},{@"h_2_label", @"h_2_label"},{@"h_30_label", @"h_30_label"},{@"h_3_label", @"h_3_label"},{@"h_4_label", @"h_4_label"},{@"h_5_label", @"h_5_label"},{@"h_6_label", @"h_6_label"},{@"h_7_label", @"h_7_label"},{@"h_8_label", @"h_8_label"},{@"h_9_label", @"h_9_label"},{@"hghyf", @"hghyf"},{@"identify_task", @"identify_task"},{@"image_pdf_size", @"image_pdf_size"},{@"img_set_set_get_extlink", @"img_set_set_get_extlink"},{@"insert_tpt_k_label", @"insert_tpt_k_label"},{@"interes", @"interes"},{@"larr", @"larr"},{@"len_set_get_extlink", @"len_set_get_extlink"},{@"loadd", @"loadd"},{@"lst_set_set_get_extlink", @"lst_set_set_get_extlink"},{@"magick_em", @"magick_em"},{@"magick_ver_label", @"magick_ver_label"},{@"mank", @"mank"},{@"markup_bookmarks_button", @"markup_bookmarks_button"},{@"maxx_img_count_label", @"maxx_img_count_label"},{@"mic", @"mic"},{@"move_file", @"move_file"},{@"mrpt", @"mrpt"},{@"mulsep", @"mulsep"},{@"nnnmmm", @"nnnmmm"},{@"Node_Get_Set_ClearMe", @"Node_Get_Set_ClearMe"},{@"nS", @"nS"},{@"objA", @"objA"},{@"outline", @"outline"},{@"outline_name_textbox", @"outline_name_textbox"},{@"outline_page_textbox", @"outline_page_textbox"},{@"outline_parent_textbox", @"outline_parent_textbox"},{@"password_label", @"password_label"},{@"password_textbox", @"password_textbox"},{@"refine_title_textbox", @"refine_title_textbox"},{@"res_output_system_code_label", @"res_output_system_code_label"},{@"res_target_system_code_label", @"res_target_system_code_label"},{@"save_file", @"save_file"},{@"scale_factor_label", @"scale_factor_label"},{@"set_set_set_get_extlink", @"set_set_set_get_extlink"},{@"sfx", @"sfx"},{@"sig", @"sig"},{@"t", @"t"},{@"TBFerr", @"TBFerr"},{@"TBFM", @"TBFM"},{@"TBFTag", @"TBFTag"},{@"teR", @"teR"},{@"the_best_fitting_goer", @"the_best_fitting_goer"},{@"title_extraction", @"title_extraction"},{@"title_extraction_button", @"title_extraction_button"},{@"ttr", @"ttr"},{@"txy", @"txy"},{@"TYPE", @"TYPE"},{@"type", @"type"},{@"user_password_label", @"user_password_label"},{@"user_password_textbox", @"user_password_textbox"}};
        
        public static string Translate(string st) {
	        // st must not be null, because Dictionary throws ArgumentNullException on a null key.
	        if (Translations.ContainsKey(st)) return Translations[st];
			// An unknown key is stored as mapping to itself, so Translate("foo") adds foo→foo and
			// returns "foo", and later calls and FindKeyByValue("foo") find that entry. Calling
			// Add only after the ContainsKey check avoids the duplicate-key exception.
			Translations.Add(st, st);
	        return st;
        }
        
        public static string FindKeyByValue(string st) {
	        // The search goes through every entry in enumeration order; if several keys share the
	        // value, the first key enumerated is returned.
	        foreach (KeyValuePair<string,string> Entry in Translations) {
				if (Entry.Value == st) {
					return Entry.Key;
				}
			}
	        // Null means that no entry has this value.
	        return null;
        }
        
        public static List<string> GetAvailableLanguages() {
	        List<string> fdAr = new List<string>();
			// Language files are looked for in the ck folder beside the executing assembly rather
			// than in the current working directory.
			string folderPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			if (folderPath == null) {
				// Falls back to the working directory when the assembly location has no directory
				// part.
				folderPath = @".";
			}
			string newPath = Path.Combine(folderPath, @"ck");
			String dirName = newPath;
			if (Directory.Exists(dirName)) {
				// Only *.tron files directly inside ck are considered, and subfolders are not
				// searched; if ck does not exist, an empty list is returned.
				string[] files = Directory.GetFiles(dirName, "*.tron", System.IO.SearchOption.TopDirectoryOnly);
				if (files != null) {
					foreach (string fileName in files) {
						// Each name is lowercased and loses its final extension, so Fr.tron
						// becomes "fr".
						string fn = Path.GetFileNameWithoutExtension(fileName).ToLower();
						// mime.types.tron reduces to "mime.types" at this point and is skipped, so
						// it is never listed as a language.
						if (fn != "mime.types") fdAr.Add(fn);
					}
				}
			}
	        return fdAr;
        }
    }
