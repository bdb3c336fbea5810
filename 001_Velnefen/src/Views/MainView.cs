/*
 * Home page that shows the app version and fades its content in each time it appears. Its
 * secondary toolbar offers login and signup while no user is authenticated, and logout otherwise.
 * The toolbar is rebuilt on construction, on appearing and whenever the current user changes.
 */
using System;
using System.Threading.Tasks;
using Velnefen.Framework;
using Velnefen.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Velnefen.ViewModels;
using Version.Plugin;

namespace Velnefen.Views
{
	/// <summary>
	/// Binds the generic page base to MainViewModel, so MainView derives from a non-generic type.
	/// </summary>
	public class MainViewXaml : ContentPageBase<MainViewModel>
	{
	}

	public partial class MainView : MainViewXaml
	{
		public MainView()
		{
			InitializeComponent();

			Version.Text = String.Format("Velnefen version {0}", CrossVersion.Current.Version);

			Root.Opacity = 0;

			UpdateToolbarItems();
		}

		private void UpdateToolbarItems()
		{
			// Cleared first so that repeated calls replace the items instead of adding duplicates.
			ToolbarItems.Clear();

			if (!App.Current.IsAuthenticated)
			{
				ToolbarItems.Add(new ToolbarItem("ورود", "", Login, ToolbarItemOrder.Secondary));
				ToolbarItems.Add(new ToolbarItem("ثبت نام", "", Signup, ToolbarItemOrder.Secondary));
			}
			else
				ToolbarItems.Add(new ToolbarItem("خروج", "", Logout, ToolbarItemOrder.Secondary));
		}

		protected override void OnCurrentUserChanged()
		{
			UpdateToolbarItems();
		}

		private async void Logout()
		{
			var confirm = await DisplayAlert("خروج", "آیا مطمئنین که میخواهید خارج شوید؟", "خروج", "خیر");

			if (!confirm)
				return;

			App.Current.Logout();
		}

		private async void Login()
		{
			await Navigation.PushAsync(new LoginView());
		}

		private async void Signup()
		{
			await Navigation.PushAsync(new SignupView());
		}

		protected override async void OnAppearing()
		{
			// Reset to transparent so the fade-in runs again on every appearance, after a 400 ms
			// pause.
			Root.Opacity = 0;

			base.OnAppearing();

			UpdateToolbarItems();

			await Task.Delay(400);

			await Root.FadeTo(1, 750, Easing.Linear);
		}
	}
}
