/*
 * Non-generic page type that binds the shared page base to MenuViewModel.
 */
using Velnefen.Framework;
using Velnefen.ViewModels;
using Xamarin.Forms;

namespace Velnefen.Views
{
	public class MenuViewXaml : ContentPageBase<MenuViewModel>
	{
	}
}
