/*
 * Plain data for a group: its numeric id and its name.
 */
namespace Velnefen.Shared
{
    public class GroupDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
