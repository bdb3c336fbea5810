/*
 * Edits a profile's email and mobile phone. The constructor fills two entries from the model, and
 * OK validates the email, copies the entries back into that same model, saves it through the data
 * manager under a HUD, then pops the page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;

namespace Velnefen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileEditView
    {
        private readonly Shared.UserProfileEditDto _model;

        public ProfileEditView(Shared.UserProfileEditDto model)
        {
            _model = model;
            InitializeComponent();
            Email.Text = model.Email;
            MobilePhone.Text = model.MobilePhone;
        }

        private async void ReturnButton_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void OkButton_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // Disabling both buttons stops a second save or leaving mid-save; the finally
                // block re-enables them on every path, including a failed validation.
                ReturnButton.IsEnabled = false;
                OkButton.IsEnabled = false;
                var valid = await Validate();
                if (!valid)
                {
                    return;
                }
                // Copied only after validation passes, so a rejected email leaves the model
                // unchanged.
                _model.Email = Email.Text;
                _model.MobilePhone = MobilePhone.Text;
                using (new HUD())
                {
                    await Framework.DataManager.Current.UpdateUserProfile(_model);
                }
                App.Current.Hud.DisplaySuccess();
                await Navigation.PopAsync();
            }
            catch (Exception)
            {
                // A failure while saving or popping shows an error HUD and keeps the page open.
                App.Current.Hud.DisplayError();
            }
            finally
            {
                ReturnButton.IsEnabled = true;
                OkButton.IsEnabled = true;
            }
        }

        private async Task<bool> Validate()
        {
            // Only the email is checked; the phone number is saved as typed.
            if (!EmailValidator.IsValid)
            {
                await DisplayAlert("خطا", "آدرس پست الکترونیکی صحیح خود وارد کنید", "تایید");
                Email.Focus();
                return false;
            }
            return true;
        }
    }
}
