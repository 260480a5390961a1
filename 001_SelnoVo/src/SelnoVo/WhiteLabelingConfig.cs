/*
 * Holds the white-labeling settings that Main deserializes from the decoded file: an expiration
 * date string plus text, logo and visibility switches for parts of the interface.
 */
namespace SelnoVo
{
    class WhiteLabelingConfig
    {
        /// <summary>
        /// Main parses this with the exact yyyy-MM-dd format, and a null value skips the expiration
        /// check.
        /// </summary>
        public string LicenseExpirationDate { get; set; }

        public string ApplicationTitle { get; set; }

        public string AboutDialogText { get; set; }

        public string AboutDialogLogo { get; set; }

        public bool HideToolbarAdvertisingButtons { get; set; }

        public bool CustomOpenFileDialog { get; set; }

        public bool HidePrintButton { get; set; }

        public bool HideFullScreenButton { get; set; }

        public bool HidePreferencesButton { get; set; }

        public bool HideSideBar { get; set; }

        public bool HideStatusBar { get; set; }

        public bool HideDeveloperTools { get; set; }

        public bool HideStartupMenu { get; set; }
    }
}
