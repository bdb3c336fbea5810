/*
 * One poll option: its id and its text.
 */
namespace Velnefen.Shared
{
    public class PollOptionDto
    {
        public int Id { get; set; }
        public string Option { get; set; }
    }
}
