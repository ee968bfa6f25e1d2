/*
 * Holds one time slot a worker offers on one date. Only active slots come back from
 * getWorkerAvailability. WorkerId is a string here, while the other worker tables use a Guid.
 */
using System;

namespace melvoRix.Context
{
    public class TblWorkerAvailability
    {
        public int Id { get; set; }
        public string WorkerId { get; set; }
        public DateTime Date { get; set; }
        public Int16 TimeSlotId { get; set; }
        public string Comment { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string ModifiedBy { get; set; }
    }
}
