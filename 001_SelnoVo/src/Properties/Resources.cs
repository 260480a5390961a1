// The program's resources in their plainest form: the strings that Program.cs reads and the images that
// the main window and its dialogs use. The art is missing: each image is a blank placeholder.
using System.Drawing;

namespace SelnoVo.Properties
{
    internal static class Resources
    {
        internal static string WhiteLabelingDataFileName { get { return "WhiteLabeling.dat"; } }

        internal static string CustomConfigFileName { get { return "CustomConfig.json"; } }

        internal static string BuildHasExpired { get { return "This build has expired."; } }

        internal static string HostBlockedBanner { get { return "The trial version cannot run on this host."; } }

        internal static string TrialConfigurationTitle { get { return "Trial configuration"; } }

        internal static string TrialRemainingDaysBanner { get { return "The program is already running (process {0})."; } }

        internal static Bitmap bqgo { get { return Blank(); } }

        // make searchable's remove-results button
        internal static Bitmap bqgd { get { return Blank(); } }

        internal static Bitmap bqgz { get { return Blank(); } }

        internal static Bitmap bqgg { get { return Blank(); } }

        internal static Bitmap bqfz { get { return Blank(); } }

        internal static Bitmap bqhb { get { return Blank(); } }

        internal static Bitmap bqgx { get { return Blank(); } }

        internal static Bitmap bqgy { get { return Blank(); } }

        internal static Bitmap bqga { get { return Blank(); } }

        internal static Bitmap bqgh { get { return Blank(); } }

        // SelnoVo/ClassifierTestTool's toolbar
        internal static Bitmap OpenDocument { get { return Blank(); } }

        internal static Bitmap NewRules { get { return Blank(); } }

        internal static Bitmap OpenRules { get { return Blank(); } }

        internal static Bitmap SaveRules { get { return Blank(); } }

        internal static Bitmap CopyTable { get { return Blank(); } }

        internal static Bitmap Run { get { return Blank(); } }

        internal static Bitmap Help { get { return Blank(); } }

        // the XML extractor's messages
        internal static string MSG_ERR_SOURCE_NOT_SPECIFIED { get { return "No document is loaded."; } }

        internal static string MSG_ERR_WRONG_PAGE_RANGE { get { return "The start page is after the end page."; } }

        internal static string MSG_ERR_COMPONENT_NOT_ACTIVATED { get { return "This copy is not activated."; } }

        internal static string MSG_ERR_CANT_SAVE_FILE { get { return "The file could not be saved."; } }

        // the text panels' button images
        internal static Bitmap folder_drag_hover { get { return Blank(); } }

        internal static Bitmap FiltersSettings { get { return Blank(); } }

        internal static Bitmap SaveDebugImage { get { return Blank(); } }

        internal static Bitmap OCRSettingsIcon { get { return Blank(); } }

        internal static Bitmap DebugImageIcon { get { return Blank(); } }

        internal static Bitmap ViewJson { get { return Blank(); } }

        internal static Bitmap DebugOCRImage { get { return Blank(); } }

        private static Bitmap Blank()
        {
            return new Bitmap(24, 24);
        }
    }
}
