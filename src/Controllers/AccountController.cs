/*
 * Exposes the account routes under api/Account/{action}. Each action passes its bound input to the
 * IAccountDA method of the same name and returns that ApiResponseBO envelope unchanged. As a
 * result, outcomes such as a wrong password still come back as HTTP 200, with the result in the
 * response code. Complex inputs bind from the JSON body and plain strings from the query string.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using melvoRix.BO;
using melvoRix.Context;
using melvoRix.Interface;

namespace melvoRix.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class AccountController : ControllerBase
    {
        private readonly IAccountDA _accountDA;

        public AccountController(IAccountDA accountDA)
        {
            _accountDA = accountDA;
        }

        [HttpPost]
        public ApiResponseBO Login(LoginModel model) => _accountDA.Login(model);

        /// <summary>
        /// This route allows anonymous calls, in which case LoginUser is null. When a token is
        /// sent, the caller is recorded as the new user's creator.
        /// </summary>
        [HttpPost]
        public ApiResponseBO Register(RegisterModel model) => _accountDA.Register(model, this.LoginUser(_accountDA));

        [HttpPost, Authorize]
        public ApiResponseBO ResetPassword(ResetPasswordModel model) => _accountDA.ResetPassword(model, this.LoginUser(_accountDA));

        [HttpPost]
        public ApiResponseBO ForgotPassword(string email) => _accountDA.ForgotPassword(email);

        [HttpPost, Authorize]
        public ApiResponseBO AddUpdateBankDetails(TblUserBankDetail model) => _accountDA.AddUpdateBankDetails(model, this.LoginUser(_accountDA));

        [HttpPost]
        public ApiResponseBO ValidateOtp(ValidateUserBO obj) => _accountDA.ValidateOtp(obj);

        [HttpPost]
        public ApiResponseBO ValidateForgotPasswordOtp(string email, string otp, string NewPassword) => _accountDA.ValidateForgotPasswordOtp(email, otp, NewPassword);
    }
}
