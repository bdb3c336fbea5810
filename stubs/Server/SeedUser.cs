using Velnefen.Shared;

namespace Velnefen.Server
{
    public class SeedUser
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string FullName { get; set; }
        public Gender Gender { get; set; }
        public int? GroupId { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsActive { get; set; }
        public string ImageFile { get; set; }
        public string Email { get; set; }
        public string MobilePhone { get; set; }
        public string MembershipId { get; set; }
        public string Ssid { get; set; }
        public bool HasLicense { get; set; }
    }
}
