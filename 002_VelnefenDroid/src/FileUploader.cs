/*
 * Uploads a local file to the server's upload endpoint as multipart form data and returns the
 * server's description of the stored file. Each instance keeps one HttpClient with a native
 * message handler and reuses it for every upload.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Velnefen.Framework;
using Velnefen.Shared;
using ModernHttpClient;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;

[assembly: Xamarin.Forms.Dependency(typeof(Velnefen.Droid.FileUploader))]

namespace Velnefen.Droid
{
    public class FileUploader:IFileUploader
    {
        private readonly HttpClient _httpClient=new HttpClient(new NativeMessageHandler());
        public async Task<FileInfoDto> Upload(string path)
        {
            var url = $"{Settings.ServerBaseUrl}/api/upload";

            try
            {
                var fileStream = new FileStream(path, FileMode.Open);
                var fileName = Path.GetFileName(path);

                using var form = new MultipartFormDataContent();
                // The form field is named "file" and carries only the file's name, without its
                // directory.
                form.Add(new StreamContent(fileStream), "file", fileName);
                using var response = await _httpClient.PostAsync(url, form);

                // A non-success status throws here, before the body is read.
                response.EnsureSuccessStatusCode();
                var responseText = await response.Content.ReadAsStringAsync();
                // The server answers with a JSON array, and only its first element is returned, or
                // null if the array is empty.
                return JsonConvert.DeserializeObject<IEnumerable<FileInfoDto>>(responseText).FirstOrDefault();

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
