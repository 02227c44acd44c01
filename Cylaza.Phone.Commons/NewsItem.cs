/*
 * Holds one news entry: marketplace content id, image path and app name.
 */
namespace Cylaza.Phone.Commons
{
    public class NewsItem
    {
        public string ContentIdentifier { get; set; }

        public string ImagePath { get; set; }

        public string AppName { get; set; }
    }
}
