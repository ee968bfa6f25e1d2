/*
 * Handles account work over one AppDbContext: login, OTP checks, registration, password changes
 * and bank details. Passwords are stored as MD5 hex digests made by GetMd5Hash and compared
 * without regard to case. Sign-in takes two calls: Login checks the password, then GenerateOTP
 * stores a four-digit code with a five-minute UTC expiry and emails it through IEmailDA.
 * ValidateOtp then checks that code and returns a signed JWT. ForgotPassword and
 * ValidateForgotPasswordOtp follow the same OTP path to set a new password without the old one.
 * Every method reports its outcome as an ApiResponseBO with a ResponseCode string rather than by
 * throwing.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using melvoRix.BO;
using melvoRix.Context;
using melvoRix.Interface;
using System;
using System.Security.Claims;
using System.Text;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.EntityFrameworkCore;

namespace melvoRix.Repository
{
    /// <summary>
    /// Each public method looks up rows by email, and the first match is the one used, so the code
    /// relies on emails being unique.
    /// </summary>
    public class AccountDA : IAccountDA
    {
        /// <summary>
        /// Shared by every method; all saves in this class go through this one context.
        /// </summary>
        public readonly AppDbContext _dbContext;
        private readonly IConfiguration _configuration;
        private readonly IEmailDA _emailDA;
        public AccountDA(AppDbContext context, IConfiguration configuration, IEmailDA emailDA)
        {
            _dbContext = context;
            _configuration = configuration;
            _emailDA = emailDA;
        }

        /// <summary>
        /// Returns null when no user has this Id.
        /// </summary>
        public TblUser? getUserByID(Guid Id)
        {
            return _dbContext.tbl_user.Where(x => x.Id == Id).FirstOrDefault();
        }
        /// <summary>
        /// The same message is returned whether the email is unknown or the password is wrong.
        /// </summary>
        public ApiResponseBO Login(LoginModel model)
        {
            var user = _dbContext.tbl_user.FirstOrDefault(u => u.Email == model.Email);

            if (user == null)
            {
                return new ApiResponseBO
                {
                    ResponseCode = "Unauthorized",
                    Message = "Invalid email or password"
                };
            }
            // The new MD5 instance is disposed when the block ends.
            using (MD5 md5Hash = MD5.Create())
            {
                // Verify the hashed password
                string hashOfInput = GetMd5Hash(md5Hash, model.Password);
                // Ignoring case lets a stored digest in upper-case hex still match the lower-case
                // output of GetMd5Hash.
                StringComparer comparer = StringComparer.OrdinalIgnoreCase;

                if (comparer.Compare(user.PassWordHash, hashOfInput) == 0)
                {
                    // GenerateOTP saves the OTP row before the mail is sent, so a stored code
                    // exists even if SendMail fails afterwards.
                    string otp = GenerateOTP(user);
                    var MailData = new MailData { EmailId = user.Email, Subject = "Otp", Body = "Your login otp is " + otp + " and it is valid for 5 minutes" };
                    _emailDA.SendMail(MailData);
                    return new ApiResponseBO
                    {
                        ResponseCode = "ok",
                        Message = "Otp sent successful"
                    };
                }
                else
                {
                    return new ApiResponseBO
                    {
                        ResponseCode = "Unauthorized",
                        Message = "Invalid email or password"
                    };
                }
            }
        }
        /// <summary>
        /// Second step after Login: a code counts only if a row with this email and code has
        /// ExpireAt later than the current UTC time.
        /// </summary>
        public ApiResponseBO ValidateOtp(ValidateUserBO obj)
        {
            if (_dbContext.tbl_auth_OTP.Any(x => x.Email == obj.Email && x.OTP == obj.Otp && x.ExpireAt > DateTime.UtcNow))
            {
                var user = _dbContext.tbl_user.Where(x => x.Email == obj.Email).FirstOrDefault();
                if (user != null)
                {
                    // ExecuteDelete runs the delete in the database at once, without SaveChanges.
                    // It removes every row with this email and code, including expired ones, so a
                    // code cannot be used twice.
                    _dbContext.tbl_auth_OTP.Where(x => x.Email == obj.Email && x.OTP == obj.Otp).ExecuteDelete();
                    // The caller gets the user's Id and a JWT that lasts one day.
                    var credential = new
                    {
                        userId = user.Id,
                        token = generateJwtToken(user),
                    };
                    return new ApiResponseBO
                    {
                        ResponseCode = "ok",
                        data = credential
                    };
                }
                else
                {
                    return new ApiResponseBO
                    {
                        ResponseCode = "warning",
                        Message = "User Not Found"
                    };
                }

            }
            else
            {
                return new ApiResponseBO
                {
                    ResponseCode = "error",
                    Message = "Otp does't matched"
                };
            }
        }

        /// <summary>
        /// When loginUser is null, CreatedBy is set to the new user's own Id, because both values
        /// come from the same new Guid.
        /// </summary>
        public ApiResponseBO Register(RegisterModel model, TblUser loginUser)
        {
            Guid CreatedByUserId = Guid.NewGuid();
            Guid userId = CreatedByUserId;
            string hash = "";
            if (loginUser != null)
            {
                CreatedByUserId = loginUser.Id;

            }
            // With no password given, the hash stays as it was initialised.
            if (!string.IsNullOrEmpty(model.PassWord))
            {
                using (MD5 md5Hash = MD5.Create())
                {
                    // Hash the password
                    hash = GetMd5Hash(md5Hash, model.PassWord);
                }
            }
            // The entity is built before the duplicate checks but is only added when both checks
            // pass.
            var user = new TblUser
            {
                Id = userId,
                UserTypeId = model.UserTypeId,
                Email = model.Email,
                FirstName = model.FirstName,
                LastName = model.LastName,
                MiddleName = model.MiddleName,
                MobileNumber = model.MobileNumber,
                CreatedBy = CreatedByUserId,
                CreatedDate = DateTime.Now,
                IsCreatedByAdmin = model.IsCreatedbyAdmin,
                PassWordHash = hash
            };
            // Email is checked before mobile number, so when both already exist the reply is
            // "Email Already Exists".
            if (!_dbContext.tbl_user.Any(x => x.Email == model.Email))
            {
                if (!_dbContext.tbl_user.Any(x => x.MobileNumber == model.MobileNumber))
                {
                    _dbContext.tbl_user.Add(user);
                    _dbContext.SaveChanges();
                }
                else
                {
                    return new ApiResponseBO
                    {
                        ResponseCode = "warning",
                        Message = "Mobile Already Exists"
                    };
                }
            }
            else
            {
                return new ApiResponseBO
                {
                    ResponseCode = "warning",
                    Message = "Email Already Exists"
                };
            }
            // The saved entity is returned as data, including its PassWordHash.
            return new ApiResponseBO
            {
                ResponseCode = "ok",
                Message = "User registered successfully",
                data = user
            };
        }

        /// <summary>
        /// The old password must hash to the stored digest before the new hash is written.
        /// loginUser is dereferenced for ModifiedBy and must not be null.
        /// </summary>
        public ApiResponseBO ResetPassword(ResetPasswordModel model, TblUser loginUser)
        {
            var user = _dbContext.tbl_user.FirstOrDefault(u => u.Email == model.Email);
            if (user == null)
            {
                return new ApiResponseBO
                {
                    ResponseCode = "notfound",
                    Message = "User not found"
                };
            }
            string hash = "";
            using (MD5 md5Hash = MD5.Create())
            {
                // The same MD5 instance is used for both the old and the new password.
                string oldpasswordhash = GetMd5Hash(md5Hash, model.OldPassword);
                // Compare the generated hash with the hashed password from the database

                StringComparer comparer = StringComparer.OrdinalIgnoreCase;

                if (comparer.Compare(user.PassWordHash, oldpasswordhash) == 0)
                {
                    if (!string.IsNullOrEmpty(model.NewPassword))
                    {
                        hash = GetMd5Hash(md5Hash, model.NewPassword);
                    }
                    user.PassWordHash = hash;
                    user.ModifiedBy = loginUser.Id;
                    user.ModifiedDate = DateTime.Now;
                    _dbContext.SaveChanges();
                    return new ApiResponseBO
                    {
                        ResponseCode = "ok",
                        Message = "Password reset successful"
                    };


                }
                else
                {
                    return new ApiResponseBO
                    {
                        ResponseCode = "Unauthorized",
                        Message = "Invalid password"
                    };
                }
            }
        }

        /// <summary>
        /// The OTP row is stored by GenerateOTP and later checked by ValidateForgotPasswordOtp.
        /// </summary>
        public ApiResponseBO ForgotPassword(string email)
        {
            var user = _dbContext.tbl_user.FirstOrDefault(u => u.Email == email);
            if (user == null)
            {
                return new ApiResponseBO
                {
                    ResponseCode = "notfound",
                    Message = "User not found"
                };
            }
            else
            {
                string otp = GenerateOTP(user);
                var mailData = new MailData { EmailId = user.Email, Subject = "Reset password otp", Body = "Your Reset password otp is " + otp + " and it is valid for 5 minutes" };
                _emailDA.SendMail(mailData);
                return new ApiResponseBO
                {
                    ResponseCode = "ok",
                    Message = "Reset password otp sent successfully"
                };
            }
        }

        /// <summary>
        /// Runs the same unexpired-code check as ValidateOtp, then sets a new password without
        /// asking for the old one.
        /// </summary>
        public ApiResponseBO ValidateForgotPasswordOtp(string email, string otp, string NewPassword)
        {
            if (_dbContext.tbl_auth_OTP.Any(x => x.Email == email && x.OTP == otp && x.ExpireAt > DateTime.UtcNow))
            {
                var user = _dbContext.tbl_user.Where(x => x.Email == email).FirstOrDefault();
                if (user != null)
                {
                    using (MD5 md5Hash = MD5.Create())
                    {
                        string hash = "";
                        if (!string.IsNullOrEmpty(NewPassword))
                        {
                            hash = GetMd5Hash(md5Hash, NewPassword);
                        }
                        user.PassWordHash = hash;
                        user.ModifiedDate = DateTime.Now;
                        // Unlike ValidateOtp, the OTP rows are only marked for removal here. The
                        // single SaveChanges below then writes the new hash and deletes the code
                        // together.
                        _dbContext.tbl_auth_OTP.RemoveRange(_dbContext.tbl_auth_OTP.Where(x => x.Email == email && x.OTP == otp));
                        _dbContext.SaveChanges();
                        return new ApiResponseBO
                        {
                            ResponseCode = "ok",
                            Message = "Password changed successful"
                        };
                    }
                }
                else
                {
                    return new ApiResponseBO
                    {
                        ResponseCode = "warning",
                        Message = "User Not Found"
                    };
                }
            }
            else
            {
                return new ApiResponseBO
                {
                    ResponseCode = "error",
                    Message = "Otp does't matched"
                };
            }
        }

        /// <summary>
        /// Returns the digest as lowercase hex: MD5 gives 16 bytes, so the result is always 32
        /// characters.
        /// </summary>
        public string GetMd5Hash(MD5 md5Hash, string input)
        {

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" pads each byte to two digits, e.g. byte 10 becomes "0a" and byte 255
                // becomes "ff", which keeps the length fixed.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();

        }

        /// <summary>
        /// Signs with HMAC-SHA256 using the ASCII bytes of the AppSettings:Secret configuration
        /// value. Whatever validates these tokens must use that same secret.
        /// </summary>
        public string generateJwtToken(TblUser obj)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var key = Encoding.ASCII.GetBytes(_configuration["AppSettings:Secret"]);
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new[] {
                        new Claim("id", obj.Id.ToString()),
                        new Claim("fname", obj.FirstName),
                        new Claim("lname", obj.LastName),
                        new Claim("typeid", obj.UserTypeId.ToString()),
                        new Claim("email", obj.Email),
                        new Claim("mobile",obj.MobileNumber)

                    }),
                Expires = DateTime.UtcNow.AddDays(1), // token expiry time
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256Signature)
            };
            // WriteToken turns the token into the compact string form sent back by ValidateOtp.
            var token = tokenHandler.CreateToken(tokenDescriptor);
            return tokenHandler.WriteToken(token);
        }
        /// <summary>
        /// Builds a four-character code, stores it with a five-minute UTC expiry and returns it.
        /// Each call adds a new row and leaves older codes in place until they are used.
        /// </summary>
        private string GenerateOTP(TblUser obj)
        {
            string[] saAllowedCharacters ={"1", "2", "3", "4", "5", "6", "7", "8",
                                        "9", "0"};
            string sOTP = String.Empty;

            for (int i = 0; i < 4; i++)
            {
                // GetInt32's upper bound is exclusive, so indices run 0 to 9 and each position can
                // be any of the ten digits. A code like "0472" keeps its leading zero because it
                // is built as a string.
                sOTP += saAllowedCharacters[RandomNumberGenerator.GetInt32(0, saAllowedCharacters.Length)];
            }
            var tblOtp = new TblAuthOTP();
            tblOtp.Email = obj.Email;
            tblOtp.ExpireAt = DateTime.UtcNow.AddMinutes(5);
            // The user's Guid is stored in text form.
            tblOtp.UserID = obj.Id.ToString();
            tblOtp.OTP = sOTP;
            tblOtp.PhoneNo = obj.MobileNumber;
            _dbContext.tbl_auth_OTP.Add(tblOtp);
            _dbContext.SaveChanges();
            return sOTP;
        }

        /// <summary>
        /// A positive model.Id updates an existing row; zero or a negative Id inserts the model as
        /// a new row. Any exception, including one from a null loginUser, is caught and returned as
        /// an "error" response.
        /// </summary>
        public ApiResponseBO AddUpdateBankDetails(TblUserBankDetail model, TblUser loginUser)
        {
            try
            {
                // Existing rows have positive Ids, so any Id above zero is treated as an update.
                if (model.Id > 0)
                {
                    var objBank = _dbContext.tbl_user_bank_detail.Where(x => x.Id == model.Id).FirstOrDefault();
                    if (objBank != null)
                    {
                        objBank.ModifiedDate = DateTime.Now;
                        objBank.ModifiedBy = loginUser.Id;
                        objBank.AccountNumber = model.AccountNumber;
                        objBank.AccountType = model.AccountType;
                        objBank.BankName = model.BankName;
                        objBank.City = model.City;
                        objBank.RoutingNumber = model.RoutingNumber;
                        objBank.SocialSecurityNumber = model.SocialSecurityNumber;
                        objBank.State = model.State;
                        objBank.StreetAddress = model.StreetAddress;
                        objBank.Zip = model.Zip;
                        // UserId is copied from the request, so an update can move the record to
                        // another user.
                        objBank.UserId = model.UserId;
                        _dbContext.SaveChanges();
                        return new ApiResponseBO
                        {
                            ResponseCode = "ok",
                            Message = "Bank details updated successfully"
                        };
                    }
                    else
                    {
                        return new ApiResponseBO
                        {
                            ResponseCode = "warning",
                            Message = "Not found"
                        };
                    }
                }
                else
                {
                    // The model is added as given, so any fields the caller filled in, other than
                    // CreatedBy, are stored unchanged.
                    model.CreatedBy = loginUser.Id;
                    _dbContext.tbl_user_bank_detail.Add(model);
                    _dbContext.SaveChanges();

                    return new ApiResponseBO
                    {
                        ResponseCode = "ok",
                        Message = "Bank details added successfully"
                    };
                }

            }
            catch (Exception e)
            {
                // The exception object itself is placed in data along with its message.
                return new ApiResponseBO
                {
                    ResponseCode = "error",
                    Message = e.Message,
                    data = e,
                };
            }
        }
    }
}
