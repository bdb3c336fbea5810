/*
 * Holds messages for binding, either private or not as chosen at construction; the parameterless
 * constructor picks false. The flag cannot change afterwards, and each Update passes it to
 * DataManager.Current.GetMessages and replaces Messages with the result.
 */
using System.Collections.Generic;
using Velnefen.Framework;
using Velnefen.Models;

namespace Velnefen.ViewModels
{
    public class MessagesViewModel : ViewModelBase
    {
        readonly bool _isPrivate;

        public MessagesViewModel() : this(false) { }

        public MessagesViewModel(bool isPrivate)
        {
            _isPrivate = isPrivate;
        }

        IEnumerable<MessageModel> _messages;
        public IEnumerable<MessageModel> Messages
        {
            get { return _messages; }
            private set
            {
                _messages = value;
                OnPropertyChanged(nameof(Messages));
            }
        }

        public override async void Update()
        {
            Messages = await DataManager.Current.GetMessages(_isPrivate);
        }
    }
}
