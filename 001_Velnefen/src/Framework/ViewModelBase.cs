using Velnefen.Models;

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
            Update();
        }

        public virtual void Update() { }
    }
}
