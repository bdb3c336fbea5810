/*
 * A row pairing a string Key with an optional DateTime, with Key as the primary key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using System;

namespace Velnefen.Models
{
    public class SynchronizationInfo
    {
        [PrimaryKey]
        public string Key { get; set; }
        public DateTime? DateTime { get; set; }
    }
}
