/*
 * Tabbed page holding a general messages tab followed by a user messages tab.
 */
using Velnefen.Framework;
using Velnefen.Shared;
using Xamarin.Forms;

namespace Velnefen.Views
{
	public class InboxView : TabbedPage
	{
		public InboxView()
		{
			Title = "پیام ها";

			Children.Add(new GeneralMessagesView());
			Children.Add(new UserMessagesView());
		}
	}
}
