/*
 * Shows one NewsModel by loading the page's XAML layout, then making that model the page's binding
 * context.
 */
using Velnefen.Framework;
using Velnefen.Models;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public partial class NewsDetailsView : ContentPage
    {
        public NewsDetailsView(NewsModel model)
        {
            InitializeComponent();
            BindingContext = model;
        }
    }
}
