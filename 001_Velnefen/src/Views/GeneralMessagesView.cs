using System;
using Velnefen.Framework;
using Velnefen.Models;
using Velnefen.ViewModels;
using Xamarin.Forms;

namespace Velnefen.Views
{
	public partial class GeneralMessagesView : GeneralMessagesViewXaml
	{
		public GeneralMessagesView () : base( new MessagesViewModel (false))
		{
			InitializeComponent ();
		}

		private async void ListViewOnItemSelected( object sender, SelectedItemChangedEventArgs e )
		{
			var model = e.SelectedItem as MessageModel;
			// Clearing the selection lets the same row be tapped again; it also raises this
			// handler with a null item, which the check below skips.
			ListView.SelectedItem = null;

			if ( model != null )
			{
				await Navigation.PushAsync( new MessageDetailsView( model ) );

				// The message is marked as read only after the details page has been pushed.
				await DataManager.Current.OnReadMessage( model );
			}
		}

		private void ListViewOnRefreshing( object sender, EventArgs e )
		{
			// The refresh indicator is dismissed before the view model update runs.
			ListView.EndRefresh( );
			ViewModel.Update( );
		}
	}
}
