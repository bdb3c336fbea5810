/*
 * Code-behind for a gallery list: tapping an image opens a carousel of all images, and
 * pull-to-refresh asks the view model to update.
 */
using System;
using System.Linq;
using Velnefen.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Velnefen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GalleryImagesView : GalleryImagesViewXaml
    {
        public GalleryImagesView()
        {
			InitializeComponent();
		}

        private async void ListViewOnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var model = e.SelectedItem as GalleryImageModel;
            // Clearing the selection lets the same image be tapped again, but it raises this
            // handler again with a null item, which the check below skips.
            ListView.SelectedItem = null;


            if (model != null)
            {
                // The carousel gets a list copy of the images and the tapped one.
                await Navigation.PushAsync(new GalleryImagesCarouselView(ViewModel.GalleryImages.ToList(), model));
            }

        }

        private void ListViewOnRefreshing(object sender, EventArgs e)
        {
            // The spinner stops before Update runs, not after.
            ListView.EndRefresh();
            ViewModel.Update();
        }
    }
}
