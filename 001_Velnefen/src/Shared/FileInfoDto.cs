/*
 * Plain data carrying one file name, as returned by IFileUploader.Upload.
 */
namespace Velnefen.Shared
{
    public class FileInfoDto
    {
        public string FileName { get; set; }
    }
}
