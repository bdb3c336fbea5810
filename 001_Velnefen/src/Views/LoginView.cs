/*
 * Login page that checks the entered username and password through DataManager. On success it logs
 * the user into the app, fades the inputs out and pops itself off the navigation stack. An IsBusy
 * check and the disabled buttons stop a second attempt from starting while one is pending. The
 * finally block re-enables both buttons whatever the outcome.
 */
using System;
using Velnefen.Framework;
using Velnefen.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Velnefen.Views
{
	public partial class LoginView : ContentPage
	{
		public LoginView()
		{
			InitializeComponent();

			Username.TextChanged += OnUserNameOrPasswordChanged;
			Password.TextChanged += OnUserNameOrPasswordChanged;
		}

		private void OnUserNameOrPasswordChanged(object sender, TextChangedEventArgs e)
		{
			// Runs on every text change in either field, so the button is enabled only while both
			// fields are non-empty.
			Login.IsEnabled = !String.IsNullOrEmpty(Username.Text) && !String.IsNullOrEmpty(Password.Text);
		}

		private async void LoginOnClicked(object sender, EventArgs e)
		{
			if (IsBusy)
				return;

			try
			{
				IsBusy = true;

				Login.IsEnabled = false;
				Signup.IsEnabled = false;

				UserDto user;

				using (new HUD("لطفا کمی صبر نمایید"))
					user = await DataManager.Current.GetUser(Username.Text, Password.Text);

				// A null user means the credentials matched no account.
				if (user == null)
				{
					await DisplayAlert("خطا", "نام کاربری یا رمز عبور صحیح نمیباشد", "تایید");
					return;
				}

				// An account that exists but is inactive is refused without logging in.
				if (!user.IsActive)
				{
					await DisplayAlert("پیام", "منتظر تایید شدن کاربر از سوی واحد فناوری اطلاعات باشید", "تایید");
					return;
				}

				App.Current.Login(user);

				await Username.FadeTo(0, 250);
				await Password.FadeTo(0, 250);
				Login.FadeTo(0, 250);
				await Signup.FadeTo(0, 250);

				await Navigation.PopAsync();
			}
			catch (Exception)
			{
				App.Current.Hud.DisplayError();
			}
			finally
			{
				IsBusy = false;

				Login.IsEnabled = true;
				Signup.IsEnabled = true;
			}
		}

		private async void SignupOnClicked(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new SignupView());
		}
	}
}
