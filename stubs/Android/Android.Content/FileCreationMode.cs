// Stand-in for Android's FileCreationMode.
namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }
}
