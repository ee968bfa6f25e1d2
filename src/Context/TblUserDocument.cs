/*
 * Entity for one document attached to a user, stored as a path and a number, with an optional
 * expiry date and audit fields.
 */
using System;

namespace melvoRix.Context
{
    public class TblUserDocument
    {
        public int Id { get; set; }
        public Guid UserId { get; set; }
        public string DocumentName { get; set; }
        public string DocumentPath { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DocumentExpiry { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public Guid? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
