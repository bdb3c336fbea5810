/*
 * Holds the menu's fixed entries and puts each section's unread count into that entry's Tag, which
 * HomeMenuItem announces to bindings. Update fills five of the nine entries; Home, Settings,
 * AboutOrganization and About never get a count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velnefen.Framework;

namespace Velnefen.ViewModels
{
    public class MenuViewModel : ViewModelBase
    {
        public IList<HomeMenuItem> Items { get; } = new List<HomeMenuItem>
        {
            new HomeMenuItem { Name = "Home", Title = "صفحه اصلی" },
            new HomeMenuItem { Name = "Inbox", Title = "پیام ها" },
            new HomeMenuItem { Name = "News", Title = "اخبار" },
            new HomeMenuItem { Name = "GalleryImages", Title = "گالری تصاویر" },
            new HomeMenuItem { Name = "Events", Title = "رویداد ها" },
            new HomeMenuItem { Name = "Polls", Title = "لیست نظر سنجی ها" },
            new HomeMenuItem { Name = "Settings", Title = "تنظیمات" },
            new HomeMenuItem { Name = "AboutOrganization", Title = "درباره سازمان" },
            new HomeMenuItem { Name = "About", Title = "درباره" }
        };

        public override async void Update()
        {
            var data = DataManager.Current;
            // Each count call starts only after the previous SetCount has finished, so the five
            // queries run one after another rather than together.
            await SetCount("Inbox", data.GetUnreadMessageCount());
            await SetCount("News", data.GetUnreadNewsCount());
            await SetCount("GalleryImages", data.GetUnreadGalleryImagesCount());
            await SetCount("Events", data.GetUnreadEventCount());
            await SetCount("Polls", data.GetUnreadPollCount());
        }

        async Task SetCount(string name, Task<int> count)
        {
            var value = await count;
            // First throws if no item has that Name, so these names must match the list above. A
            // count of 3 becomes "3", and a count of 0 or less clears the Tag to null.
            Items.First(x => x.Name == name).Tag = value > 0 ? value.ToString() : null;
        }
    }
}
