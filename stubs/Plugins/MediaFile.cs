// Stand-in for the Media plug-in (not served by any registry): a picked photo.
namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public string Path { get; set; }
    }
}
