/*
 * Sends plain-text email over SMTP with settings bound from configuration, and reports the result
 * only as true or false.
 */
using Microsoft.Extensions.Options;
using System;
using System.Net;
using System.Net.Mail;
using melvoRix.BO;
using melvoRix.Interface;

namespace melvoRix.Repository
{
    public class EmailDA : IEmailDA
    {
        private readonly MailSettings _mailSettings;

        /// <summary>
        /// Reads the bound MailSettings once, so later configuration changes do not reach this
        /// instance.
        /// </summary>
        public EmailDA(IOptions<MailSettings> mailSettingsOptions)
        {
            _mailSettings = mailSettingsOptions.Value;
        }

        /// <summary>
        /// Returns false on any exception, including a null, empty or badly formed address, instead
        /// of throwing.
        /// </summary>
        public bool SendMail(MailData mailData)
        {
            try
            {
                // Initialize the mail message.
                using (MailMessage message = new MailMessage(_mailSettings.SenderEmail, mailData.EmailId))
                {
                    // Set the subject and body of the email.
                    message.Subject = mailData.Subject;
                    message.Body = mailData.Body;

                    // Configure the message properties.
                    message.IsBodyHtml = false; // Set to true if the email body contains HTML.

                    // Message and client are disposed when the method exits, on both success and
                    // failure.
                    using (SmtpClient smtpClient = new SmtpClient())
                    {
                        try
                        {
                            // Configure SMTP client settings.
                            smtpClient.Host = _mailSettings.Server;
                            // Port 587 with EnableSsl means the connection is upgraded with
                            // STARTTLS.
                            smtpClient.EnableSsl = true;
                            NetworkCredential credentials = new NetworkCredential(_mailSettings.UserName, _mailSettings.Password);
                            smtpClient.UseDefaultCredentials = false;
                            smtpClient.Credentials = credentials;
                            smtpClient.Port = 587; // Adjust the port if necessary.

                            // Send the email.
                            smtpClient.Send(message);
                            return true;
                        }
                        catch (Exception)
                        {
                            // Send failures return false here, so the outer catch only handles
                            // errors raised before sending.
                            return false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
