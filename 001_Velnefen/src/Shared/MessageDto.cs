/*
 * Plain data for a message: id, optional GroupId, title, content, image file name, times and an
 * IsDeleted flag.
 */
using System;

namespace Velnefen.Shared
{
    public class MessageDto
    {
        public int Id { get; set; }
        public int? GroupId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string ImageFile { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool IsDeleted { get; set; }
    }
}
