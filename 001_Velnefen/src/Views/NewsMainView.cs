/*
 * Tabbed page whose tabs appear in added order: GeneralNewsView first, then UserNewsView.
 */
using Xamarin.Forms;

namespace Velnefen.Views
{
    public class NewsMainView
        : TabbedPage
    {
        public NewsMainView()
        {
            Title = "اخبار";

            Children.Add(new GeneralNewsView());
            Children.Add(new UserNewsView());
        }
    }
}
