/*
 * Builds a swipeable carousel with one details page per gallery image, titled by position, opening
 * on the selected image, and notifies DataManager each time a page becomes current.
 */
using System.Collections.Generic;
using Velnefen.Framework;
using Velnefen.Models;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public class GalleryImagesCarouselView : CarouselPage
    {
        public GalleryImagesCarouselView(IList<GalleryImageModel> images, GalleryImageModel selectedImage)
        {
            BackgroundColor = Color.Black;

            var count = images.Count;
            for (var i = 0; i < images.Count; i++)
            {
                var image = images[i];
                var page = new GalleryImageDetailsView(image)
                {
                    Title = $"{i+1} از {count}"
                };
                Children.Add(page);
                // If no image matches, CurrentPage keeps the carousel's default.
                if (image == selectedImage)
                    CurrentPage = page;
            }

        }

        protected override async void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // Copies the child's position title onto the carousel's own header.
            Title = CurrentPage.Title;

            if (CurrentPage is GalleryImageDetailsView detailsView)
                await DataManager.Current.OnReadGalleryImage(detailsView.Model);
        }
    }
}
