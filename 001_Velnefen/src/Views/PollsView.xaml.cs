/*
 * Shows a list of polls: tapping one opens its details if the user has already voted, otherwise
 * offers its options in an action sheet, sends the chosen vote and then opens the details. Either
 * way the poll is then marked read through DataManager, and any exception shows a HUD error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Velnefen.Framework;
using Velnefen.Models;
using Velnefen.Shared;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public partial class PollsView : PollViewXaml
    {
        public PollsView()
        {
            InitializeComponent();
        }

        private async void ListViewOnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            PollModel poll = e.SelectedItem as PollModel;
            // Clearing the selection lets the same row be tapped again; the event this raises
            // carries a null item, which the check below skips.
            ListView.SelectedItem = null;
            if (poll != null)
            {
                try
                {
                    if (await DataManager.Current.IsUserVoted(poll.Id))
                    {
                        await ShowDetails(poll);
                    }
                    else
                    {
                        await Vote(poll);
                    }

                    // Runs after both branches, so a poll is marked read even when the sheet is
                    // dismissed without voting.
                    await DataManager.Current.OnReadPoll(poll);
                }
                catch (Exception)
                {
                    App.Current.Hud.DisplayError();
                }
            }
        }

        private async Task Vote(PollModel poll)
        {
            PollDetailsDto details = await DataManager.Current.GetPollDetails(poll.Id);
            string result = await DisplayActionSheet(poll.Title, "انصراف", null,
                details.Options.Select(x => x.Option).ToArray());
            // Matching is by option text, so with duplicate texts the first wins, and a cancel
            // usually matches nothing, leaving answer null.
            PollOptionDetailsDto answer = details.Options.FirstOrDefault(x => x.Option == result);
            if (answer != null)
            {
                if (await DataManager.Current.VoteToPoll(poll.Id, answer.Id))
                {
                    await ShowDetails(poll);
                }
                else
                {
                    App.Current.Hud.DisplayError();
                }
            }
        }

        private async Task ShowDetails(PollModel poll)
        {
            await RootView.Instance.Navigate(new PollDetailsView(poll.Id));
        }

        private void ListViewOnRefreshing(object sender, EventArgs e)
        {
            // The spinner stops before Update runs rather than waiting for the reload.
            ListView.EndRefresh();
            ViewModel.Update();
        }
    }
}
