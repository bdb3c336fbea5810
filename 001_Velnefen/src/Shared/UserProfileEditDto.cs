/*
 * The editable profile fields: username, email, mobile phone and image file name.
 */
namespace Velnefen.Shared
{
    public class UserProfileEditDto
    {
        public string Username { get; set; }
        public string Email { get; set; }
        public string MobilePhone { get; set; }
        public string ImageFile { get; set; }
    }
}
