/*
 * One option's result: its id, its text, its vote count and its percentage of the votes.
 */
namespace Velnefen.Shared
{
    public class PollOptionDetailsDto
    {
        public int Id { get; set; }
        public string Option { get; set; }
        public int VoteCount { get; set; }
        public double VotePercentage { get; set; }
    }
}
