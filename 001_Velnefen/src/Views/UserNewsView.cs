/*
 * News list page whose title follows the current user's group, and whose tapped items open a
 * details page and are then reported as read.
 */
using System;
using Velnefen.Framework;
using Velnefen.ViewModels;
using Xamarin.Forms;

namespace Velnefen.Views
{
	public partial class UserNewsView : UserNewsViewXaml
	{
		public UserNewsView() : base(new NewsViewModel(true))
		{
			InitializeComponent();

			UpdateTitle();
		}

		protected override void OnCurrentUserChanged()
		{
			UpdateTitle();
		}

		private void UpdateTitle()
		{
			// Uses the fixed suffix when there is no current user or no group name.
			Title = $"اخبار {App.Current.CurrentUser?.GroupName ?? "اختصاصی"}";
		}

		private async void ListViewOnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			var model = e.SelectedItem as Models.NewsModel;

			// Clearing the selection lets the same item be tapped again.
			ListView.SelectedItem = null;

			if (model != null)
			{
				await Navigation.PushAsync(new NewsDetailsView(model));

				await DataManager.Current.OnReadNews(model);
			}
		}

		private void ListViewOnRefreshing(object sender, EventArgs e)
		{
			ListView.EndRefresh();

			ViewModel.Update();
		}
	}
}
