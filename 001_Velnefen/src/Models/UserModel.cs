/*
 * Holds a user row in the Users table, keyed by Username. Update maps ImageFile to ImageUrl: it
 * uses the UnknownUserImage constant for both when no file is set, and otherwise an upload URL
 * requested at width 100. Only MobilePhone, Email and ImageUrl raise change notifications, each
 * only when the new value differs from the stored one.
 */
using Velnefen.Framework;
using Velnefen.Helpers;
using Velnefen.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using Xamarin.Forms;

namespace Velnefen.Models
{
    [Table("Users")]
    public class UserModel : ModelBase
    {
        /// <summary>
        /// Serves as both file name and URL. Update treats it the same as null, so it is never
        /// turned into an upload path.
        /// </summary>
        public const string UnknownUserImage = "unknown_user_large";

        [PrimaryKey]
        public string Username { get; set; }
        public string FullName { get; set; }
        public Gender Gender { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public bool IsAdmin { get; set; }
        public string ImageFile { get; set; }

        string _mobilePhone;
        public string MobilePhone
        {
            get { return _mobilePhone; }
            set
            {
                if (value == _mobilePhone)
                    return;
                _mobilePhone = value;
                OnPropertyChanged(nameof(MobilePhone));
            }
        }

        string _email;
        public string Email
        {
            get { return _email; }
            set
            {
                if (value == _email)
                    return;
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        string _imageUrl;
        public string ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                if (value == _imageUrl)
                    return;
                _imageUrl = value;
                OnPropertyChanged(nameof(ImageUrl));
            }
        }

        /// <summary>
        /// ImageUrl is rebuilt on every call, so a changed ImageFile takes effect the next time
        /// Update runs.
        /// </summary>
        public void Update()
        {
            if (ImageFile == null || ImageFile == UnknownUserImage)
            {
                ImageFile = UnknownUserImage;
                ImageUrl = UnknownUserImage;
            }
            else
            {
                // For example, file p.png gives {ApiEndpoint}/uploads/p.png?Width=100.
                ImageUrl = UrlHelper.BuildUploadFilePath(ImageFile) + "?Width=100";
            }
        }
    }
}
