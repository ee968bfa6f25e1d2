/*
 * Carries one customer facility profile as the body of AddUpdateCustomerProfile, with plain
 * contact fields and nested objects for each contact group.
 */
namespace melvoRix.BO
{
    /// <summary>
    /// Customer profile passed to ICustomerDA.AddUpdateCustomerProfile: the single columns of
    /// TblCustomerProfile, with each column group as one of the group classes.
    /// </summary>
    public class CustomerProfileBO
    {
        /// <summary>
        /// A body with no Id creates a profile, and a body with an existing row's Id updates that
        /// row; an Id with no row answers a warning, as the tests show.
        /// </summary>
        public int Id { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// When this is set, CustomerTests show that a new user is made for Email, with the
        /// logged-in user recorded as its creator.
        /// </summary>
        public bool IsCreatedByAdmin { get; set; }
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
        public PrimaryScheduler PrimaryScheduler_Obj { get; set; }
        public SecondaryScheduler SecondaryScheduler_Obj { get; set; }
        /// <summary>
        /// In the profile read back, this group's fields come back flat as don_Name and don_Email.
        /// An update that omits this object leaves them unchanged.
        /// </summary>
        public DON DON_Obj { get; set; }
        public ADON ADON_Obj { get; set; }
        public string Administrator_Name { get; set; }
        public string AssistanceAdmin_Name { get; set; }
        public AccountPayable AccountPayable_Obj { get; set; }
        public HeadOffice HeadOffice_Obj { get; set; }
        public SecondaryAccount SecondaryAccount_Obj { get; set; }
        public string Comment { get; set; }
        public string CreatedBy { get; set; }
    }
}
