using Velnefen.Shared;

namespace Velnefen.Server
{
    public class Seed
    {
        public List<GroupDto> Groups { get; set; } = new List<GroupDto>();
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public List<SeedItem> Messages { get; set; } = new List<SeedItem>();
        public List<SeedItem> News { get; set; } = new List<SeedItem>();
        public List<SeedItem> GalleryImages { get; set; } = new List<SeedItem>();
        public List<SeedItem> Events { get; set; } = new List<SeedItem>();
        public List<SeedItem> Polls { get; set; } = new List<SeedItem>();
    }
}
