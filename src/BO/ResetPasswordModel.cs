namespace melvoRix.BO
{
    /// <summary>
    /// Password change passed to IAccountDA.ResetPassword.
    /// </summary>
    public class ResetPasswordModel
    {
        public string Email { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
