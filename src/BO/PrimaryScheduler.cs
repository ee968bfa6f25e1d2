/*
 * Groups the primary scheduler's name, phone, cell and email, with names matching the same columns
 * on TblCustomerProfile.
 */
namespace melvoRix.BO
{
    public class PrimaryScheduler
    {
        public string PrimaryScheduler_Name { get; set; }
        public string PrimaryScheduler_PhoneNo { get; set; }
        public string PrimaryScheduler_CellNo { get; set; }
        public string PrimaryScheduler_Email { get; set; }
    }
}
