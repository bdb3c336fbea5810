/*
 * Signup page: construction fills the group picker from the data manager. The OK handler checks
 * the form fields in a fixed order, builds a registration DTO from them and sends it, then shows
 * an alert and pops back on success. Both buttons are disabled while work runs and restored
 * afterwards. Failures while loading or sending show the hud's error display.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Velnefen.Framework;
using Velnefen.Shared;

namespace Velnefen.Views
{
    public partial class SignupView : ContentPage
    {
        public SignupView()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Runs as async void from the constructor, so the page appears before the groups arrive.
        /// The OK button stays disabled until loading ends, whether it succeeded or failed.
        /// </summary>
        private async void Initialize()
        {
            OkButton.IsEnabled = false;
            try
            {
                var groups = await DataManager.Current.GetGroupsAsync();
                foreach (var group in groups)
                    GroupPicker.Items.Add(group.Name);
            }
            catch (Exception)
            {
                // After a failure the picker keeps whatever items were added before the exception,
                // possibly none.
                App.Current.Hud.DisplayError();
            }
            OkButton.IsEnabled = true;
        }

        private async void ReturnButton_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void OkButton_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // The buttons are disabled before validation so a second tap or a back navigation
                // cannot start while alerts or the request are pending. The finally block
                // re-enables them even when Validate returns false.
                ReturnButton.IsEnabled = false;
                OkButton.IsEnabled = false;

                // Check input data
                if (!await Validate())
                    return;

                // Username and MembershipId both come from the MembershipId entry. GroupId is the
                // picker index plus one, so the first listed group (index 0) is sent as 1. Gender
                // is the raw picker index, which is at least 0 once Validate has passed.
                var registerDto = new RegisterUserDto
                {
                    Username = MembershipId.Text,
                    MembershipId = MembershipId.Text,
                    Password = Password.Text,
                    FirstName = FirstName.Text,
                    LastName = LastName.Text,
                    Gender = GenderPicker.SelectedIndex,
                    MobilePhone = MobilePhone.Text,
                    Email = Email.Text,
                    Ssid = Ssid.Text,
                    GroupId = GroupPicker.SelectedIndex + 1,

                    HasLicense = HasLicense.IsToggled
                };
                await DataManager.Current.RegisterUserAsync(registerDto);

                await DisplayAlert("ثبت نام", "ثبت نام با موفقیت انجام شد، حداکثر تا یک روز اداری توسط مسئول فناوری اطلاعات سازمان مشاهده و \u200Cمورد بررسی قرار خواهد گرفت", "تایید");
                // Navigation happens only after the alert is dismissed, because DisplayAlert is
                // awaited.
                await Navigation.PopAsync();
            }
            catch (Exception)
            {
                App.Current.Hud.DisplayError();
            }
            finally
            {
                ReturnButton.IsEnabled = true;
                OkButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Stops at the first failing check, showing one alert and focusing the matching entry
        /// where there is one; the pickers get no focus. Returns true only when every check passes.
        /// </summary>
        private async Task<bool> Validate()
        {
            if (!MembershipIdValidator.IsValid)
            {
                await DisplayAlert("خطا", "کد عضویت صحیح خود را وارد کنید", "تایید");
                MembershipId.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(Password.Text))
            {
                await DisplayAlert("خطا", "رمز عبور را وارد کنید", "تایید");
                Password.Focus();
                return false;
            }

            if (!FirstNameValidator.IsValid)
            {
                await DisplayAlert("خطا", "نام خود را وارد کنید", "تایید");
                FirstName.Focus();
                return false;
            }

            if (!LastNameValidator.IsValid)
            {
                await DisplayAlert("خطا", "نام خانوادگی خود را وارد کنید", "تایید");
                LastName.Focus();
                return false;
            }

            if (GenderPicker.SelectedIndex == -1)
            {
                await DisplayAlert("خطا", "لطفا جنسیت خود را مشخص کنید", "تایید");
                return false;
            }

            if (!EmailValidator.IsValid)
            {
                await DisplayAlert("خطا", "آدرس پست الکترونیکی صحیح خود وارد کنید", "تایید");
                Email.Focus();
                return false;
            }

            // Ssid only needs a non-blank value; its format is not checked.
            if (String.IsNullOrWhiteSpace(Ssid.Text))
            {
                await DisplayAlert("خطا", "شماره ملی صحیح خود را وارد کنید", "تایید");
                Ssid.Focus();
                return false;
            }
            if (GroupPicker.SelectedIndex == -1)
            {
                await DisplayAlert("خطا", "رشته مهندسی خود را انتخاب کنید", "تایید");
                return false;
            }

            return true;
        }
    }
}
