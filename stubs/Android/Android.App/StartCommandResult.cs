// Stand-in for Android's StartCommandResult.
namespace Android.App
{
    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1
    }
}
