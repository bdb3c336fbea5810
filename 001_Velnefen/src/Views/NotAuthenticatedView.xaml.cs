/*
 * Grid with login and signup handlers, each pushing a new page onto the navigation stack.
 */
using System;

using Xamarin.Forms;

namespace Velnefen.Views
{
    public partial class NotAuthenticatedView
        : Grid
    {
        public NotAuthenticatedView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handlers must return void, so any exception from PushAsync escapes to the
        /// synchronization context.
        /// </summary>
        async void LoginOnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LoginView());
        }

        async void SignupOnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SignupView());
        }
    }
}
