using Velnefen.Shared;

namespace Velnefen.Server
{
    // A message, news item, gallery image, event or poll; Joined (events) and Votes (polls: username to option id) by username.
    public class SeedItem
    {
        public int Id { get; set; }
        public int? GroupId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string ImageFile { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool IsDeleted { get; set; }
        public List<PollOptionDto> Options { get; set; } = new List<PollOptionDto>();
        public HashSet<string> Joined { get; set; } = new HashSet<string>();
        public Dictionary<string, int> Votes { get; set; } = new Dictionary<string, int>();
        public int Views { get; set; }
    }
}
