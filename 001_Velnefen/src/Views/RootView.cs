/*
 * Hosts a menu beside a navigation stack seeded with the main view; Navigate pushes pages and
 * GoHome pops back to that root, and each then closes the menu unless running on a tablet.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public class RootView : MasterDetailPage
    {
        private readonly NavigationPage _navigationPage;

        public RootView()
        {
            Master = new MenuView();
            _navigationPage = new NavigationPage();
            Detail = _navigationPage;
            _navigationPage.PushAsync(new MainView());
        }

        /// <summary>
        /// Yields null when the application's main page is not a RootView, so callers must check
        /// before calling Navigate or GoHome.
        /// </summary>
        public static RootView Instance => Application.Current.MainPage as RootView;

        public async Task Navigate(Page view)
        {
            await _navigationPage.PushAsync(view);
            
            if (Device.Idiom != TargetIdiom.Tablet)
            {
                IsPresented = false;
            }
        }

        public async Task GoHome()
        {
            await _navigationPage.PopToRootAsync();

            if (Device.Idiom != TargetIdiom.Tablet)
            {
                IsPresented = false;
            }
        }
    }
}
