/*
 * Every LocalizedStrings instance returns the same static AppResource object through
 * Localizedresources, so all bindings to it share one resource instance.
 */
using System.Windows;

namespace cylaza.Phone.RoosterShooter
{
    /// <summary>
    /// Provides access to string resources.
    /// </summary>
    public class LocalizedStrings
    {
        public LocalizedStrings()
        {

        }

        private static AppResource localizedresources = new AppResource();

        public AppResource Localizedresources
        {
            get { return localizedresources; }
        }
    }
}
