/*
 * Registration data. Gender is an int here rather than the Gender enum, so Male is 0 and Female is
 * 1, and GroupId is required rather than nullable.
 */
namespace Velnefen.Shared
{
    public class RegisterUserDto
    {
        public string Username { get; set; }
        public string MembershipId { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Gender { get; set; }
        public string MobilePhone { get; set; }
        public string Email { get; set; }
        public string Ssid { get; set; }
        public int GroupId { get; set; }
        public bool HasLicense { get; set; }
    }
}
