/*
 * Entity for a text content entry keyed by a string Id and grouped by page and section, with
 * creator and modifier audit fields.
 */
using System;

namespace melvoRix.Context
{
    public class TblAppSetting
    {
        public string Id { get; set; }
        public string PageName { get; set; }
        public string Section { get; set; }
        public string Content { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public Guid? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
