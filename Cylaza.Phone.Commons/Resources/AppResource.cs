namespace Cylaza.Phone.Commons.Resources
{
    /// <summary>
    /// The commons' string resources behind LocalizedStrings; the library reads no string from it.
    /// </summary>
    public class AppResource
    {
    }
}
