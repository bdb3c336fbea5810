/*
 * Builds an upload URL, for example {ApiEndpoint}/uploads/a.jpg from a.jpg.
 */
namespace Velnefen.Helpers
{
    public static class UrlHelper
    {
        public static string BuildUploadFilePath(string fileName)
        {
            return string.Format("{0}/uploads/{1}", Framework.DataManager.ApiEndpoint, fileName);
        }
    }
}
