/*
 * Holds data only, with no validation or defaults beyond the language's own, so each value arrives
 * exactly as the caller set it.
 */
using System;

namespace melvoRix.BO
{
    /// <summary>
    /// Worker profile passed to IWorkerDA.AddUpdateWorkerProfile: the TblWorkerProfile columns
    /// together with the worker's own TblUser fields.
    /// </summary>
    public class WorkerProfileBO
    {
        /// <summary>
        /// Defaults to 0 when unset, since an int cannot be null.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Being a non-nullable Guid, it reads as Guid.Empty, never null, when the caller leaves it
        /// unset.
        /// </summary>
        public Guid UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string HomePhone { get; set; }
        public string CellPhoneProvider { get; set; }
        /// <summary>
        /// Nullable, so a profile can be sent with no birth date at all.
        /// </summary>
        public DateTime? Dob { get; set; }
        public string EmergencyContact { get; set; }
        public string StreetAddress { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
    }
}
