/*
 * A UserModel that runs UserModel's Update in its constructor.
 */
namespace Velnefen.Models
{
    public class NotAuthenticatedUser : UserModel
    {
        public NotAuthenticatedUser()
        {
            Update();
        }
    }
}
