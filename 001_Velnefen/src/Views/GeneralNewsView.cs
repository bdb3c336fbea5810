/*
 * Shows the general news list, reloading it when the page appears or on pull-to-refresh, and opens
 * a tapped item's details before marking it read.
 */
using System;
using Velnefen.Framework;
using Velnefen.Models;
using Velnefen.ViewModels;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public partial class GeneralNewsView : GeneralNewsViewXaml
    {        
        public GeneralNewsView():base(new NewsViewModel(false))
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.Update();
        }
        async void ListViewOnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var model = e.SelectedItem as NewsModel;
            // Clearing the selection lets the same item be tapped again; it raises this handler
            // once more with a null item, which the check below ignores.
            ListView.SelectedItem = null;
            if(model != null)
            {
                await Navigation.PushAsync(new NewsDetailsView(model));
                await DataManager.Current.OnReadNews(model);
            }            
        }
        void ListViewOnRefreshing(object sender, EventArgs e)
        {
            // The refresh spinner stops at once instead of waiting for the update.
            ListView.EndRefresh();
            ViewModel.Update();
        }
    }
}
