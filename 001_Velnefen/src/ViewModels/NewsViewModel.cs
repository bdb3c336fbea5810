/*
 * Holds news items for binding. The _isPrivate flag is false unless the bool constructor sets it,
 * and it is fixed for the instance's life. Each Update passes it to DataManager.Current.GetNews,
 * and the result replaces News.
 */
using System.Collections.Generic;
using Velnefen.Framework;
using Velnefen.Models;

namespace Velnefen.ViewModels
{
    public class NewsViewModel : ViewModelBase
    {
        readonly bool _isPrivate;

        public NewsViewModel() : this(false) { }

        public NewsViewModel(bool isPrivate)
        {
            _isPrivate = isPrivate;
        }

        IEnumerable<NewsModel> _news;
        public IEnumerable<NewsModel> News
        {
            get { return _news; }
            private set
            {
                _news = value;
                OnPropertyChanged(nameof(News));
            }
        }

        public override async void Update()
        {
            News = await DataManager.Current.GetNews(_isPrivate);
        }
    }
}
