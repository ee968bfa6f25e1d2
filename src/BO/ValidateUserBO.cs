/*
 * Pairs an email with the one-time code sent to IAccountDA.ValidateOtp.
 */
namespace melvoRix.BO
{
    public class ValidateUserBO
    {
        public string Email { get; set; }
        public string Otp { get; set; }
    }
}
