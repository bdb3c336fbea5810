/*
 * A page showing one gallery image; the model passed in becomes its binding context.
 */
using Velnefen.Models;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public partial class GalleryImageDetailsView : ContentPage
    {
        public GalleryImageDetailsView(GalleryImageModel model)
        {
            InitializeComponent();
            BindingContext = model;
        }

        /// <summary>
        /// Yields null if BindingContext is later replaced with another type.
        /// </summary>
        public GalleryImageModel Model => BindingContext as GalleryImageModel;
    }
}
