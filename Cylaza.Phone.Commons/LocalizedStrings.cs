using Cylaza.Phone.Commons.Resources;

namespace Cylaza.Phone.Commons
{
    /// <summary>
    /// Provides access to string resources.
    /// </summary>
    public class LocalizedStrings
    {
        /// <summary>
        /// One shared resource instance backs every LocalizedStrings object, so bindings in XAML
        /// all see the same strings.
        /// </summary>
        private static AppResource localizedresources = new AppResource();

        public AppResource Localizedresources { get { return localizedresources; } }
    }
}
