/*
 * Declares account operations for login, registration, password reset and recovery, bank details
 * and OTP checks. Each of these returns an ApiResponseBO, except the user lookup by Guid.
 */
using System;
using melvoRix.BO;
using melvoRix.Context;

namespace melvoRix.Interface
{
    public interface IAccountDA
    {
        TblUser getUserByID(Guid Id);

        ApiResponseBO Login(LoginModel model);
        ApiResponseBO Register(RegisterModel model, TblUser loginUser);
        ApiResponseBO ResetPassword(ResetPasswordModel model, TblUser loginUser);
        ApiResponseBO ForgotPassword(string email);
        ApiResponseBO AddUpdateBankDetails(TblUserBankDetail model, TblUser loginUser);
        ApiResponseBO ValidateOtp(ValidateUserBO obj);
        /// <summary>
        /// The new password arrives with the code, so checking the code and resetting the password
        /// share one call.
        /// </summary>
        ApiResponseBO ValidateForgotPasswordOtp(string email, string otp, string NewPassword);
    }
}
