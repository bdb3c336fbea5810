/*
 * Poll results: the title, the total vote count, and each option's count and percentage.
 */
using System.Collections.Generic;

namespace Velnefen.Shared
{
    public class PollDetailsDto
    {
        public string Title { get; set; }
        public int TotalVotes { get; set; }
        public List<PollOptionDetailsDto> Options { get; set; }
    }
}
