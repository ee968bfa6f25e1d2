/*
 * Holds a worker's contact and address row, linked to the user by Guid UserId, with a nullable
 * Dob. The controller takes WorkerProfileBO, not this class, for adds and updates.
 */
using System;

namespace melvoRix.Context
{
    public class TblWorkerProfile
    {
        public int Id { get; set; }
        public Guid UserId { get; set; }
        public string HomePhone { get; set; }
        public string CellPhoneProvider { get; set; }
        public DateTime? Dob { get; set; }
        public string EmergencyContact { get; set; }
        public string StreetAddress { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public Guid CreatedBy { get; set; }
        public Guid? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
