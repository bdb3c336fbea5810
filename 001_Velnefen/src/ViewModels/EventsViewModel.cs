/*
 * Holds the event list for binding. Update, which ViewModelBase's Initialize and change hooks
 * call, awaits DataManager.Current.GetEvents and replaces Events, raising PropertyChanged.
 */
using System.Collections.Generic;
using Velnefen.Framework;
using Velnefen.Models;

namespace Velnefen.ViewModels
{
    public class EventsViewModel : ViewModelBase
    {
        IEnumerable<EventModel> _events;
        public IEnumerable<EventModel> Events
        {
            get { return _events; }
            private set
            {
                _events = value;
                OnPropertyChanged(nameof(Events));
            }
        }

        public override async void Update()
        {
            Events = await DataManager.Current.GetEvents();
        }
    }
}
