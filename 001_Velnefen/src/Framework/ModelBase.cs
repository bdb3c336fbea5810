/*
 * Base for models that notify bindings of changes; OnPropertyChanged raises PropertyChanged with
 * the given name and does nothing when there are no listeners.
 */
using System.ComponentModel;

namespace Velnefen.Framework
{
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
