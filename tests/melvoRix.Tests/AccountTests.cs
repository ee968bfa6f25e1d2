/*
 * Exercises the account routes end to end through Api, against the running database and mail
 * folder. Every user gets a unique email and mobile number, so the tests can share one database.
 * Logging in takes two steps: Login mails a code, and ValidateOtp exchanges it for a token.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Xunit;
using static melvoRix.Tests.Api;

namespace melvoRix.Tests
{
    public class AccountTests
    {
        [Fact]
        public async Task Register_adds_a_user_once_per_email_and_per_mobile_created_by_the_logged_in_user_if_any()
        {
            var user = new User { Email = Unique() + "@example.com", MobileNumber = Unique() };
            var registered = await Register(user, 2);
            Assert.Equal("ok", (string)registered["responseCode"]);
            // Registered with no token, the new user is recorded as its own creator, so data.id
            // equals data.createdBy.
            Assert.Equal(((string)registered["data"]["id"], user.Email), ((string)registered["data"]["createdBy"], (string)registered["data"]["email"]));
            var admin = await NewUser();
            // With the admin's token, the creator becomes the admin instead.
            var byAdmin = await Register(new User { Email = Unique() + "@example.com", MobileNumber = Unique() }, 2, admin.Token);
            Assert.Equal(admin.Id, (string)byAdmin["data"]["createdBy"]);

            // Each duplicate check changes only one of the two fields, so each warning is tested
            // separately.
            var sameEmail = await Register(new User { Email = user.Email, MobileNumber = Unique() }, 2);
            Assert.Equal(("warning", "Email Already Exists"), ((string)sameEmail["responseCode"], (string)sameEmail["message"]));
            var sameMobile = await Register(new User { Email = Unique() + "@example.com", MobileNumber = user.MobileNumber }, 2);
            Assert.Equal(("warning", "Mobile Already Exists"), ((string)sameMobile["responseCode"], (string)sameMobile["message"]));
        }

        [Fact]
        public async Task Login_mails_a_code_that_ValidateOtp_turns_once_into_the_token_that_login_user_routes_need()
        {
            var user = new User { Email = Unique() + "@example.com", MobileNumber = Unique() };
            var id = (string)(await Register(user, 2))["data"]["id"];

            var validated = await LogIn(user);
            Assert.Equal("ok", (string)validated["responseCode"]);
            Assert.Equal(id, (string)validated["data"]["userId"]);
            // Reusing the code that LogIn already spent fails, which shows a code works only once.
            Assert.Equal("error", (string)(await Call("api/Account/ValidateOtp", new { user.Email, Otp = MailedCode(user.Email) }))["responseCode"]);
            // No profile has Id int.MaxValue, so this call changes nothing. Send is used instead
            // of Call because Call would throw on the 401 expected when no token is sent.
            var missingProfile = new { Id = int.MaxValue };
            Assert.Equal(HttpStatusCode.OK, (await Send("api/Worker/AddUpdateWorkerProfile", missingProfile, user.Token)).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await Send("api/Worker/AddUpdateWorkerProfile", missingProfile)).StatusCode);
        }

        [Fact]
        public async Task Login_and_ValidateOtp_refuse_a_wrong_password_a_wrong_code_and_an_expired_code()
        {
            var user = await NewUser();
            var wrongPassword = await Call("api/Account/Login", new { user.Email, Password = "wrong" });
            // A wrong password still gets HTTP 200, with the refusal carried in responseCode.
            Assert.Equal("Unauthorized", (string)wrongPassword["responseCode"]);

            // A fresh Login mails a new code, which the code checks below need.
            await Call("api/Account/Login", new { user.Email, user.Password });
            var wrongCode = await Call("api/Account/ValidateOtp", new { user.Email, Otp = "wrong" });
            Assert.Equal("error", (string)wrongCode["responseCode"]);

            // Moves every stored code for this email one minute into the past, so the mailed code
            // has expired when it is checked.
            Db(db => db.tbl_auth_OTP.Where(x => x.Email == user.Email).ExecuteUpdate(s => s.SetProperty(x => x.ExpireAt, DateTime.UtcNow.AddMinutes(-1))));
            var expired = await Call("api/Account/ValidateOtp", new { user.Email, Otp = MailedCode(user.Email) });
            Assert.Equal("error", (string)expired["responseCode"]);
        }

        [Fact]
        public async Task ResetPassword_needs_the_old_password_and_then_logs_in_with_the_new_one()
        {
            var user = await NewUser();
            var wrongOld = await Call("api/Account/ResetPassword", new { user.Email, OldPassword = "wrong", NewPassword = "secret2" }, user.Token);
            Assert.Equal("Unauthorized", (string)wrongOld["responseCode"]);

            var reset = await Call("api/Account/ResetPassword", new { user.Email, OldPassword = user.Password, NewPassword = "secret2" }, user.Token);
            Assert.Equal("ok", (string)reset["responseCode"]);
            // Login answering ok only means a code was mailed, which is enough to show which
            // password is accepted.
            Assert.Equal("Unauthorized", (string)(await Call("api/Account/Login", new { user.Email, user.Password }))["responseCode"]);
            Assert.Equal("ok", (string)(await Call("api/Account/Login", new { user.Email, Password = "secret2" }))["responseCode"]);
        }

        [Fact]
        public async Task ForgotPassword_mails_a_code_that_ValidateForgotPasswordOtp_takes_once_with_the_new_password()
        {
            var user = await NewUser();
            // The email goes in the query string, where plain string parameters bind.
            Assert.Equal("ok", (string)(await Call("api/Account/ForgotPassword?email=" + user.Email))["responseCode"]);

            var changed = await Call($"api/Account/ValidateForgotPasswordOtp?email={user.Email}&otp={MailedCode(user.Email)}&NewPassword=secret3");
            Assert.Equal("ok", (string)changed["responseCode"]);
            // No new mail was sent, so MailedCode returns the same spent code, and the password
            // stays the one set first.
            var again = await Call($"api/Account/ValidateForgotPasswordOtp?email={user.Email}&otp={MailedCode(user.Email)}&NewPassword=secret4");
            Assert.Equal("error", (string)again["responseCode"]);
            Assert.Equal("Unauthorized", (string)(await Call("api/Account/Login", new { user.Email, user.Password }))["responseCode"]);
            Assert.Equal("ok", (string)(await Call("api/Account/Login", new { user.Email, Password = "secret3" }))["responseCode"]);
        }

        [Fact]
        public async Task AddUpdateBankDetails_adds_then_updates_the_users_bank_detail()
        {
            var user = await NewUser();
            // The body has no Id, so this call adds a row.
            var added = await Call("api/Account/AddUpdateBankDetails", new { UserId = user.Id, BankName = "First Bank", AccountNumber = "1001" }, user.Token);
            Assert.Equal("Bank details added successfully", (string)added["message"]);

            // Single also asserts that the add made exactly one row for this user.
            var id = Db(db => db.tbl_user_bank_detail.Single(x => x.UserId == Guid.Parse(user.Id)).Id);
            var updated = await Call("api/Account/AddUpdateBankDetails", new { Id = id, UserId = user.Id, BankName = "Second Bank", AccountNumber = "1002" }, user.Token);
            Assert.Equal("Bank details updated successfully", (string)updated["message"]);
            Assert.Equal("Second Bank", Db(db => db.tbl_user_bank_detail.Single(x => x.Id == id).BankName));
        }
    }
}
