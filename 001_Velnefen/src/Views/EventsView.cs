/*
 * Event list page: picking an item opens that event's details page and then reports it as read
 * through the data manager. Pull-to-refresh stops the spinner and asks the view model to update.
 */
using System;
using Velnefen.Framework;
using Velnefen.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Velnefen.Views
{
    public partial class EventsView : EventViewXaml
    {
        public EventsView()
        {
            InitializeComponent();
        }

        private async void ListViewOnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var model = e.SelectedItem as EventModel;
            // Clearing the selection lets the same row be tapped again. The handler fires again
            // with a null item, which the check below skips.
            ListView.SelectedItem = null;

            if (model != null)
            {
                await Navigation.PushAsync(new EventDetailsView(model));
                await DataManager.Current.OnReadEvent(model);
            }
        }

        private void ListViewOnRefreshing(object sender, EventArgs e)
        {
            // The refresh indicator is dismissed before the update starts, so it does not wait for
            // the update to finish.
            ListView.EndRefresh();
            ViewModel.Update();
        }
    }
}
