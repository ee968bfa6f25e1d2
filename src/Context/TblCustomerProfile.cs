/*
 * Flattens a facility customer's whole profile into one row. It holds the facility's own address
 * and contacts, then the scheduler, DON, ADON, administrator, accounts-payable, head-office and
 * secondary-account groups, then a comment and audit stamps. The contact groups use the same
 * property names as PrimaryScheduler, SecondaryScheduler, DON, ADON, AccountPayable, HeadOffice
 * and SecondaryAccount, so values can be copied name for name between them. UserId links the
 * profile to its account and is stored as a string.
 */
using System;

namespace melvoRix.Context
{
    public class TblCustomerProfile
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string FacilityName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string PhoneNo { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string ContactDetails { get; set; }
        /// <summary>
        /// The primary scheduler, secondary scheduler, DON and ADON columns each follow the same
        /// four-field pattern of name, phone, cell and email.
        /// </summary>
        public string PrimaryScheduler_Name { get; set; }
        public string PrimaryScheduler_PhoneNo { get; set; }
        public string PrimaryScheduler_CellNo { get; set; }
        public string PrimaryScheduler_Email { get; set; }
        public string SecondaryScheduler_Name { get; set; }
        public string SecondaryScheduler_PhoneNo { get; set; }
        public string SecondaryScheduler_CellNo { get; set; }
        public string SecondaryScheduler_Email { get; set; }
        public string Don_Name { get; set; }
        public string Don_PhoneNo { get; set; }
        public string Don_CellNo { get; set; }
        public string Don_Email { get; set; }
        public string Adon_Name { get; set; }
        public string Adon_PhoneNo { get; set; }
        public string Adon_CellNo { get; set; }
        public string Adon_Email { get; set; }
        /// <summary>
        /// The administrator and assistant administrator carry only a name, with no phone or email
        /// columns.
        /// </summary>
        public string Administrator_Name { get; set; }
        public string AssistanceAdmin_Name { get; set; }
        /// <summary>
        /// Account_Payable is the payable's own name, and the six fields after it give its contact
        /// and address, in the same shape as the head-office and secondary-account groups.
        /// </summary>
        public string Account_Payable { get; set; }
        public string Account_Payable_ContactName { get; set; }
        public string Account_Payable_Address1 { get; set; }
        public string Account_Payable_Address2 { get; set; }
        public string Account_Payable_City { get; set; }
        public string Account_Payable_State { get; set; }
        public string Account_Payable_ZipCode { get; set; }
        public string HeadOffice_Name { get; set; }
        public string HeadOffice_ContactName { get; set; }
        public string HeadOffice_Address1 { get; set; }
        public string HeadOffice_Address2 { get; set; }
        public string HeadOffice_City { get; set; }
        public string HeadOffice_State { get; set; }
        public string HeadOffice_ZipCode { get; set; }
        public string SecondaryAccount_Name { get; set; }
        public string SecondaryAccount_ContactName { get; set; }
        public string SecondaryAccount_Address1 { get; set; }
        public string SecondaryAccount_Address2 { get; set; }
        public string SecondaryAccount_City { get; set; }
        public string SecondaryAccount_State { get; set; }
        public string SecondaryAccount_ZipCode { get; set; }
        public string Comment { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedDate is required while ModifiedDate is nullable, so a profile can exist with no
        /// modification stamp.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
