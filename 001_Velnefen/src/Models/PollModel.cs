/*
 * A SQLite row for a poll, kept in the Polls table, keyed by Id and with an optional GroupId.
 * Options is marked Ignore, so it is never stored and stays null on rows read back until code
 * fills it. Update derives PrettyDate from CreatedOn, and IsRead raises PropertyChanged only when
 * its value changes.
 */
using System;
using System.Collections.Generic;
using Velnefen.Framework;
using Velnefen.Helpers;
using SQLite;

namespace Velnefen.Models
{
    [Table("Polls")]
    public class PollModel : ModelBase
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int? GroupId { get; set; }
        public string Title { get; set; }
        public string ImageFile { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string PrettyDate { get; set; }

        [Ignore]
        public List<PollOptionModel> Options { get; set; }

        bool _isRead;
        public bool IsRead
        {
            get { return _isRead; }
            set
            {
                if (value == _isRead)
                    return;
                _isRead = value;
                OnPropertyChanged(nameof(IsRead));
            }
        }

        public void Update()
        {
            PrettyDate = DateTimeHelper.ToPrettyDateTime(CreatedOn);
        }
    }
}
