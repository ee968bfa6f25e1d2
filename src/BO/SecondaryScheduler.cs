/*
 * Defines contact groups whose property names match TblCustomerProfile columns one for one. The
 * scheduler, DON and ADON groups carry a name, phone, cell and email. The accounts-payable,
 * head-office and secondary-account groups carry a name, a contact and a postal address. Every
 * property is a plain string, so none of these classes checks or formats its values.
 */
namespace melvoRix.BO
{
    public class SecondaryScheduler
    {
        public string SecondaryScheduler_Name { get; set; }
        public string SecondaryScheduler_PhoneNo { get; set; }
        public string SecondaryScheduler_CellNo { get; set; }
        public string SecondaryScheduler_Email { get; set; }
    }
    /// <summary>
    /// Same four-field contact shape as the scheduler classes, using the Don_ prefix found on
    /// TblCustomerProfile.
    /// </summary>
    public class DON
    {
        public string Don_Name { get; set; }
        public string Don_PhoneNo { get; set; }
        public string Don_CellNo { get; set; }
        public string Don_Email { get; set; }
    }
    public class ADON
    {
        public string Adon_Name { get; set; }
        public string Adon_PhoneNo { get; set; }
        public string Adon_CellNo { get; set; }
        public string Adon_Email { get; set; }
    }
    /// <summary>
    /// Account_Payable holds the payable's own name, and the six fields after it give its contact
    /// and address.
    /// </summary>
    public class AccountPayable
    {
        public string Account_Payable { get; set; }
        public string Account_Payable_ContactName { get; set; }
        public string Account_Payable_Address1 { get; set; }
        public string Account_Payable_Address2 { get; set; }
        public string Account_Payable_City { get; set; }
        public string Account_Payable_State { get; set; }
        public string Account_Payable_ZipCode { get; set; }
    }
    public class HeadOffice
    {
        public string HeadOffice_Name { get; set; }
        public string HeadOffice_ContactName { get; set; }
        public string HeadOffice_Address1 { get; set; }
        public string HeadOffice_Address2 { get; set; }
        public string HeadOffice_City { get; set; }
        public string HeadOffice_State { get; set; }
        public string HeadOffice_ZipCode { get; set; }
    }
    public class SecondaryAccount
    {
        public string SecondaryAccount_Name { get; set; }
        public string SecondaryAccount_ContactName { get; set; }
        public string SecondaryAccount_Address1 { get; set; }
        public string SecondaryAccount_Address2 { get; set; }
        public string SecondaryAccount_City { get; set; }
        public string SecondaryAccount_State { get; set; }
        public string SecondaryAccount_ZipCode { get; set; }
    }
}
