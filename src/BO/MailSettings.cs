namespace melvoRix.BO
{
    /// <summary>
    /// SMTP settings that EmailDA sends with, bound from the MailSettings section of the configuration.
    /// </summary>
    public class MailSettings
    {
        public string Server { get; set; }
        public string SenderEmail { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
