/*
 * Declares a news page that only passes its NewsViewModel to the ContentPageBase constructor.
 */
using Velnefen.Framework;
using Velnefen.Models;
using Velnefen.ViewModels;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public class GeneralNewsViewXaml : ContentPageBase<NewsViewModel>
    {
        public GeneralNewsViewXaml(NewsViewModel viewmodel) : base(viewmodel) { }
    }
}
