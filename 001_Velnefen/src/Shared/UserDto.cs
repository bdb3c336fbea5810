/*
 * A user as plain data: names, the Gender enum, an optional group id and name, admin and active
 * flags, an image file name, email and mobile phone.
 */
namespace Velnefen.Shared
{
    public class UserDto
    {
        public string Username { get; set; }
        public string FullName { get; set; }
        public Gender Gender { get; set; }
        public int? GroupId { get; set; }
        public string GroupName { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsActive { get; set; }
        public string ImageFile { get; set; }
        public string Email { get; set; }
        public string MobilePhone { get; set; }
    }
}
