/*
 * Code-behind that only loads the page's XAML through InitializeComponent.
 */
namespace Velnefen.Views
{
    public partial class AboutOrganizationView
    {
        public AboutOrganizationView()
        {
            InitializeComponent();
        }
    }
}
