/*
 * Entity for an account: identity, contact details, password hash, approval flag and audit fields.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net.NetworkInformation;

namespace melvoRix.Context
{
    public class TblUser
    {
        public Guid  Id { get; set; }
        public int UserTypeId{ get; set; }
        /// <summary>
        /// Before it overwrites these fields, AddUpdateWorkerProfile rejects an email or a mobile
        /// number that another user row already holds.
        /// </summary>
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string MobileNumber { get; set; }
        public string PassWordHash { get; set; }
        public bool? IsCreatedByAdmin { get; set; }
        public bool IsApproved { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public Guid? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
