/*
 * Stores one poll choice's text in the PollOptions table, keyed by Id.
 */
using Velnefen.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;

namespace Velnefen.Models
{
    [Table("PollOptions")]
    public class PollOptionModel
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Option { get; set; }
    }
}
