/*
 * Lists private messages, keeps the page title matched to the current user's group name, and opens
 * a tapped message's details before passing it to DataManager.OnReadMessage.
 */
using System;

using Xamarin.Forms;
using Velnefen.Models;
using Velnefen.Framework;
using Velnefen.ViewModels;

namespace Velnefen.Views
{
	public partial class UserMessagesView : UserMessagesViewXaml
	{
        public UserMessagesView() : base(new MessagesViewModel(isPrivate: true))
        {
			InitializeComponent ();
		    UpdateTitle();
		}

        protected override void OnCurrentUserChanged()
        {
            UpdateTitle();
        }

        private void UpdateTitle()
	    {
	        // With no current user or a null group name, the title falls back to a fixed label.
	        Title = $"پیام های {App.Current.CurrentUser?.GroupName ?? "اختصاصی"}";
	    }

	    private async void ListViewOnItemSelected(object sender, SelectedItemChangedEventArgs e)
	    {
	        var model = e.SelectedItem as MessageModel;
	        // Clearing the selection re-enters this handler with a null item, which the check
	        // skips, and lets the same message be tapped again.
	        ListView.SelectedItem = null;
	        if (model != null)
	        {
	            await Navigation.PushAsync(new MessageDetailsView(model));
	            await DataManager.Current.OnReadMessage(model);
	        }
	    }

        private void ListViewOnRefreshing(object sender, EventArgs e)
        {
            // The refresh indicator is ended at once, not after the update.
            ListView.EndRefresh();
            ViewModel.Update();
        }
	}
}
