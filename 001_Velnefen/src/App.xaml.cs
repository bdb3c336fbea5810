/*
 * Holds the app-wide signed-in user and lazily resolved platform services. The constructor
 * restores a stored user, or falls back to a NotAuthenticatedUser placeholder, before showing the
 * root view. Login builds a UserModel from a UserDto and then tells DataManager. Logout tells
 * DataManager first and then restores the placeholder. Each real change of user is broadcast
 * through MessagingCenter as "CurrentUserChanged".
 */
using System;
using Velnefen.Framework;
using Velnefen.Models;
using Velnefen.Shared;
using Xamarin.Forms;

namespace Velnefen
{
    public partial class App : Application
    {

        #region fields
        private UserModel _currentUser;
        public IHUDProvider _hud;
        public ISettings _settings;
        #endregion

        public App()
        {
            InitializeComponent();
            // Since _currentUser starts null and the ?? guarantees a non-null value, this
            // assignment always broadcasts "CurrentUserChanged", before MainPage is set.
            CurrentUser = DataManager.Current.GetApplicationUser() ??
                             new NotAuthenticatedUser();
            MainPage = new Views.RootView();
        }

        public static App Current
        {
            get { return (App)Application.Current; }
        }

        #region properties
        public UserModel CurrentUser
        {
            get { return _currentUser; }
            private set
            {
                // Equal users skip the broadcast, so subscribers hear only of actual changes.
                if (Object.Equals(value, _currentUser))
                    return;

                _currentUser = value;
                MessagingCenter.Send(this, "CurrentUserChanged");
            }
        }

        public bool IsAuthenticated
        {
            get
            {
                // The check uses the exact runtime type, so only a NotAuthenticatedUser itself
                // counts as signed out.
                return CurrentUser != null &&
                       CurrentUser.GetType() != typeof (NotAuthenticatedUser);
            }
        }
        #endregion

        public void OnApplicationUpdated()
        {
            MessagingCenter.Send(this, "ApplicationUpdated");
        }

        public void Login (UserDto user)
        {
            CurrentUser = new UserModel
                {
                    Username = user.Username,
                    FullName = user.FullName,
                    Gender = user.Gender,
                    GroupName = user.GroupName,
                    IsAdmin = user.IsAdmin,
                    ImageFile = user.ImageFile,
                    Email = user.Email,
                    MobilePhone = user.MobilePhone,
                };
            CurrentUser.Update();
            // A null GroupId on the DTO leaves the new model's GroupId at its initial value.
            if (user.GroupId != null)
            {
                CurrentUser.GroupId = (int) user.GroupId;
            }
            DataManager.Current.OnUserLoggedIn();
        }

        public void Logout()
        {
            // DataManager is notified while CurrentUser still holds the outgoing user.
            DataManager.Current.OnUserLoggedOut();
            CurrentUser = new NotAuthenticatedUser();
        }

        public IHUDProvider Hud
        {
            // The service is resolved on first access and cached, but a null result is looked up
            // again on the next access.
            get { return _hud ?? (_hud = DependencyService.Get<IHUDProvider>()); }
        }

        public ISettings Settings
        {
            get { return _settings ?? (_settings = DependencyService.Get<ISettings>()); }
        }
    }
}
