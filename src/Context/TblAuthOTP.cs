/*
 * Stores a one-time password for a user, phone or email, together with a required expiry time.
 */
using System;

namespace melvoRix.Context
{
    public class TblAuthOTP
    {
        public int Id { get; set; }
        public string UserID { get; set; }
        public string PhoneNo { get; set; }
        public string Email { get; set; }
        public string OTP { get; set; }
        public DateTime ExpireAt { get; set; }
    }
}
