/*
 * Code-behind for the about page that builds its XAML layout, dials the number shown on a tapped
 * button through a platform phone-call service, and opens the company website.
 */
using System;
using Velnefen.Framework;
using Xamarin.Forms;

namespace Velnefen.Views
{
    public partial class AboutView
    {
        public AboutView()
        {
            InitializeComponent();
        }

        private void PhoneCallOnClicked(object sender, EventArgs e)
        {
            // The sender must be a Button, and its displayed Text is what gets dialled.
            var button = (Button) sender;
            DependencyService.Get<IPhoneCallTask>().MakePhoneCall(button.Text);
        }

        private void GoToWebsiteOnClicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(@"http://www.company.example/"));
        }
    }
}
