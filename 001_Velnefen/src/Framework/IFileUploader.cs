/*
 * Contract for uploading the file at a path and returning a FileInfoDto holding its file name.
 */
using System.Threading.Tasks;
using Velnefen.Shared;

namespace Velnefen.Framework
{
    public interface IFileUploader
    {
        Task<FileInfoDto> Upload(string path);
    }
}
