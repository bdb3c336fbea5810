// Stand-in for the Media plug-in (not served by any registry): the phone's photo picker takes the newest
// picture in the device's pictures folder, and answers null (the user cancelled) when there is none.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public class CrossMedia
    {
        public static CrossMedia Current { get; } = new CrossMedia();

        public Task<MediaFile> PickPhotoAsync()
        {
            var folder = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
            var newest = folder.Exists ? folder.GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault() : null;
            return Task.FromResult(newest == null ? null : new MediaFile { Path = newest.FullName });
        }
    }
}
