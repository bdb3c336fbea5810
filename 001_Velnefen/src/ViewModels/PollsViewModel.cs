/*
 * Holds the poll list for binding; each Update replaces Polls with what
 * DataManager.Current.GetPolls returns and raises PropertyChanged, even when the list is
 * unchanged.
 */
using System.Collections.Generic;
using Velnefen.Framework;
using Velnefen.Models;

namespace Velnefen.ViewModels
{
    public class PollsViewModel : ViewModelBase
    {
        IEnumerable<PollModel> _polls;
        public IEnumerable<PollModel> Polls
        {
            get { return _polls; }
            private set
            {
                _polls = value;
                OnPropertyChanged(nameof(Polls));
            }
        }

        public override async void Update()
        {
            Polls = await DataManager.Current.GetPolls();
        }
    }
}
