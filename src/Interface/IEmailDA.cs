/*
 * Declares mail sending that reports its outcome as a bool.
 */
using melvoRix.BO;

namespace melvoRix.Interface
{
    public interface IEmailDA
    {
        bool SendMail(MailData mailData);
    }
}
