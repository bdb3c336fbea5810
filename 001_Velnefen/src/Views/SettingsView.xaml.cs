/*
 * Settings page that keeps a notification switch in step with the app's stored setting and, for
 * signed-in users, offers toolbar actions to change the profile photo or edit profile details. The
 * toolbar is rebuilt when the page is created and whenever the current user changes. Both profile
 * actions show a HUD while they work and an error message if anything throws.
 */
using ImageCircle.Forms.Plugin.Abstractions;
using Velnefen.Framework;
using Velnefen.Shared;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Velnefen.Views
{
    public partial class SettingsView : SettingsViewXaml
    {
        public SettingsView()
        {
            InitializeComponent();

            // The switch is set before its handler is attached, so loading the stored value does
            // not write it back.
            ShowNotificationsSwitch.IsToggled = App.Current.Settings.ShowNotifications;
            ShowNotificationsSwitch.Toggled += ShowNotificationsSwitchOnToggled;

            UpdateToolbarItems();
        }

        private void UpdateToolbarItems()
        {
            // Clearing first keeps repeated calls from adding the items twice, and a signed-out
            // user is left with no items.
            ToolbarItems.Clear();

            if (App.Current.IsAuthenticated)
            {
                ToolbarItems.Add(new ToolbarItem("تغییر عکس پروفایل", null, PickPhoto, ToolbarItemOrder.Secondary));
                ToolbarItems.Add(new ToolbarItem("تغییر مشخصات پروفایل", null, EditProfile, ToolbarItemOrder.Secondary));
            }
        }

        private async void EditProfile()
        {
            try
            {
                // Disposing the HUD hides it, including when loading or navigation throws, before
                // the catch runs.
                using (new HUD())
                {
                    UserProfileEditDto profile = await DataManager.Current.GetUserProfileEdit();
                    await RootView.Instance.Navigate(new ProfileEditView(profile));
                }
            }
            catch (System.Exception)
            {
                App.Current.Hud.DisplayError();
            }
        }

        protected override void OnCurrentUserChanged()
        {
            UpdateToolbarItems();
        }

        private void ShowNotificationsSwitchOnToggled(object sender, ToggledEventArgs e)
        {
            App.Current.Settings.ShowNotifications = e.Value;
        }

        private void PickPhotoOnClicked(object sender, System.EventArgs e)
        {
            PickPhoto();
        }

        private async void PickPhoto()
        {
            MediaFile photo = await CrossMedia.Current.PickPhotoAsync();
            // A null result means no photo was picked, so nothing is uploaded.
            if (photo == null)
                return;

            IFileUploader fileUploader = DependencyService.Get<IFileUploader>();

            try
            {
                using (new HUD())
                {
                    FileInfoDto fileInfo = await fileUploader.Upload(photo.Path);

                    // The profile is fetched fresh, so only the image file name changes when it is
                    // saved back.
                    UserProfileEditDto profile = await DataManager.Current.GetUserProfileEdit();
                    profile.ImageFile = fileInfo.FileName;

                    await DataManager.Current.UpdateUserProfile(profile);
                }

                App.Current.Hud.DisplaySuccess();
            }
            catch (System.Exception)
            {
                App.Current.Hud.DisplayError();
            }
        }

        private void NotificationsCellOnTapped(object sender, System.EventArgs e)
        {
            // Flipping the switch raises Toggled, which saves the new value.
            ShowNotificationsSwitch.IsToggled = !ShowNotificationsSwitch.IsToggled;
        }

        private void ProfileInfoCellOnTapped(object sender, System.EventArgs e)
        {
            EditProfile();
        }
    }
}
