// Stand-in for Android's Bundle: saved state, never filled here.
namespace Android.OS
{
    public class Bundle
    {
    }
}
