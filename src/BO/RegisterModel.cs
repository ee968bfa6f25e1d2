/*
 * Carries the sign-up fields for Register. An Email or MobileNumber that is already used gets a
 * warning back.
 */
namespace melvoRix.BO
{
    /// <summary>
    /// New account passed to IAccountDA.Register.
    /// </summary>
    public class RegisterModel
    {
        /// <summary>
        /// The tests use 1 for customers and 2 for workers, and the list routes filter on these
        /// values.
        /// </summary>
        public int UserTypeId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string MobileNumber { get; set; }
        public string PassWord { get; set; }
        public bool? IsCreatedbyAdmin { get; set; }
    }
}
