/*
 * Holds one user's bank detail row, linked to the user by Guid UserId. A body with no Id adds a
 * row and one with an existing Id updates it. ModifiedBy and ModifiedDate are nullable, so a row
 * can exist without them.
 */
using System;

namespace melvoRix.Context
{
    public class TblUserBankDetail
    {
        public int Id { get; set; }
        public Guid UserId { get; set; }
        public string BankName { get; set; }
        public string AccountType { get; set; }
        public string AccountNumber { get; set; }
        public string RoutingNumber { get; set; }
        public string SocialSecurityNumber { get; set; }
        public string StreetAddress { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public Guid CreatedBy { get; set; }
        public Guid? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
