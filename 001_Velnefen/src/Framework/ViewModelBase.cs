using Velnefen.Models;
using Xamarin.Forms;

namespace Velnefen.Framework
{
    public class ViewModelBase : ModelBase
    {
        public bool IsAuthenticated => App.Current.IsAuthenticated;

        public UserModel CurrentUser => App.Current.CurrentUser;

        public virtual void Initialize()
        {
            Update();
        }

        public virtual void OnApplicationUpdated()
        {
            Update();
        }

        public virtual void OnCurrentUserChanged()
        {
            OnPropertyChanged(nameof(IsAuthenticated));
            OnPropertyChanged(nameof(CurrentUser));
            // App.Login tells of the new user before it resets the local data: load once it is done.
            Device.BeginInvokeOnMainThread(Update);
        }

        public virtual void Update() { }
    }
}
