/*
 * Declares a page for MessagesViewModel that hands the supplied view model to ContentPageBase and
 * adds nothing else.
 */
using Xamarin.Forms;
using Velnefen.Framework;
using Velnefen.ViewModels;

namespace Velnefen.Views
{
	public class UserMessagesViewXaml:ContentPageBase<MessagesViewModel>
	{
		public UserMessagesViewXaml (MessagesViewModel viewmodel):base(viewmodel)
		{
			
		}
	}
}
