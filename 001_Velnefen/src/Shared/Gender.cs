/*
 * The two genders; as integers Male is 0 and Female is 1.
 */
namespace Velnefen.Shared
{
    public enum Gender
    {
        Male,
        Female
    }
}
