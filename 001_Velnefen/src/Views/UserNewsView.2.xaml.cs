namespace Velnefen.Views
{
	public partial class UserNewsView
    {
    }
}
