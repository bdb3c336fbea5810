/*
 * View model for the main page, adding only a fixed Persian title.
 */
using Velnefen.Framework;

namespace Velnefen.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        public string Title => "صفحه اصلی";
    }
}
