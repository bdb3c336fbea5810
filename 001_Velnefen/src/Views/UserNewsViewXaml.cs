/*
 * Declares a news page typed on NewsViewModel; its constructor hands the supplied view model to
 * the generic base page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Velnefen.Framework;
using Velnefen.ViewModels;
using System.Net.Http.Headers;

namespace Velnefen.Views
{
	public class UserNewsViewXaml : ContentPageBase<NewsViewModel>
	{
        public UserNewsViewXaml(NewsViewModel viewmodel) : base(viewmodel)
        {
        }
	}
}
