/*
 * Holds the gallery images for binding. Update is async void, so callers do not wait for it:
 * GalleryImages is replaced, with PropertyChanged, only once DataManager.Current.GetGalleryImages
 * completes.
 */
using System.Collections.Generic;
using Velnefen.Framework;
using Velnefen.Models;

namespace Velnefen.ViewModels
{
    public class GalleryImagesViewModel : ViewModelBase
    {
        IEnumerable<GalleryImageModel> _galleryImages;
        public IEnumerable<GalleryImageModel> GalleryImages
        {
            get { return _galleryImages; }
            private set
            {
                _galleryImages = value;
                OnPropertyChanged(nameof(GalleryImages));
            }
        }

        public override async void Update()
        {
            GalleryImages = await DataManager.Current.GetGalleryImages();
        }
    }
}
