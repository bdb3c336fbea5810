/*
 * A vote: which poll, which option, and the username that voted.
 */
namespace Velnefen.Shared
{
    public class PollVoteDto
    {
        public int PollId { get; set; }
        public int PollOptionsId { get; set; }
        public string Username { get; set; }
    }
}
