// Stand-in for Android's View: the base of native controls.
namespace Android.Views
{
    public class View
    {
    }
}
