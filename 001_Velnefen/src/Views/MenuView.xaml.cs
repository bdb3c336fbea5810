/*
 * Code-behind for a menu view that turns the name of a picked menu item into a page and opens it
 * through the shared RootView instance, returning home first.
 */
using Velnefen.Framework;
using System;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public partial class MenuView : MenuViewXaml
    {
        public MenuView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Being async void, this event handler gives its caller no task, so an exception from an
        /// awaited navigation call is not passed back to the caller.
        /// </summary>
        private async void MenuListViewOnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as HomeMenuItem;
            // Clearing the selection lets the same item be picked again; the change raises this
            // handler once more with a null item, which the check below ends early.
            MenuListView.SelectedItem = null;

            if (item == null)
            {
                return;
            }

            Page page = null;

            // Names are matched exactly and case-sensitively; "Home" only returns to the root and
            // builds no page.
            switch (item.Name)
            {
                case "Home":
                    await RootView.Instance.GoHome();
                    break;

                case "Inbox":
                    page = new InboxView();
                    break;

                case "News":
                    page = new NewsMainView();
                    break;

                case "GalleryImages":
                    page = new GalleryImagesView();
                    break;

                case "Events":
                    page = new EventsView();
                    break;
                case "Polls":
                    page = new PollsView();
                    break;
                case "Settings":
                    page = new SettingsView();
                    break;
                case "AboutOrganization":
                    page = new AboutOrganizationView();
                    break;
                case "About":
                    page = new AboutView();
                    break;

            }

            // Home and unknown names leave page null, so nothing more happens for them.
            if (page != null)
            {
                // The awaits run in order, so Navigate starts only after GoHome has finished.
                await RootView.Instance.GoHome();

                await RootView.Instance.Navigate(page);
            }
        }
    }
}
