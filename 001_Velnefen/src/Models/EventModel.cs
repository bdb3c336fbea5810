/*
 * Maps an event to a row in the Events table and derives display fields from its raw data. Update
 * fills Summary and the image URLs only while they are null, so repeated calls keep them, but
 * PrettyDate is recomputed on each call. IsRead and Joined raise change notifications only when
 * their value actually changes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Velnefen.Framework;
using Velnefen.Helpers;
using Velnefen.Shared;
using SQLite;
using System;

namespace Velnefen.Models
{
    [Table("Events")]
    public class EventModel : ModelBase
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int? GroupId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Summary { get; private set; }
        public string ImageFile { get; set; }
        public string ImageUrl { get; private set; }
        public string ThumbnailImageUrl { get; private set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string PrettyDate { get; set; }

        bool _isRead;
        public bool IsRead
        {
            get { return _isRead; }
            set
            {
                if (value == _isRead)
                    return;
                _isRead = value;
                OnPropertyChanged(nameof(IsRead));
            }
        }

        bool _joined;
        public bool Joined
        {
            get { return _joined; }
            set
            {
                if (value == _joined)
                    return;
                _joined = value;
                OnPropertyChanged(nameof(Joined));
            }
        }

        public void Update()
        {
            if (Summary == null)
                Summary = Content.Substring(0, Math.Min(Content.Length, 100)) + "...";
            if (ImageFile == null)
            {
                // Once the file name is set here, a later Update finds ImageFile and ImageUrl both
                // non-null, skips both branches and keeps the placeholders.
                ImageFile = "placeholder";
                ImageUrl = "placeholder";
                ThumbnailImageUrl = "placeholder100";
            }
            else if (ImageUrl == null)
            {
                ImageUrl = UrlHelper.BuildUploadFilePath(ImageFile);
                // For example, file a.jpg gives {ApiEndpoint}/uploads/a.jpg with the thumbnail at
                // .../a.jpg?Width=200.
                ThumbnailImageUrl = ImageUrl + "?Width=200";
            }
            // Recomputed on each call, so the relative phrase follows the current time.
            PrettyDate = DateTimeHelper.ToPrettyDateTime(CreatedOn);
        }
    }
}
