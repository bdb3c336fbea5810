/*
 * A SQLite row for a gallery image, kept in the GalleryImages table and keyed by Id. Update fills
 * the display fields: it builds the image and thumbnail URLs from ImageFile, or sets placeholder
 * names when there is no file, and it sets PrettyDate from CreatedOn. IsRead raises
 * PropertyChanged only on a real change, so a bound list can redraw the read state.
 */
using Velnefen.Framework;
using Velnefen.Helpers;
using SQLite;
using System;

namespace Velnefen.Models
{
    [Table("GalleryImages")]
    public class GalleryImageModel : ModelBase
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Title { get; set; }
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

        public void Update()
        {
            if (ImageFile == null)
            {
                ImageFile = "placeholder";
                ImageUrl = "placeholder";
                ThumbnailImageUrl = "placeholder100";
            }
            else if (ImageUrl == null)
            {
                ImageUrl = UrlHelper.BuildUploadFilePath(ImageFile);
                ThumbnailImageUrl = ImageUrl + "?Width=200";
            }
            PrettyDate = DateTimeHelper.ToPrettyDateTime(CreatedOn);
        }
    }
}
