/*
 * An empty page whose behavior comes wholly from ContentPageBase typed with EventsViewModel.
 */
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Velnefen.Models;
using Velnefen.Framework;
using Xamarin.Forms.Internals;

using Velnefen.ViewModels;

namespace Velnefen.Views
{	
	public class EventViewXaml : ContentPageBase<EventsViewModel> {	
	}
}
