/*
 * A page typed to MessagesViewModel; its constructor hands the given view model to
 * ContentPageBase.
 */
using Velnefen.Framework;
using Velnefen.ViewModels;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public class GeneralMessagesViewXaml : ContentPageBase<MessagesViewModel>
    {
        public GeneralMessagesViewXaml(MessagesViewModel viewmodel) : base(viewmodel) { }


    }
}
