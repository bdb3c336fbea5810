// Stand-in for Android's IBinder: a service's bound interface.
namespace Android.OS
{
    public interface IBinder
    {
    }
}
