/*
 * Holds one past job of a worker, linked by Guid UserId. The controller binds this class directly,
 * so a body with an existing Id updates that row.
 */
using System;

namespace melvoRix.Context
{
    public class TblWorkerWorkHistory
    {
        public int Id { get; set; }
        public Guid UserId { get; set; }
        public string FacilityName { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Position { get; set; }
        public Guid CreatedBy { get; set; }
        public Guid? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
