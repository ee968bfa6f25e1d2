namespace melvoRix.BO
{
    /// <summary>
    /// One message passed to IEmailDA.SendMail.
    /// </summary>
    public class MailData
    {
        public string EmailId { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
