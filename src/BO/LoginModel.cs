/*
 * Holds the email and password pair that IAccountDA.Login receives.
 */
using System.ComponentModel.DataAnnotations;

namespace melvoRix.BO
{
    public class LoginModel
    {                
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
