namespace Cylaza.Phone.Commons
{
    /// <summary>
    /// All common settings are clustered in this class
    /// </summary>
    public static class CommonsSettings
    {
        /// <summary>
        /// Ads are on unless the app turns them off.
        /// </summary>
        static CommonsSettings()
        {
            //set ad enabled as default
            ShowAdvertising = true;
        }

        public static bool ShowAdvertising { get; set; }
    }
}
