/*
 * Gives each page a view model of type T, which also serves as the binding context, and passes the
 * app-wide "ApplicationUpdated" and "CurrentUserChanged" messages first to the view model and then
 * to a virtual hook that subclasses can override. The page is subscribed only between OnAppearing
 * and OnDisappearing. A user change made while the page is hidden is therefore caught on the next
 * appearance, by comparing the current username with the one stored at construction or at the last
 * check.
 */
using System;
using Velnefen.Framework;
using Xamarin.Forms;

namespace Velnefen.Framework
{
    public class ContentPageBase<T> : ContentPage where T : ViewModelBase, new()
    {
        public T ViewModel { get; }

        /// <summary>
        /// Last username this page saw; a null user is stored as null.
        /// </summary>
        string _username;

        public ContentPageBase() : this(new T()) { }

        public ContentPageBase(T viewmodel)
        {
            ViewModel = viewmodel;
            BindingContext = ViewModel;
            _username = App.Current.CurrentUser?.Username;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            MessagingCenter.Subscribe<App>(this, "ApplicationUpdated", (app) =>
            {
                OnApplicationUpdatedInternal();
            });

            MessagingCenter.Subscribe<App>(this, "CurrentUserChanged", (app) =>
            {
                OnCurrentUserChangedInternal();
            });

            // Runs on every appearance, not only the first, and after both subscriptions are
            // registered.
            ViewModel.Initialize();

            if (_username != App.Current.CurrentUser?.Username)
            {
                OnCurrentUserChangedInternal();
                // Refreshed only after the handlers run, so the same change is not reported again
                // on the next appearance.
                _username = App.Current.CurrentUser?.Username;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<App>(this, "ApplicationUpdated");
            MessagingCenter.Unsubscribe<App>(this, "CurrentUserChanged");
        }

        void OnApplicationUpdatedInternal()
        {
            ViewModel.OnApplicationUpdated();
            OnApplicationUpdated();
        }

        protected virtual void OnApplicationUpdated() { }

        void OnCurrentUserChangedInternal()
        {
            // The view model is notified before the page hook runs.
            ViewModel.OnCurrentUserChanged();
            OnCurrentUserChanged();
        }

        protected virtual void OnCurrentUserChanged() { }
    }   
}
