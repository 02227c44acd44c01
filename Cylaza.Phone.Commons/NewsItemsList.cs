/*
 * An observable list of news entries with a static CurrentList that pages share;
 * CreateDefaultNewsItems fills a list with three fixed entries.
 */
using System.Collections.ObjectModel;

namespace Cylaza.Phone.Commons
{
    public class NewsItemsList: ObservableCollection<NewsItem>
    {
        public static NewsItemsList CurrentList { get; set; }

        /// <summary>
        /// Appends to this list and returns the same instance so it can be chained after the
        /// constructor; calling it twice adds the entries again.
        /// </summary>
        public NewsItemsList CreateDefaultNewsItems()
        {
            var item = new NewsItem();
            item.AppName = "Rooster Shooter";
            item.ContentIdentifier = "2a9aca28-9014-4f3c-bd9a-96adce4ee881";
            item.ImagePath = "Images/RoosterShooter99x99.png";
            this.Add(item);

            var item2 = new NewsItem();
            item2.AppName = "Makeup Mirror";
            item2.ContentIdentifier = "75113357-fb6b-4b3c-8aec-00faf38a1aca";
            item2.ImagePath = "Images/MakeUpMirror99x99.png";
            this.Add(item2);

            var item3 = new NewsItem();
            item3.AppName = "Wanted!";
            item3.ContentIdentifier = "c0dbc28b-0f0d-4857-a093-0653dd1d0a39";
            item3.ImagePath = "Images/Wanted99x99.png";
            this.Add(item3);

            return this;
        }
    }
}
