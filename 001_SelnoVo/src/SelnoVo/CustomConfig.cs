namespace SelnoVo
{
    class CustomConfig
    {

        /// <summary>
        /// True if you need to maximize application window on each startup
        /// </summary>
        public bool MaximizeOnStartup { get; set; }

        /// <summary>
        /// True if you need to make window Topmost
        /// </summary>
        public bool TopmostWindow { get; set; }
    }
}
