/*
 * Shows one poll's details by fetching them asynchronously from the poll id into the page's
 * BindingContext, and shows a HUD error if the fetch fails.
 */
using Velnefen.Framework;
using Velnefen.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Velnefen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollDetailsView : ContentPage
    {
        private readonly int _pollId;

        public PollDetailsView(int pollId)
        {
            _pollId = pollId;
            InitializeComponent();
            // Not awaited, so the page is shown before the data arrives and bindings fill in
            // later.
            LoadPollDetails();
        }

        private async void LoadPollDetails()
        {
            try
            {
                BindingContext = await DataManager.Current.GetPollDetails(_pollId);
            }
            catch (System.Exception)
            {
                App.Current.Hud.DisplayError();
            }
        }

        private void ListViewOnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Deselects each tapped row at once, so no row stays highlighted.
            ListView.SelectedItem = null;
        }
    }
}
