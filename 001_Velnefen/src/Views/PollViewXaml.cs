/*
 * Declares a page deriving from ContentPageBase with PollsViewModel as type argument, adding
 * nothing of its own.
 */
using Velnefen.Framework;
using Velnefen.ViewModels;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public class PollViewXaml : ContentPageBase<PollsViewModel>
    {
        public PollViewXaml()
        {
        }
    }
}
