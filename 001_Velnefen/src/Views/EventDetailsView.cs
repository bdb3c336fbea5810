/*
 * Shows an event's details bound to its model and lets the user join or leave it through a toggle
 * switch.
 */
using System;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Velnefen.Models;
using Velnefen.Framework;

namespace Velnefen.Views
{
	public partial class EventDetailsView : ContentPage
	{
		private readonly EventModel _model;

		public EventDetailsView(EventModel model)
		{
			_model = model;
			InitializeComponent();
			BindingContext = model;
		}

		async void JoinSwitch_OnToggled(object sender, ToggledEventArgs e)
		{
			// Disabled before the busy check; a toggle rejected as busy is re-enabled by the
			// running call's finally block.
			JoinSwitch.IsEnabled = false;
			if (IsBusy)
				return;

			IsBusy = true;
			try
			{
				await DataManager.Current.UserJoinOrLeaveEvent(_model, JoinSwitch.IsToggled);
			}
			catch (Exception)
			{
				// Reverts the switch when the join or leave call fails.
				JoinSwitch.IsToggled = !JoinSwitch.IsToggled;
				App.Current.Hud.DisplayError();
			}
			finally
			{
				IsBusy = false;
				JoinSwitch.IsEnabled = true;
			}
		}
	}
}
